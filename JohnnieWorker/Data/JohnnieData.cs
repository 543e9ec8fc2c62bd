/*
 * Holds a velocity vector and a wait time, built from separate x, y and time values.
 */
using Microsoft.Xna.Framework;

namespace JohnnieWorker.Data
{
    public struct JohnnieData
    {
        public Vector2 Velocity;
        public float WaitTime;

        public JohnnieData(float x, float y, float time)
        {
            Velocity = new Vector2(x, y);
            WaitTime = time;
        }
    }
}
