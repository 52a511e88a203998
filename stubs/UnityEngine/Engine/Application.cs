// Stand-in for Unity's Application, Screen, SystemInfo and QualitySettings: paths under the run folder
// (env FISH_RUN_DIR, else ./run), a 1280x720 screen the host may resize; only the members src calls.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        internal static string RunDir(string sub)
        {
            var root = Environment.GetEnvironmentVariable("FISH_RUN_DIR");
            var dir = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(root) ? "run" : root, sub));
            Directory.CreateDirectory(dir);
            return dir;
        }
        public static string persistentDataPath => RunDir("persistent");
        public static string streamingAssetsPath => RunDir("StreamingAssets");
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.quitRequested = true; }
        /// <summary>
        /// Only logs the address, whereas Unity's OpenURL hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// The fullscreen argument is ignored and only the stored size changes, unlike Unity, which
        /// also switches the window's fullscreen state.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in PC";
        public static string deviceUniqueIdentifier
        {
            get
            {
                var f = Path.Combine(Application.RunDir(""), "device_id.txt");
                if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(f).Trim();
            }
        }
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index) => level = index;
    }
}
