/*
 * Builds the title menu and wires its buttons to scene navigation. LoadContent adds a tiled
 * background, title art, the best-score text and three buttons, reading Cookie for the score text
 * and for whether Play70 is enabled. Play and Play70 both navigate to the Play scene, the latter
 * passing "play70"; Other opens OtherApp, and the Back button exits the game.
 */
using System;
using Microsoft.Xna.Framework;
using HelpEngineV2;
using HelpEngineV2.Scene;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2.Controls;
using HelpEngineV2.Visual;
using HelpEngineV2.Input;
using Microsoft.Xna.Framework.Audio;

namespace JohnnieWorker.Scene
{
    public class MenuScene : SceneBase
    {
        public MenuScene(Game game, string name)
            : base(game, name)
        {
        }

        /// <summary>
        /// The two helpers refresh the score text and the Play70 button from Cookie; before
        /// LoadContent has created those controls they do nothing.
        /// </summary>
        public override void Initialize()
        {
            SetTopScore();
            SetPlay70();
            base.Initialize();
        }

        private SoundEffect ButtonClick;

        private HelpEngineV2.Controls.TextBlock TopScore;
        private HelpEngineV2.Controls.Button Play70;
        protected override void LoadContent()
        {
            TopScore = new TextBlock("DefaultFont");
            TopScore.Color = Color.OrangeRed;
            TopScore.Position = new Vector2(550, 120);
            TopScore.Rotation = MathHelper.ToRadians(-10);
            SetTopScore();

            Button Play = new Button();
            Play.Content = AssetManager.GetImage("Play");
            Play.Position = new Vector2(400, 148);
            Play.Click += new EventHandler<TouchEvenArgs>(Play_Click);

            Play70 = new Button();
            Play70.Content = AssetManager.GetImage("PlayBegin70");
            Play70.DisabledContent = AssetManager.GetImage("PlayBegin70Disabled");
            Play70.Position = new Vector2(430, 260);
            // Enabled only after Cookie has recorded a score above 70.
            Play70.IsEnabled = Data.Cookie.Play70;
            Play70.Click += new EventHandler<TouchEvenArgs>(Play70_Click);            

            Button Other = new Button();
            Other.Content = AssetManager.GetImage("OtherApp");
            Other.Position = new Vector2(521, 390);
            Other.Click += new EventHandler<TouchEvenArgs>(Other_Click);

            ButtonClick = AssetManager.GetSoundEffect("Button");
            
#region Back
            Image img = AssetManager.GetImage("Background");

            PuzzleScreen screen = new PuzzleScreen();
            // Thirteen background strips placed 40 apart starting at Y -13, so the last one starts
            // at Y 467.
            for (int i = 0; i < 13; i++)
            {
                screen.AddItem(new PuzzleItemData(i.ToString(), img, new Vector2(0, -13+i * 40)));
            }
#endregion
            Image JohnnieImage = AssetManager.GetImage("Johnnie");
            JohnnieImage.Position = new Vector2(70, 80);

            Image JohnnieTitle = AssetManager.GetImage("JohnnieTitle");
            JohnnieTitle.Position = new Vector2(155, 10);

            Image WorkerTitle = AssetManager.GetImage("WorkerTitle");
            WorkerTitle.Position = new Vector2(310, 60);

            AddItem(screen);
            AddItem(JohnnieTitle);
            AddItem(WorkerTitle);
            AddItem(JohnnieImage);
            AddItem(TopScore);
            AddItem(Play);
            AddItem(Play70);
            AddItem(Other);

            base.LoadContent();
        }

        private void SetTopScore()
        {
            // A zero score is treated as no record and leaves the text untouched. Otherwise the
            // text has two lines, with the stored name indented on the second under the score.
            if (TopScore != null && Data.Cookie.TopScore != 0)
            {
                TopScore.Text = string.Format("Bast score: {0}\r\n             by {1}", Data.Cookie.TopScore, Data.Cookie.Name);
            }
        }

        private void SetPlay70()
        {
            if (Play70 != null)
            {
                Play70.IsEnabled = Data.Cookie.Play70;
            }
        }

        void Other_Click(object sender, TouchEvenArgs e)
        {
            this.ButtonClick.Play();
            this.SceneManager.Navigate("OtherApp", null, new Flow(Game, new FlowSetting(400, 0, FlowAspectEnum.Right)));
        }

        void Play_Click(object sender, TouchEvenArgs e)
        {
            this.ButtonClick.Play();
            this.SceneManager.Navigate("Play", null, new Flow(Game, new FlowSetting(400, 0, FlowAspectEnum.Left)));
        }

        void Play70_Click(object sender, TouchEvenArgs e)
        {
            this.ButtonClick.Play();
            // The only difference from Play_Click is the "play70" argument, which is left for the
            // Play scene to interpret.
            this.SceneManager.Navigate("Play", "play70", new Flow(Game, new FlowSetting(400, 0, FlowAspectEnum.Left)));
        }

        /// <summary>
        /// Back on the menu leaves the game rather than navigating to another scene.
        /// </summary>
        protected override void OnBackButtonClick()
        {
            Game.Exit();
        }
    }
}
