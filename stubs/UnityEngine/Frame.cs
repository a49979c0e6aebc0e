// Stand-in for the Unity engine: the frame loop that the host drives, script messages called by
// name as Unity does (Awake, Start, FixedUpdate, Update), coroutines and timed destroys.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Frame
    {
        /// <summary>Engine plug-ins (the tween library) that update after the scripts each frame.</summary>
        public static event Action onUpdate;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<Action> messages = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Action message in Take(messages)) Run(message);

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours) Start(b);
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in behaviours) if (Live(b)) Call(b, "FixedUpdate", null);
            }
            Time.deltaTime = dt * Time.timeScale;
            foreach (MonoBehaviour b in behaviours) if (Live(b)) Call(b, "Update", null);

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!Live(c.owner)) coroutines.Remove(c);
                else if (!(c.routine.Current is AsyncOperation op) || op.isDone) Resume(c);
            }
            if (onUpdate != null) Run(onUpdate);

            foreach ((Object obj, float time) d in destroys.ToArray())
            {
                if (d.time > Time.time) continue;
                destroys.Remove(d);
                Object.DestroyImmediate(d.obj);
            }
        }

        /// <summary>Queues a call from outside the scripts (the phone) for the next frame.</summary>
        public static void Post(Action message) { messages.Add(message); }

        static List<Action> Take(List<Action> list)
        {
            List<Action> taken = new List<Action>(list);
            list.Clear();
            return taken;
        }

        static bool Live(MonoBehaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in SceneManager.All()) all.AddRange(go.GetComponents<MonoBehaviour>());
            return all;
        }

        /// <summary>Awake for each component of the object and its active children not yet awake.</summary>
        internal static void Awaken(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        internal static void Start(MonoBehaviour b)
        {
            if (b.started || !Live(b)) return;
            b.started = true;
            Call(b, "Start", null);
        }

        internal static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Debug.LogException(e);
            }
        }

        /// <summary>Calls the named method, public or private, with value when it takes one.</summary>
        internal static bool Call(Component c, string name, object value)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            Run(() => m.Invoke(c, args));
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public class AsyncOperation
    {
        public virtual bool isDone { get { return true; } }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The one open scene; the host builds it with LoadScene.</summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;

        /// <summary>Clears the open scene, runs build, then Awake and Start for every active script.</summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject root in roots.ToArray()) Object.DestroyImmediate(root);
            Frame.coroutines.Clear();
            Frame.destroys.Clear();
            Frame.messages.Clear();
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (GameObject root in roots.ToArray()) if (root.activeInHierarchy) Frame.Awaken(root);
            foreach (MonoBehaviour b in Frame.Behaviours()) Frame.Start(b);
        }

        /// <summary>Takes an object out of the scene to serve as a prefab for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.Detach();
            go.asset = true;
            return go;
        }

        /// <summary>Every active object of the scene, depth first.</summary>
        internal static List<GameObject> All()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Add(root, all);
            return all;
        }

        /// <summary>The object and its active children, depth first, when it is active.</summary>
        internal static void Add(GameObject go, List<GameObject> all)
        {
            if (!go.activeInHierarchy) return;
            all.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Add(child.gameObject, all);
        }
    }
}
