/*
 * Base for controls that draw through a single inner VisualItem, plus a presenter that turns any
 * object into something drawable. ContentControl starts enabled and touchable, with a
 * ContentPresenter as its content. Before each draw it copies its own color, depth, effect,
 * position, rotation, scale and visibility onto the content, so the control places the content.
 * Content and IsEnabled raise their change hooks only on an actual change, and ContentBounding
 * gives subclasses the touch rectangle. ContentPresenter draws a VisualItem directly and wraps any
 * other object in a TextBlock showing its ToString() text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using HelpEngineV2.Visual;
using HelpEngineV2.Input;

namespace HelpEngineV2.Controls
{
    /// <summary>
    /// 具有呈現內容物件
    /// </summary>
    public abstract class ContentControl : VisualItem, ITouchable
    {
        #region Fields
        /// <summary>
        /// 呈現內容
        /// </summary>
        private VisualItem _Content;
        /// <summary>
        /// 可使用
        /// </summary>
        protected bool _IsEnabled;
        #endregion

        #region Propertys
        /// <summary>
        /// 可觸碰與否
        /// </summary>
        public bool CanTouch
        {
            get;
            protected set;
        }
        /// <summary>
        /// 呈現內容物件
        /// </summary>
        public VisualItem Content
        {
            get
            {
                return _Content;
            }
            set
            {
                // The comparison is by reference, so assigning the same object again raises no
                // ContentChanged.
                if (_Content != value)
                {
                    VisualItem oldContent = _Content;
                    _Content = value;
                    OnContentChanged(oldContent, _Content);
                }
            }
        }
        /// <summary>
        /// 可使用
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                if (_IsEnabled != value)
                {
                    _IsEnabled = value;
                    // The setter only reaches this call on a real change, so the old value is
                    // simply the negation of the new one.
                    OnEnabledChanged(!_IsEnabled, _IsEnabled);
                }
            }
        }
        #endregion

        #region Method
        #region Virtual
        /// <summary>
        /// 觸控感應
        /// </summary>
        public abstract void TouchAction(TouchEvenArgs e);
        #endregion

        #region Event
        /// <summary>
        /// 呈現內容物件改變事件
        /// </summary>
        public event EventHandler ContentChanged;

        /// <summary>
        /// 可使用改變事件
        /// </summary>
        public event EventHandler EnabledChanged;
        #endregion

        #endregion

        #region Implementation
        #region Method
        #region Ctor
        /// <summary>
        /// 具有呈現內容物件
        /// </summary>
        public ContentControl()
        {
            CanTouch = true;
            _IsEnabled = true;
            _Content = new ContentPresenter();
        }
        #endregion

        #region Override

        /// <summary>
        /// 呈現
        /// </summary>
        public override void Draw(SpriteBatch sprite, float time)
        {
            // Copying the properties right before drawing means every change to the control's
            // transform reaches the content. It also means any values set directly on the content
            // are overwritten each frame.
            SetContentProperty();
            _Content.Draw(sprite, time);
        }

        /// <summary>
        /// 呈現內容物件改變
        /// </summary>
        protected virtual void OnContentChanged(VisualItem oldContent, VisualItem newContent)
        {
            if (ContentChanged != null) ContentChanged(this, null);
        }
        /// <summary>
        /// 可使用改變
        /// </summary>
        protected virtual void OnEnabledChanged(bool oldIsEnabled, bool newIsEnabled)
        {
            if (EnabledChanged != null) EnabledChanged(this, null);
        }

        #endregion
        #region Private
        /// <summary>
        /// 設定內容屬性
        /// </summary>
        private void SetContentProperty()
        {
            _Content.Color = Color;
            _Content.Depth = Depth;
            _Content.Effect = Effect;
            _Content.Position = Position;
            _Content.Rotation = Rotation;
            _Content.Scale = Scale;
            _Content.Visible = Visible;
        }
        /// <summary>
        /// 呈現時底板範圍
        /// </summary>
        protected virtual Rectangle ContentBounding
        {
            get
            {
                // The top-left corner is Position minus the content Origin times Scale, and the
                // size is the content's unscaled size times Scale. Example: Position (100,50),
                // Origin (10,5), Scale 2, Width 40 and Height 20 give Rectangle(80,40,80,40).
                // Origin is not rotated, so the rectangle does not account for Rotation.
                return new Rectangle((int)(this.Position.X - _Content.Origin.X * Scale),
                    (int)(this.Position.Y - _Content.Origin.Y * Scale),
                    (int)(this._Content.Width * Scale), (int)(_Content.Height * Scale));
            }
        }
        #endregion
        #endregion
        #endregion
    }

    /// <summary>
    /// UIElement
    /// </summary>
    public class UIElement : VisualItem
    {
        /// <summary>
        /// UIElement
        /// </summary>
        public UIElement()
        {
        }
    }
    /// <summary>
    /// 呈現物件
    /// </summary>
    public class ContentPresenter : UIElement
    {
        /// <summary>
        /// 呈現物件
        /// </summary>
        public ContentPresenter()
        {
        }

        #region Propertys
        /// <summary>
        /// 呈現內容
        /// </summary>
        public object Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    SetVisualItem();
                }
            }
        }
        #endregion

        #region Method

        #region Override
        /// <summary>
        /// 呈現
        /// </summary>
        public override void Draw(SpriteBatch sprite, float time)
        {
            if (Visible)
                VisualItem.Draw(sprite, time);
        }
        #endregion
        #region Private
        /// <summary>
        /// 設定呈現物件
        /// </summary>
        private void SetVisualItem()
        {
            if (_Content is VisualItem)
            {
                // Anything that is already drawable is used as it is.
                VisualItem = _Content as VisualItem;
                return;
            }
            // Any other object becomes text drawn in the font named DefaultFont.
            TextBlock item = new TextBlock("DefaultFont");
            item.Text = _Content.ToString();
            VisualItem = item;
        }
        #endregion
        #endregion

        #region Objects
        /// <summary>
        /// 可呈現物件
        /// </summary>
        private VisualItem VisualItem;
        /// <summary>
        /// 呈現物件
        /// </summary>
        private object _Content;
        #endregion
    }
}
