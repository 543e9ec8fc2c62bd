/*
 * Shrinks the button slightly while pressed and restores its earlier position and scale on
 * release, so presses give visual feedback.
 */
using HelpEngineV2.Input;
using Microsoft.Xna.Framework;

namespace HelpEngineV2.Controls
{
    public class Button : ButtonBase
    {
        public Button()
            :base()
        {
            
        }

        Vector2 prePosition;
        float preScale;

        protected override void OnPressed(TouchEvenArgs e)
        {
            prePosition = Position;
            preScale = Scale;

            // The drawn width drops by about five pixels, and the offset keeps it centred; e.g.
            // Width 100 gives shrink 0.05, so X moves by 2.5.
            float shrink = 5f / Content.Width;
            Scale -= shrink;
            Position.X += Content.Width * (shrink / 2);
            Position.Y += Content.Height * (shrink / 2);

            base.OnPressed(e);
        }

        protected override void OnReleased(TouchEvenArgs e)
        {
            // Restoring the saved values rather than adding the shrink back means repeated presses
            // never accumulate.
            Scale = preScale;
            Position = prePosition;
            base.OnReleased(e);
        }
    }
}
