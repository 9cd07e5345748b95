// Stand-in for the Unity engine: Application (paths, play state, scene loading through Engine).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>GAME_DATA_DIR if set, else a folder under the user's local data (or temp) folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    dir = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, "RunnerGame");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>The build output folder (its Resources/ holds the data files).</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadSceneAsync(index); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
