using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Linq;
using Talmenix.ParentCenter;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Data;
using Talmenix.ParentCenter.Events;
using Talmenix.ParentCenter.UI;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    public class ParentCenterTests : HostTest
    {
        const string ReportHost = "test.app-zh.reportsite.example";   // 编辑器下 (调试版) 的报告服务器
        const long MB = 1024 * 1024;

        public ParentCenterTests() { PageBase.oldNumber = -1; }

        static ParentCenter PC { get { return ParentCenter.Instance; } }

        // 子菜单里的第 n 项 (按钮名都一样, 按序号点)
        static void Pick(int n)
        {
            var view = PC.SubMenu.TileView.gameObject.activeSelf ? (PCSubMenuView)PC.SubMenu.TileView : PC.SubMenu.ListView;
            Host.Click(view.ButtonList[n].gameObject);
            Host.Frame();
        }

        [Fact]
        public void AgeAndSexChosenInSubMenusShowWithRestTip()
        {
            Load("ParentCenter");
            var info = PC.CurrentSelectPage.GetComponent<PCBabyInfoFull>();
            Assert.False(info.RestTipButton.gameObject.activeSelf);   // 年龄未设置: 没有建议
            Do("click AgeSwitch");
            Assert.Equal("宝宝年龄", PC.SubMenu.Title.text);
            Assert.Equal(new[] { "1岁", "2岁", "3岁", "4岁", "5岁", "6岁" }, PC.SubMenu.TileView.ButtonList.Select(b => b.ButtonText.text));
            Pick(2);
            Do("click SubMenu/ConfirmButton");
            Assert.False(PC.SubMenu.gameObject.activeSelf);
            Assert.Equal(3, ParentCenterData.BabyAge);
            Assert.Equal("年龄" + "3岁".PadLeft(10), info.AgeText.text);
            Assert.Equal("建议宝宝单次游戏时间:20分钟", info.RestTip.text);
            Assert.Equal("00:20:00", ParentCenterData.RestInterval.ToString("HH:MM:SS"));
            Assert.True(info.RestTipButton.gameObject.activeSelf);

            Do("click SexSwitch");
            Assert.Equal(2, PC.SubMenu.TileView.ButtonList.Length);   // 上次的按钮已删掉
            Pick(1);
            Do("click SubMenu/ConfirmButton");
            Assert.Equal(BabySex.Girl, ParentCenterData.BabySex);
            Assert.Equal("性别" + "小公主".PadLeft(10), info.SexText.text);

            Do("click RestTipButton");   // 打开休息间隔设置
            Assert.Equal("PCRestSetting(Clone)", PC.CurrentSelectPage.name);
            Assert.False(info.gameObject.activeSelf);
        }

        [Fact]
        public void ConfirmWithoutPickingKeepsTheAgeAndSavedAgeIsPreselected()
        {
            ParentCenterData.BabyAge = 5;
            Load("ParentCenter");
            var info = PC.CurrentSelectPage.GetComponent<PCBabyInfoFull>();
            Assert.Equal("年龄" + "5岁".PadLeft(10), info.AgeText.text);
            Do("click AgeSwitch");
            var fifth = (PCRadioColorButton)PC.SubMenu.TileView.ButtonList[4];
            Assert.Equal(fifth.SelectColor, fifth.image.color);
            Assert.NotEqual(fifth.SelectColor, PC.SubMenu.TileView.ButtonList[0].image.color);
            Do("click SubMenu/ConfirmButton");
            Assert.Equal(5, ParentCenterData.BabyAge);
            Assert.False(PC.SubMenu.gameObject.activeSelf);
        }

        [Fact]
        public void ChineseNicknameIsTypedAndItsReadingChosen()
        {
            Load("ParentCenter");
            var info = PC.CurrentSelectPage.GetComponent<PCBabyInfoFull>();
            Do("click NameText", "type NameInput Bob");
            Assert.Equal("请输入中文汉字", info.NameTip.text);
            Assert.False(info.NameConfirm.interactable);
            Do("wait 0.5");   // 编辑结束: 不合法的名字被清掉
            Assert.Equal("", info.NameInput.text);
            Assert.True(info.NameText.gameObject.activeSelf);
            Assert.False(info.NameInput.gameObject.activeSelf);
            Assert.Equal("", ParentCenterData.BabyName);

            Do("click NameText", "type NameInput 奇乐奇", "wait 0.5");
            Assert.Equal("选择小名读音", PC.SubMenu.Title.text);
            Assert.False(PC.SubMenu.TileView.gameObject.activeSelf);
            Assert.Equal(new[] { "这里是奇奇的拼音", "这里是乐乐的拼音" }, PC.SubMenu.ListView.ButtonList.Select(b => b.ButtonText.text));
            Pick(1);
            Do("click SubMenu/ConfirmButton");
            Assert.Equal("乐乐", ParentCenterData.BabyName);
            Assert.Equal("乐乐", info.NameText.text);
            Assert.Equal("乐乐，欢迎来到乐乐星球！", info.NameTip.text);
        }

        [Theory]
        [InlineData("", "", false)]
        [InlineData("一二三四五六七八九", "您输入的字符超过8个字", false)]
        [InlineData("一二三四五六七八", "", true)]
        public void NicknameInputIsChecked(string text, string tip, bool accepted)
        {
            Load("ParentCenter");
            var info = PC.CurrentSelectPage.GetComponent<PCBabyInfoFull>();
            Do("click NameText");
            info.NameInput.text = "奇";
            info.NameInput.text = text;
            Assert.Equal(tip, info.NameTip.text);
            Assert.Equal(accepted, info.NameConfirm.interactable);
        }

        [Theory]
        [InlineData(0, 150, true)]    // 低于已用的 300MB: 提醒
        [InlineData(9, 1024, false)]  // 1GB: 不提醒
        public void TrafficLimitBelowTheUsedAmountWarns(int item, long limitMB, bool warned)
        {
            PlayerPrefs.SetString("ParentCenter_CurrentUsedByte", (300 * MB).ToString());
            Load("ParentCenter");
            Do("click PCDataTraffic");
            var traffic = PC.CurrentSelectPage.GetComponent<PCDataTraffic>();
            Assert.Contains(">20MB<", traffic.TrafficTipText.text);   // 默认 20MB
            Assert.Contains(">300MB<", traffic.CurrentUseTrafficTipText.text);
            Assert.False(traffic.TrafficCheckPanel.activeSelf);
            Do("click Setting/Open");
            Assert.True(ParentCenterData.OpenTrafficCheck);
            Assert.True(traffic.TrafficCheckPanel.activeSelf);

            Do("click TrafficTip");
            Assert.Equal("设置每日流量上限", PC.SubMenu.Title.text);
            Pick(item);
            Do("click SubMenu/ConfirmButton");
            Assert.Equal(limitMB * MB, ParentCenterData.MaxDataTraffic);
            Assert.Contains(">" + ParentCenterData.DataTrafficToString(limitMB * MB) + "<", traffic.TrafficTipText.text);
            Assert.Equal(warned, PC.MessageBox.gameObject.activeSelf);
            Assert.Equal(warned, PC.Mask.activeSelf);
            if (!warned) return;
            Assert.Equal("低于本月累积流量", PC.MessageBox.Title.text);
            Do("click MessageBox/OkButton");
            Assert.False(PC.MessageBox.gameObject.activeSelf);
            Assert.False(PC.Mask.activeSelf);
        }

        [Theory]
        [InlineData("Community", "无法连接网络", "请连接网络哦！")]
        [InlineData("FeedBack", "无法连接网络", "请连接网络哦！")]
        [InlineData("Score", "无法连接网络", "请连接网络哦！")]
        [InlineData("Update", "检查更新", "请打开网络哦！")]
        public void OfflinePagesShowTheMessageBox(string page, string title, string message)
        {
            Application.Reachability = NetworkReachability.NotReachable;
            Load("ParentCenter");
            Do("click " + page);
            Assert.True(PC.MessageBox.OkButton.gameObject.activeSelf);
            Assert.False(PC.MessageBox.CancleButton.gameObject.activeSelf);
            Assert.Equal(title, PC.MessageBox.Title.text);
            Assert.Equal(message, PC.MessageBox.Message.text);
            Assert.Equal("PCBabyInfoFull(Clone)", PC.CurrentSelectPage.name);   // 页面不换
            Do("click MessageBox/OkButton");
            Assert.False(PC.MessageBox.gameObject.activeSelf);
        }

        [Fact]
        public void OnlineCommunityAsksToJoinTheQQGroup()
        {
            Load("ParentCenter");
            Do("click Community");
            Assert.Equal("是否同意加入QQ群？", PC.MessageBox.Title.text);
            Assert.Contains("123456789", PC.MessageBox.Message.text);
            Do("click MessageBox/ConfirmButton");
            Assert.Contains("open url: http://qm.qq.com/", Screen);
        }

        [Fact]
        public void AboutUsPhotosGetTheWideScaleOnA16By9Screen()
        {
            Load("ParentCenter");   // 替身的屏幕 1280x720
            Do("click PCAboutUs");
            Assert.Equal(1.5f, GameObject.Find("About1").transform.localScale.x);
        }

        [Fact]
        public void ATimedBoxShownAgainCountsFromTheNewTime()
        {
            Load("ParentCenter");
            PC.MessageBox.Show("一", "", null, 3f);
            Do("wait 2");
            PC.MessageBox.Show("二", "", null, 3f);
            Do("wait 2");   // 第一个的 3 秒已过, 第二个还剩 1 秒
            Assert.True(PC.MessageBox.gameObject.activeSelf);
            Assert.Equal("二", PC.MessageBox.Title.text);
            Do("wait 1.5");
            Assert.False(PC.MessageBox.gameObject.activeSelf);
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("0", false)]
        public void ReportPageReadsIsShowAndUrlFromTheReportServer(string isShow, bool shown)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var http = new HttpListener();   // WWW 保留原来的 Host 头, 所以按任意主机名接收
            http.Prefixes.Add("http://*:" + port + "/");
            http.Start();
            string path = null;
            http.GetContextAsync().ContinueWith(t =>
            {
                path = t.Result.Request.RawUrl;
                var body = Encoding.UTF8.GetBytes("{\"data\":{\"is_show\":\"" + isShow + "\",\"url\":\"http://127.0.0.1/report\"}}");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            WWW.HostMap[ReportHost] = "127.0.0.1:" + port;
            try
            {
                Load("ParentCenter");
                var page = PC.ManagerButtonGroup.ButtonList.Single(b => b.name == "LearningReport").gameObject;
                for (int i = 0; i < 300 && GameObject.Find("RequestBehaviour") != null; i++) { Host.Frame(); Thread.Sleep(10); }
                Assert.Equal("/api.php?s=/Parents/is_show_parents_report/lang/zh", path);
                Assert.Equal(shown, page.activeSelf);
                if (!shown) return;
                Do("click LearningReport");
                Assert.Contains("BabySystem openLocalLink(http://127.0.0.1/report, False)", Screen);
            }
            finally
            {
                WWW.HostMap.Remove(ReportHost);
                http.Close();
            }
        }
    }
}
