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

            float temp = 5f / Content.Width;
            Scale -= temp;
            Position.X += Content.Width * (temp / 2);
            Position.Y += Content.Height * (temp / 2);

            base.OnPressed(e);
        }

        protected override void OnReleased(TouchEvenArgs e)
        {
            Scale = preScale;
            Position = prePosition;
            base.OnReleased(e);
        }
    }
}
