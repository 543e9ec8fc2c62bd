/*
 * Draws a rectangle image and exposes the same rectangle as its collision bounding box. The base
 * constructor loads the image and turns collision on, and SetRectangle keeps the drawn area and
 * the bounds in step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2;
using HelpEngineV2.Visual;
using HelpEngineV2.Physics;

namespace JohnnieWorker.Role
{
    public class Floor : IVisualItem, ICollisionable
    {
        protected RectangleImage FloorImage;
        protected Rectangle _Bounding;

        public Floor()
            : base()
        {
            FloorImage = new RectangleImage(AssetManager.GetImageData("Floor"));

            CollisionEnabled = true;
            NeedCallMethod = false;
            OnlyCollisionDifferent = true;
        }
        /// <summary>
        /// Chaining to the parameterless constructor creates the image before SetRectangle assigns
        /// its rect.
        /// </summary>
        public Floor(int x, int y, int w, int h)
            : this()
        {
            SetRectangle(new Rectangle(x, y, w, h));
        }
        /// <summary>
        /// Updates both the drawn rect and the collision bounds, so the visible floor and its
        /// collision area stay the same.
        /// </summary>
        public void SetRectangle(Rectangle rect)
        {
            FloorImage.Rect = rect;

            _Bounding = rect;
        }
        #region IVisualItem

        public bool Visible { get { return FloorImage.Visible; } set { FloorImage.Visible = value; } }
        public void Draw(SpriteBatch sprite, float time)
        {
            FloorImage.Draw(sprite, time);
        }

        #endregion

        #region ICollisionable

        public bool CollisionEnabled { get; set; }
        public bool NeedCallMethod { get; set; }
        public bool OnlyCollisionDifferent { get; set; }
        /// <summary>
        /// Empty by default; it is virtual, so subclasses can override it.
        /// </summary>
        public virtual void OnCollision(ICollisionable other)
        {
        }
        /// <summary>
        /// Stays an all-zero rectangle until SetRectangle is called, as after the parameterless
        /// constructor.
        /// </summary>
        public Rectangle Bounding { get { return _Bounding; } }

        #endregion

    }
}
