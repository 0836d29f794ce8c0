// 主场景之喂食和道具: 蜡笔 (画面下方的 CrayonManager2D, 盒子里的 3D CrayonManager) 选颜色, 琪琪手里的食物和吃东西的粒子
// 跟着上色 (CharFoodPainter, EatingParticleSetColor), 尝味道时说出口味 (FoodSoundType); 水花 (按住时停止录音)、花瓶、
// 拖动后游回原处的小船 (PropDragManager, PropSwimBack)、飘着的云, 鼠标移动时的射线检测 (RaycastManager)。
using UnityEngine;
using UnityEngine.UI;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static partial class MainScene
    {
        const int PropLayer = 8;

        static partial void BuildProps(GameObject qiqi)
        {
            var crumbs = Obj("eating_particle", qiqi);
            crumbs.Add<ParticleSystem>();
            var eating = crumbs.Add<EatingParticleSetColor>(e => { e.target = new Material { name = "crumbs" }; e.target1 = new Material { name = "juice" }; });
            qiqi.Add<CharFoodPainter>(p => { p.foodMaterial = new Material { name = "food" }; p.eatingParticle = eating; });
            qiqi.Add<FoodSoundType>();

            // 画面下方的蜡笔 (UI), 索引即食物索引: 苦瓜 辣椒 梨 胡萝卜 奶酪 柠檬
            var colors = new[] { Color.green, Color.red, new Color(1f, 1f, 0f), new Color(1f, 0.5f, 0f), Color.white, new Color(1f, 0.9f, 0.2f) };
            var bar = Obj("crayons", (Transform)null, true);
            var crayons = new GameObject[colors.Length];
            for (int i = 0; i < crayons.Length; i++)
            {
                crayons[i] = Obj("crayon" + i, bar, true).At(60 + 70 * i, 60);
                ((RectTransform)crayons[i].transform).sizeDelta = new Vector2(60, 120);
                crayons[i].Add<Image>();
            }
            var picker = bar.Add<CrayonManager2D>(m => { m.crayons = crayons; m.paintingColors = colors; m.raiseDistance = 20f; m.grayOutColor = Color.gray; });
            foreach (var crayon in crayons) crayon.Add<Button>().onClick.AddListener(() => picker.SelectCrayon(crayon));

            // 桌上的蜡笔盒 (3D), 开始时拿起第一支
            var box = Obj("crayon_box").At(1000, 60);
            box.Add<CrayonManager>(m =>
            {
                m.raycastCamera = Camera.main;
                m.crayons = new[] { Obj("stick0", box).At(-60, 0), Obj("stick1", box), Obj("stick2", box).At(60, 0) };
                m.eraser = Obj("eraser", box).At(120, 0);
                m.paintingColors = new[] { Color.blue, Color.red, Color.green };
                m.raiseDistance = 20f;
            });

            // 水花: 按住时不录音, 溅起水珠
            var splash = Obj("splash").At(1150, 200);
            splash.Add<BoxCollider>(c => c.size = new Vector3(120, 120, 1));
            splash.Add<AudioSource>(a => a.clip = AudioClip.Silent("splash", 1f));
            splash.Add<PlaySoundScript>();
            var drops = Obj("drops", splash).Inactive();
            drops.Add<ParticleSystem>();
            drops.Add<ParticleAutoDeactivate>();
            var splashAnim = splash.Add<Animator>().AddState("still", 1f, true).AddState("press", 1f, true)
                .AddTransition("Any", "press", "on_press").AddTransition("press", "still", null, a => !a.GetBool("pressed")).SetDefault("still");
            splash.Add<PropSplash>(s => { s.particle = drops; s.anim = splashAnim; });

            var vase = Obj("vase").At(1150, 450);
            vase.Add<BoxCollider>(c => c.size = new Vector3(100, 160, 1));
            vase.Add<Animator>().AddState("still", 1f, true).AddState("tap", 1f).SetDefault("still");
            vase.Add<PropVase>();

            // 水里的小船 (Prop 层): 按住拖动, 碰到池子的边 (另一个 tag) 或松手就放开, 慢下来, delaySwimBackTime 后游回原处
            var pond = Obj("pond");
            pond.Add<BoxCollider>(c => { c.center = new Vector3(200, 450); c.size = new Vector3(360, 300, 1); c.isTrigger = true; });   // 水面
            var boat = Obj("boat", pond).At(250, 450);
            boat.tag = "Prop";
            boat.layer = PropLayer;
            boat.Add<BoxCollider>(c => c.size = new Vector3(100, 60, 1));
            boat.Add<Rigidbody>();
            boat.Add<PropDragCollision>();
            var wave = Obj("wave", boat).Add<ParticleSystem>();
            boat.Add<PropSwimBack>(s => { s.moveSpd = 40f; s.waveParticle = wave; });
            Obj("edge", pond).At(20, 450).Add<BoxCollider>(c => c.size = new Vector3(20, 300, 1));
            pond.Add<PropDragManager>(m => { m.raycastCamera = Camera.main; m.props = new[] { boat }; m.dragSpd = 10f; m.propLayerMask = new LayerMask { value = 1 << PropLayer }; });

            Obj("cloud").At(250, 650).Add<PropFloatingCloud>(c => { c.amplitude = 10f; c.xMovingRange = 20f; });
            Obj("RaycastManager").Add<RaycastManager>(r => r.cam = Camera.main);
        }
    }
}
