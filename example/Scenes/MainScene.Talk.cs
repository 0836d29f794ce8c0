// 主场景之听说: 琪琪的录音 (SoundActivityRecorder)、学说话 (CharEchoActivity)、按动画状态开关录音 (CharRecordInterupt),
// 以及调试用的音量指示 (SoundRecordingIndicator3D / SoundRecordingIndicatorSlider)。
using UnityEngine;
using UnityEngine.UI;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static partial class MainScene
    {
        static partial void BuildTalk(GameObject qiqi)
        {
            // 琪琪的动画: 只在待机、听和说的状态里录音 (其余状态是触摸等反应, 由别的部分加上)
            var anim = qiqi.GetComponent<Animator>() ?? qiqi.Add<Animator>();
            anim.AddState("idle", 2f, true).AddState("listen", 1f, true).AddState("start talking", 1f, true)
                .AddTransition("idle", "listen", null, a => a.GetBool("is_listening"))
                .AddTransition("listen", "idle", null, a => !a.GetBool("is_listening"))
                .AddTransition("Any", "start talking", null, a => a.GetBool("playing_echo"))
                .AddTransition("start talking", "idle", null, a => !a.GetBool("playing_echo"))
                .SetDefault("idle");
            var sar = qiqi.Add<SoundActivityRecorder>(r =>
            {
                r.recorder = Obj("mic", qiqi).Add<AudioSource>();
                r.maxRecordingTime = 10f;
                r.dbDropSpd = 30f;
                r.maxDbGate = 0f;
                r.lingerDuration = 1f;
                r.recordingSpacing = 0.5f;
            });
            var echo = qiqi.Add<CharEchoActivity>(e => e.echoSource = Obj("voice", qiqi).Add<AudioSource>());
            qiqi.Add<CharRecordInterupt>(i =>
            {
                i.ignoreStateFullPaths = new[] { "Base Layer.idle", "Base Layer.listen", "Base Layer.start talking" };
                i.echoer = echo;
                i.recorder = sar;
            });

            var ind = Obj("SoundIndicator");
            var sphere = Obj("Sphere", ind);
            sphere.Add<MeshRenderer>(m => m.sharedMaterial = new Material());
            sphere.Add<SoundRecordingIndicator3D>(s => { s.sar = sar; s.textInd = Obj("db", ind, true).Add<Text>(); });
            ind.Add<SoundRecordingIndicatorSlider>(s =>
            {
                s.sar = sar;
                s.textInd = Obj("slider/db", ind, true).Add<Text>();
                s.baselineInd = Obj("slider/baseline", ind, true).Add<Text>();
                s.slider = Obj("slider", ind, true).Add<Slider>(v => { v.minValue = -60f; v.maxValue = 20f; });
            });
        }
    }
}
