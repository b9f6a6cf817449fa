using System;

namespace Host
{
    public static class Program
    {
        // Starts the game on the menu, then carries out one command a line until the input ends.
        public static void Main()
        {
            Game.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Game.Command(line, Console.Out);
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException)
                {
                    Console.Out.WriteLine("cannot: " + e.Message);
                }
            }
        }
    }
}
