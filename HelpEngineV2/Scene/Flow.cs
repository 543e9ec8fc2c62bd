/*
 * Slide transition that moves a snapshot of the outgoing scene off screen while a snapshot of the
 * incoming scene slides into place. Initialize renders FromScene and ToScene once into two
 * back-buffer-sized render targets, so both scenes must be assigned and able to draw before it
 * runs. InitSetting places the incoming snapshot one screen away and sets velocity and
 * acceleration along the chosen direction. Update integrates both each frame and raises the
 * completion event when the incoming snapshot reaches the origin. Draw shows the outgoing snapshot
 * over the incoming one.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HelpEngineV2.Scene
{
    /// <summary>
    /// 飛行轉場
    /// </summary>
    public class Flow : TransitionScene
    {
        /// <summary>
        /// 初始化 飛行轉場物件
        /// </summary>
        public Flow(Game game ,FlowSetting setting)
            : base (game)
        {
            Setting = setting;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            Height = Game.GraphicsDevice.PresentationParameters.BackBufferHeight;
            Width = Game.GraphicsDevice.PresentationParameters.BackBufferWidth;

            from = new RenderTarget2D(Game.GraphicsDevice, Width, Height);
            to = new RenderTarget2D(Game.GraphicsDevice, Width, Height);
            

            // Each scene draws once into its own target with a new GameTime, so with zero elapsed
            // time. Resetting the target to null afterwards sends later drawing back to the back
            // buffer.
            Game.GraphicsDevice.SetRenderTarget(from);
            FromScene.Draw(new GameTime());
            Game.GraphicsDevice.SetRenderTarget(to);
            ToScene.Draw(new GameTime());
            Game.GraphicsDevice.SetRenderTarget(null);

            InitSetting();
            base.Initialize();
        }
        /// <summary>
        /// 初始化參數
        /// </summary>
        private void InitSetting()
        {
            // The incoming snapshot starts one full screen away, on the side opposite the travel
            // direction, so the two images stay edge to edge as they move together.
            FromPosition = Vector2.Zero;
            switch (Setting.Aspect)
            {
                case FlowAspectEnum.Up:
                    ToPosition = new Vector2(0, Height);
                    Velocity = -Vector2.UnitY;
                    Acceleration = -Vector2.UnitY;
                    break;
                case FlowAspectEnum.Buttom:
                    ToPosition = new Vector2(0, -Height);
                    Velocity = Vector2.UnitY;
                    Acceleration = Vector2.UnitY;
                    break;
                case FlowAspectEnum.Left:
                    ToPosition = new Vector2(Width, 0);
                    Velocity = -Vector2.UnitX;
                    Acceleration = -Vector2.UnitX;
                    break;
                case FlowAspectEnum.Right:
                    ToPosition = new Vector2(-Width, 0);
                    Velocity = Vector2.UnitX;
                    Acceleration = Vector2.UnitX;
                    break;
            }
            // Velocity and Acceleration are unit vectors along the travel direction at this point.
            // The setting values therefore become pixels per second and pixels per second squared.
            // Example: Left with Velocity 400 and Acceleration 800 gives (-400,0) and (-800,0).
            Velocity *= Setting.Velocity;
            Acceleration *= Setting.Acceleration;
        }
        /// <summary>
        /// 讀取內容
        /// </summary>
        protected override void LoadContent()
        {
            Sprite = new SpriteBatch(Game.GraphicsDevice);
            base.LoadContent();
        }
        /// <summary>
        /// 釋放內容
        /// </summary>
        protected override void UnloadContent()
        {
            //未加入的轉場沒有內容
            if (Sprite != null)
            {
                from.Dispose();
                to.Dispose();
                Sprite.Dispose();
            }
            base.UnloadContent();
        }
        /// <summary>
        /// 更新
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            float sec = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Velocity is updated before the positions, so each step already moves at the new
            // speed. Continuing the Left example with Width 800 and 0.5 s steps: velocity becomes
            // -800 and ToPosition.X goes from 800 to 400. On the next step velocity becomes -1200
            // and ToPosition.X goes from 400 to -200, which Complated snaps to 0.
            Velocity += Acceleration * sec;
            FromPosition += Velocity * sec;
            ToPosition += Velocity * sec;
            if (Complated())
                OnTransitionComplated();
            base.Update(gameTime);
        }
        /// <summary>
        /// 轉場完成與否
        /// </summary>
        private bool Complated()
        {
            // Besides testing, this clamps the incoming snapshot's moving coordinate to exactly 0
            // once it reaches or passes 0; FromPosition is not clamped. It returns true on every
            // call in which the check holds.
            switch (Setting.Aspect)
            {
                case FlowAspectEnum.Up:
                    if (ToPosition.Y <= 0)
                    {
                        ToPosition.Y = 0;
                        return true;
                    }
                    break;
                case FlowAspectEnum.Buttom:
                    if (ToPosition.Y >= 0)
                    {
                        ToPosition.Y = 0;
                        return true;
                    }
                    break;
                case FlowAspectEnum.Left:
                    if (ToPosition.X <= 0)
                    {
                        ToPosition.X = 0;
                        return true;
                    }
                    break;
                case FlowAspectEnum.Right:
                    if (ToPosition.X >= 0)
                    {
                        ToPosition.X = 0;
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// 繪製
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Sprite.Begin();
            // The outgoing snapshot is drawn last, so it appears on top wherever the two overlap.
            Sprite.Draw(to, ToPosition, Color.White);
            Sprite.Draw(from, FromPosition, Color.White);
            Sprite.End();
            base.Draw(gameTime);
        }

        #region Fields
        /// <summary>
        /// SpriteBatch
        /// </summary>
        private SpriteBatch Sprite;
        /// <summary>
        /// 場景前
        /// </summary>
        private RenderTarget2D from;
        /// <summary>
        /// 場景後
        /// </summary>
        private RenderTarget2D to;
        /// <summary>
        /// 設定
        /// </summary>
        private FlowSetting Setting;
        /// <summary>
        /// 速度
        /// </summary>
        private Vector2 Velocity;
        /// <summary>
        /// 加速
        /// </summary>
        private Vector2 Acceleration;
        /// <summary>
        /// 前場景位置
        /// </summary>
        private Vector2 FromPosition;
        /// <summary>
        /// 後場景位置
        /// </summary>
        private Vector2 ToPosition;
        /// <summary>
        /// 高
        /// </summary>
        private int Height;
        /// <summary>
        /// 寬
        /// </summary>
        private int Width;
        #endregion
    }
}
