/*
 * Base scene that owns its input, collision, logic and drawing lists and drives them every frame
 * as a game component. AddItem sorts any object into the collision manager, the input manager and
 * the visual and logic lists according to the interfaces it implements, and RemoveItem undoes the
 * same. Update first checks for a fresh Back press, then passes elapsed seconds to input, each
 * logic item and collision, in that order. Logic items that ask to be removed are dropped. Draw
 * draws the visual list in one sprite batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HelpEngineV2.Visual;
using HelpEngineV2.Input;
using HelpEngineV2.Physics;

namespace HelpEngineV2.Scene
{
    /// <summary>
    /// 場景
    /// </summary>
    public abstract class SceneBase : DrawableGameComponent
    {
        /// <summary>
        /// 初始化場景
        /// </summary>
        public SceneBase(Game game, string name)
            : base(game)
        {
            Name = name;
            CollisionManager = new CollisionManager();
            InputManager = new InputManager();
            VisualList = new List<IVisualItem>();
            LogicList = new List<ILogicItem>();
        }
        /// <summary>
        /// 讀取場景管理員
        /// </summary>
        public void LoadSceneManager(SceneManager manager)
        {
            this.SceneManager = manager;
        }

        #region Propertys
        /// <summary>
        /// 場景管理員
        /// </summary>
        public SceneManager SceneManager
        {
            get;
            protected set;
        }
        /// <summary>
        /// 場景名稱
        /// </summary>
        public string Name
        {
            get;
            protected set;
        }
        #endregion

        #region Method

        #region Override
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            IsUpdate = true;
            Freezed = false;
            base.Initialize();
        }
        /// <summary>
        /// 讀取內容
        /// </summary>
        protected override void LoadContent()
        {
            Sprite = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }
        /// <summary>
        /// 更新
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            ButtonState back = GamePad.GetState(PlayerIndex.One).Buttons.Back;
            // Only the change from up to down counts, so holding Back or Escape fires
            // OnBackButtonClick once. The previous states are static and shared by all scenes, so
            // if several scenes update in the same frame, only the first one sees a new press.
            if ((back == ButtonState.Pressed && PreviousBack == ButtonState.Released) ||
                (keys.IsKeyDown(Keys.Escape) && PreviousKeys.IsKeyUp(Keys.Escape)))
                OnBackButtonClick();
            PreviousKeys = keys;
            PreviousBack = back;
            // A frozen scene still runs every step below, but with zero seconds, so time-based
            // motion and countdowns stand still.
            float sec = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (Freezed) sec = 0;
            // The loop runs over a copy, so LogicList can change during it, for example through
            // RemoveItem just below.
            var Logics = new List<ILogicItem>(LogicList);
            InputManager.Update(sec);
            foreach (var logic in Logics)
            {
                logic.Update(sec);
                // NeedRemove is checked right after the item's own update. Removal also
                // unregisters the item from collision, input and drawing.
                if (logic.NeedRemove)
                    RemoveItem(logic);
            }
            CollisionManager.Update(sec);
            base.Update(gameTime);
        }
        /// <summary>
        /// 繪製
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            float sec = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (Freezed) sec = 0;
            // Items are drawn in the order they were added, within one Begin/End pair that uses
            // default settings.
            Sprite.Begin();
            foreach (var visual in VisualList)
                visual.Draw(Sprite, sec);
            Sprite.End();
            base.Draw(gameTime);
        }
        #endregion
        #region Virtual
        /// <summary>
        /// 當使用Back按鈕時
        /// </summary>
        protected abstract void OnBackButtonClick();
        #endregion

        #region Public
        /// <summary>
        /// 重設
        /// </summary>
        public void ResetItems()
        {
            CollisionManager.Reset();
            InputManager.Reset();
            VisualList.Clear();
            LogicList.Clear();
        }

        /// <summary>
        /// 新增元件
        /// </summary>
        public void AddItem(Object item)
        {
            // The checks are independent, so an object that implements several interfaces is
            // registered with each matching manager or list. Adding the same object twice puts it
            // in the visual and logic lists twice.
            if (item is ICollisionable)
                CollisionManager.AddItem(item as ICollisionable);
            if (item is ITouchable)
                InputManager.AddItem(item as ITouchable);
            if (item is IGesturable)
                InputManager.AddItem(item as IGesturable);
            if (item is IVisualItem)
                VisualList.Add(item as IVisualItem);
            if (item is ILogicItem)
                LogicList.Add(item as ILogicItem);
        }
        /// <summary>
        /// 移除元件
        /// </summary>
        public void RemoveItem(Object item)
        {
            if (item is ICollisionable)
                CollisionManager.RemoveItem(item as ICollisionable);
            if (item is ITouchable)
                InputManager.Remove(item as ITouchable);
            if (item is IGesturable)
                InputManager.Remove(item as IGesturable);
            if (item is IVisualItem)
                VisualList.Remove(item as IVisualItem);
            if (item is ILogicItem)
                LogicList.Remove(item as ILogicItem);
        }

        /// <summary>
        /// 取得場景中可呈現元件
        /// </summary>
        public IEnumerable<T> GetVisualItems<T>()
        {
            // OfType is lazy, so the list is filtered when the result is enumerated, not when this
            // method is called.
            return VisualList.OfType<T>();
        }
        /// <summary>
        /// 取得場景中登錄元件
        /// </summary>
        public IEnumerable<T> GetLogicItems<T>()
        {
            return LogicList.OfType<T>();
        }


        #endregion

        #region Public Event
        /// <summary>
        /// 場景到達時觸發
        /// </summary>
        public virtual void OnNavigatedTo(NavigationEventArgs e)
        { }
        /// <summary>
        /// 當場景移轉時觸發
        /// </summary>
        public virtual void OnNavigatingFrom(NavigationEventArgs e)
        { }
        #endregion

        #endregion

        /// <summary>
        /// 碰撞管理員
        /// </summary>
        private CollisionManager CollisionManager;
        /// <summary>
        /// 輸入管理員
        /// </summary>
        private InputManager InputManager;
        /// <summary>
        /// 可呈現元件
        /// </summary>
        private List<IVisualItem> VisualList;
        /// <summary>
        /// 登錄元件
        /// </summary>
        private List<ILogicItem> LogicList;
        /// <summary>
        /// SpriteBatch
        /// </summary>
        protected SpriteBatch Sprite;
        /// <summary>
        /// 凍結更新檢查
        /// </summary>
        protected bool Freezed;
        /// <summary>
        /// 更新檢查
        /// </summary>
        protected bool IsUpdate = true;
        /// <summary>
        /// 上次更新時的鍵盤（桌面上以 Escape 為 Back 鍵）
        /// </summary>
        private static KeyboardState PreviousKeys;
        /// <summary>
        /// 上次更新時的 Back 按鈕
        /// </summary>
        private static ButtonState PreviousBack;

        /// <summary>
        /// 場景到達事件
        /// </summary>
        public event EventHandler Loaded;
    }
}
