/*
 * Base drawable that holds the settings for one SpriteBatch.Draw call: texture, source rectangle,
 * position, origin, rotation, scale, color, effect and layer depth. The defaults are white color,
 * depth 0.5 and scale 1. Width and Height are cached each time Source is assigned, from the source
 * rectangle or, when there is none, from the whole texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.Visual
{
    /// <summary>
    /// 可呈現之物件
    /// </summary>
    public abstract class VisualItem : IVisualItem
    {
        #region Fields
        /// <summary>
        /// 色彩
        /// </summary>
        public Color Color = Color.White;
        /// <summary>
        /// 深度
        /// </summary>
        public float Depth = 0.5f;
        /// <summary>
        /// 影像效果
        /// </summary>
        public SpriteEffects Effect;
        /// <summary>
        /// 位置
        /// </summary>
        public Vector2 Position;
        /// <summary>
        /// 範圍源
        /// </summary>
        private Nullable<Rectangle> _Source;
        /// <summary>
        /// 縮放比例
        /// </summary>
        public float Scale = 1;
        #endregion

        #region Propertys
        /// <summary>
        /// 影像
        /// </summary>
        public Texture2D Picture
        {
            get;
            protected set;
        }
        /// <summary>
        /// 資料源
        /// </summary>
        public Nullable<Rectangle> Source
        {
            get
            {
                return _Source;
            }
            protected set
            {
                _Source = value;
                // Width and Height are recomputed only here, so they stay 0 until Source is first
                // assigned.
                ChangeSource();
            }
        }
        /// <summary>
        /// 旋轉
        /// </summary>
        public float Rotation;
        /// <summary>
        /// 原點
        /// </summary>
        public Vector2 Origin
        {
            get;
            set;
        }
        public bool Visible
        {
            get;
            set;
        }
        /// <summary>
        /// 高
        /// </summary>
        public virtual float Height
        {
            // This is the unscaled size in texture pixels.
            get
            {
                return _Height;
            }
        }
        /// <summary>
        /// 寬
        /// </summary>
        public virtual float Width
        {
            get
            {
                return _Width;
            }
        }
        #endregion

        #region Implementation
        #region Fields
        private float _Width;
        private float _Height;
        #endregion
        #endregion

        #region Method
        #region Ctor
        /// <summary>
        /// 可呈現之物件
        /// </summary>
        public VisualItem()
        {
            Visible = true;
        }
        #endregion
        #region Virtual
        /// <summary>
        /// 呈現
        /// </summary>
        public virtual void Draw(SpriteBatch sprite, float time)
        {
            if (Visible)
            {
                // A null Source draws the whole texture. Depth is the layer depth, which only
                // affects the result when the batch was begun with a depth sort mode.
                sprite.Draw(Picture, Position, Source, Color, Rotation, Origin,
                    Scale, Effect, Depth);
            }

        }
        #endregion
        #region Private
        private void ChangeSource()
        {
            // Example: Source (0,0,32,48) gives Width 32 and Height 48. A null Source takes the
            // full texture size, which requires Picture to be set first.
            if (_Source.HasValue)
            {
                _Width = _Source.Value.Width;
                _Height = _Source.Value.Height;
            }
            else
            {
                _Width = Picture.Width;
                _Height = Picture.Height;
            }
        }
        #endregion
        #endregion
    }
}
