/*
 * A floor that differs from the base floor only by tinting its rectangle image black in both
 * constructors.
 */
using Microsoft.Xna.Framework;

namespace JohnnieWorker.Role
{
    public class FallFloor : Floor
    {
        public FallFloor()
            : base()
        {
            FloorImage.Color = Color.Black;
        }
        public FallFloor(int x, int y, int w, int h)
            : base(x, y, w, h)
        {
            FloorImage.Color = Color.Black;
        }
    }
}
