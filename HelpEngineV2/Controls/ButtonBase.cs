/*
 * Abstract button that turns raw touch locations into Pressed and Click events and can swap its
 * content while disabled. TouchAction ignores all input while the button is hidden or disabled. It
 * starts a press when a touch is pressed inside ContentBounding and completes it when the same
 * touch id is released inside. OnPressed records the touch id and sets isPressed; OnReleased
 * raises Click only while isPressed is still set, then clears the id. OnEnabledChanged swaps
 * Content with DisabledContent and back.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using HelpEngineV2.Visual;
using HelpEngineV2.Input;

namespace HelpEngineV2.Controls
{
    /// <summary>
    /// 按鈕控制項
    /// </summary>
    public abstract class ButtonBase : ContentControl
    {
        #region Fields
        /// <summary>
        /// Holds the content that was showing when the button was disabled, so OnEnabledChanged can
        /// put it back on re-enable.
        /// </summary>
        private VisualItem EnabledContent;
        /// <summary>
        /// 按下檢查
        /// </summary>
        private bool isPressed;
        /// <summary>
        /// 觸控SID
        /// </summary>
        private int TouchID;
        private VisualItem _DisabledContent;
        #endregion

        #region Propertys
        /// <summary>
        /// 無法使用時所顯示元素
        /// </summary>
        public VisualItem DisabledContent
        {
            get
            {
                return _DisabledContent;
            }
            set
            {
                if (_DisabledContent != value)
                {
                    _DisabledContent = value;
                }
            }
        }
        #endregion

        #region Method

        #region Ctor
        /// <summary>
        /// 初始化按鈕
        /// </summary>
        public ButtonBase()
        {
        }
        #endregion
        #region Override
        /// <summary>
        /// 觸控感應
        /// </summary>
        public override void TouchAction(TouchEvenArgs e)
        {
            if (!Visible || !IsEnabled) return;
            int X = (int)e.TouchLocation.Position.X;
            int Y = (int)e.TouchLocation.Position.Y;
            // Touch coordinates are truncated to int before the hit test against the scaled
            // content rectangle.
            if (ContentBounding.Contains(X, Y))
            {
                if (e.TouchLocation.State == TouchLocationState.Pressed && !isPressed)
                    OnPressed(e);
                else if (e.TouchLocation.State == TouchLocationState.Released &&
                    isPressed && e.TouchLocation.Id == TouchID)
                    OnReleased(e);
            }
            else if (e.TouchLocation.Id == TouchID)
            {
                isPressed = false;
                OnReleased(e);
            }

        }
        /// <summary>
        /// 可使用改變事件
        /// </summary>
        protected override void OnEnabledChanged(bool oldIsEnabled, bool newIsEnabled)
        {
            if (_DisabledContent != null)
            {
                if (!newIsEnabled)
                {
                    // Only the disabling path saves Content, and re-enabling restores whatever was
                    // saved. If DisabledContent is null, no swap happens in either direction.
                    this.EnabledContent = Content;
                    Content = DisabledContent;
                }
                else
                {
                    Content = EnabledContent;
                }
            }
            base.OnEnabledChanged(oldIsEnabled, newIsEnabled);

        }
        #endregion
        #region Virtual
        /// <summary>
        /// 觸碰感應按下
        /// </summary>
        protected virtual void OnPressed(TouchEvenArgs e)
        {
            TouchID = e.TouchLocation.Id;
            isPressed = true;
            if (Pressed != null)
                Pressed(this, e);
        }
        /// <summary>
        /// 觸碰感應按下後放開
        /// </summary>
        protected virtual void OnReleased(TouchEvenArgs e)
        {
            if (isPressed)
            {
                isPressed = false;
                if (Click != null)
                    Click(this, e);
                // Handled is set only when Click actually fires.
                e.Handled = true;
            }
            TouchID = 0;

        }
        #endregion

        #region Event
        /// <summary>
        /// 成功點擊按鈕事件
        /// </summary>
        public event EventHandler<TouchEvenArgs> Click;
        /// <summary>
        /// 觸碰感應按下事件
        /// </summary>
        public event EventHandler<TouchEvenArgs> Pressed;
        #endregion
        #endregion
    }
}
