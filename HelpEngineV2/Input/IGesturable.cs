/*
 * A gesture receiver; InputManager calls it only while ReadGesture is true.
 */
namespace HelpEngineV2.Input
{
   public interface IGesturable
    {
        bool ReadGesture { get; }

        void GestureAction(GestureEvenArgs e);
    }
}
