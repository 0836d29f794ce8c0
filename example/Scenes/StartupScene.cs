// 启动页 (Startup): 推荐应用列表 (可翻页的 AutoScrollRect), 小鸟和心, 开始按钮, 视频按钮和家长长按验证, 返回键开始游戏。
using UnityEngine;
using UnityEngine.UI;
using Talmenix.BabyModule;
using Talmenix.Framework.Extension;
using Talmenix.ParentCenter;
using Talmenix.StartupRe;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static class StartupScene
    {
        [Scene("Startup", 5)]
        public static void Build()
        {
            var root = Obj("Startup", (Transform)null, true);
            // 推荐应用: 9 个图标排在三页宽的内容里, 翻页停在 0, 0.5, 1
            var view = Obj("Apps", root, true).At(640, 400);
            ((RectTransform)view.transform).sizeDelta = new Vector2(900, 300);
            var content = (RectTransform)Obj("Content", view, true).At(900, 0).transform;
            content.sizeDelta = new Vector2(2700, 300);
            view.Add<AutoScrollRect>(s => { s.content = content; s.vertical = false; s.minimum = 0.5f; });
            var items = new AppItem[9];
            for (int i = 0; i < items.Length; i++)
            {
                var item = Obj("App" + i, content, true).At(-1200 + 300 * i, 0);
                item.Add<Image>();
                items[i] = item.Add<AppItem>();
            }
            var data = root.Add<StartupReData>(d => d.Icons = new System.Collections.Generic.List<Sprite>());
            for (int i = 0; i < 30; i++) data.Icons.Add(new Sprite { name = "icon" + i });

            var bird = Obj("Bird", root, true).At(200, 600);
            bird.Add<Animator>();
            var heart = Obj("Heart", bird, true);
            heart.Add<Image>();
            var points = new Transform[3];
            for (int i = 0; i < 3; i++) points[i] = Obj("P" + i, bird, true).At(40 * i, 60 * i).transform;

            // 开始按钮: 横屏时按钮原本放大 2 倍, 按下缩到 1.8
            var play = Obj("PlayBtn", root, true).At(640, 120);
            play.transform.localScale = Vector3.one * 2;
            play.Add<ButtonScale>(b => b.Scale = 1.8f);

            var ctl = root.Add<StartupReCtrl>(c =>
            {
                c.AppData = data;
                c.Items = items;
                c.Bird = bird.Add<BirdCtrl>(b => { b.UpSpace = 20; b.Heart = heart.transform; b.Points = points; });
                c.PlayBtn = play.Add<PlayBtnCtrl>(p => p.Scale = 2.2f);
                c.Audio = root.Add<AudioSource>();
                c.ClickClip = AudioClip.Silent("click", 0.5f);
            });
            play.Add<Button>().onClick.AddListener(ctl.StartPlayGame);
            root.Add<EscapeAction>();
            root.Add<StartupCtl>();
            root.Add<ParentCenterTimer>();   // 无网络提示音先看是否在休息

            // 家长验证: 全屏的长按层, 平时隐藏。代码里没有谁调用 Show, 这里由视频按钮打开它, 验证过后打开视频列表
            var gate = Obj("ParentGate", root, true).At(640, 360);
            ((RectTransform)gate.transform).sizeDelta = new Vector2(1280, 720);
            Obj("Tip", gate, true);
            var handler = gate.Inactive().Add<LongPressHandler>();
            var mv = Obj("MVBtn", root, true).At(1150, 620);
            var mvButton = mv.Add<MVButton>();
            mv.Add<Button>().onClick.AddListener(() => handler.Show(mvButton.MvButtonOnClick));
        }
    }
}
