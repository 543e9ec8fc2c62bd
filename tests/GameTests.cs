/*
 * Plays Game1 through Play and checks the game from the player's side: the menu, loading assets,
 * transitions, jumping, falling, scoring, game over, the saved best score, replay, the other-apps
 * page and the Back key. Each test runs inside Play.Run on the game thread. The helpers read the
 * play scene's one score TextBlock and one game-over Image, and drive a run that scores once and
 * then stops jumping. Touch coordinates are screen points on buttons or workers.
 */
using System.Linq;
using System.Reflection;
using HelpEngineData;
using HelpEngineV2;
using HelpEngineV2.Controls;
using HelpEngineV2.Scene;
using HelpEngineV2.Visual;
using JohnnieWorker.Data;
using JohnnieWorker.Role;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace JohnnieWorker.Tests
{
    /// <summary>
    /// One test for each thing the game does, played as a player plays it: through Game1 started as the Program starts it
    /// </summary>
    public class GameTests
    {
        static string Score(Play play)
        {
            // Single throws when the scene has no TextBlock or several, so the test fails instead
            // of picking one.
            return play.Scene.GetVisualItems<TextBlock>().Single().Text;
        }

        static bool GameOver(Play play)
        {
            // The play scene's only Image is the game-over picture, and its Visible flag means
            // game over.
            return play.Scene.GetVisualItems<Image>().Single().Visible;
        }

        /// <summary>
        /// A run where the first worker scores a point and the next ones are left to die
        /// </summary>
        static void ScoreOneThenLose(Play play)
        {
            play.StartRun();
            // jumpAt is always true, so any worker standing still is tapped until the first one
            // finishes; after that Until taps nothing and the workers walk until game over.
            play.Jumping(j => true, () => play.Finished.Count == 1, 40);
            play.Until(() => GameOver(play), 60);
        }

        [Fact]
        public void StartShowsTheMenu()
        {
            Play.Run(play =>
            {
                // The menu's TextBlock is null while no best score is saved.
                play.Frames(3);
                Assert.Equal("Menu", play.Scene.Name);
                Assert.Equal(3, play.Scene.GetVisualItems<Button>().Count());
                Assert.Null(play.Scene.GetVisualItems<TextBlock>().Single().Text);

                // Started again on the scene shown, the menu stays shown
                SceneManager.StartScene("Menu", null);
                // After the shown scene is started again, it must stay current and stay among the
                // game's components.
                play.Frames(1);
                Assert.Equal("Menu", play.Scene.Name);
                Assert.Contains(play.Scene, play.Game.Components);
            });
        }

        [Fact]
        public void TheAssetFileHandsOutEachAssetAsTheListGaveIt()
        {
            Play.Run(play =>
            {
                // A list line whose name does not match its ImageName fails here.
                foreach (string name in new[] { "Background", "BackgroundTop", "Play", "PlayBegin70", "PlayBegin70Disabled",
                    "OtherApp", "Johnnie", "JohnnieTitle", "WorkerTitle", "MyComicPhotoFree", "SeparateGarbage", "FallBall",
                    "GameOver", "PlayAgain", "GoToMenu", "Floor", "Stairs", "Idle" })
                    Assert.Equal(name, AssetManager.GetImageData(name).ImageName);
                ImageData stairs = AssetManager.GetImageData("Stairs");
                // Assert.Same proves the image holds the very texture object that AssetManager
                // hands out under that name.
                Assert.Same(AssetManager.GetTexture2D("Stairs"), stairs.Picture);
                Assert.Equal(new Vector2(20, 0), stairs.Origin);
                // Stairs has no rectangle, so it uses the whole texture, while Floor's line gives
                // one.
                Assert.Null(stairs.Source);
                Assert.Equal(new Rectangle(0, 0, 8, 8), AssetManager.GetImageData("Floor").Source);

                foreach (string name in new[] { "Run", "Die", "Fall", "Squat", "Climb", "Jump1", "Jump2", "Jump3", "Jump4", "Jump5", "Jump6" })
                    Assert.Equal(name != "Die", AssetManager.GetAnimationData(name).IsLoop);
                AnimationData run = AssetManager.GetAnimationData("Run");
                Assert.Same(AssetManager.GetTexture2D("Run"), run.Picture);
                Assert.Equal(2, run.FrameCount);
                // Checks one whole frame, its rectangle, 150 ms stay and origin (25, 0), after
                // import, writing and reading.
                Assert.Equal(new Rectangle(0, 0, 50, 60), run[1].Source);
                Assert.Equal(150, run[1].StayMilliseconds);
                Assert.Equal(new Vector2(25, 0), run[1].Origin);
                Assert.Equal(3, AssetManager.GetAnimationData("Die").FrameCount);

                foreach (string name in new[] { "Jump", "Die", "Fall", "Finish", "Button" })
                    Assert.Equal(0.1, AssetManager.GetSoundEffect(name).Duration.TotalSeconds, 2);
                SpriteFont font = AssetManager.GetFont("DefaultFont");
                Assert.Equal('?', font.DefaultCharacter);
                // A character the font lacks measures as DefaultCharacter '?', so "Jé" is as wide
                // as "J?".
                Assert.Equal(font.MeasureString("J?"), font.MeasureString("J\u00e9"));
            });
        }

        [Fact]
        public void PlaySlidesTheMenuOutAndSendsWorkersAtTheLevelsPace()
        {
            Play.Run(play =>
            {
                // (470, 183) is the Play button; the touch adds one Flow component for the
                // transition.
                play.Touch(470, 183);
                Flow flow = Assert.Single(play.Game.Components.OfType<Flow>());
                play.Seconds(2.2);
                Assert.Equal("Play", play.Scene.Name);
                Assert.Empty(play.Game.Components.OfType<Flow>());
                foreach (string screen in new[] { "from", "to" })
                    Assert.True(((RenderTarget2D)typeof(Flow).GetField(screen, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(flow)).IsDisposed);
                Assert.Single(play.Workers);
                // One level-0 wait plus a tenth of a second later, a second worker has been sent.
                play.Seconds(new JohnnieLevelData()[0].WaitTime + 0.1);
                Assert.Equal(2, play.Workers.Count());
            });
        }

        [Fact]
        public void TouchingAWorkerOnAFloorMakesHimJump()
        {
            Play.Run(play =>
            {
                play.StartRun();
                Johnnie worker = play.Workers.Single();
                // Waits at most one second for him to stand at y 85, then taps 30 points below his
                // position, the same offset Jumping uses.
                play.Until(() => worker.Position.Y == 85, 1);
                play.Touch(worker.Position.X, worker.Position.Y + 30);
                play.Frames(3);
                // Three frames after the tap he is above y 70, so he has left the floor.
                Assert.True(worker.Position.Y < 70);
            });
        }

        [Fact]
        public void AWorkerStopsAtAnEdgeFallsAfterTwoSecondsGoesDownTheStairsAndDiesDroppingAFloor()
        {
            Play.Run(play =>
            {
                play.StartRun();
                Johnnie worker = play.Workers.Single();
                // Taps only while he is above y 100, until he reaches y 240 at x 55.
                play.Jumping(j => j.Position.Y < 100, () => worker.Position.Y == 240, 20);
                Assert.Equal(55, worker.Position.X);
                play.Until(() => worker.Position.X > 100, 2);
                play.Until(() => Stopped(play, worker), 5);
                Vector2 edge = worker.Position;
                // He stops at an edge between x 165 and 200; 1.9 s later he is still there and
                // alive, and within three more seconds he falls and dies.
                Assert.InRange(edge.X, 165, 200);
                play.Seconds(1.9);
                Assert.Equal(edge, worker.Position);
                Assert.Empty(play.Died);
                play.Until(() => play.Died.Contains(worker), 3);
                Assert.Equal(395, worker.Position.Y);
                // He ends at y 395, and the first life is marked dead.
                Assert.True(play.Scene.GetVisualItems<SmallJohnnie>().First().IsDie);
            });
        }

        static bool Stopped(Play play, Johnnie worker)
        {
            // Advances the game one frame, so inside Until each check costs a frame on top of
            // Until's own, and the 5 s limit covers up to about 10 s of play.
            Vector2 before = worker.Position;
            play.Frames(1);
            return worker.Position == before;
        }

        [Fact]
        public void AWorkerAtTheFinishWallScoresAPoint()
        {
            Play.Run(play =>
            {
                play.StartRun();
                // The score text has two spaces after the colon and is compared exactly.
                Assert.Equal("Score:  0", Score(play));
                play.Jumping(j => true, () => play.Finished.Count == 1, 40);
                Assert.Equal("Score:  1", Score(play));
                // The finishing worker ends at the left wall near the bottom, at x 0 to 30 and y
                // 390 to 400.
                Assert.InRange(play.Finished[0].Position.X, 0, 30);
                Assert.InRange(play.Finished[0].Position.Y, 390, 400);
            });
        }

        [Fact]
        public void TheThirdDeathEndsTheGameAndTheLastLifesAnimationFreezesIt()
        {
            Play.Run(play =>
            {
                play.StartRun();
                // With no touches, the workers walk until they die; two deaths leave the game
                // running.
                play.Until(() => play.Died.Count == 2, 20);
                Assert.False(GameOver(play));
                play.Until(() => play.Died.Count == 3, 30);
                Assert.True(GameOver(play));
                Assert.All(play.Scene.GetVisualItems<Button>(), button => Assert.True(button.Visible));
                Assert.All(play.Scene.GetVisualItems<SmallJohnnie>(), life => Assert.True(life.IsDie));
                play.Seconds(1);
                // A worker still alive one second after game over must not move during the next
                // second.
                Johnnie walking = play.Workers.First(j => !play.Died.Contains(j));
                Vector2 frozen = walking.Position;
                play.Seconds(1);
                Assert.Equal(frozen, walking.Position);
            });
        }

        [Fact]
        public void ABetterScoreAsksANameSavesItAndTheMenuShowsItAfterARestart()
        {
            Play.Run(play =>
            {
                ScoreOneThenLose(play);
                play.Seconds(2);
                // On the first run, standard input is empty, so the name dialog gets no answer;
                // after a restart the menu shows no best score.
                Assert.Contains("Enter your name", play.Printed);
                play.Restart();
                Assert.Null(play.Scene.GetVisualItems<TextBlock>().Single().Text);

                ScoreOneThenLose(play);
                // On the second run, the typed name answers the dialog, and after a restart the
                // menu text is compared exactly as the game writes it.
                play.Input("Tester\n");
                play.Seconds(2);
                play.Restart();
                Assert.Equal("Bast score: 1\r\n             by Tester", play.Scene.GetVisualItems<TextBlock>().Single().Text);
            });
        }

        [Fact]
        public void PlayAgainResetsScoreLivesAndWorkers()
        {
            Play.Run(play =>
            {
                ScoreOneThenLose(play);
                // (137, 430) is Play again: score and lives are reset, and the one new worker
                // walks.
                play.Touch(137, 430);
                Assert.False(GameOver(play));
                Assert.Equal("Score:  0", Score(play));
                Assert.All(play.Scene.GetVisualItems<SmallJohnnie>(), life => Assert.False(life.IsDie));
                Johnnie worker = play.Workers.Single();
                Vector2 start = worker.Position;
                play.Seconds(1);
                Assert.NotEqual(start, worker.Position);
            });
        }

        [Fact]
        public void MenuAfterGameOverGoesBackToTheMenu()
        {
            Play.Run(play =>
            {
                play.StartRun();
                play.Until(() => GameOver(play), 60);
                // (662, 430) is the Menu button; it starts one Flow, and the menu is current 1.5 s
                // later.
                play.Touch(662, 430);
                Assert.Single(play.Game.Components.OfType<Flow>());
                play.Seconds(1.5);
                Assert.Equal("Menu", play.Scene.Name);
            });
        }

        [Fact]
        public void PlayFrom70IsEnabledOnlyAboveABestOf70AndStartsAt70()
        {
            Play.Run(play =>
            {
                foreach (int best in new[] { 70, 71 })
                {
                    // Saves a best score of 70, then 71, and restarts so the menu reads it; (520,
                    // 295) starts play only for 71.
                    Cookie.TopScore = best;
                    Cookie.SaveScore();
                    play.Restart();
                    play.Touch(520, 295);
                    play.Seconds(2.2);
                    Assert.Equal(best > 70 ? "Play" : "Menu", play.Scene.Name);
                }
                // The run from 70 begins at score 70 with one worker.
                Assert.Equal("Score:  70", Score(play));
                Assert.Single(play.Workers);
            });
        }

        [Fact]
        public void OtherAppsShowsThreeAppsThatOpenTheirMarketplacePages()
        {
            Play.Run(play =>
            {
                // (621, 425) opens the other-apps page; each of the three touches below prints its
                // app's marketplace id.
                play.Touch(621, 425);
                play.Seconds(2.2);
                Assert.Equal("OtherApp", play.Scene.Name);
                Assert.Equal("JohnnieWorker\r\nVersion 1.0", play.Scene.GetVisualItems<TextBlock>().Single().Text);
                play.Touch(420, 125);
                play.Touch(530, 245);
                play.Touch(480, 365);
                Assert.Contains("MY_COMIC_PHOTO_APP_ID", play.Printed);
                Assert.Contains("SEPARATE_GARBAGE_APP_ID", play.Printed);
                Assert.Contains("FALL_BALL_APP_ID", play.Printed);
            });
        }

        [Fact]
        public void BackQuitsOnTheMenuAndReturnsFromOtherApps()
        {
            Play.Run(play =>
            {
                // A scene loaded again under its name takes the place of the first one, and works as it
                SceneManager.LoadScene(new JohnnieWorker.Scene.OtherAppScene(play.Game, "OtherApp"));
                play.Touch(621, 425);
                play.Seconds(2.2);
                // Key holds a key for two frames and releases it for one, so the second Back lands
                // while the menu slides in.
                play.Key(Keys.Escape);
                // Back again while the menu slides in is not a second way there
                play.Key(Keys.Escape);
                play.Seconds(2.2);
                Assert.Equal("Menu", play.Scene.Name);
                // On the menu, Back sets the game's exit flag, which Exiting reads by reflection.
                Assert.False(play.Exiting);
                play.Key(Keys.Escape);
                Assert.True(play.Exiting);
            });
        }

        [Fact]
        public void BackDuringARunAsksAndYesGoesToTheMenuNoGoesOn()
        {
            Play.Run(play =>
            {
                play.StartRun();
                Johnnie worker = play.Workers.Single();
                // The queued answers go to the two dialogs in turn: 1 lets the run go on, and 0
                // goes to the menu.
                play.Input("1\n0\n");
                play.Key(Keys.Escape);
                Assert.Contains("Back to Menu", play.Printed);
                Vector2 frozen = worker.Position;
                play.Seconds(1);
                // After the first answer, the worker keeps moving.
                Assert.NotEqual(frozen, worker.Position);
                play.Key(Keys.Escape);
                play.Seconds(2.5);
                // The second Back takes answer 0, and the menu appears within 2.5 s.
                Assert.Equal("Menu", play.Scene.Name);
            });
        }

        [Fact]
        public void BackAfterGameOverGoesToTheMenu()
        {
            Play.Run(play =>
            {
                play.StartRun();
                play.Until(() => GameOver(play), 60);
                play.Key(Keys.Escape);
                play.Seconds(1.5);
                // After game over, Back leads to the menu within 1.5 s.
                Assert.Equal("Menu", play.Scene.Name);
            });
        }
    }
}
