using Microsoft.Xna.Framework.Input.Touch;

namespace HelpEngineV2.Input
{
    /// <summary>
    /// 手勢觸控事件
    /// </summary>
    public class GestureEvenArgs
    {
        /// <summary>
        /// 手勢觸控事件
        /// </summary>
        public GestureEvenArgs(GestureSample gs)
        {
            this.GestureSample = gs;
            // Every event starts unhandled; only a handler can set Handled to true.
            this.Handled = false;
        }
        /// <summary>
        /// 手勢資訊
        /// </summary>
        public GestureSample GestureSample { get; private set; }
        /// <summary>
        /// 已做處理承認
        /// </summary>
        public bool Handled { get; set; }
    }
}
