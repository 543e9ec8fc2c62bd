/*
 * Defines a small collidable block that is hidden by default. A black-tinted "Floor" image and the
 * collision bounds share one rectangle, and the block carries a direction in Aspect that is set at
 * construction.
 */
using HelpEngineV2.Visual;
using HelpEngineV2.Physics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JohnnieWorker.Role
{
    public class FallBlock : IVisualItem, ICollisionable
    {
        protected RectangleImage FallBlockImage;
        /// <summary>
        /// Stays an empty rectangle at the origin when only the single-argument constructor is
        /// used, until SetRectangle is called.
        /// </summary>
        protected Rectangle _Bounding;
        public AspectEnum Aspect;

        public FallBlock(AspectEnum aspect)
        {
            FallBlockImage = new RectangleImage(HelpEngineV2.AssetManager.GetImageData("Floor"));
            FallBlockImage.Color = Color.Black;
            FallBlockImage.Visible = false;
            CollisionEnabled = true;
            NeedCallMethod = false;
            OnlyCollisionDifferent = true;
            Aspect = aspect;
        }

        public FallBlock(int x, int y, int w, int h, AspectEnum aspect)
            : this(aspect)
        {
            SetRectangle(new Rectangle(x, y, w, h));
        }

        /// <summary>
        /// Sets the drawn rectangle and the collision bounds together, so the two never disagree.
        /// </summary>
        public void SetRectangle(Rectangle rect)
        {
            FallBlockImage.Rect = rect;
            _Bounding = rect;
        }

        #region ICollisionable メンバ

        public bool CollisionEnabled { get; set; }

        public bool NeedCallMethod { get; set; }

        public bool OnlyCollisionDifferent { get; set; }

        /// <summary>
        /// Does nothing, so the block itself has no response to a hit.
        /// </summary>
        public void OnCollision(ICollisionable other)
        {
        }

        public Rectangle Bounding
        {
            get { return _Bounding; }
        }

        #endregion

        #region IVisualItem メンバ

        public bool Visible
        {
            get { return FallBlockImage.Visible; }
            set { FallBlockImage.Visible = value; }
        }

        public void Draw(SpriteBatch sprite, float time)
        {
            FallBlockImage.Draw(sprite, time);
        }

        #endregion
    }
}
