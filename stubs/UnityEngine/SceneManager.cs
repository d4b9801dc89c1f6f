// Stands in for the Unity engine's scene management (scenes built by host-registered builders) and AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        /// <summary>
        /// A new operation reports progress 0.9 at once. Unity starts at 0 and holds at 0.9 only
        /// while activation is held back.
        /// </summary>
        internal AsyncOperation(bool done) { isDone = done; progress = done ? 1 : 0.9f; }
        internal void Done() { isDone = true; progress = 1; completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => buildIndex >= 0;
        public bool IsValid() => buildIndex >= 0;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> builders = new Dictionary<int, (string, Action)>();
        internal static int active = -1;
        static (int index, AsyncOperation op)? pending;

        /// <summary>The host's builder for a scene: it creates the scene's objects when the scene loads.</summary>
        public static void Register(int buildIndex, string name, Action build) => builders[buildIndex] = (name, build);
        public static int sceneCountInBuildSettings => builders.Count;
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = active, name = builders.TryGetValue(active, out var b) ? b.name : "" };

        static int Index(string name)
        {
            foreach (var kv in builders) if (kv.Value.name == name) return kv.Key;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
            return -1;
        }
        static bool Known(int i)
        {
            if (builders.ContainsKey(i)) return true;
            Debug.LogError($"Cannot load scene: Invalid scene with build index: {i}");
            return false;
        }
        /// <summary>
        /// The mode argument is ignored in this stub, while Unity loads an Additive scene beside
        /// the ones already open.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { if (Known(sceneBuildIndex)) pending = (sceneBuildIndex, null); }
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { int i = Index(sceneName); if (i >= 0) pending = (i, null); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(sceneBuildIndex)) return null;
            var op = new AsyncOperation(false);
            pending = (sceneBuildIndex, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int i = Index(sceneName);
            return i < 0 ? null : LoadSceneAsync(i, mode);
        }

        internal static Action Builder(int index) => builders.TryGetValue(index, out var b) ? b.build : null;
        internal static (int index, AsyncOperation op)? TakePending()
        {
            if (pending == null || pending.Value.op != null && !pending.Value.op.allowSceneActivation) return null;
            var p = pending; pending = null; return p;
        }
        internal static void Reset() { pending = null; active = -1; }
    }
}
