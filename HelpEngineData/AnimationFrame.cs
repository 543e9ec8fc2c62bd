/*
 * One animation frame: texture region, draw origin and display time in milliseconds.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace HelpEngineData
{
    public class AnimationFrame
    {
        public Rectangle Source;
        public Vector2 Origin;
        public float StayMilliseconds;
    }
}
