// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (build-index scene loads), written from
// the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host registers a builder per build index with SceneManager.Register(index, build). A load
    /// destroys every root object not kept by DontDestroyOnLoad (OnDisable, OnDestroy), then runs the
    /// builder inside Engine.Build, so Awake/OnEnable come after all objects and fields exist.
    /// Called during a frame the load happens at its end (LoadSceneAsync's operation is done then);
    /// called by the host between frames it happens at once.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> s_Builders = new Dictionary<int, Action>();

        public static void Register(int _index, Action _build)
        {
            s_Builders[_index] = _build;
        }

        internal static Action GetBuilder(int _index)
        {
            return s_Builders.TryGetValue(_index, out Action build) ? build : null;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex, null);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.LoadScene(sceneBuildIndex, op);
            return op;
        }
    }
}
