/*
 * Pairs a name with a loaded texture object.
 */
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineData
{
    public class TextureSource
    {
        public string Name;
        public Texture2D Picture;
    }
}
