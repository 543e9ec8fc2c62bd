/*
 * A touch receiver; InputManager calls TouchAction only while CanTouch is true.
 */
namespace HelpEngineV2.Input
{
   public interface ITouchable
    {
        bool CanTouch { get; }

        void TouchAction(TouchEvenArgs e);
    }
}
