// Stand-in for the game engine's player loop, run headless by the host (the example or a test):
// one Step is one frame of 0.02 s game time. Also Time and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public const float step = 0.02f;
        internal static int s_frame;

        public static int frameCount { get { return s_frame; } }
        public static double timeAsDouble { get { return s_frame * (double)step; } }
        public static float time { get { return (float)timeAsDouble; } }
        /// <summary>
        /// Every frame advances game time by exactly 0.02 s, so frame 50 reads a time of 1.0.
        /// Unity's deltaTime instead follows each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return step; } }
        public static float fixedDeltaTime { get { return step; } }
    }

    /// <summary>The host's side of the engine: frames, pausing, prefabs, the live objects.</summary>
    public static class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<KeyValuePair<double, Object>> s_destroys = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static int s_loading;

        public static bool paused { get; private set; }
        /// <summary>Every live GameObject of the loaded scenes, in creation order.</summary>
        public static IReadOnlyList<GameObject> objects { get { return s_objects; } }

        /// <summary>Destroys everything, kept objects included, and starts game time again at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject node in s_objects.ToArray()) DestroyNow(node);
            s_objects.Clear();
            s_destroys.Clear();
            SceneManager.s_pending = null;
            Time.s_frame = 0;
            paused = false;
            Input.SetTouches();
        }

        /// <summary>Takes a hierarchy out of the scene, as an asset that Instantiate copies.</summary>
        public static GameObject MakeAsset(GameObject node)
        {
            foreach (Transform child in node.GetComponentsInChildren<Transform>(true)) {
                child.gameObject.m_asset = true;
                s_objects.Remove(child.gameObject);
            }
            return node;
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.step); frames > 0; --frames) Step();
        }

        public static void Step()
        {
            if (paused) return;
            Time.s_frame++;
            SceneManager.LoadPending();

            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.m_started) continue;
                behaviour.m_started = true;
                object routine = Send(behaviour, "Start");
                if (routine is IEnumerator) behaviour.StartCoroutine((IEnumerator)routine);
            }
            // FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
            // frame, depending on how much time has built up.
            SendAll("FixedUpdate");
            Physics.Simulate(Time.step);
            SendAll("Update");
            foreach (MonoBehaviour behaviour in Behaviours(false)) {
                foreach (var invoke in behaviour.m_invokes.ToArray()) {
                    if (invoke.Key > Time.timeAsDouble + 1e-6 || !behaviour.m_invokes.Remove(invoke)) continue;
                    if (behaviour.m_destroyed) break;
                    Send(behaviour, invoke.Value);
                }
                foreach (Coroutine coroutine in behaviour.m_coroutines.ToArray()) {
                    if (coroutine.m_frame < Time.frameCount && behaviour.gameObject.activeInHierarchy) Advance(behaviour, coroutine);
                }
            }
            SendAll("LateUpdate");

            foreach (var destroy in s_destroys.ToArray()) {
                if (destroy.Key > Time.timeAsDouble + 1e-6) continue;
                s_destroys.Remove(destroy);
                DestroyNow(destroy.Value);
            }
            Input.NextFrame();
        }

        /// <summary>The app losing (true) or regaining (false) focus; no frame runs while paused.</summary>
        public static void Pause(bool pause)
        {
            if (paused == pause) return;
            paused = pause;
            foreach (MonoBehaviour behaviour in Behaviours(false)) Send(behaviour, "OnApplicationPause", pause);
        }

        /// <summary>Builds a scene: Awake runs once the whole scene stands, as when the engine loads one.</summary>
        public static void Load(Action build)
        {
            s_loading++;
            try { build(); }
            finally { s_loading--; }
            foreach (GameObject node in s_objects.ToArray()) {
                if (node.transform.parent == null) AwakeTree(node);
            }
        }

        internal static void Register(GameObject node) { s_objects.Add(node); }

        internal static void OnComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour) AwakeOne(behaviour);
        }

        internal static void AwakeTree(GameObject node)
        {
            foreach (MonoBehaviour behaviour in node.GetComponentsInChildren<MonoBehaviour>()) AwakeOne(behaviour);
        }

        static void AwakeOne(MonoBehaviour behaviour)
        {
            if (s_loading > 0 || behaviour.m_awoken || behaviour.gameObject.m_asset) return;
            if (!behaviour.gameObject.activeInHierarchy) return;
            behaviour.m_awoken = true;
            Send(behaviour, "Awake");
        }

        /// <summary>Live, awake behaviours of active objects; enabled ones only unless told otherwise.</summary>
        internal static List<MonoBehaviour> Behaviours(bool enabledOnly = true)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject node in s_objects.ToArray()) {
                if (!node.activeInHierarchy) continue;
                foreach (Component c in node.m_components.ToArray()) {
                    if (c is MonoBehaviour b && b.m_awoken && !b.m_destroyed && (b.enabled || !enabledOnly)) list.Add(b);
                }
            }
            return list;
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.m_started && !behaviour.m_destroyed && behaviour.isActiveAndEnabled) Send(behaviour, message);
            }
        }

        /// <summary>Calls the named method, public or private, with the given arguments, if the behaviour has it.</summary>
        public static object Send(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo info = FindMethod(target.GetType(), method, args.Length);
            if (info == null) return null;
            try {
                return info.Invoke(target, args);
            } catch (TargetInvocationException e) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static MethodInfo FindMethod(Type type, string method, int parameters)
        {
            string key = type.FullName + ":" + method + ":" + parameters;
            if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == method && m.GetParameters().Length == parameters) { found = m; break; }
                }
            }
            return s_methods[key] = found;
        }

        internal static void Advance(MonoBehaviour behaviour, Coroutine coroutine)
        {
            coroutine.m_frame = Time.frameCount;
            if (!coroutine.m_routine.MoveNext()) behaviour.m_coroutines.Remove(coroutine);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target == null) return;
            s_destroys.Add(new KeyValuePair<double, Object>(Time.timeAsDouble + delay, target));
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null) return;
            // No OnDestroy is sent to a destroyed behaviour in this stub. Unity sends OnDestroy to
            // every awoken MonoBehaviour it destroys.
            if (target is Component component && !(target is Transform)) {
                component.m_destroyed = true;
                component.gameObject.m_components.Remove(component);
                return;
            }
            GameObject node = target as GameObject ?? ((Component)target).gameObject;
            foreach (Transform child in node.transform) DestroyNow(child.gameObject);
            if (node.transform.parent != null) node.transform.parent.m_children.Remove(node.transform);
            foreach (Component c in node.m_components) c.m_destroyed = true;
            node.m_destroyed = true;
            s_objects.Remove(node);
        }

        /// <summary>A scene change: every root not kept by DontDestroyOnLoad goes.</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject node in s_objects.ToArray()) {
                if (node.transform.parent == null && !node.m_keep) DestroyNow(node);
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            s_loading++;
            try {
                copy = Copy(source, null, map);
                foreach (var pair in map) {
                    // Every instance field is copied, serialized or not, and plain class objects
                    // are shared between original and copy. Unity copies only serialized fields
                    // and gives the copy its own instances of serializable classes.
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                }
            } finally {
                s_loading--;
            }
            copy.name = source.name + "(Clone)";
            if (copy.activeInHierarchy) AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.m_components) {
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    field.SetValue(copy, MapValue(field.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array) {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_active;
        internal static string s_pending;

        /// <summary>The host's part: what the engine would read from the scene file of that name.</summary>
        public static void Register(string sceneName, Action build) { s_scenes[sceneName] = build; }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            // An unregistered name throws in this stub. Unity only logs an error when a scene
            // cannot be loaded.
            if (!s_scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            s_pending = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = s_active }; }

        internal static void LoadPending()
        {
            if (s_pending == null) return;
            s_active = s_pending;
            s_pending = null;
            Engine.DestroyScene();
            Debug.Log("scene " + s_active);
            Engine.Load(s_scenes[s_active]);
        }
    }
}
