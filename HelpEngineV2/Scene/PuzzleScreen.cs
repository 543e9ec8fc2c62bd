/*
 * Groups several visual items into one composite that is drawn as a unit, each item at a fixed
 * offset. Items are kept in insertion order, each with a name and an offset. Draw pushes this
 * object's color, depth, effect, position, rotation and scale onto each item and shifts the item's
 * origin by its offset. The whole group therefore moves, rotates and scales together about this
 * object's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2.Visual;


namespace HelpEngineV2.Scene
{
    /// <summary>
    /// 組合畫面元素
    /// </summary>
    public struct PuzzleItemData
    { 
        /// <summary>
        /// 初始化 組合畫面元素
        /// </summary>
        public PuzzleItemData(string name, VisualItem item ,Vector2 position)
        {
            this.Name = name;
            this.Item = item;
            this.Position = position;
        }
        /// <summary>
        /// 名稱
        /// </summary>
        public string Name;
        /// <summary>
        /// 元素
        /// </summary>
        public VisualItem Item;
        /// <summary>
        /// 位置
        /// </summary>
        public Vector2 Position;
    }
    /// <summary>
    /// 組合畫面顯示
    /// </summary>
    public class PuzzleScreen : VisualItem
    {
        /// <summary>
        /// 初始化 組合畫面
        /// </summary>
        public PuzzleScreen()
        {
            PuzzleList = new List<PuzzleItemData>();
        }

        /// <summary>
        /// 新增元素
        /// </summary>
        public void AddItem(PuzzleItemData data)
        { 
            PuzzleList.Add(data);
        }
        /// <summary>
        /// 移除元素
        /// </summary>
        public void RemoveItem(string name)
        {
            var data =
                from item in PuzzleList
                where item.Name.Equals(name)
                select item;
            // ToList takes a snapshot so the list can be changed inside the loop, and every entry
            // with a matching name is removed.
            foreach (var item in data.ToList())
                PuzzleList.Remove(item);
        }

        /// <summary>
        /// 顯示組合影像
        /// </summary>
        public override void Draw(SpriteBatch sprite, float time)
        {
            if (Visible)
            {
                foreach (var item in PuzzleList)
                {
                    SetPuzzleItemPropertys(item.Item, item.Position);
                    item.Item.Draw(sprite, time);
                }
            }
        }

        /// <summary>
        /// 設定組合畫面元素
        /// </summary>
        private void SetPuzzleItemPropertys(VisualItem item, Vector2 position)
        {
            // Subtracting the offset from the origin places the item at that offset from Position,
            // in the group's own frame. Example: Origin (0,0), offset (30,10) and Scale 2 give an
            // item Origin of (-30,-10), drawn 60 right and 20 down from Position when unrotated.
            // This overwrites the item's own Origin, and Visible is not copied, so each item's own
            // Visible still decides whether it draws.
            item.Origin = -position + Origin;
            item.Color = Color;
            item.Depth = Depth;
            item.Effect = Effect;
            item.Position = Position;
            item.Rotation = Rotation;
            item.Scale = Scale;
        }

        /// <summary>
        /// 所有元素
        /// </summary>
        private List<PuzzleItemData> PuzzleList;
    }
}
