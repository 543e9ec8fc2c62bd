/*
 * These xUnit tests fix the game's rules by observable behaviour: how level data extends past its
 * scripted workers, which overlapping items the collision manager pairs, when a button clicks,
 * that presented text produces pixels, how a touch is routed, that a held Back acts once, and that
 * a worker who falls off dies. Pure-logic checks build their subjects directly with small fake
 * types that record what they receive. Checks that need a graphics device, real input or a running
 * scene go through Play.Run and drive the game with its helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using HelpEngineV2.Controls;
using HelpEngineV2.Input;
using HelpEngineV2.Physics;
using HelpEngineV2.Visual;
using JohnnieWorker.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace JohnnieWorker.Tests
{
    /// <summary>
    /// The rules that the game rests on
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void PastItsScriptedWorkersTheLevelMakesUpFastOnesAndSometimesASlowOne()
        {
            JohnnieLevelData level = new JohnnieLevelData();
            int scripted = level.JohnnieLevel.Count;
            // For an index inside the scripted list, the indexer gives back that scripted worker's
            // velocity, checked here on the last one.
            Assert.Equal(level.JohnnieLevel[scripted - 1].Velocity, level[scripted - 1].Velocity);
            // ToList reads the indexer once per index, so all three assertions below judge the
            // same 500 generated workers.
            IEnumerable<JohnnieData> made = Enumerable.Range(scripted, 500).Select(i => level[i]).ToList();
            // A generated speed is either exactly 100 or from 170 up to, but not including, 200.
            Assert.All(made, data => Assert.True(data.Velocity.X == 100 || (data.Velocity.X >= 170 && data.Velocity.X < 200)));
            Assert.All(made, data => Assert.InRange(data.WaitTime, 1, 4));
            // Across 500 generated workers, at least one must have the speed of 100.
            Assert.Contains(made, data => data.Velocity.X == 100);
        }

        /// <summary>
        /// A fake collidable with a 10×10 box starting at x that records every item it is called
        /// back with.
        /// </summary>
        class Thing : ICollisionable
        {
            public List<ICollisionable> Hits = new List<ICollisionable>();
            public bool CollisionEnabled { get; set; }
            public bool NeedCallMethod { get; set; }
            public bool OnlyCollisionDifferent { get; set; }
            public Rectangle Bounding { get; set; }

            public Thing(int x)
            {
                // By default it collides, wants callbacks and only collides with items of a
                // different type.
                CollisionEnabled = NeedCallMethod = OnlyCollisionDifferent = true;
                Bounding = new Rectangle(x, 0, 10, 10);
            }

            public void OnCollision(ICollisionable other)
            {
                Hits.Add(other);
            }
        }

        /// <summary>
        /// Exists only to have a runtime type different from Thing.
        /// </summary>
        class OtherThing : Thing
        {
            public OtherThing(int x) : base(x) { }
        }

        [Fact]
        public void CollisionsPairOverlappingItemsOfDifferentTypesAndCallThoseThatAskForIt()
        {
            // Boxes span x 0–10, 5–15, 5–15, 2–12 and 50–60, so first overlaps same, other and
            // silent, and away overlaps nothing.
            Thing first = new Thing(0), same = new Thing(5), other = new OtherThing(5), silent = new OtherThing(2), away = new OtherThing(50);
            // silent still overlaps first but asks for no callback.
            silent.NeedCallMethod = false;
            CollisionManager manager = new CollisionManager();
            foreach (Thing thing in new[] { first, same, other, silent, away })
                manager.AddItem(thing);
            manager.Update(0);
            // same is left out because it is also a Thing, and the hits arrive in the order the
            // items were added.
            Assert.Equal(new ICollisionable[] { other, silent }, first.Hits);
            Assert.DoesNotContain(first, same.Hits);
            // silent overlaps other as well, but both are OtherThing, and it asked for no
            // callback.
            Assert.Empty(silent.Hits);
            Assert.Empty(away.Hits);

            first.Hits.Clear();
            // A disabled item gets no callbacks even though its box still overlaps others.
            first.CollisionEnabled = false;
            manager.Update(0);
            Assert.Empty(first.Hits);

            first.CollisionEnabled = true;
            // Disabling other also removes it from first's hits, not just from its own callbacks.
            other.CollisionEnabled = false;
            other.Hits.Clear();
            manager.Update(0);
            Assert.Equal(new ICollisionable[] { silent }, first.Hits);
            Assert.Empty(other.Hits);
        }

        /// <summary>
        /// Gives the button a fixed 100×50 content size.
        /// </summary>
        class Box : VisualItem
        {
            public override float Width { get { return 100; } }
            public override float Height { get { return 50; } }
        }

        /// <summary>
        /// Presses and then releases one touch id, possibly at two different points.
        /// </summary>
        static void Tap(Button button, int id, Vector2 down, Vector2 up)
        {
            button.TouchAction(new TouchEvenArgs(0, new TouchLocation(id, TouchLocationState.Pressed, down)));
            button.TouchAction(new TouchEvenArgs(0, new TouchLocation(id, TouchLocationState.Released, up)));
        }

        [Fact]
        public void AButtonClicksOnlyOnATouchPressedAndReleasedInsideItWhileEnabledAndShown()
        {
            int clicks = 0;
            Button button = new Button();
            button.Content = new Box();
            // The button covers x 100–200 and y 100–150, so (150, 120) is inside and (300, 300) is
            // outside.
            button.Position = new Vector2(100, 100);
            button.Click += (sender, e) => clicks++;
            Vector2 inside = new Vector2(150, 120), outside = new Vector2(300, 300);

            Tap(button, 1, inside, inside);
            Assert.Equal(1, clicks);
            // A tap must not move the button.
            Assert.Equal(new Vector2(100, 100), button.Position);
            // Each tap uses a new id, so no earlier touch can count toward a click; leaving or
            // entering between press and release gives none.
            Tap(button, 2, inside, outside);
            Tap(button, 3, outside, inside);
            Assert.Equal(1, clicks);
            button.IsEnabled = false;
            // A disabled button, and below a hidden one, ignore a full tap inside.
            Tap(button, 4, inside, inside);
            button.IsEnabled = true;
            button.Visible = false;
            Tap(button, 5, inside, inside);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void TextShownInAContentPresenterIsDrawnInTheDefaultFont()
        {
            Play.Run(play =>
            {
                GraphicsDevice device = play.Game.GraphicsDevice;
                // A 100×40 target cleared to transparent, so any pixel with alpha above zero was
                // drawn by the presenter.
                RenderTarget2D target = new RenderTarget2D(device, 100, 40);
                SpriteBatch sprite = new SpriteBatch(device);
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                sprite.Begin();
                new ContentPresenter { Content = "Play" }.Draw(sprite, 0);
                sprite.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[100 * 40];
                // Read only after the target is unset, so the drawing is in it.
                target.GetData(pixels);
                Assert.Contains(pixels, pixel => pixel.A > 0);
            });
        }

        /// <summary>
        /// Records each touch state it is given and marks the touch handled when Handles is set.
        /// </summary>
        class Finger : ITouchable
        {
            public bool Handles;
            public List<TouchLocationState> Seen = new List<TouchLocationState>();
            public bool CanTouch { get { return true; } }

            public void TouchAction(TouchEvenArgs e)
            {
                Seen.Add(e.TouchLocation.State);
                e.Handled = Handles;
            }
        }

        [Fact]
        public void InputHandsATouchOnUntilOneHandlesItThenIgnoresTheRestOfThatTouch()
        {
            Play.Run(play =>
            {
                // Items get a touch in the order they were added.
                Finger passes = new Finger(), handles = new Finger { Handles = true }, last = new Finger();
                InputManager input = new InputManager();
                input.AddItem(passes);
                input.AddItem(handles);
                input.AddItem(last);

                Play.Finger(TouchLocationState.Pressed, 10, 10);
                input.Update(0);
                Play.Finger(TouchLocationState.Moved, 20, 10);
                input.Update(0);
                Play.Finger(TouchLocationState.Released, 20, 10);
                input.Update(0);
                // Once handles took the press, the Moved and Released of that same touch reach no
                // item at all.
                Assert.Equal(new[] { TouchLocationState.Pressed }, passes.Seen);
                Assert.Equal(new[] { TouchLocationState.Pressed }, handles.Seen);
                // last never sees the press, because the item before it handled it.
                Assert.Empty(last.Seen);

                Play.Finger(TouchLocationState.Pressed, 10, 10);
                input.Update(0);
                // A new press is a new touch, so it reaches handles again.
                Assert.Equal(2, handles.Seen.Count);
            });
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport("libSDL2-2.0.so.0")]
        static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_JoystickUpdate();

        [Fact]
        public void BackHeldThroughATransitionActsOnce()
        {
            Play.Run(play =>
            {
                // After the same touch and wait, Escape held for 90 must return to Menu without
                // exiting the game.
                play.Touch(621, 425);
                play.Seconds(2.2);
                play.Key(Keys.Escape, 90);
                Assert.Equal("Menu", play.Scene.Name);
                Assert.False(play.Exiting);

                // The phone's Back button, as a game controller's: a virtual one in the SDL that MonoGame loaded,
                // its buttons in SDL's order (Back is 4)
                play.Touch(621, 425);
                play.Seconds(2.2);
                // Points this assembly's SDL imports at the library handle MonoGame holds in its
                // internal Sdl type, so they act on the SDL the game uses.
                NativeLibrary.SetDllImportResolver(typeof(RuleTests).Assembly, (name, assembly, path) =>
                    (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null));
                // A virtual joystick with 6 axes, 15 buttons and no hats.
                int index = SDL_JoystickAttachVirtual(1, 6, 15, 0);
                IntPtr pad = SDL_JoystickOpen(index);
                // Calls GamePad's non-public AddDevice so MonoGame sees the new joystick.
                typeof(GamePad).GetMethod("AddDevice", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { index });
                // The finally releases Back even if the wait throws, so the button is not left
                // held.
                try
                {
                    SDL_JoystickSetVirtualButton(pad, 4, 1);
                    SDL_JoystickUpdate();
                    play.Seconds(3);
                }
                finally
                {
                    SDL_JoystickSetVirtualButton(pad, 4, 0);
                    SDL_JoystickUpdate();
                }
                // One more frame so the release is processed before the scene is checked.
                play.Frames(1);
                Assert.Equal("Menu", play.Scene.Name);
                Assert.False(play.Exiting);
            });
        }

        [Fact]
        public void AWorkerWhoFallsOffTheLastFloorLeavesTheScreenAndDies()
        {
            Play.Run(play =>
            {
                play.StartRun();
                // Single also asserts that the run starts with exactly one worker.
                var worker = play.Workers.Single();
                play.Jumping(j => j.Position.Y < 300, () => play.Died.Contains(worker), 40);
                // The worker is only counted as dead once it is below y 600, off the screen.
                Assert.True(worker.Position.Y > 600);
            });
        }
    }
}
