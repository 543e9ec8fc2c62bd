/*
 * Runs one round of the game. Johnnies are taken from a pooled queue, given spawn data from
 * JohnnieLevelData and added on a timer, while their finish and death events change the score, the
 * active count and three life icons. LoadContent builds the level and the pool once; Initialize
 * resets counters and pulls Johnnies back into the pool; StartPlay spawns the first one. After the
 * third death the game-over controls appear, a high score may be saved, and the scene freezes.
 */
using System;
using System.Collections.Generic;
using HelpEngineV2.Scene;
using JohnnieWorker.Role;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using HelpEngineV2;
using HelpEngineV2.Controls;
using HelpEngineV2.Visual;
using Microsoft.Xna.Framework.Graphics;
using JohnnieWorker.Data;
using Microsoft.Xna.Framework.GamerServices;
using HelpEngineV2.Input;

namespace JohnnieWorker.Scene
{
    public class PlayScene : SceneBase
    {
        #region Field
        /// <summary>
        /// Seconds since the last spawn, compared with stepTime, which holds the WaitTime of the
        /// most recently spawned Johnnie's data.
        /// </summary>
        float nowTime;
        float stepTime;
        /// <summary>
        /// Delay in seconds after the third death before the high-score check; it counts down with
        /// real elapsed time even after TimeFlow stops.
        /// </summary>
        float inputTime;

        Int32 score, die;

        TextBlock ScoreBlock;
        Image GameOverBlock;

        JohnnieLevelData LevelData;
        /// <summary>
        /// level is the next index into LevelData; JohnnieCount is the number of spawned Johnnies
        /// that have neither finished nor died.
        /// </summary>
        Int32 level, JohnnieCount;
        Queue<Johnnie> JohnnieQueue;

        List<SmallJohnnie> LiveList;

        /// <summary>
        /// Cleared when the last life icon finishes its death animation, which makes Update treat
        /// elapsed time as zero.
        /// </summary>
        bool TimeFlow = true;
        bool Inputed;
        Boolean Play70;

        Button Retry, Menu;

        #endregion

        #region Constructor

        public PlayScene(Game game, String name)
            : base(game, name)
        {
            JohnnieQueue = new Queue<Johnnie>();
            LiveList = new List<SmallJohnnie>();
            LevelData = new JohnnieLevelData();
        }

        #endregion

        #region Method

