// Stand-in for Unity's Android Java bridge (AndroidJavaObject/Class/Proxy/Runnable) and, behind it, a plain
// stand-in of the device's Java side (AndroidDevice): it records every call, answers Java's default for the
// return type (a stand-in object naming where it came from for object types) unless the host or a test set an
// answer, runs runnables handed to runOnUiThread, and calls proxies back by method name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public partial class AndroidJavaObject : IDisposable
    {
        // the Java class, or for an object the Java side handed out, where it came from ("Cls.member")
        public string javaName { get; internal set; }

        internal AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            AndroidDevice.Take(className, "<init>", args, false, AndroidDevice.Kind.New);
        }

        public void Call(string methodName, params object[] args) => AndroidDevice.Take(javaName, methodName, args, false, AndroidDevice.Kind.Call);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => AndroidDevice.Answer<ReturnType>(javaName, methodName, args, false, AndroidDevice.Kind.Call);
        public void CallStatic(string methodName, params object[] args) => AndroidDevice.Take(javaName, methodName, args, true, AndroidDevice.Kind.Call);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => AndroidDevice.Answer<ReturnType>(javaName, methodName, args, true, AndroidDevice.Kind.Call);
        public FieldType Get<FieldType>(string fieldName) => AndroidDevice.Answer<FieldType>(javaName, fieldName, new object[0], false, AndroidDevice.Kind.Get);
        public FieldType GetStatic<FieldType>(string fieldName) => AndroidDevice.Answer<FieldType>(javaName, fieldName, new object[0], true, AndroidDevice.Kind.Get);

        public override string ToString() => javaName;

        // the stand-in holds no Java reference to let go of
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { javaName = className; }
    }

    public partial class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }

        // the Java side calls the interface method: the C# method of that name answers
        public virtual object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(this, args);
            }
            throw new Exception("No such proxy method: " + javaInterface.javaName + "." + methodName);
        }
    }

    public static class AndroidDevice
    {
        public enum Kind { New, Call, Get }

        public class JavaCall
        {
            public string Target;   // class name, or the stand-in object's javaName
            public string Member;   // method or field name ("<init>" for new)
            public object[] Args;
            public bool Static;
            public Kind Kind;
            public override string ToString() =>
                (Kind == Kind.New ? "new " + Target : Target + "." + Member) + (Kind == Kind.Get ? "" : "(" + string.Join(", ", Args.Select(Show)) + ")");
        }

        public static readonly List<JavaCall> Calls = new List<JavaCall>();
        public static readonly List<AndroidJavaProxy> Proxies = new List<AndroidJavaProxy>();
        static readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();

        static AndroidDevice() { Host.OnReset += Clear; }

        public static void Clear() { Calls.Clear(); Proxies.Clear(); answers.Clear(); }

        /// <summary>What target.member answers from now on (target: a class name, a stand-in object's javaName, or "*" for any).</summary>
        public static void Answer(string target, string member, object value) => answers[target + "#" + member] = a => value;
        public static void Answer(string target, string member, Func<object[], object> answer) => answers[target + "#" + member] = answer;

        /// <summary>The Java side calls back every proxy handed to it that implements this interface.</summary>
        public static void Invoke(string javaInterface, string methodName, params object[] args)
        {
            foreach (var p in Proxies.Where(p => p.javaInterface.javaName == javaInterface).ToList()) p.Invoke(methodName, args);
        }

        internal static JavaCall Take(string target, string member, object[] args, bool isStatic, Kind kind)
        {
            var call = new JavaCall { Target = target, Member = member, Args = args ?? new object[0], Static = isStatic, Kind = kind };
            Calls.Add(call);
            Host.Report("java: " + call);
            foreach (var a in call.Args)
            {
                if (a is AndroidJavaProxy p && !Proxies.Contains(p)) Proxies.Add(p);
                if (a is AndroidJavaRunnable r && member == "runOnUiThread") r();
            }
            return call;
        }

        internal static T Answer<T>(string target, string member, object[] args, bool isStatic, Kind kind)
        {
            var call = Take(target, member, args, isStatic, kind);
            if (answers.TryGetValue(target + "#" + member, out var f) || answers.TryGetValue("*#" + member, out f))
            {
                var v = f(call.Args);
                return v == null || v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
            }
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject { javaName = target + "." + member };
            return default(T);
        }

        static string Show(object a) =>
            a is string s ? "\"" + s + "\"" : a is bool b ? (b ? "true" : "false") : a is Array arr && !(a is byte[]) ? "[" + string.Join(", ", arr.Cast<object>().Select(Show)) + "]"
            : a is AndroidJavaProxy p ? "proxy " + p.javaInterface.javaName : a is Delegate ? "runnable" : a?.ToString() ?? "null";
    }
}
