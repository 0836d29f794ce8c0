using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Qiqi.Tests
{
    public class MicAuthTests : HostTest
    {
        [Fact]
        public void FirstRunShowsRequestAndOkGoesToMainScene()
        {
            Load("MicrophoneAuth");
            Assert.True(GameObject.Find("need_mic").activeSelf);
            Do("click need_mic/ok_btn");
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("MicrophoneAuth"));
        }

        [Fact]
        public void LaterRunsGoStraightOn()
        {
            PlayerPrefs.SetInt("first_run", 1);
            Load("MicrophoneAuth");
            Host.Frame();
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ErrorAndFixPanelsReplaceTheRequest()
        {
            Load("MicrophoneAuth");
            var ctl = Object.FindObjectOfType<MicrophoneAuthControl>();
            ctl.ShowErrorPanel();
            Assert.False(ctl.requestPanel.activeSelf);
            Assert.True(ctl.errorPanel.activeSelf);
            Assert.True(ctl.aud.isPlaying);
            Do("click cannot_record/ok_btn");
            Assert.False(ctl.errorPanel.activeSelf);
            Assert.True(ctl.fixPanel.activeSelf);
        }

        [Fact]
        public void ArabicSwapsTheTexts()
        {
            Application.Language = SystemLanguage.Arabic;
            Load("MicrophoneAuth");
            Assert.NotNull(GameObject.Find("need_mic/board/T_Ar"));
            Assert.Null(GameObject.Find("need_mic/board/Text"));
            Assert.True(GameObject.Find("MicrophoneAuth").transform.Find("fix_win/Image/Mic_ar").gameObject.activeSelf);
        }
    }
}
