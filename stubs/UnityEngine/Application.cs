// Stand-in for the engine (Unity 4 API, headless): Application and Time. The host sets
// platform, persistentDataPath and internetReachability.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static Application()
        {
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
            loadedLevelName = string.Empty;
            loadedLevel = -1;
        }

        public static RuntimePlatform platform { get; set; }

        public static string persistentDataPath { get; set; }

        public static NetworkReachability internetReachability { get; set; }

        public static string loadedLevelName { get; internal set; }

        public static int loadedLevel { get; internal set; }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        // At the end of the frame (at once when called outside a frame).
        public static void LoadLevel(string name)
        {
            EngineHost.LoadLevel(name);
        }

        public static void LoadLevel(int index)
        {
            var name = EngineHost.LevelName(index);
            if (name == null)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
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
            get { return EngineHost.FixedStep; }
        }

        public static float time
        {
            get { return (float)EngineHost._time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)EngineHost._time; }
        }

        public static int frameCount
        {
            get { return EngineHost._frame; }
        }
    }
}
