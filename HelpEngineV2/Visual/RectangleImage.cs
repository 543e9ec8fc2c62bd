/*
 * An image drawn stretched into the Rect destination rectangle instead of placed by position and
 * scale.
 */
using HelpEngineData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.Visual
{
    public class RectangleImage : Image
    {
        public Rectangle Rect;

        public RectangleImage(ImageData data)
            : base(data)
        {
        }

        public override void Draw(SpriteBatch sprite, float time)
        {
            // The rectangle overload uses the destination size, so Scale is ignored here, while
            // ImageData supplies texture, source and origin.
            if (Visible)
                sprite.Draw(ImageData.Picture, Rect, ImageData.Source, Color,
                    Rotation, ImageData.Origin, Effect, Depth);
        }
    }
}
