// Stand-in for the Unity engine: the player loop that the host drives (scene loads, frames, messages,
// coroutines, destroys, cloning). Not a Unity class: the host program and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where logs, prints and script exceptions go.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Registered by the host: builds the objects of the named scene.</summary>
        public static Action<string> SceneLoader;
        /// <summary>
        /// Every frame advances the clock by exactly this step, unlike Unity, where deltaTime
        /// follows the real time between frames.
        /// </summary>
        public static float FrameTime = 1f / 60f;
        public const float FixedStep = 0.02f;
        /// <summary>How long LoadLevelAsync takes, as loading a level does on a device.</summary>
        public static float AsyncLoadSeconds = 1f;
        public static bool QuitRequested;
        public static int FrameCount { get; private set; }

        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static int suspendAwake;
        static double fixedTime;
        static string pendingLevel;
        static double pendingAt;
        static AsyncOperation pendingAsync;

        /// <summary>A fresh start of the program: the clock at zero and no input held.</summary>
        public static void Restart()
        {
            Time.now = Time.levelLoadTime = fixedTime = 0;
            FrameCount = 0;
            QuitRequested = false;
            Input.Reset();
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Replaces the scene at once: every object goes, the loader builds the new ones, then all wake.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects) Kill(go);
            objects = new List<GameObject>();
            destroyQueue.Clear();
            pendingLevel = null;
            pendingAsync = null;
            Application.loadedLevelName = name;
            Time.levelLoadTime = Time.now;
            Log("Scene loaded: " + name);
            suspendAwake++;
            try { SceneLoader?.Invoke(name); } finally { suspendAwake--; }
            foreach (var go in objects.ToList()) if (go.activeInHierarchy && go.transform.parent == null) Activate(go);
        }

        internal static void RequestLoad(string name, AsyncOperation async)
        {
            pendingLevel = name;
            pendingAsync = async;
            pendingAt = Time.now + (async != null ? AsyncLoadSeconds : 0);
        }

        /// <summary>One frame: starts, fixed steps with their trigger messages, updates, coroutines, late updates, GUI, destroys.</summary>
        public static void Frame()
        {
            FrameCount++;
            Input.BeginFrame();
            Time.now += FrameTime;
            RunStarts();
            while (fixedTime + FixedStep <= Time.now + 1e-9)
            {
                fixedTime += FixedStep;
                Time.deltaTime = FixedStep;
                Send("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = FrameTime;
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            GUI.RunPasses(Started().ToList());
            FlushDestroys();
            Input.EndFrame();
            if (pendingLevel != null && Time.now >= pendingAt - 1e-9)
            {
                var async = pendingAsync;
                LoadScene(pendingLevel);
                if (async != null) async.isDone = true;
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Sends a message to every active script, as Unity's SendMessage to all objects does.</summary>
        public static void Broadcast(string message, object argument)
        {
            foreach (var c in Scripts().ToList()) Call(c, message, argument);
        }

        /// <summary>The awake, enabled scripts on active objects.</summary>
        static IEnumerable<MonoBehaviour> Scripts() =>
            LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())
                .OfType<MonoBehaviour>().Where(c => !c.destroyed && c.enabled && c.awoken);
        static IEnumerable<MonoBehaviour> Started() => Scripts().Where(c => c.started);

        static void Send(string message)
        {
            foreach (var c in Started().ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Call(c, message, null);
        }

        static void RunStarts()
        {
            foreach (var c in Scripts().Where(c => !c.started).ToList())
            {
                if (c.destroyed) continue;
                c.started = true;
                if (Call(c, "Start", null) is IEnumerator routine) StartCoroutine(c, routine);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static bool Has(Component target, string name) => Find(target.GetType(), name) != null;

        /// <summary>Calls a message by name, with or without its one argument; an exception is logged and the loop goes on.</summary>
        public static object Call(Component target, string name, object argument, bool required = false)
        {
            var m = Find(target.GetType(), name);
            if (m == null)
            {
                if (required) Log($"Coroutine '{name}' couldn't be started: no such method on {target.GetType().Name}");
                return null;
            }
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { argument } : null); }
            catch (TargetInvocationException e) { LogException(target, name, e.InnerException); return null; }
        }

        static void LogException(Component target, string where, Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Log($"Exception in {target.GetType().Name}.{where}: {e.GetType().Name}: {e.Message} {at}");
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspendAwake == 0 && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake", null); }
            Call(c, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var g in GameObject.Descendants(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList()) Wake(c);
        }

        /// <summary>
        /// Only coroutines stop here; Unity also sends OnDisable to each enabled script when its
        /// object goes inactive, and this stub sends none.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var g in GameObject.Descendants(go))
                foreach (var c in g.components.OfType<MonoBehaviour>()) c.coroutines.Clear();
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = FrameCount;
            while (co.stack.Count > 0)
            {
                bool moved;
                try { moved = co.stack.Peek().MoveNext(); }
                catch (Exception e) { LogException(co.owner, "coroutine", e); break; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = co.stack.Peek().Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        /// <summary>
        /// Any other yield value resumes at the next frame's coroutine pass after Update; Unity
        /// resumes WaitForEndOfFrame at the end of the same frame and WaitForFixedUpdate after the
        /// next fixed step.
        /// </summary>
        static bool Ready(Coroutine co) => co.waitFor switch
        {
            WaitForSeconds _ => Time.now >= co.resumeAt - 1e-9,
            AsyncOperation a => a.isDone,
            WWW w => w.isDone,
            Coroutine c => c.done,
            _ => true,
        };

        static void RunCoroutines()
        {
            var running = LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(c => !c.destroyed).SelectMany(c => c.coroutines).ToList();
            foreach (var co in running)
                if (!co.done && co.lastFrame != FrameCount && !co.owner.destroyed && co.owner.coroutines.Contains(co) && Ready(co)) Step(co);
        }

        // ---- destroy and clone ----
        internal static void QueueDestroy(Object o)
        {
            if (o) destroyQueue.Add(o);
        }

        static void FlushDestroys()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject go) { Kill(go); go.transform.parent = null; }
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); if (c is MonoBehaviour mb) mb.coroutines.Clear(); }
            }
            objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>
        /// Destroyed objects and scripts get no OnDisable or OnDestroy call in this stub, unlike
        /// Unity, which sends both.
        /// </summary>
        static void Kill(GameObject go)
        {
            foreach (var g in GameObject.Descendants(go).ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) mb.coroutines.Clear();
                }
            }
        }

        /// <summary>Clones the whole hierarchy; references that pointed inside the original point inside the clone.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspendAwake++;
            GameObject clone;
            try
            {
                clone = Clone(original, null, map);
                clone.name = original.name + "(Clone)";
                clone.activeSelfValue = original.activeSelfValue || original.isPrefab;
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            }
            finally { suspendAwake--; }
            if (clone.activeInHierarchy) Activate(clone);
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component copy;
                if (c.GetType().Assembly == typeof(Engine).Assembly) { copy = (Component)CloneMember.Invoke(c, null); copy.OnCloned(); }
                else
                {
                    // scripts keep only their serialized (public) fields, as Unity's Instantiate does
                    copy = (Component)Activator.CreateInstance(c.GetType());
                    foreach (var f in Fields(c.GetType()).Where(f => f.IsPublic && Serialized(f.FieldType))) f.SetValue(copy, f.GetValue(c));
                }
                copy.gameObject = go;
                copy.awoken = copy.started = copy.destroyed = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Unlike Unity's Instantiate, clones here don't get List fields, private fields marked
        /// SerializeField or fields of serializable classes, and arrays are handed over by
        /// reference, so a clone shares any array of plain values with its original.
        /// </summary>
        static bool Serialized(Type t) => t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t);
        static readonly MethodInfo CloneMember = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.DeclaringType.Assembly != typeof(Engine).Assembly || t.Assembly == typeof(Engine).Assembly);

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                else if (v is Object[] arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    var copy = (Object[])arr.Clone();
                    for (int i = 0; i < copy.Length; i++) if (copy[i] is Object e && map.TryGetValue(e, out var m)) copy[i] = m;
                    f.SetValue(c, copy);
                }
            }
        }
    }
}
