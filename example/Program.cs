// 启动程序: 做 Unity 播放器的那部分事 —— 按场景建出物体和组件, 跑循环, 把标准输入的命令当作输入。
// dotnet run --project example -- [--android] [--data <dir>] [--pref key=int] [--offline] [--host name=127.0.0.1:port] [scene]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Qiqi.Example
{
    /// <summary>标记一个场景构建方法; order 是它在 Build Settings 里的序号。</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SceneAttribute : Attribute
    {
        public readonly string Name;
        public readonly int Order;
        public SceneAttribute(string name, int order) { Name = name; Order = order; }
    }

    public static class Program
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>登记全部场景 (按序号), 场景构建方法是带 [Scene] 的静态方法。</summary>
        public static void RegisterScenes()
        {
            var scenes = typeof(Program).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => new { m, a = m.GetCustomAttribute<SceneAttribute>() })
                .Where(x => x.a != null).OrderBy(x => x.a.Order);
            foreach (var s in scenes)
            {
                var m = s.m;
                SceneManager.AddScene(s.a.Name, () => m.Invoke(null, null));
            }
        }

        /// <summary>以 Android 播放器的身份运行 (不是编辑器)。</summary>
        public static void RunAsAndroid()
        {
            Host.IsEditor = false;
            Host.Platform = RuntimePlatform.Android;
            // 设备那边的回答: Android 6.0 (SDK 23), 权限都还没授予
            AndroidDevice.Answer("android.os.Build$VERSION", "SDK_INT", 23);
            AndroidDevice.Answer("*", "checkSelfPermission", -1);
        }

        public static int Main(string[] args)
        {
            string scene = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--android") RunAsAndroid();
                else if (args[i] == "--data") Host.DataPath = args[++i];
                else if (args[i] == "--pref")
                {
                    var kv = args[++i].Split('=');
                    PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
                }
                else if (args[i] == "--offline") Application.Reachability = NetworkReachability.NotReachable;
                else if (args[i] == "--host")
                {
                    var kv = args[++i].Split('=');
                    WWW.HostMap[kv[0]] = kv[1];   // 设备把这个主机名解析到本机 ("127.0.0.1:port")
                }
                else scene = args[i];
            }
            RegisterScenes();
            if (scene == null) SceneManager.LoadScene(0); else SceneManager.LoadScene(scene);
            Host.Frame(FrameTime);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Apply(line)) break;
                }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            }
            Host.Quit();
            return 0;
        }

        /// <summary>Finds an active object by its name or the end of its path ("panel/ok_btn").</summary>
        public static GameObject Find(string path)
        {
            var go = Host.AllObjects.Where(g => g.activeInHierarchy).FirstOrDefault(g => ("" + Host.PathOf(g.transform)).EndsWith("/" + path));
            if (go == null) throw new ArgumentException("no active object " + path);
            return go;
        }

        /// <summary>What the player would show: each active, enabled Text in hierarchy order, its path, then its text.</summary>
        static void PrintTexts(IEnumerable<Transform> level)
        {
            foreach (var t in level.Where(t => t.gameObject.activeInHierarchy))
            {
                var text = t.GetComponent<UnityEngine.UI.Text>();
                if (text != null && text.isActiveAndEnabled) Console.WriteLine(Host.PathOf(t) + " " + text.text.Replace("\n", "\\n"));
                PrintTexts(Enumerable.Range(0, t.childCount).Select(t.GetChild));
            }
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>Applies one input command; false on quit. Each command ends with a frame.</summary>
        public static bool Apply(string line)
        {
            var a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) { Host.Frame(FrameTime); return true; }
            switch (a[0])
            {
                case "quit": return false;
                case "click": Host.Click(Find(a[1])); break;
                case "down": Host.PointerDown(Find(a[1])); break;
                case "up": Host.PointerUp(Find(a[1])); break;
                case "drag": Host.Drag(Find(a[1]), new Vector2(F(a[2]), a.Length > 3 ? F(a[3]) : 0)); break;
                case "type": Host.Type(Find(a[1]), string.Join(" ", a.Skip(2))); break;
                case "touch":
                    Host.SetMouse(new Vector3(F(a[1]), F(a[2]), 0), true);
                    Host.Frame(FrameTime);
                    Host.SetMouse(new Vector3(F(a[1]), F(a[2]), 0), false);
                    break;
                case "press": Host.SetMouse(new Vector3(F(a[1]), F(a[2]), 0), true); break;
                case "move": Host.SetMouse(new Vector3(F(a[1]), F(a[2]), 0), Input.GetMouseButton(0)); break;
                case "release": Host.SetMouse(Input.mousePosition, false); break;
                case "escape": Host.PressKey(KeyCode.Escape); break;
                case "mic": Microphone.Feed(a[1]); break;
                case "wait": Host.Run(F(a[1]), FrameTime); break;
                case "scene": SceneManager.LoadScene(a[1]); break;
                case "pause": Host.Pause(a.Length < 2 || a[1] != "off"); break;
                case "where": Console.WriteLine(a[1] + " at " + Find(a[1]).transform.position); break;
                case "notify": GNotify.Env.Send(a[1]); break;   // an Env message no script of the app sends (feed_crayon_new_color)
                case "send": Host.SendMessage(Find(a[1]), a[2], a.Length > 3 ? a[3] : ""); break;   // the device's UnitySendMessage
                case "java": AndroidDevice.Invoke(a[1], a[2], a.Skip(3).ToArray<object>()); break;   // the device calls the app's listener
                case "screen": PrintTexts(Host.AllObjects.Where(g => g.transform.parent == null).Select(g => g.transform)); break;
                default: Console.WriteLine("? commands: click|down|up <obj>, drag <obj> dx [dy], type <obj> text, touch|press|move x y, release, escape, mic <wav>, wait <s>, scene <name>, pause [off], where <obj>, notify <key>, send <obj> <method> [arg], java <interface> <method> [arg...], screen, quit"); return true;
            }
            Host.Frame(FrameTime);
            return true;
        }
    }
}
