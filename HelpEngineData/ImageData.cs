/*
 * A named region of a texture with a draw origin; Source may be null. Clone makes a shallow copy
 * that shares the same texture object.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace HelpEngineData
{
    public class ImageData
    {
        public string ImageName;
        public Texture2D Picture { get; set; }
        public Vector2 Origin;

        public Rectangle? Source;

        public ImageData Clone()
        {
            ImageData data = new ImageData();
            data.ImageName = this.ImageName;
            data.Origin = this.Origin;
            data.Picture = this.Picture;
            data.Source = this.Source;
            return data;
        }
    }
}
