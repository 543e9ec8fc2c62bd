/*
 * Shows a page of buttons for other apps over the same tiled background as the menu, plus a text
 * block with the game name and version. Each button plays the Button sound and uses
 * MarketplaceDetailTask to open the phone Marketplace detail page for the content identifier set
 * in its handler. The hardware Back button returns to the Menu scene instead of exiting.
 */
using System;
using Microsoft.Xna.Framework;
using HelpEngineV2.Scene;
using HelpEngineV2.Controls;
using HelpEngineV2.Input;
using Microsoft.Phone.Tasks;
using HelpEngineV2;
using HelpEngineV2.Visual;

namespace JohnnieWorker.Scene
{
    public class OtherAppScene : SceneBase
    {
        public OtherAppScene(Game game, string name)
            : base(game, name)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            #region Back
            Image img = AssetManager.GetImage("Background");

            PuzzleScreen screen = new PuzzleScreen();
            // The same 13 strips as the menu background, starting at Y -13 in steps of 40.
            for (int i = 0; i < 13; i++)
            {
                screen.AddItem(new PuzzleItemData(i.ToString(), img, new Vector2(0, -13 + i * 40)));
            }
            #endregion

            base.AddItem(screen);

            Button MyComicPhotoButton = new Button();
            MyComicPhotoButton.Content = AssetManager.GetImage("MyComicPhotoFree");
            MyComicPhotoButton.Position = new Vector2(320, 80);
            MyComicPhotoButton.Click += new EventHandler<TouchEvenArgs>(MyComicPhoto_Click);
            base.AddItem(MyComicPhotoButton);

            Button SeparateGarbageButton = new Button();
            SeparateGarbageButton.Content = AssetManager.GetImage("SeparateGarbage");
            SeparateGarbageButton.Position = new Vector2(430, 200);
            SeparateGarbageButton.Click += new EventHandler<TouchEvenArgs>(SeparateGarbage_Click);
            base.AddItem(SeparateGarbageButton);

            Button FallBallButton = new Button();
            FallBallButton.Content = AssetManager.GetImage("FallBall");
            FallBallButton.Position = new Vector2(380, 320);
            FallBallButton.Click += new EventHandler<TouchEvenArgs>(FallBall_Click);
            base.AddItem(FallBallButton);

            TextBlock Copyright = new TextBlock("DefaultFont", "JohnnieWorker\r\nVersion 1.0");
            Copyright.Position = new Vector2(70, 55);
            Copyright.Color = Color.DarkBlue;
            base.AddItem(Copyright);

            base.LoadContent();
        }

        void SeparateGarbage_Click(object sender, TouchEvenArgs e)
        {
            // The sound is fetched from AssetManager on each click, unlike MenuScene, which keeps
            // it in its ButtonClick field.
            AssetManager.GetSoundEffect("Button").Play();
            // Show opens the Marketplace page for the identifier; the three handlers differ only
            // in that identifier.
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "SEPARATE_GARBAGE_APP_ID";
            marketplaceDetailTask.Show();
        }

        void FallBall_Click(object sender, TouchEvenArgs e)
        {
            AssetManager.GetSoundEffect("Button").Play();
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "FALL_BALL_APP_ID";
            marketplaceDetailTask.Show();
        }

        void MyComicPhoto_Click(object sender, TouchEvenArgs e)
        {
            AssetManager.GetSoundEffect("Button").Play();
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "MY_COMIC_PHOTO_APP_ID";
            marketplaceDetailTask.Show();
        }

        protected override void OnBackButtonClick()
        {
            // Navigates back with no parameter and the Left flow aspect, while MenuScene opens
            // this scene with Right.
            this.SceneManager.Navigate("Menu", null, new Flow(Game, new FlowSetting(400, 0, FlowAspectEnum.Left)));
        }
    }
}
