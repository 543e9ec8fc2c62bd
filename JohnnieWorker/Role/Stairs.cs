/*
 * Defines a visible, collidable stairs marker. A green-tinted "Stairs" image is placed at the top
 * centre of a rectangle that also serves as the collision bounds. SetRectangle keeps the two in
 * step, and visibility is forwarded to the image.
 */
using System;
using HelpEngineV2.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2.Visual;
using HelpEngineV2;

namespace JohnnieWorker.Role
{
    public class Stairs : IVisualItem, ICollisionable
    {
        #region Field

        protected Image StairsImage;
        protected Rectangle _Bounding;

        #endregion

        #region Constructor

        public Stairs()
        {
            StairsImage = new Image(HelpEngineV2.AssetManager.GetImageData("Stairs"));
            // Goes through the Visible property, so it sets the image's own flag.
            Visible = true;

            CollisionEnabled = true;
            NeedCallMethod = false;
            OnlyCollisionDifferent = true;
            StairsImage.Color = Color.Green;

        }

        public Stairs(Int32 x, Int32 y, Int32 w, Int32 h)
            : this()
        {
            SetRectangle(new Rectangle(x, y, w, h));
        }

        #endregion

        #region Method

        public void SetRectangle(Rectangle rect)
        {
            // Only the image position moves, while its size stays that of the asset; for
            // Stairs(45, 140, 20, 10), Center.X is 45 + 20/2 = 55, so the image sits at (55, 140).
            StairsImage.Position = new Vector2(rect.Center.X, rect.Top);
            _Bounding = rect;
        }

        #endregion


        #region IVisualItem メンバ

        public bool Visible
        {
            get { return StairsImage.Visible; }
            set { StairsImage.Visible = value; }
        }

        public void Draw(SpriteBatch sprite, float time)
        {
            StairsImage.Draw(sprite, time);
        }

        #endregion

        #region ICollisionable メンバ

        public bool CollisionEnabled { get; set; }

        public bool NeedCallMethod { get; set; }

        public bool OnlyCollisionDifferent { get; set; }

        /// <summary>
        /// No response on this side of a collision.
        /// </summary>
        public void OnCollision(ICollisionable other)
        {
        }

        public Rectangle Bounding
        {
            get { return _Bounding; }
        }

        #endregion
    }
}
