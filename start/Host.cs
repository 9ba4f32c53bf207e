// Boots the engine's part: the layer table, the scene builders and the prefab builders.
using System;
using System.IO;
using UnityEngine;

namespace Start
{
    public static class Host
    {
        static bool booted;

        /// <summary>Where progress is saved between launches; ROBOT_FIGHT_PREFS moves it.</summary>
        public static string PrefsPath()
        {
            return Environment.GetEnvironmentVariable("ROBOT_FIGHT_PREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "robot-fight", "prefs.txt");
        }

        public static void Boot()
        {
            if (booted) return;
            booted = true;
            LayerMask.Define(8, "Land");
            LayerMask.Define(9, "Obstacle");
            LayerMask.Define(10, "Player");
            LayerMask.Define(11, "AttackPlayer");
            LayerMask.Define(12, "Enemy");
            LayerMask.Define(13, "AttackEnemy");
            Menus.Register();
            Shop.Register();
            Level.Register();
            Samples.Register();
            Prefabs.Register();
        }
    }
}
