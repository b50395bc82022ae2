/*
 * Stand-in for the Unity engine's player loop (not Unity's code). The start calls Engine.Step to
 * run one frame of 1/60 s: pending Starts, FixedUpdate and the physics step, Update, due invokes,
 * coroutines, animators, then destroys and a pending scene load. Scenes are built by the builders
 * that the start registers for each build index; objects it marks as assets are prefabs, outside
 * the scene. As in Unity's console, an exception thrown by a script is printed and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float at;
            internal readonly float repeat;
            internal Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building, pendingLoad = -1;
        static AsyncOperation pendingOperation;

        public static int frame { get; private set; }
        public static int activeScene { get; private set; } = -1;

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Marks a GameObject built by a scene builder as an asset (a prefab): not in the scene.</summary>
        public static GameObject MakeAsset(GameObject go) { go.asset = true; return go; }

        /// <summary>Loads a scene at once, outside a frame, as the player does at start-up.</summary>
        public static void LoadScene(int buildIndex) => Load(buildIndex);

        /// <summary>Destroys everything, kept objects too, and resets time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null) DestroyNow(g);
            objects.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
            pendingLoad = -1; activeScene = -1; frame = 0;
            Time.Reset();
            Input.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
            Physics2D.Reset();
        }

        public static void PressKey(KeyCode key) => Input.Press(key, frame + 1);
        public static void ReleaseKey(KeyCode key) => Input.Release(key, frame + 1);

        public static void Step()
        {
            frame++;
            float dt = FrameTime * Time.timeScale;
            Time.Advance(dt);
            foreach (MonoBehaviour b in LiveBehaviours())
                if (!b.started && IsRunning(b)) { b.started = true; Call(b, "Start", null); }
            if (dt > 0)
            {
                // FixedUpdate runs exactly once per frame in this stub, with the frame's own time
                // step, while Unity runs it zero or more times per frame on its separate fixed
                // timestep.
                foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && IsRunning(b)) Call(b, "FixedUpdate", null);
                Physics2D.Step(dt);
            }
            // This stub never calls LateUpdate, while Unity calls it after Update in every frame.
            foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && IsRunning(b)) Call(b, "Update", null);
            RunInvokes();
            RunRoutines();
            foreach (GameObject g in Live()) foreach (Animator a in g.components.OfType<Animator>().ToArray()) if (a.enabled) a.Tick(dt);
            RunDestroys();
            if (pendingLoad >= 0) Load(pendingLoad);
        }

        internal static void RequestLoad(int buildIndex, AsyncOperation op) { pendingLoad = buildIndex; pendingOperation = op; }

        static void Load(int buildIndex)
        {
            pendingLoad = -1;
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parent is null && !g.keep) DestroyNow(g);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            Time.timeSinceLevelLoad = 0;
            activeScene = buildIndex;
            building++;
            try { scenes[buildIndex](); }
            finally { building--; }
            foreach (GameObject g in Live()) WakeObject(g, false);
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation = null; }
            RunDestroys();
        }

        // ---- objects ----

        internal static GameObject Root(Object obj)
        {
            GameObject g = obj is Component c ? c.gameObject : (GameObject)obj;
            while (g.transform.parent is not null) g = g.transform.parent.gameObject;
            return g;
        }

        static bool IsLive(GameObject g) => !g.destroyed && !Root(g).asset && g.activeInHierarchy;
        static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.enabled && IsLive(b.gameObject);
        internal static List<GameObject> Live() => objects.FindAll(IsLive);

        /// <summary>The active objects of the scene (and those kept across loads), in creation order.</summary>
        public static GameObject[] LiveObjects() => Live().ToArray();
        static List<MonoBehaviour> LiveBehaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray()) foreach (GameObject d in Tree(child.gameObject)) yield return d;
        }

        internal static Object[] FindObjectsOfType(Type type) => Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && building == 0 && IsLive(c.gameObject)) WakeBehaviour(b, false);
        }

        /// <summary>Awake, then OnEnable, for a behaviour not yet awake; OnEnable alone for one re-enabled.</summary>
        static void WakeBehaviour(MonoBehaviour b, bool reenable)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy || (b.awoken && !reenable)) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
        }

        static void WakeObject(GameObject g, bool reenable)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) WakeBehaviour(b, reenable);
        }

        internal static GameObject Wake(GameObject root)
        {
            if (IsLive(root)) foreach (GameObject g in Tree(root)) WakeObject(g, true);
            return root;
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (building > 0 || Root(g).asset || g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (now && !was) Wake(g);
            // Deactivation in this stub stops coroutines and rebinds animators but calls no
            // OnDisable. Unity calls OnDisable on each enabled behaviour that the deactivation
            // reaches.
            if (was && !now)
                foreach (GameObject d in Tree(g))
                {
                    foreach (Coroutine c in routines) if (c.owner.gameObject == d) c.stopped = true;
                    foreach (Animator a in d.components.OfType<Animator>()) a.Rebind();
                }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = CopyTree(source, parent, map); }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            // This stub copies only public instance fields. Unity's Instantiate copies serialized
            // fields, including private ones marked SerializeField, and copies serializable class
            // instances by value, where this stub shares the same reference.
            foreach (var pair in map)
                if (pair.Key is Component from && from is not Transform)
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        f.SetValue(pair.Value, MapValue(f.GetValue(from), map));
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components) if (c is not Transform && !c.destroyed) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(MapValue(result.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(MapValue(item, map));
                return result;
            }
            return value;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A destroyed component in this stub is only removed, and its invokes and coroutines
            // are ended. Unity also calls OnDisable and OnDestroy on a destroyed MonoBehaviour.
            if (obj is Component c && obj is not Transform)
            {
                Forget(c);
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject root = obj is Transform t ? t.gameObject : (GameObject)obj;
            List<GameObject> all = Tree(root).ToList();
            // Destroying an object in this stub calls only OnDestroy, while Unity first calls
            // OnDisable on its active, enabled behaviours.
            foreach (GameObject g in all)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken) Call(b, "OnDestroy", null);
            root.transform.SetParent(null, false);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component comp in g.components) Forget(comp);
                objects.Remove(g);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == (object)c);
            foreach (Coroutine r in routines) if (r.owner == (object)c) r.stopped = true;
        }

        // ---- invokes, coroutines and messages ----

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method, null, true);
            }
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.stopped) continue;
                bool ready = c.waiting switch
                {
                    WaitForSeconds w => Time.time >= w.until,
                    AsyncOperation op => op.isDone,
                    int resumeFrame => frame >= resumeFrame,
                    _ => true,
                };
                if (ready) Resume(c);
            }
            routines.RemoveAll(c => c.stopped);
        }

        internal static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.stopped = true; return; }
                object current = c.routine.Current;
                if (current is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.waiting = current ?? (object)(frame + 1);
            }
            catch (Exception e) { c.stopped = true; Debug.LogException(e); }
        }

        internal static void Send(GameObject g, string method, object arg)
        {
            // This stub logs a missing receiver as a plain message, while Unity's SendMessage logs
            // it as an error by default.
            if (!SendIfAny(g, method, arg)) Debug.Log($"'{g.name}' has no receiver for '{method}'");
        }

        internal static bool SendIfAny(GameObject g, string method, object arg)
        {
            bool found = false;
            if (IsLive(g))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && b.awoken && Call(b, method, arg)) found = true;
            return found;
        }

        internal static bool Call(MonoBehaviour b, string name, object arg, bool noArguments = false)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[(type, name)] = m;
            }
            if (m == null || (noArguments && m.GetParameters().Length > 0)) return false;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }
}
