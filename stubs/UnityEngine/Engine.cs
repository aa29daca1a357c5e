// Stand-in for Unity (not rebuilt): the player loop. It keeps the objects of the running scene, sends
// Unity's messages by reflection in Unity's order (Awake and OnEnable on activation, Start before the
// first Update, Update and FixedUpdate each frame, OnDisable and OnDestroy), runs coroutines and
// Invoke timers on a simulated clock, destroys at the end of the frame and loads registered scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        /// <summary>Game seconds one frame moves the clock; Unity's default fixed step.</summary>
        public const float FrameStep = 0.02f;

        internal static readonly List<GameObject> All = new List<GameObject>();
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, Action<SceneBuilder>> scenes = new Dictionary<string, Action<SceneBuilder>>();
        static readonly Dictionary<string, List<KeyValuePair<Type, string>>> clipEvents = new Dictionary<string, List<KeyValuePair<Type, string>>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;

        /// <summary>Runs each frame after new scripts' Start, before Update (the network stand-ins pump here, as PUN does in an Update).</summary>
        public static event Action OnFrame;

        /// <summary>Where Debug.Log lines go.</summary>
        public static TextWriter Output = Console.Out;

        public static string ActiveScene { get; private set; }

        public static IEnumerable<GameObject> Objects { get { return All.Where(Object.IsAlive).ToList(); } }

        public static void RegisterScene(string name, Action<SceneBuilder> build) { scenes[name] = build; }

        /// <summary>Animator.Play(state) calls this method on the animator's object, as a clip event would.</summary>
        public static void AddClipEvent(string state, Type component, string method)
        {
            if (!clipEvents.TryGetValue(state, out var list)) clipEvents[state] = list = new List<KeyValuePair<Type, string>>();
            list.Add(new KeyValuePair<Type, string>(component, method));
        }

        public static void LoadScene(string name) { pendingScene = name; }

        /// <summary>The object's component of type T, if it has one; unlike GetComponent it never makes one.</summary>
        public static T Peek<T>(GameObject go) where T : Component
        {
            return go.components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        /// <summary>Active components of type T in the running scenes; with includeInactive, the inactive ones too.</summary>
        public static List<T> FindAll<T>(bool includeInactive = false)
        {
            return behaviours.Where(b => !b.destroyed && (includeInactive || b.isActiveAndEnabled)).OfType<T>().ToList();
        }

        /// <summary>One frame: Start, network pump, FixedUpdate, Update, timers, coroutines, end of frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameStep);
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            OnFrame?.Invoke();
            // Exactly one FixedUpdate runs per frame here, because the clock always moves by
            // FrameStep. Unity runs zero or several per frame, depending on how far time has
            // advanced against its fixed step.
            foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var t in timers.Where(t => t.Key <= Time.time).ToList())
            {
                timers.Remove(t);
                Guard(t.Value);
            }
            PumpCoroutines(false);
            PumpCoroutines(true);
            EndOfFrame();
        }

        /// <summary>Runs frames until the given game seconds have passed.</summary>
        public static void Run(float seconds)
        {
            float until = Time.time + seconds;
            while (Time.time < until - FrameStep / 2) Step();
        }

        /// <summary>Sends OnApplicationPause to every active script, as the device's pause and resume do.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) if (b.isActiveAndEnabled) Send(b, "OnApplicationPause", paused);
        }

        /// <summary>Destroys every object, forgets timers and the pending scene: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots.ToList()) DestroyNow(go);
            All.Clear();
            Roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            timers.Clear();
            pendingScene = null;
            ActiveScene = null;
            OnFrame = null;
            Time.Reset();
        }

        /// <summary>Calls a method after the given game seconds.</summary>
        public static void Schedule(float delay, Action action) { timers.Add(new KeyValuePair<float, Action>(Time.time + delay, action)); }

        static List<MonoBehaviour> Live() { return behaviours.Where(b => !b.destroyed).ToList(); }

        static void PumpCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (!c.done && c.lastFrame < Time.frameCount && c.Ready(endOfFrame))
                    {
                        c.lastFrame = Time.frameCount;
                        c.Step();
                    }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in Roots.ToList()) if (!go.persistent) DestroyNow(go);
            // Non-persistent roots are already destroyed when the name turns out to be unknown, so
            // the scene is left empty. In Unity an unknown scene name only logs this error, and
            // the current scene stays loaded.
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            ActiveScene = name;
            var builder = new SceneBuilder();
            build(builder);
            builder.Finish();
        }

        internal static void Register(GameObject go)
        {
            All.Add(go);
            Roots.Add(go);
        }

        internal static void Forget(GameObject go)
        {
            go.destroyed = true;
            All.Remove(go);
            Roots.Remove(go);
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        static void DestroyNow(Object o)
        {
            if (!Object.IsAlive(o)) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Roots.Remove(go);
                All.Remove(go);
            }
            else if (o is Component comp && !(comp is Transform)) DestroyComponent(comp, comp.gameObject.activeInHierarchy);
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.enabled && mb.awoken) Send(mb, "OnDisable");
                if (mb.awoken) Send(mb, "OnDestroy");
                mb.StopAllCoroutines();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            return c;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void HierarchyActivityChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive) Wake(mb);
                else
                {
                    if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) HierarchyActivityChanged(child.gameObject, nowActive);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Wake(mb);
            else if (mb.awoken) Send(mb, "OnDisable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine) { lastFrame = Time.frameCount };
            owner.coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void Invoke(MonoBehaviour mb, string method, float delay)
        {
            Schedule(delay, () => { if (mb.isActiveAndEnabled) Send(mb, method); });
        }

        /// <summary>Calls a message on a script the way Unity does: any visibility, errors logged.</summary>
        public static void Send(object target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message, args.Length);
            if (m == null) return;
            Guard(() => m.Invoke(target, args));
        }

        static MethodInfo Find(Type type, string name, int arity)
        {
            string key = type.FullName + ":" + name + "/" + arity;
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
            return methods[key] = m;
        }

        /// <summary>Runs game code; an exception is logged, as Unity logs it, and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static GameObject FindActive(string name)
        {
            // Only an exact name matches in this stub. Unity's GameObject.Find also takes a
            // slash-separated path, such as a parent name, a slash and a child name, and walks the
            // hierarchy.
            return All.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        internal static bool IsEngineComponent(Type type)
        {
            return type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)
                && (type.Namespace == "UnityEngine" || type.Namespace == "UnityEngine.UI");
        }

        internal static void FireClipEvents(Animator animator, string state)
        {
            if (!clipEvents.TryGetValue(state, out var list)) return;
            foreach (var e in list)
            {
                Component target = animator.gameObject.GetComponent(e.Key);
                if (target is MonoBehaviour mb) Invoke(mb, e.Value, 0f);
            }
        }

        /// <summary>A copy of the object tree with copies of its components; references inside the tree point into the copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.activeSelfFlag = false;
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.SetParent(parent, false);
            copy.SetActive(source.activeSelf);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { placeholder = source.placeholder, tag = source.tag };
            copy.activeSelfFlag = false;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = source.transform, ct = copy.transform;
            ct.localPosition = t.localPosition;
            ct.localScale = t.localScale;
            ct.localRotation = t.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The copy is memberwise, so every field carries over into the clone, private and
                // non-serialized fields included. Unity's Instantiate copies only serialized
                // fields and leaves the rest at their initializer or constructor values.
                Component cc = c.ShallowCopy();
                cc.gameObject = copy;
                cc.destroyed = false;
                cc.OnCloned();
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(ct, false);
            copy.activeSelfFlag = source.activeSelfFlag;
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Every field of the script's own classes is checked, serialized or not. Any field
            // pointing into the copied tree is redirected to the copy, where Unity redirects only
            // serialized references.
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var replacement)) f.SetValue(c, replacement);
        }

        /// <summary>Wakes a tree that was built inactive.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.activeInHierarchy) HierarchyActivityChanged(go, true);
        }
    }
}
