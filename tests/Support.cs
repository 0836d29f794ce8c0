// 测试的公共部分: 引擎替身是静态的, 测试一个一个跑; 每个测试从干净的替身和自己的数据目录开始。
using System;
using System.IO;
using Qiqi.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Qiqi.Tests
{
    public abstract class HostTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();

        protected HostTest()
        {
            Host.Reset();
            Host.IsEditor = true;
            Host.Platform = RuntimePlatform.LinuxEditor;
            Host.TouchCount = -1;
            Application.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.Language = SystemLanguage.ChineseSimplified;
            Host.DataPath = Path.Combine(Path.GetTempPath(), "qiqi-test-" + Guid.NewGuid().ToString("N"));
            Host.Out = Output;
            GNotify.Player.Purge();
            GNotify.Env.Purge();
            Program.RegisterScenes();
        }

        /// <summary>Loads a scene of the start as the player would, then runs one frame.</summary>
        protected void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Host.Frame(Program.FrameTime);
        }

        /// <summary>Input commands of the start, one a line.</summary>
        protected void Do(params string[] commands)
        {
            foreach (var c in commands) Program.Apply(c);
        }

        protected string Screen { get { return Output.ToString(); } }

        /// <summary>Runs input commands; returns what they printed.</summary>
        protected string Run(params string[] commands)
        {
            int from = Screen.Length;
            Do(commands);
            return Screen.Substring(from);
        }

        public virtual void Dispose()
        {
            var errors = Host.Errors.ToArray();
            Host.Reset();
            Host.Out = Console.Out;
            if (Directory.Exists(Host.DataPath)) Directory.Delete(Host.DataPath, true);
            Assert.Empty(errors);   // a script that threw (Unity only logs it) fails the test
        }
    }
}
