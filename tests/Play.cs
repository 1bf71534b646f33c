using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the player does, from an empty store, and plays it by typed commands.
    /// </summary>
    public static class Play
    {
        private static bool _registered;

        /// <summary>
        /// A fresh start at that level, with an empty store, then a second of the clock.
        /// </summary>
        public static void Start(string level)
        {
            Fresh();
            Load(level);
        }

        /// <summary>
        /// An empty world and an empty store on an Android device with internet; the store can be
        /// filled before the first level loads.
        /// </summary>
        public static void Fresh()
        {
            var dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            Application.platform = RuntimePlatform.Android;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            EngineHost.Reset(dataPath);
            if (!_registered)
            {
                Levels.RegisterAll();
                _registered = true;
            }
        }

        /// <summary>
        /// Loads the level, then runs a second of the clock.
        /// </summary>
        public static void Load(string level)
        {
            Application.LoadLevel(level);
            EngineHost.RunFor(1f);
        }

        /// <summary>
        /// Runs the typed command lines in order, as a person types them into the player.
        /// </summary>
        public static void Type(params string[] lines)
        {
            foreach (var line in lines)
                Commands.Execute(line);
        }

        /// <summary>
        /// The active object of that name; fails the test when there is none.
        /// </summary>
        public static GameObject Find(string name)
        {
            var found = Commands.Find(name);
            Assert.True(found != null, "nothing named " + name);
            return found;
        }

        public static void Wait(float seconds)
        {
            EngineHost.RunFor(seconds);
        }
    }
}
