// Stand-in for the Unity player loop (Unity is not here): the host API that creates objects, wires their
// serialized fields (Unity's scene/prefab deserialisation), sends the messages, runs coroutines, loads scenes
// and steps a simulated clock. Nothing of it exists in Unity; the host (example/, tests/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 0.05f;
        public static int DefaultArrayLength = 30;
        // Arrays and lists the scenes hold with fewer elements: "Type.field" -> length (the host names them).
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        static int LengthOf(Type type, FieldInfo f) => ArrayLengths.TryGetValue(type.Name + "." + f.Name, out int n) ? n : DefaultArrayLength;
        // Game components each owner holds its own of (a list view), not the scene's one (the host names them).
        public static readonly HashSet<string> OwnedTypes = new HashSet<string>();
        // Values the scenes hold in serialized fields: "DeclaringType.field" -> value for the component being wired.
        public static readonly Dictionary<string, Func<Component, object>> FieldValues = new Dictionary<string, Func<Component, object>>();
        static string s_PrefsFolder;
        public static string PrefsFolder
        {
            get => s_PrefsFolder ?? Environment.GetEnvironmentVariable("PREFS_DIR") ?? System.IO.Path.Combine(Environment.CurrentDirectory, "prefs");
            set { s_PrefsFolder = value; PlayerPrefs.Forget(); }
        }
        public static int ExceptionCount;
        public static Exception LastException;

        static readonly Dictionary<string, string[]> s_Scenes = new Dictionary<string, string[]>();
        static readonly Dictionary<string, string> s_Prefabs = new Dictionary<string, string>();   // path -> type name
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<MonoBehaviour> s_NotStarted = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_Updaters = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly List<Type> s_Wiring = new List<Type>();
        static readonly List<Component> s_Deferred = new List<Component>();   // added while a scene loads: awoken after
        static bool s_Loading;
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;
        static int s_PendingFrame;
        internal static int s_Frame;
        internal static double s_Time, s_RealTime, s_LevelLoadTime;

        public static void RegisterScene(string name, params string[] rootComponentTypeNames) => s_Scenes[name] = rootComponentTypeNames;
        public static void RegisterPrefab(string path, string componentTypeName) => s_Prefabs[path] = componentTypeName;
        // A prefab saved with its root inactive: instances stay inactive (no Awake/OnEnable) until something shows them.
        public static readonly HashSet<string> InactivePrefabs = new HashSet<string>();
        internal static Type PrefabType(string path) => !s_Prefabs.TryGetValue(path, out string t) ? null : FindType(t);

        public static void Reset()
        {
            foreach (GameObject go in s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Components.Clear(); s_NotStarted.Clear(); s_Updaters.Clear();
            s_Coroutines.Clear(); s_ToDestroy.Clear(); s_Wiring.Clear(); s_Deferred.Clear();
            s_Loading = false;
            s_PendingScene = null; s_PendingOp = null;
            s_Frame = 0; s_Time = s_RealTime = s_LevelLoadTime = 0;
            Time.timeScale = 1f;
            Resources.s_Cache.Clear();
            PlayerPrefs.Forget();
            Input.s_Pressed.Clear();
            Application.loadedLevelName = "";
            Application.LastOpenedUrl = null;
            ExceptionCount = 0;
            LastException = null;
        }

        public static void LoadFirstScene(string name) { SceneManagement.SceneManager.LoadScene(name); Frame(); }

        /// <summary>
        /// Only Start and Update are sent, once a frame. Unity also sends FixedUpdate, LateUpdate
        /// and the rendering messages, and this loop sends none of them.
        /// </summary>
        public static void Frame()
        {
            // Start, before the first Update, for every enabled and active behaviour (those added by a Start too).
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in s_NotStarted.ToArray())
                {
                    if (mb.m_Destroyed) { s_NotStarted.Remove(mb); continue; }
                    if (!mb.m_Enabled || !mb.gameObject.activeInHierarchy) continue;
                    s_NotStarted.Remove(mb);
                    mb.m_Started = true;
                    Send(mb, "Start");
                    again = true;
                }
            }
            s_Updaters.RemoveAll(mb => mb.m_Destroyed);
            foreach (MonoBehaviour mb in s_Updaters.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_Frame != s_Frame && Ready(co.m_Wait, co.m_ResumeAt)) Step(co);
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_Wait is WaitForEndOfFrame) Step(co);
            foreach (Object o in s_ToDestroy.ToArray()) DestroyNow(o);
            s_ToDestroy.Clear();
            if (s_PendingScene != null && (s_PendingOp == null || s_Frame > s_PendingFrame)) LoadSceneNow();
            Input.s_Pressed.Clear();
            s_Frame++;
            // Each frame advances by the fixed FrameStep (0.05 s by default, times timeScale),
            // whereas Unity measures the real time the frame took.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.unscaledDeltaTime = FrameStep;
            s_Time += Time.deltaTime;
            s_RealTime += FrameStep;
        }

        // Frames until that much scaled time has passed (or, while time is stopped, that much unscaled time).
        public static void Run(float seconds)
        {
            double start = s_Time, startReal = s_RealTime;
            do Frame();
            while (s_Time - start < seconds - 1e-6 && (Time.timeScale > 0f || s_RealTime - startReal < seconds - 1e-6));
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Send(mb, "OnApplicationPause", paused);
            if (paused) PlayerPrefs.Save();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static IEnumerable<Component> AllComponents() => s_Components.Where(c => !c.m_Destroyed && c.gameObject.InScene).ToList();

        static List<MonoBehaviour> LiveBehaviours() =>
            s_Components.OfType<MonoBehaviour>().Where(mb => !mb.m_Destroyed && mb.gameObject.activeInHierarchy).ToList();

        // ---- objects and components ----

        internal static void AddObject(GameObject go, Transform t)
        {
            s_Objects.Add(go);
            t.m_GameObject = go;
            go.m_Components.Add(t);
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            s_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                if (FindMethod(type, "Start") != null) s_NotStarted.Add(mb); else mb.m_Started = true;
                if (FindMethod(type, "Update") != null) s_Updaters.Add(mb);
            }
            Wire(c);
            if (s_Loading) s_Deferred.Add(c);
            else if (go.activeInHierarchy) Activate(c);
            return c;
        }

        static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.m_Destroyed) return;
            if (!b.m_Awoken) { b.m_Awoken = true; if (b is MonoBehaviour mb) Send(mb, "Awake"); }
            b.m_PendingEnable = false;
            if (b.m_Enabled && b is MonoBehaviour m && !m.m_Destroyed && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (mb.m_Awoken && mb.m_Enabled && !mb.m_PendingEnable) Send(mb, "OnDisable");
            mb.m_PendingEnable = false;
            StopCoroutines(mb, co => true);
        }

        // The object's activeInHierarchy changed: tell its components and those of its children that follow it.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (go.activeInHierarchy != active) return;   // a message changed it again
                if (active) Activate(c); else Deactivate(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) ActivationChanged(child.gameObject, active);
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !s_ToDestroy.Contains(o)) s_ToDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_Destroyed || o is Transform) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) { go.m_ActiveSelf = false; ActivationChanged(go, false); }   // OnDisable, coroutines stopped
                go.transform.SetParent(null);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c.gameObject.activeInHierarchy) Deactivate(c);
                // OnDestroy goes to every behaviour here, even one whose object was never active
                // and never had Awake; Unity sends it only to objects that have been active.
                if (c is MonoBehaviour mb) Send(mb, "OnDestroy");
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                s_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.m_Components)
            {
                // As above, OnDestroy is sent whether or not the behaviour was ever awoken, unlike
                // Unity.
                if (c is MonoBehaviour mb) Send(mb, "OnDestroy");
                c.m_Destroyed = true;
                s_Components.Remove(c);
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) MarkDestroyed(child.gameObject);
        }

        // First component of the type in the scene (active objects only, as Unity's FindObjectOfType).
        internal static Object FindLive(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject)) return s_Objects.FirstOrDefault(g => g.activeInHierarchy);
            foreach (Component c in s_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed && c.gameObject.InScene && (includeInactive || c.gameObject.activeInHierarchy)) return c;
            return null;
        }

        internal static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in s_Objects.ToArray())
                    if (root.transform.m_Parent == null && root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return s_Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal static GameObject FindWithTag(string tag) => s_Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // ---- wiring: what Unity's scene and prefab data would hold ----

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        static bool IsGameType(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly;

        static bool Wirable(Type t) => t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>
        /// Unity leaves a reference field that the scene doesn't set as null, and an array or list
        /// as it was saved. This wiring instead fills null references and empty arrays or lists
        /// with placeholder objects (or the live game component), unless FieldValues names the
        /// field.
        /// </summary>
        static void Wire(Component c)
        {
            Type type = c.GetType();
            if (type.Assembly == typeof(Engine).Assembly && type.Namespace == "UnityEngine") return;
            s_Wiring.Add(type);
            try
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    if (f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;   // the stand-ins' own fields stay as written
                    if (FieldValues.TryGetValue(f.DeclaringType.Name + "." + f.Name, out Func<Component, object> fv)) { f.SetValue(c, fv(c)); continue; }
                    Type ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (ft.IsArray && Wirable(ft.GetElementType()))
                    {
                        var arr = (Array)value;
                        if (arr == null || arr.Length == 0) arr = Array.CreateInstance(ft.GetElementType(), LengthOf(type, f));
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) == null) arr.SetValue(MakeFor(c, f.Name + i, ft.GetElementType()), i);
                        f.SetValue(c, arr);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Wirable(ft.GetGenericArguments()[0]))
                    {
                        var list = (IList)(value ?? Activator.CreateInstance(ft));
                        if (list.Count == 0)
                            for (int i = 0, n = LengthOf(type, f); i < n; i++) list.Add(MakeFor(c, f.Name + i, ft.GetGenericArguments()[0]));
                        f.SetValue(c, list);
                    }
                    else if (value == null && Wirable(ft))
                        f.SetValue(c, MakeFor(c, f.Name, ft));
                }
            }
            finally { s_Wiring.RemoveAt(s_Wiring.Count - 1); }
        }

        static object MakeFor(Component owner, string name, Type type)
        {
            if (IsGameType(type) && !OwnedTypes.Contains(type.Name))
            {
                Object live = FindLive(type, true);
                return live ?? new GameObject(type.Name) { m_Placeholder = true }.AddComponent(type);
            }
            if (s_Wiring.Contains(type)) return null;
            var go = new GameObject(name) { m_Placeholder = true, m_Blank = true };
            go.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return go;
            return go.AddComponent(type);
        }

        // A placeholder asked for a component it lacks. A blank standing for a scene object answers with the
        // scene's one (a game component on a root object, as a field of that type gets) unless each owner holds
        // its own (OwnedTypes); otherwise the component is added.
        internal static Component AnswerFor(GameObject go, Type type)
        {
            if (go.m_Blank && IsGameType(type) && !OwnedTypes.Contains(type.Name))
                foreach (Component c in s_Components)
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed && c.transform.m_Parent == null && c.gameObject.InScene) return c;
            return AddComponent(go, type);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject src = GameObjectOf(original);
            // Unity's Instantiate of an asset such as a Material returns a new copy; this returns
            // the same object.
            if (src == null) return original;   // an asset (Sprite, Material ...): shared, as nothing changes it
            var copy = new GameObject(src.name + "(Clone)") { m_ActiveSelf = false, m_Placeholder = src.m_Placeholder, tag = src.tag, layer = src.layer };
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localRotation = src.transform.localRotation;
            copy.transform.localScale = src.transform.localScale;
            Object result = copy;
            // Only the root's own components are copied, never its child objects, whereas Unity's
            // Instantiate clones the whole hierarchy.
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform) continue;
                Component n = copy.AddComponent(c.GetType());
                // Only value-type, string and fields of the namespace tested below are copied, so
                // a reference field of the copy keeps what AddComponent's wiring gave it. Unity
                // copies every serialized field and remaps references that point inside the clone.
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.FieldType.Namespace == "CodeStage.AntiCheat.ObscuredTypes")
                        f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                if (c == original) result = n;
            }
            copy.SetActive(src.m_ActiveSelf);
            return result;
        }

        // ---- scenes ----

        internal static void RequestScene(string name, AsyncOperation op)
        {
            s_PendingScene = name;
            s_PendingOp = op;
            s_PendingFrame = s_Frame;
        }

        static void LoadSceneNow()
        {
            string name = s_PendingScene;
            AsyncOperation op = s_PendingOp;
            s_PendingScene = null;
            s_PendingOp = null;
            if (!s_Scenes.TryGetValue(name, out string[] roots))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered (Engine.RegisterScene).");
                return;
            }
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.m_Parent == null && !go.m_KeepOnLoad && !go.m_Prefab && !go.m_Destroyed) DestroyNow(go);
            Application.loadedLevelName = name;
            s_LevelLoadTime = s_Time;
            // Unity adds no camera on its own; here a scene loaded without a main camera gets one
            // tagged MainCamera.
            if (Camera.main == null) new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            // As Unity: every object of the scene exists and is wired before the first Awake. A root whose type
            // already lives (made by the wiring of an earlier root, or kept by DontDestroyOnLoad) is not made twice.
            var sceneRoots = new List<GameObject>();
            s_Loading = true;
            try
            {
                foreach (string typeName in roots)
                {
                    string[] path = typeName.Split('/');   // "Root/Type": an object under the root's, saved inactive (a window's tab)
                    Type t = FindType(path[path.Length - 1]);
                    if (FindLive(t, true) != null) continue;
                    var go = new GameObject(t.Name) { m_Placeholder = true, m_ActiveSelf = path.Length == 1 };
                    if (path.Length > 1) go.transform.SetParent(((Component)FindLive(FindType(path[0]), true)).transform, false);
                    else sceneRoots.Add(go);
                    go.AddComponent(t);
                }
            }
            finally { s_Loading = false; }
            // Awake for all first (what the roots refer to before the roots, these in their listed order), then OnEnable.
            List<Behaviour> order = s_Deferred.OfType<Behaviour>().OrderBy(b => sceneRoots.Contains(b.gameObject) ? 1 : 0).ToList();
            s_Deferred.Clear();
            foreach (Behaviour b in order)
                if (!b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                {
                    b.m_Awoken = b.m_PendingEnable = true;
                    if (b is MonoBehaviour mb) Send(mb, "Awake");
                }
            foreach (Behaviour b in order)
                if (b.m_PendingEnable && !b.m_Destroyed && b.gameObject.activeInHierarchy) Activate(b);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // A type by full or short name in the loaded assemblies (loading the ones they reference if needed).
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type found)) return found;
            for (int pass = 0; pass < 2 && found == null; pass++)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (pass == 1)
                        foreach (AssemblyName r in a.GetReferencedAssemblies())
                            try { Assembly.Load(r); } catch (Exception) { }
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    found ??= types.FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
                }
            return s_Types[name] = found ?? throw new ArgumentException("No type named " + name + " is loaded.");
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        // A method of that name declared on the type or a base (any access), as Unity finds its messages.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return s_Methods[(type, name)] = m;
        }

        internal static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);   // IEnumerator Start() and the like
                return result;
            }
            catch (TargetInvocationException e) { Report(mb.GetType().Name + "." + message, e.InnerException); }
            return null;
        }

        internal static void Report(string where, Exception e)
        {
            ExceptionCount++;
            LastException = e;
            Console.WriteLine("Exception in " + where + ": " + e);
        }

        // ---- coroutines ----

        internal static IEnumerator CallByName(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return (IEnumerator)m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.m_Frame = s_Frame;
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Report(co.m_Owner.GetType().Name + "." + (co.m_Name ?? RoutineName(co.m_Routine)), e); more = false; }
            if (!more || co.m_Done) { co.m_Done = true; s_Coroutines.Remove(co); return; }
            object wait = co.m_Routine.Current;
            if (wait is IEnumerator nested) wait = co.m_Owner.StartCoroutine(nested);
            if (wait is WaitForSeconds w) co.m_ResumeAt = s_Time + w.m_Seconds;
            co.m_Wait = wait;
        }

        static string RoutineName(IEnumerator routine)
        {
            string n = routine.GetType().Name;   // "<Method>d__12" for an iterator method
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        static bool Ready(object wait, double resumeAt)
        {
            switch (wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return s_Time >= resumeAt - 1e-6;
                case Coroutine c: return c.m_Done;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction c: return !c.keepWaiting;
                // Unity keeps a WWW waiting until its download ends and resumes WaitForFixedUpdate
                // after the physics step; here both resume on the next frame.
                default: return true;   // null, WWW (done at once), WaitForFixedUpdate: the next frame
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && which(co)) { co.m_Done = true; s_Coroutines.Remove(co); }
        }
    }
}
