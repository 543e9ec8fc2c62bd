/*
 * A drawable item that exposes a visibility flag and draws with a SpriteBatch.
 */
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.Visual
{
    public interface IVisualItem
    {
        bool Visible { get; set; }

        void Draw(SpriteBatch sprite, float time);
    }
}
