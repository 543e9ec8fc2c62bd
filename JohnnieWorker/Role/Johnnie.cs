/*
 * A walking character run by a small state machine: State decides how Update moves the current
 * animation (Face), and collisions and touches change State through the Action methods, each
 * swapping Face via ChangeFace. Move applies gravity and turns him at the screen sides. Floors
 * catch him and kill him after a drop of more than 50, stairs make him squat and then climb
 * downward, and a FallBlock facing his way starts a timed fall. OnFinish fires at a FinishWall,
 * and OnDied fires on death, including dropping below Y 600.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using JohnnieWorker.Data;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineV2;
using HelpEngineV2.Physics;
using HelpEngineV2.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using HelpEngineV2.Visual;

namespace JohnnieWorker.Role
{    
    public class Johnnie : ILogicItem, HelpEngineV2.Visual.IVisualItem, ITouchable, ICollisionable
    {
        #region Move State

        Animation Run;
        Animation Die;
        Animation Jump;
        Animation Fall;
        Animation Squat;
        Animation Climb;

        /// <summary>
        /// Face is the animation currently drawn; Position, Visible, Draw and Bounding all go
        /// through it, and the other Animation fields are only candidates to switch to.
        /// </summary>
        Animation Face;
        #endregion

        #region Physics Attribute

        /// <summary>
        /// The sign of X is the walking direction, negative meaning left; SetData replaces this
        /// default.
        /// </summary>
        Vector2 Velocity = new Vector2(-100, 0);
        Vector2 Acceleration = new Vector2(0, 700);
        /// <summary>
        /// Positive Y points down, so squatting and climbing carry him downward at 100 per unit of
        /// time.
        /// </summary>
        Vector2 ClimbVelocity = new Vector2(0, 100);
        Vector2 JumpVelocity = new Vector2(0, -300);

        #endregion

        JohnnieStateEnum State;
        bool OnFloor;

        #region State Attribute

        /// <summary>
        /// Y at which the current squat began; Update switches to Climb once he is more than 100
        /// away from it.
        /// </summary>
        float SquatHorizontal = 0;
        /// <summary>
        /// Y of the last floor he landed on, or -1 when there is none yet; the next landing
        /// compares against it to detect a deadly drop.
        /// </summary>
        int Horizontal = -1;
        float PreCollisionY;
        float FallTime;
        int StairsLocationX;

        #endregion

        #region Sound

        SoundEffect JumpSound;
        SoundEffect DieSound;
        SoundEffect FallSound;

        #endregion        

        public Vector2 Position
        {
            get
            {
                return this.Face.Position;
            }
            set
            {
                this.Face.Position = value;
            }
        }

        public event Action<Johnnie> OnFinish;
        public event Action<Johnnie> OnDied;

        public Johnnie()
        {
            Run = new Animation(AssetManager.GetAnimationData("Run"));
            Die = new Animation(AssetManager.GetAnimationData("Die"));
            Fall = new Animation(AssetManager.GetAnimationData("Fall"));
            Squat = new Animation(AssetManager.GetAnimationData("Squat"));
            Climb = new Animation(AssetManager.GetAnimationData("Climb"));

            JumpSound = AssetManager.GetSoundEffect("Jump");
            DieSound = AssetManager.GetSoundEffect("Die");
            FallSound = AssetManager.GetSoundEffect("Fall");

            // Jump is not built here and stays null until SetData runs, so SetData must be called
            // before any jump.
            InitializeState();
        }

        public Johnnie(Data.JohnnieData data)
            : this()
        {
            this.SetData(data);
        }

        public void InitializeState()
        {
            Face = Run;
            this.Face.Effect = SpriteEffects.None;
            CollisionEnabled = true;
            NeedCallMethod = true;
            NeedRemove = false;
            this.Enabled = true;
            this.Visible = true;
            this.OnlyCollisionDifferent = true;
            this.CanTouch = true;
            this.State = JohnnieStateEnum.Move;
            this.Run.ResetAnimation();
            this.Die.ResetAnimation();
        }

        public void SetData(Data.JohnnieData data)
        {
            this.Velocity = data.Velocity;
            float jumpHeight = 80;
            // Chosen so every jump rises 80 and lands 140 away whatever the speed, because the
            // airtime 2*sqrt(2h/a) works out to 140/|Vx|. Example: Vx -100 gives a =
            // 8*80*10000/19600 ≈ 326.5, the next line gives ≈ -228.6, and the airtime is ≈ 1.4,
            // covering 140.
            this.Acceleration.Y = (float)(8 * jumpHeight * Math.Pow(Math.Abs(this.Velocity.X), 2) / Math.Pow(140, 2));
            this.JumpVelocity.Y = -(float)Math.Sqrt(2 * this.Acceleration.Y * jumpHeight);
            if (this.Jump == null)
            {
                this.Jump = new Animation(AssetManager.GetAnimationData(string.Format("Jump{0}", GameRandom.Next(1, 7))));
            }
            else
            {
                this.Jump.ChangeAnimationData(AssetManager.GetAnimationData(string.Format("Jump{0}", GameRandom.Next(1, 7))));
            }
        }

        /// <summary>
        /// 状态切换
        /// </summary>
        void ActionJump()
        {
            this.State = JohnnieStateEnum.Jump;
            this.Velocity.Y = this.JumpVelocity.Y;
            JumpSound.Play();
            ChangeFace(Jump);
        }

        void ActionRun()
        {
            this.State = JohnnieStateEnum.Move;
            ChangeFace(Run);
        }

        /// <summary>
        /// Collision is disabled first so a dead character no longer lands, squats or finishes;
        /// OnDied subscribers already see State as Die.
        /// </summary>
        void ActionDie()
        {
            CollisionEnabled = false;
            this.State = JohnnieStateEnum.Die;
            DieSound.Play();
            ChangeFace(Die);
            if (OnDied != null)
            {
                OnDied(this);
            }
        }

        /// <summary>
        /// Zeroes vertical speed and clears Horizontal so that the descent which follows is not
        /// judged a deadly drop on the next landing.
        /// </summary>
        void ActionSquat()
        {
            this.State = JohnnieStateEnum.Squat;
            Velocity.Y = 0;
            Horizontal = -1;
            SquatHorizontal = this.Face.Position.Y;
            ChangeFace(Squat);
        }

        void ActionClimb()
        {
            this.State = JohnnieStateEnum.Climb;
            ChangeFace(Climb);
        }

        /// <summary>
        /// Starts a 2-unit wait showing the Fall animation; Update does not move him during this
        /// state.
        /// </summary>
        void ActionFall()
        {
            this.State = JohnnieStateEnum.Fall;
            FallTime = 2;
            ChangeFace(Fall);
        }

        void ActionFalling()
        {
            this.State = JohnnieStateEnum.Falling;
            FallSound.Play();
        }

        /// <summary>
        /// Copies position and flip to the new animation so that switching does not move or turn
        /// him, then resets it.
        /// </summary>
        void ChangeFace(Animation newface)
        {
            newface.Position = this.Face.Position;
            newface.Effect = this.Face.Effect;
            Face = newface;
            Face.ResetAnimation();
        }
        #region ILogicItem 成员

        public bool NeedRemove { get; set; }

        public bool Enabled { get; set; }

        public void Update(float time)
        {
            switch (State)
            {
                case JohnnieStateEnum.Squat:
                    this.Face.Position += this.Velocity * time;
                    this.Face.Position += this.ClimbVelocity * time;

                    // Effect None goes with walking left (see ChangeAspect), so horizontal motion
                    // is stopped once X reaches the stairs centre from either side.
                    if ((Face.Effect == SpriteEffects.None && Face.Position.X <= StairsLocationX)
                    || (Face.Effect == SpriteEffects.FlipHorizontally && Face.Position.X >= StairsLocationX))
                    {
                        Face.Position.X = StairsLocationX;
                    }

                    // Example: a squat begun at Y 300 turns into Climb once Y passes 400.
                    if (Math.Abs(this.Face.Position.Y - SquatHorizontal) > 100)
                    {
                        ActionClimb();
                    }
                    break;
                case JohnnieStateEnum.Climb:
                    this.Face.Position += this.ClimbVelocity * time;
                    break;
                case JohnnieStateEnum.Move:
                    Move(time);
                    break;
                case JohnnieStateEnum.Fall:
                    // The countdown must go below zero, so Falling begins on the first update
                    // after 2 units have elapsed and then uses Move, letting gravity act.
                    if (FallTime < 0)
                    {
                        ActionFalling();
                    }
                    else
                    {
                        FallTime -= time;
                    }
                    break;
                case JohnnieStateEnum.Falling:
                    Move(time);
                    break;
                case JohnnieStateEnum.Jump:
                    Move(time);
                    break;
                case JohnnieStateEnum.Die:
                    break;
            }
            PreCollisionY = this.Face.Position.Y;
            if (Face.Position.Y > 600 && State != JohnnieStateEnum.Die)
            {
                ActionDie();
            }
        }

        /// <summary>
        /// Velocity is updated before position. OnFloor is then cleared and set again only by a
        /// Floor or FallBlock collision, so it tells whether he was standing since the last Move.
        /// </summary>
        void Move(float time)
        {
            this.Velocity += this.Acceleration * time;
            this.Face.Position += this.Velocity * time;
            CheckAspect();
            OnFloor = false;
        }

        void CheckAspect()
        {
            // He turns when beyond the 20 to 780 range and still heading outward; the velocity
            // check stops him flipping back and forth while still past the edge.
            if ((this.Face.Position.X < 20 && this.Velocity.X < 0) || (this.Face.Position.X > 780 && this.Velocity.X > 0))
            {
                ChangeAspect();
            }
        }

        void ChangeAspect()
        {
            // A flipped sprite goes with rightward motion and an unflipped one with leftward
            // motion.
            this.Velocity.X = -this.Velocity.X;
            if (this.Velocity.X > 0)
            {
                this.Face.Effect = SpriteEffects.FlipHorizontally;
            }
            else
            {
                this.Face.Effect = SpriteEffects.None;
            }
        }

        void SuccessToWork()
        {
            AssetManager.GetSoundEffect("Finish").Play();
            NeedRemove = true;
            if (OnFinish != null)
            {
                OnFinish(this);
            }
        }

        #endregion

        #region IVisualItem 成员

        public bool Visible
        {
            get
            {
                return this.Face.Visible;
            }
            set
            {
                this.Face.Visible = value;
            }
        }

        public void Draw(SpriteBatch sprite, float time)
        {
            this.Face.Draw(sprite, time);
        }

        #endregion

        #region ICollisionable 成员

        public bool CollisionEnabled { get; set; }

        public bool NeedCallMethod { get; set; }

        public bool OnlyCollisionDifferent { get; set; }

        public void OnCollision(ICollisionable other)
        {
            // Stairs are taken only while walking or jumping; in any other state they are ignored.
            if (other is Stairs)
            {
                if (State == JohnnieStateEnum.Jump || State == JohnnieStateEnum.Move)
                {
                    Rectangle rect = other.Bounding;
                    StairsLocationX = rect.X + rect.Width / 2;
                    ActionSquat();
                }
            }
            else if (other is FallBlock)
            {
                // A FallBlock starts a fall only while he walks toward its Aspect, but it counts
                // as ground either way.
                if (State == JohnnieStateEnum.Move && SameAspect(other as FallBlock))
                {
                    ActionFall();
                }
                OnFloor = true;
            }
            else if (other is FinishWall)
            {
                SuccessToWork();
            }
            else if (other is Floor)
            {
                // Floors whose bottom lies above his last Y are ignored, and so are all floors
                // while squatting, which lets the squat carry him down through them.
                if (other.Bounding.Bottom >= PreCollisionY && State != JohnnieStateEnum.Squat)
                {
                    if (State == JohnnieStateEnum.Jump || State == JohnnieStateEnum.Climb)
                    {
                        if (State == JohnnieStateEnum.Climb)
                        {
                            ChangeAspect();
                        }
                        ActionRun();
                    }
                    // Sets Y so that the sprite bottom, Y - Origin.Y + Height, sits on the floor
                    // top.
                    this.Face.Position.Y = other.Bounding.Top - this.Face.Height + this.Face.Origin.Y;
                    this.Velocity.Y = 0;

                    // Y grows downward, so landing more than 50 below the previous floor kills
                    // him: from 300 to 360 is 60 and fatal, while 300 to 340 is safe.
                    if (Horizontal != -1 && (Face.Position.Y - Horizontal > 50))
                    {
                        ActionDie();
                    }
                    Horizontal = (int)Face.Position.Y;
                    OnFloor = true;
                }
            }
        }

        public Rectangle Bounding
        {
            get
            {
                // Inset 5 on the left and right and 10 at the top, with the bottom flush with the
                // sprite bottom that the floor snap aligns.
                return new Rectangle((int)(this.Face.Position.X - this.Face.Origin.X + 5),
                    (int)(this.Face.Position.Y - this.Face.Origin.Y + 10),
                    (int)this.Face.Width - 10,
                    (int)this.Face.Height - 10);
            }
        }

        bool SameAspect(FallBlock fallBlock)
        {
            if (this.Velocity.X < 0 && fallBlock.Aspect == AspectEnum.Left)
            {
                return true;
            }
            if (this.Velocity.X > 0 && fallBlock.Aspect == AspectEnum.Right)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region ITouchable 成员

        public bool CanTouch { get; private set; }

        public void TouchAction(TouchEvenArgs e)
        {
            // Only the first touch point counts. A jump is allowed while walking or during the
            // wait before a fall, provided he was standing since the last Move and the touch lands
            // within 20 of the sprite.
            if (e.Index == 0)
            {
                if (State == JohnnieStateEnum.Move || State == JohnnieStateEnum.Fall)
                {
                    if (OnFloor)
                    {
                        Rectangle touch = new Rectangle((int)(Face.Position.X - Face.Origin.X - 20),
                            (int)(Face.Position.Y - Face.Origin.Y - 20),
                            (int)Face.Width + 40, (int)Face.Height + 40);
                        if (touch.Contains((int)e.TouchLocation.Position.X, (int)e.TouchLocation.Position.Y))
                        {
                            ActionJump();
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
