// Stand-in for the Unity engine: the player loop and scene loading, driven by the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<(Object, float)> s_Destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> s_AsyncLoads = new List<AsyncOperation>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool s_Building;
        internal static int s_Frame;
        internal static string s_PendingScene;

        /// <summary>Registers the builder that creates a scene's objects, as a scene file would.</summary>
        public static void AddScene(string name, Action build) { s_Scenes[name] = build; }

        internal static bool HasScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return false;
            }
            return true;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene whole, then wakes it.</summary>
        public static void Load(string name)
        {
            foreach (GameObject root in s_Objects.Where(o => o.transform.parent == null && !o.m_Kept).ToList())
            {
                DestroyNow(root);
            }
            s_Building = true;
            s_Scenes[name]();
            s_Building = false;
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (!b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                {
                    b.Activate();
                }
            }
        }

        /// <summary>Runs one frame in the engine's order.</summary>
        public static void Frame()
        {
            s_Frame++;
            // Each frame advances by a fixed step of timeScale divided by captureFramerate, or by
            // 60 when that is unset. Unity uses real elapsed time unless captureFramerate is set.
            Time.deltaTime = Time.timeScale / (Time.captureFramerate > 0 ? Time.captureFramerate : 60);
            Time.time += Time.deltaTime;
            Each(null);
            // FixedUpdate runs exactly once per frame here. Unity runs it on its own fixed
            // timestep, zero or more times per frame.
            Each("FixedUpdate");
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
            foreach ((Object, float) due in s_Destroys.Where(d => d.Item2 <= Time.time).ToList())
            {
                s_Destroys.Remove(due);
                DestroyNow(due.Item1);
            }
            AsyncOperation async = s_AsyncLoads.FirstOrDefault(a => a.allowSceneActivation);
            if (async != null)
            {
                s_AsyncLoads.Remove(async);
                s_PendingScene = async.m_Scene;
            }
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                // A pending scene is built and woken whole, at the end of this frame.
                Load(scene);
            }
        }

        /// <summary>Sends a message to every active behaviour, as the engine does for OnApplicationFocus.</summary>
        public static void SendAll(string message, object value)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (!b.m_Destroyed && b.m_Awoken && b.gameObject.activeInHierarchy)
                {
                    b.Call(message, value);
                }
            }
        }

        /// <summary>With no message, gives pending Starts; otherwise sends the message to started behaviours.</summary>
        private static void Each(string message)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToList())
            {
                if (!b.m_Destroyed && b.enabled && b.m_Awoken && b.gameObject.activeInHierarchy && b.m_Started == (message != null))
                {
                    b.m_Started = true;
                    b.Call(message ?? "Start");
                }
            }
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_Coroutines.ToList())
            {
                if (s_Coroutines.Contains(coroutine) && coroutine.Ready(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }

        internal static MethodInfo Method(Type type, string name, int arguments)
        {
            if (!s_Methods.TryGetValue((type, name, arguments), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
                }
                s_Methods[(type, name, arguments)] = method;
            }
            return method;
        }

        private static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            List<MonoBehaviour> behaviours = gameObject != null ? gameObject.Behaviours() : new List<MonoBehaviour> { obj as MonoBehaviour };
            foreach (MonoBehaviour b in behaviours.Where(b => b != null && b.gameObject.activeInHierarchy))
            {
                b.Deactivate();
            }
            if (gameObject == null)
            {
                Component component = (Component)obj;
                component.m_Destroyed = true;
                component.gameObject.m_Components.Remove(component);
                s_Behaviours.Remove(component as MonoBehaviour);
                return;
            }
            gameObject.transform.SetParent(null);
            MarkDestroyed(gameObject);
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.m_Destroyed = true;
            s_Objects.Remove(gameObject);
            foreach (Component component in gameObject.m_Components)
            {
                component.m_Destroyed = true;
                s_Behaviours.Remove(component as MonoBehaviour);
            }
            foreach (Transform child in gameObject.transform.m_Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }
}
