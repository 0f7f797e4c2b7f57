// Engine stand-in: Unity's SceneManager over the scenes the host registers (index and name): a load
// starts an empty scene of that name, destroying every object not kept by DontDestroyOnLoad (an
// additive load destroys nothing and leaves the active scene); an async load completes over frames.
// Also Application and Resources (what the host registered, else null).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> s_Build = new List<string>();
        static Scene s_Active;
        static readonly List<KeyValuePair<AsyncOperation, int>> s_Loading = new List<KeyValuePair<AsyncOperation, int>>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Host side: the build's scene list; the first registered scene becomes the active one.
        public static void Register(params string[] names)
        {
            foreach (string n in names) if (!s_Build.Contains(n)) s_Build.Add(n);
            if (s_Active.name == null && s_Build.Count > 0) s_Active = new Scene { name = s_Build[0], buildIndex = 0 };
        }

        internal static void Clear()
        {
            s_Build.Clear();
            s_Loading.Clear();
            s_Active = new Scene();
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { LoadScene(s_Build.IndexOf(sceneName), sceneName); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, "#" + sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(s_Build.IndexOf(sceneName), sceneName, mode); }

        static void LoadScene(int index, string asked, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (index < 0 || index >= s_Build.Count)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (mode == LoadSceneMode.Single && go.transform.parent == null && !go.m_DontDestroy) Object.Destroy(go);
            }
            PlayerLoop.AfterDestroys(() => Enter(index, mode));
        }

        static void Enter(int index, LoadSceneMode mode)
        {
            var scene = new Scene { name = s_Build[index], buildIndex = index };
            if (mode == LoadSceneMode.Single)
            {
                s_Active = scene;
                Time.s_SinceLevelLoad = 0;
            }
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(s_Build.IndexOf(sceneName)); }

        // The load completes over the next frames: progress rises to 0.9, then the scene is entered.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Build.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return null;
            }

            var op = new AsyncOperation();
            s_Loading.Add(new KeyValuePair<AsyncOperation, int>(op, sceneBuildIndex));
            return op;
        }

        internal static void Tick()
        {
            foreach (var pair in s_Loading.ToArray())
            {
                AsyncOperation op = pair.Key;
                // Progress rises by a fixed 0.3 per tick, so it reaches 0.9 on the third tick
                // whatever the scene holds. In Unity the progress follows the actual loading work.
                op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                if (op.progress < 0.9f) continue;
                s_Loading.Remove(pair);
                LoadScene(pair.Value, "#" + pair.Value);
                PlayerLoop.AfterDestroys(() => { op.progress = 1f; op.isDone = true; });
            }
        }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Always true in this stub. Unity gives false in the Editor when the game is not in Play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Only stored here and never used to pace frames. Unity caps the player's frame rate with
        /// this value.
        /// </summary>
        public static int targetFrameRate { get; set; }
        public static bool quitRequested { get; private set; }
        public static string persistentDataPath { get; set; }

        static Application()
        {
            // This stub defaults the path to a folder under the system temp directory and lets the
            // host set it. In Unity the path is read-only and points to a per-application data
            // folder on each platform.
            persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Program");
        }

        /// <summary>
        /// Only raises quitRequested, and the program keeps running. Unity's Quit shuts down the
        /// player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        // Host side: makes an asset loadable by its path.
        public static void Register(string path, Object asset) { s_Assets[path] = asset; }

        internal static void Clear() { s_Assets.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return s_Assets.TryGetValue(path, out asset) ? asset as T : null;
        }
    }
}
