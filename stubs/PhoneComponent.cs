// Stand-in for the phone around the game, added by the start: it feeds the mouse's left button
// into TouchPanel as the phone's touch screen did (MonoGame DesktopGL never feeds it), and runs
// the callbacks of the Guide dialogs answered on the console, on the game thread.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace PhoneStubs
{
    /// <summary>
    /// The phone's touch screen and system dialogs on the desktop
    /// </summary>
    public class PhoneComponent : GameComponent
    {
        #region Fields
        /// <summary>
        /// TouchPanel.AddEvent(int id, TouchLocationState state, Vector2 position, bool isMouse), internal
        /// </summary>
        private static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);
        /// <summary>
        /// The left button at the previous update
        /// </summary>
        private ButtonState PreviousButton = ButtonState.Released;
        #endregion

        #region Method
        /// <summary>
        /// Initializes the stand-in for the game
        /// </summary>
        public PhoneComponent(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Feeds the mouse into TouchPanel, then runs the answered dialogs' callbacks
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            Vector2 position = new Vector2(mouse.X, mouse.Y);
            if (mouse.LeftButton == ButtonState.Pressed)
                Touch(PreviousButton == ButtonState.Released ? TouchLocationState.Pressed : TouchLocationState.Moved, position);
            else if (PreviousButton == ButtonState.Pressed)
                Touch(TouchLocationState.Released, position);
            PreviousButton = mouse.LeftButton;

            Guide.RunAnsweredCallbacks();
            base.Update(gameTime);
        }

        /// <summary>
        /// One touch event; with isMouse false each press gets a new touch id
        /// </summary>
        private static void Touch(TouchLocationState state, Vector2 position)
        {
            AddEvent.Invoke(null, new object[] { 0, state, position, false });
        }
        #endregion
    }
}
