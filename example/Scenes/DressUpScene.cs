// 换装场景 (DressUp): 琪琪站在屏幕中间 (左右拖动转身, 点头和身体有反应); 换装面板的五套衣服各带一个互动背景
// (圣诞、兔子、翅膀、生日、青蛙), 删除按钮删掉衣服。屏幕坐标直接对应世界坐标。
using System.Linq;
using Talmenix.Olympic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static class DressUpScene
    {
        const string HeadBone = "New_qiqi_Hub002Bone001Bone001";

        [Scene("DressUp", 3)]
        public static void Build()
        {
            Obj("EventSystem").Add<EventSystem>();
            Obj("SoundMaster").Add<SoundMaster>();
            Obj("LeagueTotal").Add<LeagueTotal>();

            // 琪琪: 头骨和身体可点, 身体和头是蒙皮网格
            var qiqi = Obj("qiqi").At(640, 300);
            var anim = qiqi.Add<Animator>().AddState("idle", 2f, true, ScriptableObject.CreateInstance<IdleDressMonobehaviours>()).SetDefault("idle");
            foreach (var t in "begin head body1 dragHead turnLeft turnRight Rotate 说话1 说话2 idle 发抖 换帽子 扔雪球 look watch 随机待机0 随机待机1 点击飞起 点击睡觉 拿出蛋糕 吃掉蛋糕 捉蜻蜓".Split(' '))
                anim.AddTransition("Any", t, t);
            anim.AddTransition("Any", "唱歌", "Sing").AddTransition("Any", "idle", "待机状态");
            Obj(HeadBone, qiqi).At(0, 160).Add<BoxCollider>(c => c.size = new Vector3(160, 120, 1));
            var body = Obj("qiqi_body_obj", qiqi);
            body.Add<BoxCollider>(c => c.size = new Vector3(200, 200, 1));
            var skin = body.Add<SkinnedMeshRenderer>(r => r.sharedMaterial = new Material { mainTexture = new Texture { name = "qiqi_skin" } });
            var head = Obj("qiqi_head_obj", qiqi).Add<SkinnedMeshRenderer>();
            qiqi.Add<AudioSource>();
            var fx = Obj("特效", qiqi);
            qiqi.Add<EffectPlay>(e => e.effect = "眩晕 星星 天使翅膀L 天使翅膀R 睡觉特效 睡觉 光环 音符 彩带特效 蛋糕甩开 雪球 风".Split(' ')
                .Select(n => new Effects { name = n, effectGameObject = Particle(n, fx) }).ToArray());
            qiqi.Add<Internactive>();
            qiqi.Add<InteractiveListen>();
            qiqi.Add<InteractiveControl>();

            // 背景: 第一个子物体是正在显示的; 各背景的互动脚本先关着, 换上后由 ReplaceBgControl 打开
            var bgs = Obj("背景");
            Obj("房间", bgs);
            var xmas = Obj("圣诞场景", bgs).Inactive();
            var rabbit = Obj("兔子场景", bgs).Inactive();
            rabbit.Add<Animator>();
            rabbit.Add<RabbitControl>(r =>
            {
                r.enabled = false;
                r.bird = Obj("bird", rabbit).Inactive().Add<Animator>().transform;
                r.ripe = Obj("ripe", rabbit).Inactive().Add<Animator>().transform;
                r.carrot = Obj("萝卜", rabbit).Inactive();
                r.carrot1 = Obj("萝卜1", rabbit).Inactive();
            });
            var fly = Obj("翅膀场景", bgs).Inactive();
            fly.Add<Animator>();
            fly.Add<FlyControl>(f =>
            {
                f.enabled = false;
                f.texiao = Obj("texiao", fly).transform;
                f.starEffect = Obj("星星", f.texiao).Inactive();
                f.starPosition = new[] { new Vector3(400, 550), new Vector3(900, 550) };
                f.effects = Obj("星星出现", f.texiao).Inactive();
                f.flyeffect = Obj("星星飞走", fly).Inactive();
            });
            var cream = Obj("生日场景", bgs).Inactive();
            cream.Add<Animator>();
            cream.Add<CreamControl>(c =>
            {
                c.enabled = false;
                c.cake = Obj("蛋糕", cream).Inactive().Add<Animator>();
                c.candleLight = Obj("烛光", cream).Inactive();
                c.cakeObject = Obj("蛋糕模型", cream).Inactive();
            });
            var frog = Obj("青蛙场景", bgs).Inactive();
            frog.Add<FrogControl>(f =>
            {
                f.enabled = false;
                f.frog = Obj("唱歌青蛙", frog).Inactive().Add<Animator>().AddTransition("Any", "合唱", "Sing").SetDefault("待机");
                f.dragonFly = Obj("蜻蜓", frog).Inactive().Add<Animator>().AddTransition("Any", "蜻蜓", "蜻蜓").AddTransition("Any", "闲适动作", "闲适转圈").SetDefault("蜻蜓待机");
                f.qiwa = Obj("青蛙们", frog).Inactive();
            });

            // 衣服: 圣诞帽 (换帽子的 OldHatManager)、天使装 (翅膀、光环、天使裙) 和生日帽直接戴在琪琪身上; 兔子帽和青蛙帽合并蒙皮
            var hat = Obj("圣诞帽", qiqi).At(0, 200).Inactive();
            hat.Add<OldHatManager>(m =>
            {
                m.enabled = false;
                m.particle = Obj("particle", hat).Inactive();
                m.xueqiu = Obj("雪球", xmas).Inactive();
                m.endPosition = new Vector3(0, 20);
                m.oldHat = Enumerable.Range(1, 4).Select(i => new HatMessage { oldHat = Obj("圣诞帽" + i, hat).Inactive() }).ToArray();
                m.oldHat[0].oldHat.SetActive(true);
            });
            var angel = Obj("天使装", qiqi).Inactive();
            bgs.Add<ReplaceBgControl>(r =>
            {
                r.qiqi = qiqi;
                r.oldHat = hat;
                r.audioSource = bgs.Add<AudioSource>();
                r.Wing = Obj("翅膀", angel).Inactive().transform;
                r.Circle = Obj("光环", angel).Inactive().transform;
                r.AngleDress = Obj("天使裙", angel).Inactive().transform;
                r.AngleDress.gameObject.Add<Animator>();
            });
            Obj("DressView").Add<DressView>(d =>
            {
                d.qiqiSkin = skin;
                d.qiqiHead = head;
                d.dress = new[]
                {
                    Dress("圣诞帽", hat), Dress("兔子帽", Skinned("兔子帽"), new Texture { name = "兔子装" }), Dress("翅膀", angel),
                    Dress("生日帽", Obj("生日帽", qiqi).Inactive()), Dress("青蛙帽", Skinned("青蛙帽"))
                };
            });

            // 界面: 换装面板 (衣服按钮), 删除按钮 (先藏着)
            var ui = Obj("换装界面", (Transform)null, true);
            var pane = Obj("换装面板", ui, true);
            pane.Add<CanvasGroup>();
            var outfits = new[] { ("圣诞帽", xmas), ("兔子帽", rabbit), ("翅膀", fly), ("生日帽", cream), ("青蛙帽", frog) };
            var delete = Obj("删除", ui, true).Inactive();
            var paneControl = pane.Add<PaneControl>(p =>
            {
                p.deleteButton = delete;
                p.dresses = outfits.Select(o => o.Item1).ToArray();
                p.dressBackgrounds = outfits.Select(o => o.Item2).ToArray();
            });
            delete.Add<Image>();
            delete.Add<Animator>();
            var menu = ui.Add<MainUiManager>(m => m.deleteButton = delete);
            delete.Add<Button>().onClick.AddListener(menu.DeleteDress);
            ui.Add<MainCanvasControl>(c => c.paneControl = pane);
            foreach (var (key, _) in outfits)
            {
                var b = Obj(key, pane, true);
                b.Add<Image>();
                b.Add<Button>().onClick.AddListener(() => paneControl.ChangeDress(key));   // 按钮的 OnClick: ChangeDress, 参数是衣服名
            }
        }

        static DressView.KeyValue Dress(string key, GameObject model, Texture skin = null)
        {
            return new DressView.KeyValue { Key = key, Value = model, Skin = skin, isSkinCombine = model.GetComponent<SkinnedMeshRenderer>() != null };
        }

        // 合并蒙皮的衣服模型 (不在场景里显示): 网格、材质和它自己的一份琪琪头骨
        static GameObject Skinned(string name)
        {
            var model = Obj(name).Inactive();
            var bone = Obj(HeadBone, model).transform;
            model.Add<SkinnedMeshRenderer>(r => { r.sharedMesh = new Mesh { name = name }; r.sharedMaterial = new Material { name = name }; r.bones = new[] { bone }; r.rootBone = bone; });
            return model;
        }

        static GameObject Particle(string name, GameObject parent)
        {
            var go = Obj(name, parent).Inactive();
            go.Add<ParticleSystem>();
            return go;
        }
    }
}
