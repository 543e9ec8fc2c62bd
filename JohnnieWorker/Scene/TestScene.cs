/*
 * Builds a scene with no game logic, holding two buttons: one labelled with a text block and one
 * showing the "Run" animation.
 */
using System;
using HelpEngineV2;
using HelpEngineV2.Scene;
using Microsoft.Xna.Framework;
using HelpEngineV2.Controls;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using HelpEngineV2.Input;

namespace JohnnieWorker.Scene
{
    public class TestScene : SceneBase
    {
        private Button TestButton;

        public TestScene(Game game, String name)
            : base(game, name)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            TestButton = new Button();
            TestButton.Content = new TextBlock("DefaultFont", "TESXT");
            TestButton.Position = new Vector2(100, 100);
            // The handler is empty, so clicks on this button have no effect; the second button
            // gets no Click handler at all.
            TestButton.Click += TestButton_Click;

            Button TestButton2 = new Button();
            TestButton2.Content = new HelpEngineV2.Visual.Animation(AssetManager.GetAnimationData("Run"));
            TestButton2.Position = new Vector2(200, 100);
            AddItem(TestButton2);

            AddItem(TestButton);

            base.LoadContent();
        }

        private void TestButton_Click(object sender, TouchEvenArgs e)
        {
        }

        /// <summary>
        /// This empty override replaces the base handling, so pressing back does nothing in this
        /// scene.
        /// </summary>
        protected override void OnBackButtonClick()
        {
        }
    }
}
