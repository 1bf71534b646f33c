using System;
using System.IO;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The start: `dotnet run --project player [LevelName]`. Registers the levels and prefabs, loads
    /// the first level (Logo unless one is named) and plays it from the typed commands on standard
    /// input until quit or the end of input. Progress is kept in a folder under the user's home
    /// (~/.local/share/repair-game-player), or beside the program where there is no home.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var dataPath = Path.Combine(string.IsNullOrEmpty(home) ? AppContext.BaseDirectory : home, "repair-game-player");
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            EngineHost.Reset(dataPath);

            Levels.RegisterAll();
            Application.LoadLevel(args.Length > 0 ? args[0] : "Logo");
            EngineHost.RunFor(Commands.SettleSeconds);
            Console.WriteLine(Commands.Describe());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Execute(line))
                {
                    break;
                }
            }
            return 0;
        }
    }
}
