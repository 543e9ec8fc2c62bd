/*
 * Base for transitions between two scenes. It carries the outgoing and incoming scenes as settable
 * properties. Subclasses decide when the transition is finished and how the two scenes are shown,
 * and report completion through OnTransitionComplated.
 */
using System;
using Microsoft.Xna.Framework;

namespace HelpEngineV2.Scene
{
    /// <summary>
    /// 轉場類別
    /// </summary>
    public abstract class TransitionScene : DrawableGameComponent
    {
        #region Propertys
        /// <summary>
        /// 當前場景
        /// </summary>
        public SceneBase FromScene
        {
            get;
            set;
        }
        /// <summary>
        /// 下個場景
        /// </summary>
        public SceneBase ToScene
        {
            get;
            set;
        }
        #endregion

        #region Method
        #region Ctor
        /// <summary>
        /// 初始化轉場繼承類別
        /// </summary>
        public TransitionScene(Game game)
            : base(game)
        {
        }
        #endregion
        #region Virtual
        /// <summary>
        /// 轉場完成
        /// </summary>
        protected virtual void OnTransitionComplated()
        {
            // Handlers receive null as the event arguments.
            if (TransitionComplated != null)
                TransitionComplated(this, null);
        }
        #endregion
        #endregion

        #region Event
        /// <summary>
        /// 轉場完成事件
        /// </summary>
        public event EventHandler TransitionComplated;
        #endregion

    }
}
