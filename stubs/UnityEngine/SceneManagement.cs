// Stand-in for the Unity engine: scene loading. The host builds a scene's objects in its
// sceneLoaded handler; they wake when it returns.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal const string DontDestroyOnLoadScene = "DontDestroyOnLoad";
        internal static string building;
        static string _active;
        static readonly List<Action> pending = new List<Action>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = _active }; }

        /// <summary>
        /// Carried out at the end of the frame. A single load destroys every object but those kept
        /// by DontDestroyOnLoad; an additive one keeps them.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending.Add(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    Destroy(o => o.scene != DontDestroyOnLoadScene);
                    _active = sceneName;
                }

                building = sceneName;
                try { sceneLoaded?.Invoke(new Scene { name = sceneName }, mode); }
                finally { building = null; }
                Engine.Wake(Engine.Objects.Where(o => o.scene == sceneName));
            });
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            pending.Add(() => Destroy(o => o.scene == sceneName));
        }

        static void Destroy(Func<GameObject, bool> which)
        {
            foreach (GameObject go in Engine.Objects.Where(which)) go.DestroyTree();
        }

        internal static bool RunPending()
        {
            bool any = pending.Count > 0;
            while (pending.Count > 0)
            {
                Action operation = pending[0];
                pending.RemoveAt(0);
                operation();
            }

            return any;
        }

        internal static void Reset()
        {
            pending.Clear();
            sceneLoaded = null;
            _active = null;
        }
    }
}
