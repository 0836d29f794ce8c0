// 花园: 土里的花 (仙人掌、三叶草、玉米) 被点时有反应并叫来洒水壶, 浇水后土变湿、花播放第二个反应, 洒水壶回去后地鼠跳出;
// 上方的种子杯在花第一次出现后依次摇动。屏幕坐标直接对应世界坐标。
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static class GardenScene
    {
        [Scene("Garden", 2)]
        public static void Build()
        {
            Obj("Main Camera").At(0, 0, -10).Add<Camera>();
            Obj("EventSystem").Add<EventSystem>();
            Obj("SoundMaster").Add<SoundMaster>();
            Obj("QiQi").Add<QiQiFlowerControl>();

            // 花苗 (预制体): 放在不激活的容器里, 只用来复制
            var miao = Obj("huaMiaos").Inactive();
            var soil = Obj("Soil").At(640, 200);
            soil.Add<MeshRenderer>();
            soil.Add<SoilWet>();
            var ctl = soil.Add<FlowerControl>(c => c.huaMiaos = new[] { Cactus(miao), Clover(miao), Corn(miao) });
            Clover(soil).At(0, 50);

            var sprinkler = Obj("Sprinkler").At(1100, 450);
            sprinkler.Add<Sprinkler>(s =>
            {
                s.target = Obj("Sprinkler_target", ctl.gameObject).At(120, 350).transform;
                s.water = Obj("water", sprinkler).Add<ParticleSystem>();
            });
            Obj("SprinklerShadow").At(1100, 120).Add<SprinklerShaow>(s => s.target = sprinkler.transform);

            var susliks = Obj("Susliks");
            var dishu = Obj("dishu", susliks).Inactive();
            dishu.Add<Animator>().AddState("play1", 3.5f).AddState("play2", 3.5f).AddState("idle", 1f, true).SetDefault("idle");
            susliks.Add<Susliks>(s =>
            {
                s.anima = dishu.GetComponent<Animator>();
                s.meshRenderers = new[] { Obj("body", dishu).Add<SkinnedMeshRenderer>() };
                s.effect1 = Particle("effect1", susliks, false);
                s.effect2 = Particle("effect2", susliks, false);
                s.nibaEffect = Particle("niba", susliks, false);
            });

            // 种子界面: 杯子在两条边之间的才提示 (代码里 left 是 x 的上界, right 是下界)
            var ui = Obj("FlowerUI", (Transform)null, true);
            var seeds = Obj("seeds", ui, true).At(640, 650);
            var cups = new GameObject[5];
            for (int i = 0; i < cups.Length; i++) (cups[i] = Obj("cup" + i, seeds, true).At(-500 + 250 * i, 0)).Add<Image>();
            seeds.Add<ClickLeftRightButton>(c => c.CupObjs = cups);
            seeds.Add<SetUIEdgePosi>(s =>
            {
                s.left = Obj("left", seeds, true).At(400, 0).transform;
                s.right = Obj("right", seeds, true).At(-400, 0).transform;
                s.mate = new Material();
                s.mate2 = new Material();
            });
            ui.Add<FlowerUIControl>(f =>
            {
                f.uiMove = seeds.Add<UIMove>(m => m.moveOffset = new Vector3(0, 200, 0));
                f.seedTips = seeds.Add<SeedUITips>();
            });
        }

        static ParticleSystem Particle(string name, GameObject parent, bool active = true)
        {
            var go = Obj(name, parent);
            go.SetActive(active);
            return go.Add<ParticleSystem>();
        }

        static T Flower<T>(GameObject parent, FlowerKind kind, float t1, float t2) where T : FlowerBase
        {
            var go = Obj(kind.ToString(), parent);
            go.Add<Animator>().AddState("idle", 1f, true).AddState("反馈1", t1).AddState("反馈2", t2)
                .AddTransition("Any", "反馈1", "flowerPlay1").AddTransition("Any", "反馈2", "flowerPlay2").SetDefault("idle");
            return go.Add<T>(f =>
            {
                f.nowFlowerData = new FlowerData { flowerKind = kind };
                f.playTime1 = t1;
                f.playTime2 = t2;
            });
        }

        static GameObject Cactus(GameObject parent)
        {
            var c = Flower<Cactus>(parent, FlowerKind.Cactus, 3, 3);
            var flower = Obj("flower", c.gameObject);
            flower.Add<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
            c.cactusFlower = flower;
            c.effect = Particle("grow", c.gameObject);
            c.flowerEffect = Particle("bloom", c.gameObject);
            c.IMangryEffect = Particle("angry", c.gameObject, false);
            return c.gameObject;
        }

        static GameObject Clover(GameObject parent)
        {
            var c = Flower<Clover>(parent, FlowerKind.Clover, 3, 4);
            c.effect = Particle("leaves", c.gameObject);
            return c.gameObject;
        }

        static GameObject Corn(GameObject parent)
        {
            var c = Flower<Corn>(parent, FlowerKind.Corn, 10, 4);
            c.material = new Material();
            c.boomEffect = Particle("boom", c.gameObject);
            c.backEffect = Particle("back", c.gameObject);
            return c.gameObject;
        }
    }
}
