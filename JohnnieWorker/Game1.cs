using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using HelpEngineV2.Scene;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using JohnnieWorker.Scene;

namespace JohnnieWorker
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // 333333 ticks is about 33.3 ms, so Update runs about 30 times per second.
            TargetElapsedTime = TimeSpan.FromTicks(333333);

            // Full-screen 800x480 back buffer, allowed in either landscape orientation.
            graphics.IsFullScreen = true;
            graphics.PreferredBackBufferHeight = 480;
            graphics.PreferredBackBufferWidth = 800;
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Saved scores are loaded first, before the scene manager or any scene exists.
            Data.Cookie.LoadScore();

            // The scene manager must be initialised before any LoadScene call below.
            SceneManager.InitializeSceneManager(this);

            // Assets are set up before the scenes are constructed and registered.
            HelpEngineV2.AssetManager.InitAssetManager(Content, "Asset");

            // Scenes are registered under these names; StartScene later picks one by name, so the
            // strings must match.
            SceneManager.LoadScene(new PlayScene(this, "Play"));
            SceneManager.LoadScene(new MenuScene(this, "Menu"));
            SceneManager.LoadScene(new OtherAppScene(this, "OtherApp"));
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The menu is started here, after Initialize has registered it under "Menu".
            SceneManager.StartScene("Menu", null);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The screen is cleared to white every frame before the components draw.
            GraphicsDevice.Clear(Color.White);

            base.Draw(gameTime);
        }
    }
}
