// 主场景: 会说话的琪琪。各部分 (听说、触摸、喂食和道具) 在 MainScene.*.cs 里各自摆上。
using UnityEngine;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static partial class MainScene
    {
        [Scene("Main", 1)]
        public static void Build()
        {
            var cam = Obj("Main Camera").At(0, 0, -10);
            cam.Add<Camera>();
            Obj("SoundMaster").Add<SoundMaster>();
            var qiqi = Obj("Qiqi");
            BuildTalk(qiqi);
            BuildTouch(qiqi);
            BuildProps(qiqi);
        }

        static partial void BuildTalk(GameObject qiqi);
        static partial void BuildTouch(GameObject qiqi);
        static partial void BuildProps(GameObject qiqi);
    }
}
