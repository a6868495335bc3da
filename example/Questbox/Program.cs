using System;

namespace Questbox.Example
{
    /// <summary>
    /// Starts the game and plays it from standard input, one command a line:
    /// tap NAME, touch X Y, wait SECONDS, look, quit. `--prefs FILE` sets the saved progress file.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The game's log goes to standard error, as Unity keeps it apart from the screen.
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            var player = new Player(args.Length == 2 && args[0] == "--prefs" ? args[1] : null);
            screen.WriteLine(player.Look());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (Console.IsInputRedirected)
                {
                    screen.WriteLine("> " + line);
                }
                var output = player.Do(line);
                if (!string.IsNullOrEmpty(output))
                {
                    screen.WriteLine(output);
                }
            }
        }
    }
}
