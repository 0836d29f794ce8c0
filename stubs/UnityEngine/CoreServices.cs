// Stand-in for the Unity engine's services (plain): Time, Input, Debug, Application, Screen, SystemInfo,
// Resources (read from the project's Resources/ folder), PlayerPrefs (a file under persistentDataPath),
// JsonUtility (by fields), SceneManager (scenes are builders the host registers), attributes, enums, AOT.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; unscaledTime += dt; realtimeSinceStartup += dt; frameCount++;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public static partial class Input
    {
        static Vector3 s_Pos;
        static bool s_Held, s_Down, s_Up, s_PendDown, s_PendUp;
        static GameObject s_MouseTarget;
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PendKeys = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
        internal static void PressKey(KeyCode key) { s_PendKeys.Add(key); }
        public static Vector3 mousePosition { get { return s_Pos; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        /// <summary>In the editor there are no touches; on the device a held mouse is one finger.</summary>
        public static int touchCount { get { return Host.TouchCount >= 0 ? Host.TouchCount : (!Application.isEditor && s_Held ? 1 : 0); } }

        internal static void Set(Vector3 pos, bool held)
        {
            s_Pos = pos;
            if (held && !s_Held) s_PendDown = true;
            if (!held && s_Held) s_PendUp = true;
            s_Held = held;
        }

        // OnMouseDown/OnMouseUp go to the collider under the mouse, as Unity sends them
        internal static void BeginFrame()
        {
            s_Down = s_PendDown; s_Up = s_PendUp; s_PendDown = s_PendUp = false;
            s_Keys.UnionWith(s_PendKeys); s_PendKeys.Clear();
            RaycastHit hit;
            if (s_Down && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(s_Pos), out hit))
            {
                s_MouseTarget = hit.transform.gameObject;
                Host.SendMessage(s_MouseTarget, "OnMouseDown", null);
            }
            if (s_Up && s_MouseTarget != null)
            {
                Host.SendMessage(s_MouseTarget, "OnMouseUp", null);
                s_MouseTarget = null;
            }
        }
        internal static void EndFrame() { s_Down = s_Up = false; s_Keys.Clear(); }
        internal static void Reset() { s_Keys.Clear(); s_PendKeys.Clear(); s_Pos = Vector3.zero; s_Held = s_Down = s_Up = s_PendDown = s_PendUp = false; s_MouseTarget = null; }
    }

    public static partial class Host
    {
        public static int TouchCount = -1;
        /// <summary>Moves the mouse (screen point) and holds or releases its left button; edges show in the next frame.</summary>
        public static void SetMouse(Vector3 pos, bool held) { Input.Set(pos, held); }
        /// <summary>A key pressed: GetKeyDown answers true in the next frame (Android's back button is Escape).</summary>
        public static void PressKey(KeyCode key) { Input.PressKey(key); }
    }

    public static partial class Debug
    {
        public static void Log(object message) { Host.Out.WriteLine(message); }
        public static void LogWarning(object message) { Host.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Host.Out.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Host.Out.WriteLine("Exception: " + exception); }
    }

    public enum KeyCode { Escape = 27 }
    public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Arabic = 1, Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum TextAnchor { UpperLeft, UpperCenter }

    public static partial class Application
    {
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage Language = SystemLanguage.ChineseSimplified;
        public static bool isEditor { get { return Host.IsEditor; } }
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(Host.Root, "StreamingAssets"); } }
        public static string productName { get; set; } = "Qiqi";
        public static string identifier { get; set; } = "com.lormevo.qiqi";
        public static NetworkReachability internetReachability { get { return Reachability; } }
        public static SystemLanguage systemLanguage { get { return Language; } }
        public static void OpenURL(string url) { Host.Report("open url: " + url); }
    }

    public static partial class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "editor-" + Environment.MachineName.GetHashCode().ToString("x8"); } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public partial class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Reads the project's Resources/ folder (see Host.cs and the README for the file forms).</summary>
    public static partial class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static void Clear() { s_Cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            var key = path + "|" + type.FullName;
            Object o;
            if (s_Cache.TryGetValue(key, out o) && o != null) return o;
            var dir = Path.Combine(Host.Root, "Resources", Path.GetDirectoryName(path) ?? "");
            var name = Path.GetFileName(path);
            var files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name).ToArray() : new string[0];
            Func<string, string> ext = e => files.FirstOrDefault(f => f.EndsWith(e));
            string file;
            if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object)) && (file = ext(".prefab")) != null)
            {
                var go = Serialized.LoadPrefab(file);
                o = type == typeof(GameObject) || type == typeof(Object) ? go : (Object)go.GetComponent(type);
            }
            else if ((typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object)) && (file = ext(".asset")) != null)
                o = Serialized.LoadAsset(file, type);
            else if ((type == typeof(AudioClip) || type == typeof(Object)) && (file = ext(".wav")) != null)
                o = AudioClip.FromWav(file);
            else if (files.Length == 0) return null;
            else if (type == typeof(TextAsset) || type == typeof(Object))
                o = new TextAsset(File.ReadAllBytes(files[0]));
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
                o = (Object)Activator.CreateInstance(type, true);   // art: a blank placeholder
            if (o == null) return null;
            if (!(o is Component)) o.name = name;
            return s_Cache[key] = o;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var scene = Host.AllObjects.SelectMany(g => g.m_Components.OfType<T>().Concat(new[] { g }.OfType<T>()));
            return scene.Concat(s_Cache.Values.OfType<T>()).Distinct().ToArray();
        }
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, string> s_Prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (s_Prefs == null)
                    s_Prefs = File.Exists(FilePath) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return s_Prefs;
            }
        }
        internal static void Reload() { s_Prefs = null; }
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        static string Get(string key, char kind) { string v; return Prefs.TryGetValue(key, out v) && v[0] == kind ? v.Substring(2) : null; }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Prefs)); }
    }

    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : (T)Serialized.Read(JsonNode.Parse(json), typeof(T), null); }   // empty text: null, as Unity
    }

    /// <summary>Reads the stand-in's serialized forms: JsonUtility by fields, .asset files and .prefab trees.</summary>
    static class Serialized
    {
        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.FullName == name) ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .First(t => t.Name == name);
        }

        internal static Object LoadAsset(string file, Type type)
        {
            var node = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            if (node["$type"] != null) type = FindType((string)node["$type"]);
            var so = ScriptableObject.CreateInstance(type);
            Fill(so, node, null);
            return so;
        }

        internal static GameObject LoadPrefab(string file)
        {
            var refs = new List<Action<GameObject>>();
            bool outer = Host.LoadingAsset;
            Host.LoadingAsset = true;
            try
            {
                var root = Make(JsonNode.Parse(File.ReadAllText(file)).AsObject(), null, refs);
                foreach (var r in refs) r(root);
                return root;
            }
            finally { Host.LoadingAsset = outer; }
        }

        static GameObject Make(JsonObject n, Transform parent, List<Action<GameObject>> refs)
        {
            var go = n["rect"] != null ? new GameObject((string)n["name"], typeof(RectTransform)) : new GameObject((string)n["name"]);
            if (parent != null) go.transform.SetParent(parent, false);
            if (n["active"] != null) go.SetActive((bool)n["active"]);
            if (n["tag"] != null) go.tag = (string)n["tag"];
            if (n["position"] != null) go.transform.localPosition = (Vector3)Read(n["position"], typeof(Vector3), null);
            if (n["scale"] != null) go.transform.localScale = (Vector3)Read(n["scale"], typeof(Vector3), null);
            if (n["rect"] != null) ((RectTransform)go.transform).sizeDelta = (Vector2)Read(n["rect"], typeof(Vector2), null);
            foreach (var c in (n["components"] as JsonArray ?? new JsonArray()).Select(x => x.AsObject()))
            {
                var comp = go.AddComponent(FindType((string)c["type"]));
                if (c["fields"] != null) Fill(comp, c["fields"].AsObject(), refs);
            }
            foreach (var child in n["children"] as JsonArray ?? new JsonArray()) Make(child.AsObject(), go.transform, refs);
            return go;
        }

        internal static void Fill(object target, JsonObject fields, List<Action<GameObject>> refs)
        {
            foreach (var kv in fields)
            {
                if (kv.Key == "$type") continue;
                var f = FieldOf(target.GetType(), kv.Key);
                if (f == null) throw new MissingFieldException(target.GetType().Name, kv.Key);
                if (refs != null && IsRef(kv.Value))
                {
                    var node = kv.Value;
                    refs.Add(root => f.SetValue(target, Read(node, f.FieldType, root)));
                }
                else f.SetValue(target, Read(kv.Value, f.FieldType, null));
            }
        }

        static FieldInfo FieldOf(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static bool IsRef(JsonNode n)
        {
            return n is JsonObject o && o["ref"] != null || n is JsonArray a && a.Any(IsRef);
        }

        internal static object Read(JsonNode n, Type t, GameObject root)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = n.AsObject();
                if (o["res"] != null) return Resources.Load((string)o["res"], t);
                var path = (string)o["ref"];
                var tr = path == "" || path == "." ? root.transform : root.transform.Find(path);
                if (tr == null) throw new ArgumentException("prefab ref not found: " + path);
                return t == typeof(GameObject) ? (object)tr.gameObject : tr.gameObject.GetComponent(t);
            }
            if (t == typeof(string)) return (string)n;
            if (t.IsEnum) return n.GetValueKind() == System.Text.Json.JsonValueKind.String ? Enum.Parse(t, (string)n) : Enum.ToObject(t, (int)n);
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<System.Text.Json.JsonElement>().GetDouble(), t);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = n.AsArray().Select(x => Read(x, et, root)).ToArray();
                if (!t.IsArray) { var list = (IList)Activator.CreateInstance(t); foreach (var i in items) list.Add(i); return list; }
                var arr = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            object obj = Activator.CreateInstance(t, true);
            if (n is JsonArray values)   // [x, y, z] for vectors and colours
            {
                var fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < values.Count; i++) fs[i].SetValue(obj, Read(values[i], fs[i].FieldType, root));
                return obj;
            }
            Fill(obj, n.AsObject(), null);
            return obj;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public GameObject[] GetRootGameObjects()
        {
            return Host.AllObjects.Where(g => g.transform.parent == null && !g.m_KeepOnLoad).ToArray();
        }
    }

    public static partial class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static Scene s_Active;

        /// <summary>Registers a scene builder (the host's part: scenes are not written); the index is its place in the list.</summary>
        public static void AddScene(string name, Action build)
        {
            int i = s_Scenes.FindIndex(s => s.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (i >= 0) s_Scenes[i] = entry; else s_Scenes.Add(entry);
        }
        public static Scene GetActiveScene() { return s_Active; }
        public static void LoadScene(string sceneName) { LoadScene(s_Scenes.FindIndex(s => s.Key == sceneName)); }
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Scenes.Count)
            {
                Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            var scene = s_Scenes[sceneBuildIndex];
            Host.LoadAtEndOfFrame(() =>
            {
                Host.UnloadScene();
                s_Active = new Scene { name = scene.Key, buildIndex = sceneBuildIndex };
                Host.Report("scene loaded: " + scene.Key);
                Host.Build(scene.Value);
            });
        }
        internal static void Clear() { s_Active = default(Scene); }
    }
}

namespace UnityEngine.Profiling
{
    // (src/ only imports the namespace)
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
