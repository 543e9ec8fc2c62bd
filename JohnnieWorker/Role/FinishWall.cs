/*
 * Provides an invisible, collision-only rectangle with no drawing part; collision is enabled from
 * construction and the bounds come from SetRectangle.
 */
using System;
using Microsoft.Xna.Framework;
using HelpEngineV2.Physics;

namespace JohnnieWorker.Role
{
    public class FinishWall : ICollisionable
    {
        /// <summary>
        /// Empty at the origin until SetRectangle runs, which the four-argument constructor does at
        /// once.
        /// </summary>
        protected Rectangle _Bounding;

        public FinishWall()
        {
            CollisionEnabled = true;
            NeedCallMethod = false;
            OnlyCollisionDifferent = true;
        }

        public FinishWall(Int32 x, Int32 y, Int32 w, Int32 h)
            : this()
        {
            SetRectangle(new Rectangle(x, y, w, h));
        }

        public void SetRectangle(Rectangle rect)
        {
            _Bounding = rect;
        }

        #region ICollisionable メンバ

        public bool CollisionEnabled { get; set; }

        public bool NeedCallMethod { get; set; }

        public bool OnlyCollisionDifferent { get; set; }

        /// <summary>
        /// Has no effect when hit.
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
