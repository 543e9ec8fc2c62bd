using Microsoft.Xna.Framework;

namespace HelpEngineV2.Scene
{
    /// <summary>
    /// 飛行轉場設定
    /// </summary>
    public enum FlowAspectEnum
    {
        /// <summary>
        /// 右至左
        /// </summary>
        Left,
        /// <summary>
        /// 左至右
        /// </summary>
        Right,
        /// <summary>
        /// 下至上
        /// </summary>
        Up,
        /// <summary>
        /// 上至下
        /// </summary>
        Buttom
    }
    /// <summary>
    /// 飛行轉場設定
    /// </summary>
    public struct FlowSetting
    {
        /// <summary>
        /// 初始化 飛行轉場設定
        /// </summary>
        public FlowSetting(float velocity, float acceleration, FlowAspectEnum aspect)
        {
            // Velocity and Acceleration are stored without range or sign checks; direction comes
            // only from Aspect. default(FlowSetting) has zero speeds and Aspect Left, the first
            // enum value.
            this.Velocity = velocity;
            this.Aspect = aspect;
            this.Acceleration = acceleration;
        }
        /// <summary>
        /// 速度設定
        /// </summary>
        public float Velocity;
        /// <summary>
        /// 移動設定
        /// </summary>
        public FlowAspectEnum Aspect;
        /// <summary>
        /// 加速度設定
        /// </summary>
        public float Acceleration;
    }
}
