/*
 * A non-interactive figure drawn at 0.7 scale at a fixed position. Draw shows the Idle image until
 * IsDie is set, then the Die animation. When that animation raises Stoped, the event is passed on
 * as DieAnimationFinish with null event arguments. InitializeState clears IsDie and resets the
 * animation so it can play again.
 */
using System;
using Microsoft.Xna.Framework;
using HelpEngineV2.Visual;
using Microsoft.Xna.Framework.Graphics;

namespace JohnnieWorker.Role
{
    public class SmallJohnnie : IVisualItem
    {
        Image Idle;
        HelpEngineV2.Visual.Animation Die;

        public bool IsDie { get; set; }        

        public event EventHandler DieAnimationFinish;

        public SmallJohnnie(Vector2 position)
        {
            Idle = new Image(HelpEngineV2.AssetManager.GetImageData("Idle"));
            Die = new HelpEngineV2.Visual.Animation(HelpEngineV2.AssetManager.GetAnimationData("Die"));
            Idle.Scale = 0.7f;
            Die.Scale = 0.7f;
            Idle.Position = position;
            Die.Position = position;

            // Subscribed once in the constructor; InitializeState does not subscribe again, so
            // repeated resets add no extra handlers.
            Die.Stoped += new EventHandler(Die_Stoped);
        }

        public void InitializeState()
        {
            IsDie = false;
            Die.ResetAnimation();
        }

        #region IVisualItem 成员

        public bool Visible
        {
            get;set;
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite, float time)
        {
            if (IsDie)
            {
                Die.Draw(sprite, time);
            }
            else
            {
                Idle.Draw(sprite, time);
            }
        }

        private void Die_Stoped(object sender, EventArgs e)
        {
            if (DieAnimationFinish != null)
            {
                DieAnimationFinish(this, null);
            }
        }

        #endregion
    }
}
