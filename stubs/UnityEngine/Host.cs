// Stand-in for the Unity player's loop (plain): the host (example/ or a test) builds objects, then calls
// Host.Frame to run one frame: Start, Update, coroutines, Invoke, Tick subscribers (tweens, animators, audio),
// LateUpdate, end-of-frame destroys and scene loads. Report lines go to stdout: that is the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static List<Component> s_Deferred;
        static Action s_PendingLoad;
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        public static string Root = FindRoot();
        public static string DataPath = Path.Combine(Path.GetTempPath(), "qiqi-data");
        public static bool IsEditor = true;
        public static RuntimePlatform Platform = RuntimePlatform.LinuxEditor;
        public static TextWriter Out = Console.Out;
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static bool LoadingAsset;
        public static bool InFrame { get; private set; }

        public static event Action<float> Tick;
        public static event Action OnReset;

        public static IEnumerable<GameObject> AllObjects { get { return s_Objects.Where(g => !g.m_Destroyed).ToList(); } }

        static string FindRoot()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Qiqi.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        public static void Report(string line) { Out.WriteLine("[unity] " + line); }

        // ---- building ----
        public static void Build(Action build)
        {
            var outer = s_Deferred;
            s_Deferred = new List<Component>();
            var mine = s_Deferred;
            try { build(); }
            finally { s_Deferred = outer; }
            foreach (var c in mine) if (!c.m_Destroyed) Awaken(c);
        }

        internal static void Register(GameObject g) { if (!g.m_IsAsset) s_Objects.Add(g); }

        internal static void Added(Component c)
        {
            if (c.gameObject.m_IsAsset) return;
            if (s_Deferred != null) s_Deferred.Add(c); else Awaken(c);
        }

        static void Awaken(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.m_Awoken || !c.gameObject.activeInHierarchy) return;
            mb.m_Awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (var c in Subtree(g).SelectMany(o => o.m_Components.OfType<MonoBehaviour>().ToList()))
            {
                if (s_Deferred != null && s_Deferred.Contains(c)) continue;
                if (nowActive)
                {
                    if (!c.m_Awoken) Awaken(c);
                    else if (c.enabled) Call(c, "OnEnable", null);
                }
                else if (c.m_Awoken)
                {
                    if (c.enabled) Call(c, "OnDisable", null);
                    s_Coroutines.RemoveAll(r => r.m_Owner == c);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject.activeInHierarchy || mb.gameObject.m_IsAsset) return;
            if (!mb.m_Awoken) { if (s_Deferred == null) Awaken(mb); return; }
            Call(mb, enabled ? "OnEnable" : "OnDisable", null);
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var t in g.transform.m_Children.ToList())
                foreach (var o in Subtree(t.gameObject)) yield return o;
        }

        // ---- messages ----
        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = type.FullName + ":" + name + ":" + argc;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == argc || argc == 1 && x.GetParameters().Length == 0));
            return s_Methods[key] = m;
        }

        internal static object Call(MonoBehaviour mb, string name, object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e && (name == "Start" || name == "Awake")) return StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
            return null;
        }

        /// <summary>Unity's SendMessage: calls the method on every MonoBehaviour of the object; true when one had it.</summary>
        public static bool SendMessage(GameObject go, string method, object arg)
        {
            bool found = false;
            foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (FindMethod(mb.GetType(), method, 1) == null) continue;
                found = true;
                Call(mb, method, new[] { arg });
            }
            return found;
        }

        internal static void Fail(Exception ex)
        {
            Errors.Add(ex);
            Debug.LogException(ex);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Root = routine };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner == owner && which(c)).ToList()) { c.m_Done = true; s_Coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            while (c.m_Stack.Count > 0)
            {
                bool more;
                try { more = c.m_Stack.Peek().MoveNext(); }
                catch (Exception ex) { Fail(ex); more = false; c.m_Stack.Clear(); break; }
                if (!more) { c.m_Stack.Pop(); continue; }
                var y = c.m_Stack.Peek().Current;
                if (y is IEnumerator inner) { c.m_Stack.Push(inner); continue; }
                c.m_Wait = y;
                if (y is WaitForSeconds w) c.m_Until = Time.time + w.m_Seconds;
                return;
            }
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            var y = c.m_Wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.time >= c.m_Until;
            if (y is Coroutine other) return other.m_Done;
            if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (y is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToList())
            {
                if (c.m_Done || !s_Coroutines.Contains(c)) continue;
                if (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy) { s_Coroutines.Remove(c); continue; }
                if (c.m_Started && Ready(c, endOfFrame)) Step(c);
            }
            foreach (var c in s_Coroutines) c.m_Started = true;
        }

        class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { owner = mb, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method)); }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj != null) s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.m_Children.ToList()) DestroyNow(t.gameObject);
                foreach (var c in g.m_Components.OfType<MonoBehaviour>().ToList()) DestroyNow(c);
                if (g.transform.parent != null) g.transform.parent.m_Children.Remove(g.transform);
                g.m_Destroyed = true;
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                s_Objects.Remove(g);
            }
            else if (obj is Component c)
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken && !c.gameObject.m_IsAsset)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                }
                s_Coroutines.RemoveAll(r => r.m_Owner == mb);
                s_Invokes.RemoveAll(i => i.owner == mb);
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        // ---- the frame ----
        public static void Frame(float dt = 1f / 30f)
        {
            InFrame = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                var behaviours = s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in behaviours)
                    if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled && !mb.m_Destroyed) { mb.m_Started = true; Call(mb, "Start", null); }
                foreach (var mb in behaviours)
                    if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) Call(mb, "Update", null);
                foreach (var i in s_Invokes.Where(i => Time.time >= i.due).ToList())
                {
                    if (i.repeat >= 0) i.due += Mathf.Max(i.repeat, 0.0001f); else s_Invokes.Remove(i);
                    if (i.owner != null) Call(i.owner, i.method, null);
                }
                RunCoroutines(false);
                if (Tick != null)
                    foreach (Action<float> t in Tick.GetInvocationList())
                        try { t(Time.deltaTime); } catch (Exception ex) { Fail(ex); }
                foreach (var mb in behaviours)
                    if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) Call(mb, "LateUpdate", null);
                RunCoroutines(true);
                foreach (var d in s_Destroys.Where(d => Time.time >= d.Value).ToList()) { s_Destroys.Remove(d); DestroyNow(d.Key); }
                Input.EndFrame();
            }
            finally { InFrame = false; }
            var load = s_PendingLoad;
            s_PendingLoad = null;
            load?.Invoke();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        internal static void LoadAtEndOfFrame(Action load) { if (InFrame) s_PendingLoad = load; else load(); }

        internal static void UnloadScene()
        {
            foreach (var g in s_Objects.Where(g => g.transform.parent == null && !g.m_KeepOnLoad).ToList()) DestroyNow(g);
        }

        public static void Quit()
        {
            foreach (var mb in s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList())
                if (mb.m_Awoken) Call(mb, "OnApplicationQuit", null);
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList())
                if (mb.m_Awoken) Call(mb, "OnApplicationPause", new object[] { paused });
        }

        /// <summary>Destroys every object and clears the stand-in's state (between tests).</summary>
        public static void Reset()
        {
            foreach (var g in s_Objects.ToList()) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_PendingLoad = null; Errors.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Resources.Clear();
            UnityEngine.SceneManagement.SceneManager.Clear();
            OnReset?.Invoke();
        }

        // ---- Instantiate: a copy of the tree, references inside it pointed at the copy ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                return copy;
            }
            var srcGo = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var outer = s_Deferred;
            s_Deferred = new List<Component>();
            var mine = s_Deferred;
            bool asset = LoadingAsset;
            LoadingAsset = false;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                    else if (pair.Key is Transform t) ((Transform)pair.Value).CopyLocal(t);
                if (parent != null) root.transform.SetParent(parent, false);
                root.name = srcGo.name + "(Clone)";
            }
            finally { s_Deferred = outer; LoadingAsset = asset; }
            if (s_Deferred != null) s_Deferred.AddRange(mine);
            else foreach (var c in mine) if (!c.m_Destroyed) Awaken(c);
            return original is Component ? map[original] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.tag = src.tag; g.layer = src.layer;
            g.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.m_Components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = g;
                g.m_Components.Add(copy);
                map[c] = copy;
                Added(copy);
            }
            foreach (var child in src.transform.m_Children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static bool IsStandIn(Type t) { var ns = t.Namespace ?? ""; return ns.StartsWith("UnityEngine") || ns.StartsWith("DG."); }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized && !IsStandIn(t)) continue;
                    var ft = f.FieldType;
                    if (IsStandIn(t) && !(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType())))
                        continue;
                    if (f.Name == "m_Awoken" || f.Name == "m_Started") continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
            if (v is Object u) { Object m; return map.TryGetValue(u, out m) ? m : u; }
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(CloneValue(e, map));
                return copy;
            }
            if (v.GetType().IsSerializable && !IsStandIn(v.GetType()) && v.GetType().Namespace != "System")
            {
                var copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }

    public partial class Transform
    {
        internal void CopyLocal(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            if (t is RectTransform a && this is RectTransform b)
            {
                b.sizeDelta = a.sizeDelta; b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.pivot = a.pivot;
                b.offsetMin = a.offsetMin; b.offsetMax = a.offsetMax;
            }
        }
    }

    public partial class YieldInstruction { }
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_Until;
        internal bool m_Done, m_Started;
    }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }
}
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>"/root/child/..." path of a transform, as a host names objects.</summary>
        public static string PathOf(Transform t) { return (t.parent == null ? "" : PathOf(t.parent)) + "/" + t.name; }
    }
}
