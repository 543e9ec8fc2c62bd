/*
 * Checks every registered item against every other, pairwise, by bounding-rectangle intersection
 * and notifies the colliding parties. Each unordered pair is tested once, since j starts after i.
 * With four items that gives six tests.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace HelpEngineV2.Physics
{
    /// <summary>
    /// 检测
    /// </summary>
    public class CollisionManager
    {
        List<ICollisionable> CollisionList;

        public CollisionManager()
        {
            CollisionList = new List<ICollisionable>();
        }

        public void AddItem(ICollisionable item)
        {
            CollisionList.Add(item);
        }

        public void Reset()
        {
            CollisionList.Clear();
        }

        public void RemoveItem(ICollisionable item)
        {
            CollisionList.Remove(item);
        }

        public void Update(float time)
        {
            for (int i = 0; i < CollisionList.Count; i++)
            {
                // A disabled item at i is skipped as both the first and the second member of its
                // pairs.
                if (CollisionList[i].CollisionEnabled)
                {
                    for (int j = i + 1; j < CollisionList.Count; j++)
                    {
                        ICollisionable itemj = CollisionList[j];
                        ICollisionable itemi = CollisionList[i];

                        // The type filter reads only itemj's OnlyCollisionDifferent flag. When it
                        // is set, pairs of the same runtime type are skipped.
                        if (itemj.CollisionEnabled && (!itemj.OnlyCollisionDifferent || itemj.GetType() != itemi.GetType()))
                            if (itemi.Bounding.Intersects(itemj.Bounding))
                            {
                                // Each side is notified only if its own NeedCallMethod is true, so
                                // one item can collide silently while the other reacts.
                                if (itemi.NeedCallMethod) 
                                    itemi.OnCollision(itemj);
                                if (itemj.NeedCallMethod) 
                                    itemj.OnCollision(itemi);
                            }
                    }
                }
            }
        }
    }
}
