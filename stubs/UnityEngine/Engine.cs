// Stand-in for the Unity engine: the frame loop, cloning and the log that the host (the player)
// drives and reads. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// One line for each call to a device or a service that is not rebuilt ("sound Click",
        /// "open URL", "ad NextLevel", "leaderboard", "quit") and each error.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;

        /// <summary>
        /// The live objects of the loaded scenes, in the order they joined them.
        /// </summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        /// <summary>
        /// A fresh engine: every object gone, no scene loaded, time and input reset.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects) go.DestroyTree();
            SceneManager.Reset();
            Log.Clear();
            time = 0;
            Time.timeScale = 1;
            Input.keys.Clear();
            Input.touches = new Touch[0];
            Application.quitRequested = false;
        }

        /// <summary>
        /// One frame of Time.frameTime: Start where due, Update, due coroutines, LateUpdate, OnGUI
        /// twice (for the layout and the repaint events, as Unity sends them), then the scene loads
        /// asked for. Returns whether a scene was loaded or unloaded.
        /// </summary>
        public static bool Frame()
        {
            StartPending();
            foreach (MonoBehaviour behaviour in Behaviours(true)) Call(behaviour, "Update");
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                foreach (var routine in behaviour.routines.ToList())
                {
                    if (time < routine.Value || behaviour.destroyed) continue;
                    behaviour.routines.Remove(routine);
                    Step(behaviour, routine.Key);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours(true)) Call(behaviour, "LateUpdate");
            for (int gui = 0; gui < 2; gui++) foreach (MonoBehaviour behaviour in Behaviours(true)) Call(behaviour, "OnGUI");
            time += Time.deltaTime;
            return SceneManager.RunPending();
        }

        /// <summary>
        /// The enabled scripts on objects active in the hierarchy, of those given awake or started.
        /// </summary>
        static List<MonoBehaviour> Behaviours(bool started)
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.started == started && b.enabled).ToList();
        }

        static void StartPending()
        {
            List<MonoBehaviour> due;
            while ((due = Behaviours(false)).Count > 0)
            {
                foreach (MonoBehaviour behaviour in due)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
        {
            if (!Catch(routine.MoveNext)) return;
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            behaviour.routines.Add(new KeyValuePair<IEnumerator, double>(routine, time + wait));
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Wakes every component of the objects given that is active in the hierarchy, once all
        /// of them exist.
        /// </summary>
        internal static void Wake(IEnumerable<GameObject> gameObjects)
        {
            foreach (GameObject go in gameObjects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.components.ToList()) Wake(component);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls the script's own method of that name, public or not, declared in its class or a
        /// base class.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                messages[key] = method;
            }

            if (method != null && !behaviour.destroyed) Catch(() => { method.Invoke(behaviour, null); return true; });
        }

        /// <summary>
        /// An exception in a script is logged and the frame goes on, as in Unity.
        /// </summary>
        static bool Catch(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Log.Add(string.Format("exception {0}: {1}", inner.GetType().Name, inner.Message));
                return false;
            }
        }

        /// <summary>
        /// Clones the hierarchy with its components; fields and event listeners that point inside
        /// it are pointed at the clones.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (var pair in pairs)
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    if (type == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is UnityEventBase unityEvent) value = unityEvent.Clone(map);
                        else if (value != null && map.ContainsKey(value)) value = map[value];
                        field.SetValue(pair.Value, value);
                    }
                }
            }

            root.SetScene(SceneManager.GetActiveScene().name);
            Wake(map.Values.OfType<GameObject>());
            return root;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (Component component in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(component, copy));
            }

            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, clone.transform, map, pairs);
            return clone;
        }
    }
}
