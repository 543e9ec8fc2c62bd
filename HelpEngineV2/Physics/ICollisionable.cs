/*
 * A collision participant: a bounding rectangle plus flags for being checked, being notified and
 * same-type filtering.
 */
using Microsoft.Xna.Framework;

namespace HelpEngineV2.Physics
{
   public interface ICollisionable
   {
       bool CollisionEnabled { get; set; }

       bool NeedCallMethod { get; set; }

       bool OnlyCollisionDifferent { get; set; }

       Rectangle Bounding { get; }

       void OnCollision(ICollisionable other);
   }
}
