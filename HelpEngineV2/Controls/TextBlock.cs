/*
 * A text control that draws a string with a SpriteFont. Its Width and Height are cached from
 * MeasureString whenever the Text setter changes the value and a font is present. Draw does
 * nothing until font and text are both set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.Controls
{
    public class TextBlock : UIElement
    {
        private string _Text;
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                // Assigning the same string again skips the remeasure.
                if (_Text != value)
                {
                    _Text = value;
                    OnTextChanged();
                }
            }
        }

        /// <summary>
        /// Reports the size measured at the last text change, and zero before any measurement.
        /// </summary>
        public override float Height
        {
            get { return _Height; }
        }

        public override float Width
        {
            get { return _Width; }
        }

        public SpriteFont Font { get; set; }

        public TextBlock()
        {
            this.Visible = true;
        }

        public TextBlock(string fontName) : this()
        {
            // The font is set before the three-argument constructor assigns the text, so the
            // initial text gets measured.
            this.Font = AssetManager.GetFont(fontName); 
        }

        public TextBlock(string fontName,string text)
            : this(fontName)
        {
            this.Text = text;
        }

        float _Height;
        float _Width;

        public override void Draw(SpriteBatch sprite, float time)
        {
            // A missing font, hidden control or null text draws nothing.
            if (Font != null && Visible && Text != null)
            {
                sprite.DrawString(Font, Text, Position, Color,
                        Rotation, Origin, Scale, Effect, Depth);
            }
        }

        void OnTextChanged()
        {
            if (Font != null)
            {
                Vector2 v2 = Font.MeasureString(_Text);
                _Width = v2.X;
                _Height = v2.Y;
            }
        }

        public override string ToString()
        {
            // Returns the current text, which may be null.
            return Text;
        }
    }
}
