// 第一个场景: 麦克风权限界面 (MicrophoneAuthControl), 之后到主场景 (序号 1)。
using UnityEngine;
using UnityEngine.UI;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static class MicAuthScene
    {
        [Scene("MicrophoneAuth", 0)]
        public static void Build()
        {
            var root = Obj("MicrophoneAuth", (Transform)null, true);
            foreach (var panel in new[] { "need_mic/board", "need_mic/ok_btn", "cannot_record/board", "cannot_record/ok_btn", "fix_win/Image/ok_btn" })
            {
                Obj(panel + "/Text", root, true);
                Obj(panel + "/T_Ar", root, true).Inactive();
            }
            Obj("fix_win/Image/Setting", root, true); Obj("fix_win/Image/Set_ar", root, true).Inactive();
            Obj("fix_win/Image/Privacy", root, true); Obj("fix_win/Image/Pri_ar", root, true).Inactive();
            Obj("fix_win/Image/Microphone", root, true); Obj("fix_win/Image/Mic_ar", root, true).Inactive();
            root.Add<SceneLoader>();
            var ctl = root.Add<MicrophoneAuthControl>(c =>
            {
                c.requestPanel = root.transform.Find("need_mic").gameObject;
                c.errorPanel = root.transform.Find("cannot_record").gameObject;
                c.fixPanel = root.transform.Find("fix_win").gameObject;
                c.aud = root.Add<AudioSource>(a => a.clip = AudioClip.Silent("cannot_record", 2f));
                c.nextLevelId = 1;
            });
            // 按钮的持久监听 (场景里连好的)
            root.transform.Find("need_mic/ok_btn").gameObject.Add<Button>().onClick.AddListener(ctl.RequestMicAuth);
            root.transform.Find("cannot_record/ok_btn").gameObject.Add<Button>().onClick.AddListener(ctl.ShowFixPanel);
            root.transform.Find("fix_win/Image/ok_btn").gameObject.Add<Button>().onClick.AddListener(ctl.LoadNextScene);
        }
    }
}
