// Stand-in for the engine's player loop, which no engine API exposes: Engine is the host's part. Frame() runs one
// frame of 0.02 s: pending Awake/OnEnable/Start, FixedUpdate with the physics step, agent moves, Update, due
// coroutines and Invokes, LateUpdate, then due Destroys. Also Time, Input (with calls a host uses to press keys
// and click), Debug, Application, PlayerPrefs (kept in a file) and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        static readonly List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static float fixedTime;
        internal static int frameCount;

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            WakeAll();
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                foreach (Rigidbody body in All<Rigidbody>()) body.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            foreach (NavMeshAgent agent in All<NavMeshAgent>()) if (agent.enabled) agent.Step(Time.deltaTime);
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Empties the scene and resets time, input and the loaded level.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            invokes.Clear();
            fixedTime = 0;
            frameCount = 0;
            Time.Reset();
            Input.EndFrame();
            Input.held.Clear();
            Input.mousePosition = Vector3.zero;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
        }

        internal static List<GameObject> Live()
        {
            objects.RemoveAll(o => o.destroyed);
            return new List<GameObject>(objects);
        }

        static List<T> All<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && c) found.Add(t);
            return found;
        }

        static void WakeAll()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (!b.awakened) Wake(b);
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b.awakened && b.enabled && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    StartIfRoutine(b, CallMethod(b, "Start", null));
                }
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awakened = true;
            StartIfRoutine(b, CallMethod(b, "Awake", null));
            if (b.enabled && b && b.gameObject.activeInHierarchy) CallMethod(b, "OnEnable", null);
        }

        static void StartIfRoutine(MonoBehaviour b, object result)
        {
            if (result is IEnumerator routine) StartCoroutine(b, routine);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) CallMethod(b, message, null);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, public or not, with no argument or the one given.</summary>
        internal static object CallMethod(object target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Starts a coroutine; none starts on an inactive object, as in the engine.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine c)
        {
            if (!c.owner || !c.routine.MoveNext() || !c.owner.gameObject.activeInHierarchy) return false;
            object wait = c.routine.Current;
            c.resumeFrame = frameCount + 1;
            c.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        /// <summary>Deactivating an object stops its coroutines.</summary>
        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (frameCount < c.resumeFrame || Time.time + 1e-4f < c.resumeAt) continue;
                if (!Step(c)) coroutines.Remove(c);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(Tuple.Create(Time.time + time, owner, name));
        }

        static void RunInvokes()
        {
            foreach (var call in invokes.ToArray())
            {
                if (Time.time + 1e-4f < call.Item1) continue;
                invokes.Remove(call);
                if (call.Item2) CallMethod(call.Item2, call.Item3, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        static void RunDestroys()
        {
            foreach (var due in destroys.ToArray())
            {
                if (Time.time + 1e-4f < due.Key) continue;
                destroys.Remove(due);
                DestroyNow(due.Value);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null, true);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Copies an object with its children and components: the scripts' public fields and the engine
        /// components' state, as the engine serializes them. A field that points into the original's hierarchy
        /// points at the copy's counterpart.
        /// </summary>
        internal static Object Clone(Object original, Pose? pose)
        {
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = pose.HasValue ? pose.Value.position : source.transform.position;
            copy.transform.rotation = pose.HasValue ? pose.Value.rotation : source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || t.Assembly == typeof(Engine).Assembly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = Engine.FrameTime;
        /// <summary>
        /// Read during FixedUpdate, time still gives the frame's clock in this stub, unlike Unity,
        /// where Time.time inside FixedUpdate returns the fixed-step time.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        internal static bool inFixedStep;
        static float frameDelta;

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        internal static void Advance()
        {
            // Every frame here lasts exactly FrameTime, 0.02 s, whatever the wall clock does,
            // while Unity measures the delta from real frame times.
            unscaledDeltaTime = Engine.FrameTime;
            frameDelta = Engine.FrameTime * timeScale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = 0;
            frameDelta = 0;
            unscaledDeltaTime = 0;
        }
    }

    /// <summary>
    /// This stub has only eight keys, while Unity's KeyCode also covers the rest of the keyboard,
    /// the mouse and joystick buttons.
    /// </summary>
    public enum KeyCode { A, D, E, I, Q, S, W, Y }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static bool clicked;

        public static Vector3 mousePosition;

        /// <summary>Host side: holds a key down until Release.</summary>
        public static void Press(KeyCode key) { held.Add(key); }

        /// <summary>Host side: lets a key go; GetKeyUp answers true for the next frame.</summary>
        public static void Release(KeyCode key) { if (held.Remove(key)) released.Add(key); }

        /// <summary>Host side: a click at a screen point, seen by GetMouseButtonDown(0) in the next frame.</summary>
        public static void Click(Vector3 screenPoint) { mousePosition = screenPoint; clicked = true; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>
        /// An unknown key name gives false here, whereas Unity throws ArgumentException. The name
        /// is matched to a KeyCode member ignoring case, so "w" finds KeyCode.W.
        /// </summary>
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode key) && GetKey(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        /// <summary>
        /// Only the left button, 0, ever reports a press here, and only in the frame after a host
        /// Click, while Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }

        internal static void EndFrame()
        {
            released.Clear();
            clicked = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        static string dataPath;

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>A folder beside the program unless set (tests point it at a temporary folder).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                return dataPath;
            }
            set
            {
                Directory.CreateDirectory(value);
                dataPath = value;
            }
        }

        public static void LoadLevel(string name) { Load(-1, name); }

        public static void LoadLevel(int index) { Load(index, ""); }

        static void Load(int index, string name)
        {
            Debug.Log("LoadLevel " + (index >= 0 ? index.ToString() : name));
            // Loading by name sets loadedLevel to -1 here, whereas Unity reports the scene's build
            // index. This stub creates none of the new scene's objects and only destroys the root
            // objects that are not marked persistent.
            loadedLevel = index;
            loadedLevelName = name;
            foreach (GameObject go in Engine.Live())
                if (go.transform.parent == null && !go.persistent) Engine.DestroyNow(go);
        }

        /// <summary>
        /// Only logs the address here, while Unity opens it in the platform's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (var pair in values) lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
            // Each Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllLines(loadedFrom, lines);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            // A string stored with SetString that parses as a number is returned here, while Unity
            // keeps types apart and gives the default.
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Resources
    {
        /// <summary>The stand-in has no asset folders: finds a loaded object by name.</summary>
        public static Object Load(string path)
        {
            foreach (GameObject go in Engine.Live())
                if (go.name == path) return go;
            return null;
        }
    }
}
