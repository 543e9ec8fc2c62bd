using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using HelpEngineV2.Scene;
using JohnnieWorker.Data;
using JohnnieWorker.Role;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using PhoneStubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JohnnieWorker.Tests
{
    /// <summary>
    /// Game1 as the Program starts it, on the one thread that owns the GraphicsDevice, stepped frame
    /// by frame at its 30 frames a second; touches and keys go in where the desktop's would.
    /// </summary>
    public sealed class Play : IDisposable
    {
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        /// <summary>
        /// 333333 ticks is 33.3333 ms, one frame at 30 a second.
        /// </summary>
        static readonly TimeSpan Frame = TimeSpan.FromTicks(333333);
        static readonly MethodInfo UpdateMethod = typeof(Game).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo DrawMethod = typeof(Game).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// This is a private MonoGame method found by its signature. If it changes, this is null
        /// and Finger throws.
        /// </summary>
        static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        static Play()
        {
            // One thread for the whole process, so every test uses the thread that made the
            // GraphicsDevice. It is a background thread, so it does not keep the process alive.
            Thread thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Starts the game as on its first start, with no best score saved, runs the test on the game
        /// thread, and leaves the saved best score as it was.
        /// </summary>
        public static void Run(Action<Play> test)
        {
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                // The saved score is cleared for the test and put back even if the test throws,
                // since every exception is caught.
                string saved = ReadSavedScore();
                WriteSavedScore(null);
                TextWriter console = Console.Out;
                try
                {
                    using (Play play = new Play())
                        test(play);
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                Console.SetOut(console);
                WriteSavedScore(saved);
                done.Set();
            });
            // The error is rethrown on the test's thread with its original stack.
            done.Wait();
            if (error != null)
                error.Throw();
        }

        /// <summary>
        /// This holds every Game1 made, so none is finalized off the game thread.
        /// </summary>
        static readonly List<Game1> Started = new List<Game1>();
        public Game1 Game;
        readonly StringWriter Output = new StringWriter();
        List<Keys> Keyboard;
        readonly Dictionary<Johnnie, Vector2> LastPositions = new Dictionary<Johnnie, Vector2>();
        public readonly List<Johnnie> Died = new List<Johnnie>();
        public readonly List<Johnnie> Finished = new List<Johnnie>();
        TimeSpan Total;

        Play()
        {
            Console.SetOut(Output);
            Restart();
        }

        /// <summary>
        /// Starts the game again, as a new process: the best score is what was saved, and standard input is empty
        /// </summary>
        public void Restart()
        {
            if (Game != null)
                Dispose();
            Died.Clear();
            Finished.Clear();
            LastPositions.Clear();
            // Cookie's statics would carry over from the last game, so they go back to defaults
            // before Game1 loads what was saved.
            Cookie.TopScore = 0;
            Cookie.Name = null;
            Cookie.Play70 = false;
            Input("");
            Game = new Game1();
            Game.Components.Add(new PhoneComponent(Game));
            Game.RunOneFrame();
            // This is MonoGame's private list of pressed keys. Adding to it presses a key.
            Keyboard = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// What standard input holds for the dialogs to come
        /// </summary>
        public void Input(string lines)
        {
            Console.SetIn(new StringReader(lines));
        }

        /// <summary>
        /// The scene shown
        /// </summary>
        public SceneBase Scene
        {
            get { return Game.Components.OfType<SceneBase>().First().SceneManager.CurrentScene; }
        }

        /// <summary>
        /// What the game printed on standard output
        /// </summary>
        public string Printed
        {
            get { return Output.ToString(); }
        }

        public IEnumerable<Johnnie> Workers
        {
            get { return Scene.GetVisualItems<Johnnie>(); }
        }

        public bool Exiting
        {
            get { return (bool)typeof(Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Total += Frame;
                GameTime time = new GameTime(Total, Frame);
                UpdateMethod.Invoke(Game, new object[] { time });
                DrawMethod.Invoke(Game, new object[] { time });
                // LastPositions also marks workers already hooked, so each gets the Died and
                // Finished handlers once.
                foreach (Johnnie johnnie in Workers.Where(j => !LastPositions.ContainsKey(j)).ToList())
                {
                    johnnie.OnDied += Died.Add;
                    johnnie.OnFinish += Finished.Add;
                    LastPositions[johnnie] = johnnie.Position;
                }
            }
        }

        public void Seconds(double seconds)
        {
            // The count is rounded, e.g. 2.2 s gives 66 frames and 0.01 s gives none.
            Frames((int)Math.Round(seconds * 30));
        }

        /// <summary>
        /// Runs frames until the condition holds, at most for the seconds given
        /// </summary>
        public void Until(Func<bool> condition, double seconds)
        {
            // The condition is checked before each frame, for at most seconds * 30 frames.
            for (int i = 0; i < seconds * 30 && !condition(); i++)
                Frames(1);
            Assert.True(condition(), "not within " + seconds + " s");
        }

        /// <summary>
        /// A finger down and up at one place
        /// </summary>
        public void Touch(float x, float y)
        {
            // Press and release go in separate frames, so the game sees both.
            Finger(TouchLocationState.Pressed, x, y);
            Frames(1);
            Finger(TouchLocationState.Released, x, y);
            Frames(1);
        }

        /// <summary>
        /// A touch event as the phone's screen gives it, each press with a new id
        /// </summary>
        public static void Finger(TouchLocationState state, float x, float y)
        {
            AddEvent.Invoke(null, new object[] { 0, state, new Vector2(x, y), false });
        }

        public void Touch(Vector2 at)
        {
            Touch(at.X, at.Y);
        }

        /// <summary>
        /// A key held for the frames given
        /// </summary>
        public void Key(Keys key, int frames = 2)
        {
            Keyboard.Add(key);
            Frames(frames);
            Keyboard.Remove(key);
            // The frame with the key released lets the next Key call count as a new press.
            Frames(1);
        }

        /// <summary>
        /// Plays as a player would: each living worker standing still at an edge is tapped to jump,
        /// where jumpAt agrees; stops when done holds or after the seconds given.
        /// </summary>
        public void Jumping(Func<Johnnie, bool> jumpAt, Func<bool> done, double seconds)
        {
            for (int i = 0; i < seconds * 30 && !done(); i++)
            {
                // "Standing still" means his position equals the one stored last time round.
                Johnnie waiting = Workers.FirstOrDefault(j => !Died.Contains(j) && LastPositions[j] == j.Position && jumpAt(j));
                foreach (Johnnie johnnie in Workers)
                    LastPositions[johnnie] = johnnie.Position;
                if (waiting != null)
                    Touch(waiting.Position + new Vector2(0, 30));
                else
                    Frames(1);
            }
            Assert.True(done(), "not within " + seconds + " s");
        }

        /// <summary>
        /// From the menu: Play, through the transition
        /// </summary>
        public void StartRun()
        {
            Touch(470, 183);
            Seconds(2.2);
            Assert.Equal("Play", Scene.Name);
        }

        public void Dispose()
        {
            // This waits up to 100 frames for an open dialog to close before the game is set
            // aside.
            for (int i = 0; i < 100 && Guide.IsVisible; i++)
            {
                Thread.Sleep(10);
                Frames(1);
            }
            // Neither disposed nor let go: MonoGame 3.8.3 cannot bring sound up again once a game has shut
            // it down, and a GraphicsDevice finalized off its thread brings the process down.
            Started.Add(Game);
        }

        static string ReadSavedScore()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file stands for no saved score, and writing null deletes it.
                if (!store.FileExists("TopScore"))
                    return null;
                using (StreamReader reader = new StreamReader(store.OpenFile("TopScore", FileMode.Open)))
                    return reader.ReadToEnd();
            }
        }

        static void WriteSavedScore(string text)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (text == null)
                {
                    if (store.FileExists("TopScore"))
                        store.DeleteFile("TopScore");
                    return;
                }
                using (StreamWriter writer = new StreamWriter(store.OpenFile("TopScore", FileMode.Create)))
                    writer.Write(text);
            }
        }
    }
}
