// Stand-in for the engine (Unity 4 API, headless): Application and Time. The host sets
// platform, persistentDataPath and internetReachability.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// All three are settable here; in Unity they are read-only and come from the running
        /// device.
        /// </summary>
        static Application()
        {
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
            loadedLevelName = string.Empty;
        }

        public static RuntimePlatform platform { get; set; }

        public static string persistentDataPath { get; set; }

        public static NetworkReachability internetReachability { get; set; }

        public static string loadedLevelName { get; internal set; }

        // At the end of the frame (at once when called outside a frame).
        public static void LoadLevel(string name)
        {
            EngineHost.LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Always a fixed step here, unlike Unity, where it is the measured length of the last
            // frame.
            get { return EngineHost.FixedStep; }
        }
    }
}
