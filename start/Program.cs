// The start: does the engine's part for the game's scripts. It boots the scene and prefab
// builders, starts at LoadingScene as a player launches the game, and then runs frames and
// reads the player's commands from standard input, one a line (see Commands).
using System;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        /// <summary>Starts at LoadingScene, or at the scene named by the first argument (e.g. Samples).</summary>
        public static int Main(string[] args)
        {
            PlayerPrefs.Open(Host.PrefsPath());
            Host.Boot();
            Engine.SceneLoaded += name => Console.WriteLine("-- scene " + name);
            Engine.LoadScene(args.Length > 0 ? args[0] : "LoadingScene");
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Commands.Run(line, Console.Out)) break;
            PlayerPrefs.Save();
            return 0;
        }
    }
}
