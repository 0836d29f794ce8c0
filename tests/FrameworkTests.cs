using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Qiqi.Example;
using Talmenix.BabyModule;
using Talmenix.Framework;
using Talmenix.Framework.Extension;
using Talmenix.Framework.Serialization;
using Talmenix.ParentCenter;
using Talmenix.Storage.Data;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    // 公司框架: 存储、配置查询和声音帮助类。程序里没有哪个场景调用它们, 这里像调用者那样直接用,
    // 第一次用到时它们自己实例化 Resources/Components。
    public class FrameworkTests : HostTest
    {
        const string Keychain = "keychain-com.lormevo.qiqi";

        public FrameworkTests() { Fresh(); }

        public override void Dispose()
        {
            Fresh();
            base.Dispose();
        }

        // 程序重新启动: 各存储类的静态缓存都是空的
        static void Fresh()
        {
            foreach (var f in new[] { (typeof(KeychainPrefs), "_dictionary"), (typeof(KeychainPrefs), "key"), (typeof(StreamPrefs), "_dictionary"),
                (typeof(CachedPlayerPrefs), "cache"), (typeof(ThreadHelper), "mainThread"), (typeof(AudioHelper), "manualPause") })
                f.Item1.GetField(f.Item2, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            KeyChainPrefs.ClearCache();
        }

        static void Restart()
        {
            Host.Quit();
            Host.Reset();
            Fresh();
        }

        static void WriteKeychain(string path, int stars, DateTime? saved)
        {
            var d = new Dictionary<string, object> { ["stars"] = stars };
            if (saved != null) d["keychain-lastSaveTime"] = saved.Value;
            FileUtility.WriteAllBytes(path, BinaryUtility.SerializeBinary(d));
        }

        [Fact]
        public void KeychainValuesAreSavedOnQuitAndReadBackAfterARestart()
        {
            Load("MicrophoneAuth");
            KeychainPrefs.SetInt32("stars", 5);
            KeychainPrefs.SetString("name", "奇奇");
            KeychainPrefs.SetObject("toys", new List<string> { "ball", "car" });
            Do("scene Main");
            Assert.Single(Host.AllObjects, g => g.name == "Components(Clone)");   // loaded once on the first run, kept over scenes
            Restart();
            Assert.Equal(5, KeychainPrefs.GetInt32("stars"));
            Assert.Equal("奇奇", KeychainPrefs.GetString("name"));
            Assert.Equal(new[] { "ball", "car" }, KeychainPrefs.GetObject<List<string>>("toys"));
            Assert.Equal(7, KeychainPrefs.GetInt32("lives", 7));
            KeychainPrefs.ReplaceKey<int>("stars", "points");
            Assert.False(KeychainPrefs.HasKey("stars"));
            Assert.Equal(5, KeychainPrefs.GetInt32("points"));
        }

        [Fact]
        public void OnTheDeviceTheNewerOfTheLocalAndSdCardCopiesWins()
        {
            Program.RunAsAndroid();
            string local = Path.Combine(Host.DataPath, Keychain), sd = Path.Combine(Host.DataPath, "sdcard");
            AndroidDevice.Answer("android.os.Environment.getExternalStorageDirectory", "toString", sd);
            sd += "/Talmenix/" + Keychain;
            KeychainPrefs.SetInt32("stars", 1);
            KeychainPrefs.Save();
            Assert.Equal(1, BinaryUtility.DeserializeBinary<Dictionary<string, object>>(sd)["stars"]);
            WriteKeychain(local, 2, DateTime.Now.AddHours(-1));
            WriteKeychain(sd, 3, DateTime.Now);
            Fresh();
            Assert.Equal(3, KeychainPrefs.GetInt32("stars"));
            WriteKeychain(local, 2, DateTime.Now.AddHours(1));
            Fresh();
            Assert.Equal(2, KeychainPrefs.GetInt32("stars"));
            WriteKeychain(sd, 3, null);   // a copy without a save time loses
            Fresh();
            Assert.Equal(2, KeychainPrefs.GetInt32("stars"));
        }

        [Fact]
        public void KeyChainPrefsKeepValuesInAFileInTheEditorAndCacheTheDeviceKeychain()
        {
            KeyChainPrefs.SetKeyChain("uid", "42");
            Restart();
            Assert.Equal("42", KeyChainPrefs.GetKeyChain("uid"));
            KeyChainPrefs.DeleteKeyChain("uid");
            Assert.Equal("", KeyChainPrefs.GetKeyChain("uid"));

            Program.RunAsAndroid();
            AndroidDevice.Answer("com.lormevo.talmenix.plugins.PluginBaby", "getKeychainValue", "7");
            Func<string, int> calls = m => AndroidDevice.Calls.Count(c => c.Member == m);
            Assert.Equal("7", KeyChainPrefs.GetKeyChain("uid"));
            Assert.Equal("7", KeyChainPrefs.GetKeyChain("uid"));
            KeyChainPrefs.SetKeyChain("uid", "7");
            Assert.Equal(1, calls("getKeychainValue"));   // asked once, then from the cache
            Assert.Equal(0, calls("setKeychainValue"));   // unchanged: not written
            KeyChainPrefs.SetKeyChain("uid", "8");
            KeyChainPrefs.DeleteKeyChain("never-read");
            Assert.Equal(1, calls("setKeychainValue"));
            Assert.Equal(1, calls("deleteKeychain"));   // a key not read this session is deleted too
        }

        [Fact]
        public void TheSdCardCopyOnlyRestoresTheTypesTheStoreWrites()
        {
            Program.RunAsAndroid();
            string sd = Path.Combine(Host.DataPath, "sdcard");
            AndroidDevice.Answer("android.os.Environment.getExternalStorageDirectory", "toString", sd);
            var d = new Dictionary<string, object> { ["stars"] = 3, ["version"] = new Version(1, 2) };
            FileUtility.WriteAllBytes(sd + "/Talmenix/" + Keychain, BinaryUtility.SerializeBinary(d));
            Assert.Throws<SerializationException>(() => KeychainPrefs.Load(reload: true));
        }

        [Fact]
        public void CachedPlayerPrefsKeepDatesAndObjectsOverARestart()
        {
            CachedPlayerPrefs.SetDate("last", new DateTime(2024, 5, 1, 8, 30, 5));
            CachedPlayerPrefs.SetObject("toys", new List<string> { "ball", "car" });
            CachedPlayerPrefs.SetInt("level", 3);
            PlayerPrefs.SetInt("level", 4);
            Assert.Equal(3, CachedPlayerPrefs.GetInt("level"));   // the cached value answers
            Restart();
            Assert.Equal(new DateTime(2024, 5, 1, 8, 30, 5), CachedPlayerPrefs.GetDate("last"));
            Assert.Equal(new[] { "ball", "car" }, CachedPlayerPrefs.GetObject<List<string>>("toys"));
            Assert.Equal(4, CachedPlayerPrefs.GetInt("level"));
            CachedPlayerPrefs.Delete("level");
            Assert.False(CachedPlayerPrefs.HasCache("level"));
            Assert.Equal(9, CachedPlayerPrefs.GetInt("level", 9));
        }

        [Fact]
        public void CachedPlayerPrefsForgetTheirCacheWhenAllAreDeleted()
        {
            CachedPlayerPrefs.SetInt("level", 3);
            CachedPlayerPrefs.DeleteAll();
            Assert.Equal(9, CachedPlayerPrefs.GetInt("level", 9));
        }

        [Fact]
        public void ConfigTextsAreLookedUp()
        {
            Assert.Equal("0002", AudioMapping.GetId("现在变大了"));
            Assert.Equal("0003", AudioMapping.GetId("Sounds/zh/苹果好吃"));   // the last path part
            Assert.Equal("", AudioMapping.GetId("没录过"));
            Assert.Equal("會說話的奇奇", ProductManager.GetProductName("zht"));
            Assert.Equal("Qiqi", ProductManager.GetProductName("fr"));   // Application.productName
            Assert.Equal(new[] { "zh", "zht", "en" }, ProductManager.GetSupportLanguages());   // channel keys are no languages
            Assert.Equal("Talmenix", KeyValueList.GetValue("company"));
            Assert.Equal("-", KeyValueList.GetValue("nothing", "-"));
            Application.Language = SystemLanguage.English;
            Assert.Equal("Press again to exit", EscapeTipManager.GetTip());
            Application.Language = SystemLanguage.Arabic;
            Assert.Equal("", EscapeTipManager.GetTip());
            Program.RunAsAndroid();
            AndroidDevice.Answer("*", "getString", "A008");   // UMENG_CHANNEL: the channel's name comes first
            Assert.Equal("奇奇", ProductManager.GetProductName("zh"));
        }

        [Fact]
        public void AManualPauseOutlastsTheAppGoingToTheBackgroundAndBack()
        {
            Load("MicrophoneAuth");
            var scene = GameObject.Find("MicrophoneAuth").GetComponent<AudioSource>();
            BabySound.PlaySound("点击");
            var own = GameObject.Find("Components(Clone)").GetComponent<AudioSource>();
            Assert.Contains("sound: 点击 on Components(Clone)", Screen);
            AudioHelper.PauseAll();
            Assert.Equal(0f, scene.volume);
            Assert.Equal(1f, own.volume);   // its own sound goes on
            Do("pause", "pause off");
            Assert.Equal(0f, scene.volume);
            AudioHelper.UnPauseAll();
            Assert.Equal(1f, scene.volume);
            Do("pause");
            Assert.Equal(0f, scene.volume);
            Do("pause off");
            Assert.Equal(1f, scene.volume);
        }

        [Fact]
        public void PlayReplacesTheClipOrAddsAOneShotAndStopEndsIt()
        {
            AudioHelper.Play("Sounds/zh/你好");
            var own = GameObject.Find("Components(Clone)").GetComponent<AudioSource>();
            AudioHelper.Play("Sounds/点击", true);
            Assert.Equal("你好", own.clip.name);
            AudioHelper.Play("Sounds/点击");
            Assert.Equal("点击", own.clip.name);
            Assert.True(own.isPlaying);
            AudioHelper.Stop();
            Assert.False(own.isPlaying);
        }

        [Fact]
        public void BabySoundFallsBackFromZhtToZhThenToTheRoot()
        {
            Application.Language = SystemLanguage.ChineseTraditional;
            Assert.Equal("你好", BabySound.LoadClip("你好").name);   // Sounds/zh/
            Assert.Equal("点击", BabySound.LoadClip("点击").name);   // Sounds/
            Application.Language = SystemLanguage.English;
            Assert.Null(BabySound.LoadClip("你好"));   // only zht falls back to zh
        }

        [Fact]
        public void TheNoWifiTipShowsAToastForTwoSecondsUnlessTheChildIsResting()
        {
            Application.Language = SystemLanguage.ChineseTraditional;
            var timer = new GameObject("ParentCenter").AddComponent<ParentCenterTimer>();
            timer.isRestting = true;
            AudioHelper.PlayLostWiFiAudio();
            Assert.Null(GameObject.Find("Toast"));
            timer.isRestting = false;
            AudioHelper.PlayLostWiFiAudio();
            var toast = GameObject.Find("Toast");
            Assert.Equal("wifi未連接，請檢查網絡設置", toast.GetComponent<Toast>().messageText.text);
            Do("wait 1.9");
            Assert.True(toast.activeSelf);
            Do("wait 0.2");
            Assert.False(toast.activeSelf);
        }

        [Fact]
        public void ActionsQueuedFromAnotherThreadRunInTheNextUpdate()
        {
            KeychainPrefs.HasKey("stars");   // the first use loads the Components prefab, ThreadHelper with it
            bool? onMain = null;
            var worker = new Thread(() => ThreadHelper.QueueOnMainThread(() => onMain = ThreadHelper.IsMainThread()));
            worker.Start();
            worker.Join();
            Assert.Null(onMain);
            Host.Frame();
            Assert.True(onMain);
        }

        [Fact]
        public void TheActiveScenesHierarchyIsSavedAndBundlesAreLoaded()
        {
            Load("MicrophoneAuth");
            HierarchyExporter.SerializeActiveScene();
            var saved = System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(Directory.GetFiles(Path.Combine(Host.DataPath, "Scenes")).Single()));
            Assert.Contains("need_mic", saved);
            Assert.Contains("fix_win", saved);

            var file = Path.Combine(Host.DataPath, "toys.bundle");
            using (var zip = ZipFile.Open(file, ZipArchiveMode.Create)) zip.CreateEntry("assets/ball.txt");
            AssetBundle got = null;
            AssetBundleHelper.LoadFromFileAsync(file, b => got = b);
            Do("wait 0.1");
            Assert.True(got.Contains("assets/ball.txt"));
        }

        [Fact]
        public void ABundleIsLoadedFromStreamingAssetsByItsName()
        {
            string root = Host.Root;
            Host.Root = Host.DataPath;   // 测试自己的 StreamingAssets
            try
            {
                Directory.CreateDirectory(Application.streamingAssetsPath);
                using (var zip = ZipFile.Open(Application.streamingAssetsPath + "/toys.bundle", ZipArchiveMode.Create)) zip.CreateEntry("assets/ball.txt");
                AssetBundle got = null;
                AssetBundleHelper.LoadFromStreamingAssets("toys.bundle", b => got = b);
                Do("wait 0.1");
                Assert.True(got.Contains("assets/ball.txt"));
            }
            finally { Host.Root = root; }
        }
    }
}
