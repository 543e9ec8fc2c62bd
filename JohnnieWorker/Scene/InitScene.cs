/*
 * Declares a game component whose Initialize, Update and Draw only call DrawableGameComponent's
 * versions; unlike the other scenes it does not derive from SceneBase.
 */
using HelpEngineV2.Scene;
using Microsoft.Xna.Framework;

namespace JohnnieWorker.Scene
{
    public class InitScene : DrawableGameComponent
    {
        public InitScene(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
