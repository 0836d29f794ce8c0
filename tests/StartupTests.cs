// 启动页: 推荐应用列表跳过已装的应用, 点击图标先响再打开链接, 返回键开始游戏, 家长长按验证, 列表和学习书拖动后停靠。
using System.IO;
using System.Linq;
using Qiqi.Example;
using Talmenix.BabyModule;
using Talmenix.StartupRe;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Qiqi.Tests
{
    public class StartupTests : HostTest
    {
        static string[] Icons()
        {
            return Object.FindObjectOfType<StartupReCtrl>().Items.Where(i => i.gameObject.activeSelf)
                .Select(i => i.GetComponent<Image>().sprite.name).ToArray();
        }

        static AndroidDevice.JavaCall[] CallsTo(string member)
        {
            return AndroidDevice.Calls.Where(c => c.Member == member).ToArray();
        }

        [Fact]
        public void TheListSkipsInstalledAppsAndHidesSpareItems()
        {
            Directory.CreateDirectory(Host.DataPath + "/APP");   // 编辑器里已装的应用: APP 下的 apk
            File.WriteAllText(Host.DataPath + "/APP/com.lormevo.talmenix.recommendInter.apk", "");
            File.WriteAllText(Host.DataPath + "/APP/com.lormevo.talmenix.parkour.apk", "");
            Load("Startup");
            Assert.Equal(new[] { "icon1", "icon3", "icon4", "icon5", "icon6", "icon7", "icon8", "icon9", "icon10" }, Icons());

            SceneManager.LoadScene("Startup");
            Object.FindObjectOfType<StartupReData>().ShowCount = 4;   // 可显示的比图标位少: 多出的图标位隐藏
            Host.Frame();
            Assert.Equal(new[] { "icon1", "icon3", "icon4", "icon5" }, Icons());
        }

        [Fact]
        public void AClickPlaysTheSoundThenOpensTheAppsLink()
        {
            Program.RunAsAndroid();
            AndroidDevice.Answer("*", "isAppInstalled", (object[] a) => (string)a[0] == "com.lormevo.talmenix.recommendInter");
            Load("Startup");
            Do("click App0");
            Assert.Contains("[unity] sound: click on Startup", Screen);
            Assert.Equal("com.lormevo.talmenix.garden", CallsTo("analyticsEvent").Single().Args[2]);
            Do("wait 0.4");
            Assert.Empty(CallsTo("openLink"));
            Do("wait 0.1");
            Assert.Equal(new object[] { "", true, "com.lormevo.talmenix.garden", "奇妙农场", "900_首屏9图标", 0 }, CallsTo("openLink").Single().Args);
        }

        [Fact]
        public void TheBirdFloatsTheHeartDriftsShrinkingAndFadingAndTheButtonsPulse()
        {
            Load("Startup");
            Do("wait 0.1");
            Assert.True(GameObject.Find("PlayBtn").transform.localScale.x > 2.1f);
            Do("wait 2.4");
            var heart = GameObject.Find("Bird/Heart").transform;
            Assert.InRange(GameObject.Find("Bird").transform.position.y, 601f, 620f);
            Assert.InRange(heart.localScale.x, 0.1f, 0.9f);
            Assert.InRange(heart.GetComponent<Image>().color.a, 0.1f, 0.9f);
            Assert.NotEqual(0f, heart.localPosition.x);
            Assert.InRange(GameObject.Find("MVBtn").transform.localScale.x, 0.8f, 0.99f);
        }

        [Fact]
        public void EscapeStartsTheGame()
        {
            Load("Startup");
            Do("escape");
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ThePlayButtonShrinksWhilePressedAndReleasedRestoresAndStarts()
        {
            Load("Startup");
            Do("wait 1");   // 开始按钮先跳几下
            var play = GameObject.Find("PlayBtn").transform;
            Assert.Equal(2f, play.localScale.x, 3);
            Do("down PlayBtn");
            Assert.Equal(1.8f, play.localScale.x, 3);
            Do("up PlayBtn");
            Assert.Equal(2f, play.localScale.x, 3);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OnAndroidAThreeSecondPressOnTheGateRunsItsAction()
        {
            Program.RunAsAndroid();
            Load("Startup");
            Do("click MVBtn", "down ParentGate", "wait 2", "up ParentGate");   // 松得太早: 验证层收起, 什么也不做
            Assert.Null(GameObject.Find("ParentGate"));
            Assert.Empty(CallsTo("playVideoList"));

            Do("click MVBtn", "down ParentGate", "wait 2.9");
            Assert.Empty(CallsTo("playVideoList"));
            Do("wait 0.2");
            Assert.Null(GameObject.Find("ParentGate"));
            Assert.Single(CallsTo("playVideoList"));
        }

        [Fact]
        public void OnIosTheGateAsksTheDeviceAndItsAnswerRunsTheAction()
        {
            Host.IsEditor = false;
            Host.Platform = RuntimePlatform.IPhonePlayer;
            Load("Startup");
            Do("click MVBtn");
            var gate = GameObject.Find("ParentGate");
            Assert.Contains("BabySystem showVerify(KidVerfity)", Screen);
            Assert.False(gate.transform.Find("Tip").gameObject.activeSelf);
            Do("down ParentGate", "wait 3");   // iOS 不看长按
            Assert.True(gate.activeSelf);
            Host.SendMessage(gate, "ActionComplete", "");   // 设备验证通过后 UnitySendMessage 回来
            Assert.False(gate.activeSelf);
            Assert.Contains("BabySystem playVideoList()", Screen);
        }

        [Fact]
        public void OnIosOfflineInChineseOnlyTheRecommendFlagOrShowVerifyAsksForTheGate()
        {
            Host.IsEditor = false;
            Host.Platform = RuntimePlatform.IPhonePlayer;
            Application.Reachability = NetworkReachability.NotReachable;
            AndroidDevice.Answer("*", "isAppInstalled", true);
            Load("Startup");
            var gate = GameObject.Find("Startup").transform.Find("ParentGate").gameObject;
            Do("click MVBtn");   // 没有要求验证: 收起, 不做动作, 提示没有网络
            Assert.False(gate.activeSelf);
            Assert.DoesNotContain("showVerify", Screen);
            Assert.DoesNotContain("playVideoList", Screen);
            Assert.Contains("BabyIos ShowToast: wifi未连接，请检查网络设置", Screen);

            RecommendAppCtrl.RecommandAppKidsVerfity = true;
            Do("click MVBtn");
            Assert.True(gate.activeSelf);
            Assert.Contains("BabySystem showVerify(KidVerfity)", Screen);
            Assert.False(RecommendAppCtrl.RecommandAppKidsVerfity);   // 用过一次就清除

            var handler = gate.GetComponent<LongPressHandler>();
            handler.showVerify = true;
            handler.Show(null);
            Assert.Equal(2, Screen.Split("showVerify").Length - 1);
            Assert.False(handler.showVerify);
        }

        [Fact]
        public void ADragOnTheListSnapsToTheNearestPage()
        {
            Load("Startup");
            var list = Object.FindObjectOfType<AutoScrollRect>();
            Do("drag Apps -800");   // 0.36 -> 0.5
            Assert.Equal(0.5f, list.horizontalNormalizedPosition, 3);
            Do("drag Apps 600");    // 0.23 -> 0
            Assert.Equal(0f, list.horizontalNormalizedPosition, 3);
        }

        [Fact]
        public void TheLearningBookGoesToTopOrBottomAfterADrag()
        {
            var view = new GameObject("book", typeof(RectTransform));
            var content = new GameObject("pages", typeof(RectTransform));
            content.transform.SetParent(view.transform, false);
            ((RectTransform)content.transform).sizeDelta = new Vector2(100, 500);
            var scroll = view.AddComponent<LearnSystemScrollRect>();
            scroll.content = (RectTransform)content.transform;
            scroll.horizontal = false;
            scroll.verticalNormalizedPosition = 1;
            view.AddComponent<LearningSystembook>().scrollRect = scroll;
            var book = LearningSystembook.Instance;
            foreach (var step in new[] { (30f, 0f), (200f, 1f), (-30f, 1f), (-200f, 0f) })   // 拖动 (向上为正) 后停在顶 0 或底 1
            {
                Host.Drag(view, new Vector2(0, step.Item1));
                Host.Run(1);
                Assert.Equal(step.Item2, book.ScrollBarValue(), 3);
            }
        }

        [Fact]
        public void StartupDataIsReadOnTheDeviceAndNullInTheEditor()
        {
            Load("Startup");
            var ctl = Object.FindObjectOfType<StartupCtl>();
            StartupData[] got = new StartupData[1];
            ctl.GetStartupData(d => got = d);
            Assert.Null(got);
            Program.RunAsAndroid();
            ctl.GetStartupData(d => got = d);
            Host.Frame();
            Assert.Empty(got);
        }

        [Fact]
        public void WithoutAStartupFileTheCallerStillHearsNull()
        {
            Load("Startup");
            var ctl = Object.FindObjectOfType<StartupCtl>();
            Program.RunAsAndroid();
            StartupData[] got = new StartupData[1];
            string root = Host.Root;
            Host.Root = Host.DataPath;   // 这里没有 StreamingAssets/startup/startup.json
            try
            {
                ctl.GetStartupData(d => got = d);
                Host.Frame();
            }
            finally { Host.Root = root; }
            Assert.Null(got);
        }
    }
}