        public override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.State != null && e.State.Equals("play70"))
            {
                Play70 = true;
            }
            else
            {
                Play70 = false;
            }
            StartPlay();
            base.OnNavigatedTo(e);
        }

        private void StartPlay()
        {
            // Applied after Initialize has zeroed level and score, so this offset wins; index 71
            // lies past the fixed table, so every Johnnie then gets random data. ScoreBlock must
            // already exist from LoadContent.
            if (Play70)
            {
                level = 71;
                score = 70;
                ScoreBlock.Text = string.Format("Score:  {0}", score);
            }
            AddItem(GetJohnnie());
        }

        public override void Initialize()
        {
            // Copied to a list first so that RemoveItem does not alter the sequence while it is
            // being iterated.
            var johnnies = new List<Johnnie>(GetVisualItems<Johnnie>());
            foreach (Johnnie joh in johnnies)
            {
                // Every Johnnie still in the scene, dead ones included, is reset and returned to
                // the pool, because a death does not re-enqueue it.
                joh.InitializeState();
                JohnnieQueue.Enqueue(joh);
                RemoveItem(joh);
            }

            foreach (SmallJohnnie j in GetVisualItems<SmallJohnnie>())
            {
                j.InitializeState();
            }
            inputTime = 1.5f;
            JohnnieCount = 0;
            level = 0;
            score = 0;
            die = 0;
            nowTime = 0;
            stepTime = 6;
            TimeFlow = true;
            Inputed = false;

            // These controls stay null until LoadContent runs, so the checks let Initialize run
            // before content is loaded.
            if (GameOverBlock != null)
                GameOverBlock.Visible = false;

            if (Retry != null)
                Retry.Visible = false;

            if (Menu != null)
                Menu.Visible = false;

            if (ScoreBlock != null)
                ScoreBlock.Text = string.Format("Score:  {0}", score);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            ScoreBlock = new TextBlock("DefaultFont");
            ScoreBlock.Color = Color.Black;
            ScoreBlock.Position = new Vector2(128f, 10);
            ScoreBlock.Text = string.Format("Score:  {0}", score);

            GameOverBlock = AssetManager.GetImage("GameOver");
            GameOverBlock.Position = new Vector2(265, 200);
            GameOverBlock.Visible = false;

            Retry = new Button();
            Retry.Content = AssetManager.GetImage("PlayAgain");
            Retry.Position = new Vector2(60, 400);
            Retry.Click += Retry_Click;
            Retry.Visible = false;

            Menu = new Button();
            Menu.Content = AssetManager.GetImage("GoToMenu");
            Menu.Position = new Vector2(585, 400);
            Menu.Click += Menu_Click;
            Menu.Visible = false;
            InitializeJohnnie();

            //建立背景

            Image bgTop = AssetManager.GetImage("BackgroundTop");
            Image bg = AssetManager.GetImage("Background");

            PuzzleScreen bgObject = new PuzzleScreen();

            bgObject.AddItem(new PuzzleItemData("0", bgTop, Vector2.Zero));
            // Stacks body tiles below the top image while i times the tile height is under the
            // back-buffer height; with a 480-pixel buffer and 100-pixel tiles, i runs 1 to 4,
            // placing tiles at bgTop.Height plus 0, 100, 200 and 300.
            for (int i = 1; i * bg.Height < Game.GraphicsDevice.PresentationParameters.BackBufferHeight; i++)
            {
                bgObject.AddItem(new PuzzleItemData(i.ToString(), bg, new Vector2(0, bgTop.Height + (i - 1) * bg.Height)));
            }

            AddItem(bgObject);

            //Add Floor
            AddItem(new Floor(-50, 145, 215, 10));
            AddItem(new Floor(265, 145, 270, 10));
            AddItem(new Floor(635, 145, 215, 10));

            // Rows at y 145, 300 and 455 each have segments spanning x -50 to 165, 265 to 535 and
            // 635 to 850, leaving gaps at 165 to 265 and 535 to 635.
            AddItem(new Floor(-50, 300, 215, 10));
            AddItem(new Floor(265, 300, 270, 10));
            AddItem(new Floor(635, 300, 215, 10));

            AddItem(new Floor(-50, 455, 215, 10));
            AddItem(new Floor(265, 455, 270, 10));
            AddItem(new Floor(635, 455, 215, 10));

            //Add Stairs
            AddItem(new Stairs(45, 140, 20, 10));
            AddItem(new Stairs(760, 295, 20, 10));

            //Add FallBlock
            AddItem(new FallBlock(235, 125, 5, 5, AspectEnum.Left));
            AddItem(new FallBlock(605, 125, 5, 5, AspectEnum.Left));
            AddItem(new FallBlock(195, 125, 5, 5, AspectEnum.Right));
            AddItem(new FallBlock(565, 125, 5, 5, AspectEnum.Right));

            // Each gap gets a Right block near its left side (x 195, 565) and a Left block near
            // its right side (x 235, 605), 20 pixels above the floor; the bottom row has only the
            // two Left blocks.
            AddItem(new FallBlock(235, 280, 5, 5, AspectEnum.Left));
            AddItem(new FallBlock(605, 280, 5, 5, AspectEnum.Left));
            AddItem(new FallBlock(195, 280, 5, 5, AspectEnum.Right));
            AddItem(new FallBlock(565, 280, 5, 5, AspectEnum.Right));

            AddItem(new FallBlock(235, 435, 5, 5, AspectEnum.Left));
            AddItem(new FallBlock(605, 435, 5, 5, AspectEnum.Left));

            //Add Finish Wall
            AddItem(new FinishWall(0, 345, 5, 100));

            for (int i = 0; i < 3; i++)
            {
                LiveList.Add(new SmallJohnnie(new Vector2(660 + 40 * i, 20)));
                AddItem(LiveList[i]);
            }

            // Only the third icon's death animation is hooked, since it is the last life lost;
            // when it ends, time stops and the scene freezes.
            LiveList[2].DieAnimationFinish += PlayScene_DieAnimationFinish;

            //Add MenuItem
            AddItem(ScoreBlock);
            AddItem(GameOverBlock);
            AddItem(Retry);
            AddItem(Menu);

            base.LoadContent();
        }

        private void Menu_Click(object sender, TouchEvenArgs e)
        {
            AssetManager.GetSoundEffect("Button").Play();
            GoToMenu();
        }

        private void Retry_Click(object sender, TouchEvenArgs e)
        {
            AssetManager.GetSoundEffect("Button").Play();
            this.Initialize();
            this.StartPlay();
        }

        private void InitializeJohnnie()
        {
            // Builds the pool of 20 Johnnies once. Each starts with the first table entry, which
            // GetJohnnie replaces on spawn, and the handlers attached here stay for the life of
            // the scene.
            for (int i = 0; i < 20; i++)
            {
                var data = LevelData[0];
                Johnnie joh = new Johnnie(data);
                joh.Position = new Vector2(780, 145);
                joh.OnFinish += johnnie_OnFinish;
                joh.OnDied += johnnie_OnDied;
                JohnnieQueue.Enqueue(joh);
            }
        }

        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            var delta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Game-over delay: after the third death, wait inputTime seconds, then run the
            // high-score check once, guarded by Inputed.
            if (die >= 3)
            {
                if (inputTime > 0)
                {
                    inputTime -= delta;
                }
                else
                {
                    if (!Inputed)
                    {
                        Inputed = true;
                        CheckTopScore();
                    }
                }
            }

            // Zeroed only after the countdown above, so stopped time halts the spawn timer but not
            // the game-over delay.
            if (!TimeFlow)
                delta = 0;

            nowTime += delta;
            // Spawns when the last spawn's wait has passed, or at once when no Johnnie is active;
            // with a WaitTime of 3 at the 30 updates per second set in Game1, the next spawn comes
            // about 90 updates later.
            if (nowTime > stepTime || JohnnieCount == 0)
            {
                nowTime = 0;
                AddItem(GetJohnnie());
            }

            base.Update(gameTime);
        }

        private void PlayScene_DieAnimationFinish(object sender, EventArgs e)
        {
            TimeFlow = false;
            Freezed = true;
        }

        private void LostJohnnie()
        {
            // The guard keeps deaths after the third from indexing past the three life icons,
            // while die still counts them.
            if (die < 3)
                LiveList[die].IsDie = true;
            die++;
            if (die >= 3)
            {
                GameOverBlock.Visible = true;
                Retry.Visible = true;
                Menu.Visible = true;
            }
        }

        private void CheckTopScore()
        {
            if (score > Cookie.TopScore)
            {
                // Guide calls fail while another Guide dialog is open, so the prompt is skipped in
                // that case.
                if (!Guide.IsVisible)
                {
                    Guide.BeginShowKeyboardInput(Microsoft.Xna.Framework.PlayerIndex.One, "Enter your name", "High score", "", InputCallback, null);
                }
            }
        }

        private void InputCallback(IAsyncResult ar)
        {
            // EndShowKeyboardInput returns null when the player cancels, which leaves the stored
            // record unchanged.
            String name = Guide.EndShowKeyboardInput(ar);
            if (name != null)
            {
                Cookie.TopScore = score;
                Cookie.Name = name;
                Cookie.SaveScore();
            }
        }

        private Johnnie GetJohnnie()
        {
            if (JohnnieQueue.Count > 0)
            {
                // The index advances only when a Johnnie is actually spawned, and this entry's
                // WaitTime becomes the delay before the next spawn.
                var data = LevelData[level++];

                stepTime = data.WaitTime;
                Johnnie joh = JohnnieQueue.Dequeue();
                joh.InitializeState();
                this.JohnnieCount++;
                joh.SetData(data);
                // x 880 is past the right edge of the 800-pixel back buffer set in Game1.
                joh.Position = new Vector2(880, 100);
                return joh;
            }

            return null;
        }

        private void GoToMenu()
        {
            SceneManager.Navigate("Menu", null, new Flow(Game, new FlowSetting(400, 0, FlowAspectEnum.Buttom)));
        }

        private void johnnie_OnDied(Johnnie obj)
        {
            // A dead Johnnie is not returned to the pool; Initialize collects it on the next
            // reset.
            JohnnieCount--;
            LostJohnnie();
        }

        private void johnnie_OnFinish(Johnnie obj)
        {
            score++;

            JohnnieCount--;
            JohnnieQueue.Enqueue(obj);

            ScoreBlock.Text = string.Format("Score:  {0}", score);
        }

        protected override void OnBackButtonClick()
        {
            // During play the back button asks for confirmation; once the game-over image is
            // shown, it goes straight to the menu.
            if (!GameOverBlock.Visible)
            {
                String Title = "Back to Menu";
                String Text = "Do you want to back to Menu?";

                List<String> Buttons = new List<String>();
                Buttons.Add("Yes");
                Buttons.Add("No");

                // Focus starts on button index 1, "No", and the scene stays frozen until
                // BackButtonCallback runs.
                Guide.BeginShowMessageBox(Title, Text, Buttons, 1, MessageBoxIcon.Alert, BackButtonCallback, null);
                Freezed = true;
                return;
            }
            GoToMenu();
        }


        public void BackButtonCallback(IAsyncResult ar)
        {
            var result = Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(ar);
            // The result is the index of the pressed button, so 0 is "Yes"; a cancelled box
            // returns null, which is not 0, so it unfreezes the scene just as "No" does.
            if (result == 0)
            {
                GoToMenu();
                return;
            }
            Freezed = false;

        }
        #endregion
    }
}
