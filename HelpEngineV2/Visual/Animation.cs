/*
 * Frame-based sprite that steps through the frames of an AnimationData while it is drawn. Each
 * frame's origin, source rectangle and stay time come from the data. Draw counts the stay time
 * down by the elapsed seconds it receives and moves to the next frame once the count drops below
 * zero, looping or stopping at the end. ResetAnimation restarts from the first frame and clears
 * the stop flag.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineData;

namespace HelpEngineV2.Visual
{
    /// <summary>
    /// 動畫物件
    /// </summary>
    public class Animation : VisualItem
    {
        #region Fields
        /// <summary>
        /// 目前動畫數目
        /// </summary>
        private int AnimationIndex;
        /// <summary>
        /// 動畫資料
        /// </summary>
        private AnimationData AnimationData;
        /// <summary>
        /// 停止旗標
        /// </summary>
        private bool Stop;
        /// <summary>
        /// 停留時間
        /// </summary>
        private float StaySecond;
        #endregion

        #region Method

        #region Ctor
        /// <summary>
        /// 初始化動畫物件
        /// </summary>
        public Animation(AnimationData data)
        {
            ChangeAnimationData(data);
            Visible = true;
        }
        #endregion
        #region Public
        /// <summary>
        /// 更換動畫資料
        /// </summary>
        public void ChangeAnimationData(AnimationData data)
        {
            AnimationData = data;
            // Picture is set before Source because the Source setter measures the texture when the
            // rectangle is null. ResetAnimation then replaces the origin and source set here with
            // those of frame 0.
            Picture = data.Picture;
            Origin = data.Origin;
            Source = data.Source;
            ResetAnimation();
        }
        /// <summary>
        /// 顯示
        /// </summary>
        public override void Draw(SpriteBatch sprite, float time)
        {
            if (!Stop)
            {
                // The frame changes on the Draw after the count drops below zero, and that Draw
                // subtracts nothing. Example: StayMilliseconds 500 with 0.25 s per draw counts 0.5
                // down to 0.25, 0 and -0.25 over three draws, and the fourth draw advances.
                if (StaySecond < 0)
                    NextFrame();
                else
                    StaySecond -= time;
            }
            base.Draw(sprite, time);
        }
        /// <summary>
        /// 重設動畫
        /// </summary>
        public void ResetAnimation()
        {
            AnimationIndex = 0;
            Stop = false;
            SetFrame();
        }
        #endregion
        #region Private
        /// <summary>
        /// 下一幅
        /// </summary>
        private void NextFrame()
        {
            AnimationIndex++;
            if (AnimationIndex >= AnimationData.FrameCount)
            {
                if (AnimationData.IsLoop)
                    AnimationIndex = 0;
                else
                {
                    // A non-looping animation stops with its last frame still showing, because
                    // SetFrame is skipped, and Stoped is raised once. Draw keeps drawing that last
                    // frame.
                    Stop = true;
                    if (Stoped != null) Stoped(this, null);
                }
            }
            if (!Stop)
                SetFrame();
        }
        /// <summary>
        /// 設定幅
        /// </summary>
        private void SetFrame()
        {
            Origin = AnimationData[AnimationIndex].Origin;
            Source = AnimationData[AnimationIndex].Source;
            StaySecond = AnimationData[AnimationIndex].StayMilliseconds / 1000f;
        }
        #endregion
        #endregion

        #region Event
        /// <summary>
        /// 停止時所觸發事件
        /// </summary>
        public event EventHandler Stoped;
        #endregion

    }
}
