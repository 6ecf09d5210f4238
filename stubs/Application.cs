// Stand-in for Unity (UnityEngine): Application, Screen, QualitySettings and Debug.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        LinuxPlayer = 13
    }

    public static class Application
    {
        private static string data;
        private static string persistent;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        // Set by the runner and the tests; by default the folder "Data" under the current directory.
        public static string dataPath
        {
            get { return data ?? Path.Combine(Directory.GetCurrentDirectory(), "Data"); }
            set { data = value; }
        }

        // By default dataPath.
        public static string persistentDataPath
        {
            get { return persistent ?? dataPath; }
            set { persistent = value; }
        }

        // The project's version, one of its settings: set by the runner.
        public static string version { get; set; }

        // Ends the runner's run: sets Engine.QuitRequested.
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Keeps what it is given.
    public static class Screen
    {
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            fullScreen = false;
        }
    }

    // Keeps what it is given.
    public static class QualitySettings
    {
        private static readonly string[] levels = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int level = levels.Length - 1;

        public static string[] names
        {
            get { return (string[])levels.Clone(); }
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            if (index >= 0 && index < levels.Length)
            {
                level = index;
            }
        }

        internal static void Reset()
        {
            level = levels.Length - 1;
        }
    }

    // Prints to the console.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
