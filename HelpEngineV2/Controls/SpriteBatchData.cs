using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2.Visual;

namespace HelpEngineV2.Controls
{
    /// <summary>
    /// SpriteBatch繪製必須資料
    /// </summary>
    public class SpriteBatchData
    {
        /// <summary>
        /// 繪製原點
        /// </summary>
        public Vector2 Origin;
        /// <summary>
        /// 可呈現
        /// </summary>
        public bool Visible;
        /// <summary>
        /// 繪製位置
        /// </summary>
        public Vector2 Position;
        /// <summary>
        /// 繪製比例
        /// </summary>
        public float Scale;
        /// <summary>
        /// 深度
        /// </summary>
        public float Depth;
        /// <summary>
        /// 旋轉
        /// </summary>
        public float Rotation;
        /// <summary>
        /// 繪製色彩
        /// </summary>
        public Color Color;
        /// <summary>
        /// 繪製影像效果
        /// </summary>
        public SpriteEffects Effect;

        /// <summary>
        /// 無參數初始化
        /// </summary>
        public SpriteBatchData()
        { 

        }

        /// <summary>
        /// 使用 VisualItem 初始化
        /// </summary>
        public SpriteBatchData(VisualItem item)
        {
            // Only Origin and Visible are copied from the item. Position, Scale, Depth, Rotation,
            // Color and Effect keep their struct defaults: zero values and transparent black
            // Color.
            Origin = item.Origin;
            Visible = item.Visible;
        }
    }
}
