using PhoneStubs;

namespace JohnnieWorker
{
    /// <summary>
    /// The start: the game, with the stand-in for the phone around it
    /// </summary>
    public static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                // The component is added before Run, so it exists when the game initializes.
                game.Components.Add(new PhoneComponent(game));
                game.Run();
            }
        }
    }
}
