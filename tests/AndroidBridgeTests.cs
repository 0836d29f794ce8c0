// 以安卓播放器运行: 调用经 AndroidJavaClass/Object 到设备替身的 Java 一侧, Java 一侧按方法名回调代理。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Qiqi.Example;
using Talmenix.Framework.Android;
using Talmenix.Framework.Extension;
using Talmenix.Framework.Serialization;
using Talmenix.ParentCenter.Events;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    // 这些类的静态构造函数每个进程只问一次设备 (SDK_INT, currentActivity, 包元数据, 插件类), 编辑器里问就什么也
    // 不留下: 在任何测试之前像安卓播放器启动时那样问过, 安卓下的测试便与先后无关 (各方法调用时仍先看是否编辑器)
    static class AndroidLaunch
    {
        [ModuleInitializer]
        internal static void Launch()
        {
            var screen = Host.Out;
            Host.Out = TextWriter.Null;
            Program.RunAsAndroid();
            foreach (var t in new[] { typeof(Activity), typeof(SystemPlugin), typeof(ApplicationMetaData), typeof(UmengFeedbackPlugin),
                typeof(Talmenix.Framework.Android.Environment) })
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            Host.IsEditor = true;
            Host.Platform = RuntimePlatform.LinuxEditor;
            Host.Out = screen;
        }
    }

    public class AndroidBridgeTests : HostTest
    {
        const string ActivityObj = "com.unity3d.player.UnityPlayer.currentActivity";
        const string PluginSystem = "com.lormevo.talmenix.plugins.PluginSystem";

        public AndroidBridgeTests()
        {
            Program.RunAsAndroid();
        }

        static AndroidDevice.JavaCall[] CallsTo(string member)
        {
            return AndroidDevice.Calls.Where(c => c.Member == member).ToArray();
        }

        [Fact]
        public void OkOnTheMicScreenAsksTheActivityForRecordAudio()
        {
            Load("MicrophoneAuth");
            Do("click need_mic/ok_btn");
            Assert.Contains("java: " + ActivityObj + ".checkSelfPermission(\"android.permission.RECORD_AUDIO\")", Screen);
            Assert.Contains("java: " + ActivityObj + ".requestPermissions([\"android.permission.RECORD_AUDIO\"], 2100)", Screen);
            Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OnlyPermissionsNotYetGrantedAreRequested()
        {
            AndroidDevice.Answer("*", "checkSelfPermission", a => (string)a[0] == Permission.CAMERA ? PackageManager.PERMISSION_GRANTED : PackageManager.PERMISSION_DENIED);
            Activity.RequestPermissions(new[] { Permission.RECORD_AUDIO, Permission.CAMERA, Permission.EXTERNAL_STORAGE }, 7);
            var request = Assert.Single(CallsTo("requestPermissions"));
            Assert.Equal(ActivityObj, request.Target);
            Assert.Equal(new[] { Permission.RECORD_AUDIO, Permission.EXTERNAL_STORAGE }, (string[])request.Args[0]);
            Assert.Equal(7, request.Args[1]);
            Assert.True(SystemPlugin.HasVideoAccessAuthorization());

            AndroidDevice.Answer("*", "checkSelfPermission", PackageManager.PERMISSION_GRANTED);
            Activity.RequestPermission(Permission.RECORD_AUDIO, 8);
            Assert.Single(CallsTo("requestPermissions"));
        }

        [Fact]
        public void BeforeSdk23PermissionsCountAsGrantedWithoutAsking()
        {
            Activity.sdkVersion = 22;
            try
            {
                Assert.Equal(PackageManager.PERMISSION_GRANTED, Activity.CheckSelfPermission(Permission.CAMERA));
                SystemPlugin.RequestRecordPermission();
                Assert.True(SystemPlugin.HasVideoAccessAuthorization());
                Assert.Empty(AndroidDevice.Calls);
            }
            finally { Activity.sdkVersion = 23; }
        }

        [Fact]
        public void IpAddressIsDecodedLowByteFirst()
        {
            AndroidDevice.Answer(PluginSystem, "getIpAddress", unchecked((int)0xC801A8C0));
            Assert.Equal("192.168.1.200", SystemPlugin.getIpAddress());
        }

        [Fact]
        public void ApksAreDownloadedToTheExternalStorage()
        {
            AndroidDevice.Answer("android.os.Environment.getExternalStorageDirectory", "toString", "/storage/emulated/0");
            Assert.StartsWith("/storage/emulated/0/Download/", ApkDownloader.GetDownloadPath("http://apps.example/qiqi.apk"));
        }

        [Theory]
        [InlineData("A002", (int)AppUpdatePlugin.Platform.Qihoo)]
        [InlineData("A001", (int)AppUpdatePlugin.Platform.Baidu)]
        public void CheckUpdatePicksThePlatformByChannelAndHearsTheAnswer(string channel, int platform)
        {
            AndroidDevice.Answer("*", "getString", a => (string)a[0] == "UMENG_CHANNEL" ? channel : "key1");
            AndroidDevice.Answer("*", "versionCode", 5);
            string said = null;
            PCCheckUpdate.CheckUpdate((text, update) => said = text + update);

            var get = Assert.Single(CallsTo("getUpdateInfo"));
            Assert.Equal(new object[] { "com.lormevo.qiqi", 5, "key1", channel, platform }, get.Args.Take(5));
            Assert.Contains(CallsTo("getString"), c => c.Target.EndsWith(".getApplicationInfo.metaData") && (string)c.Args[0] == "UMENG_CHANNEL");
            AndroidDevice.Invoke("com.lormevo.talmenix.listeners.AppUpdateListener", "onCheckComplete", "http://apps.example/qiqi.apk");
            Assert.Equal("发现新版本，是否更新？True", said);
        }

        [Fact]
        public void SelfUpdateRunsOnTheUiThread()
        {
            AndroidDevice.Answer("*", "getString", a => "A002");
            AppUpdatePlugin.SelfUpdate(AppUpdatePlugin.Platform.Auto, true);
            Assert.Equal(new object[] { (int)AppUpdatePlugin.Platform.Qihoo, true }, Assert.Single(CallsTo("selfUpdate")).Args);
            Assert.Single(CallsTo("runOnUiThread"));
        }

        [Fact]
        public void CrashHandlerSavesThePrefs()
        {
            // 上次运行存下的钥匙串
            var keychain = Path.Combine(Host.DataPath, "keychain-com.lormevo.qiqi");
            FileUtility.WriteAllBytes(keychain, BinaryUtility.SerializeBinary(new Dictionary<string, object>()));
            KeychainPrefs.Load(reload: true);
            KeychainPrefs.SetString("name", "qiqi");
            UncaughtExceptionHandler.RegisterCrashHandler();
            Assert.Single(CallsTo("registerCrashHandler"));
            AndroidDevice.Invoke("com.lormevo.talmenix.CrashHandler$UncaughtExceptionListener", "onUncaughtException", "boom");
            Assert.Equal("qiqi", BinaryUtility.DeserializeBinary<Dictionary<string, object>>(keychain)["name"]);
            Assert.True(File.Exists(Path.Combine(Host.DataPath, "StreamPrefs")));
            Assert.Empty(CallsTo("mailTo"));
        }

        [Fact]
        public void InTheEditorNothingReachesJava()
        {
            Host.IsEditor = true;
            Host.Platform = RuntimePlatform.LinuxEditor;
            SystemPlugin.RequestRecordPermission();
            Assert.True(SystemPlugin.HasRecordPermissionAuthorization());
            UncaughtExceptionHandler.RegisterCrashHandler();
            DebugHelper.RegisterLogListener();
            UmengFeedbackPlugin.StartFeedbackActivity("");
            Assert.Empty(AndroidDevice.Calls);
        }
    }
}
