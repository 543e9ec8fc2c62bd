/*
 * An abstract effect whose subclasses define updating and drawing over elapsed time.
 */
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.SceneEffect
{
    public abstract class SceneEffectBase
    {
        public abstract void Update(float time);

        public abstract void Draw(SpriteBatch sprite, float time);
    }
}
