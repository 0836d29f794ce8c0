using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Qiqi.Tests
{
    // 喂食和道具 (主场景): 蜡笔 crayon0..5 在画面下方 (y 60), 食物在 (890,300), 水花 (1150,200), 花瓶 (1150,450), 小船 (250,450)
    public class FeedingPropsTests : HostTest
    {
        static GameObject Go(string path) { return GameObject.Find(path); }
        static float Y(string path) { return Go(path).transform.localPosition.y; }
        static CharFoodPainter Painter { get { return Object.FindObjectOfType<CharFoodPainter>(); } }

        [Fact]
        public void PickedCrayonRisesAndPaintsTheFoodAndTheCrumbs()
        {
            Load("Main");
            Do("wait 0.5");
            Assert.Equal(20, Y("crayon_box/stick0"));   // the 3D box raises its first crayon and sends its colour
            Assert.Equal(0, Y("crayon_box/stick1"));
            Assert.Equal(Color.blue, Painter.foodMaterial.color);
            Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(Color.gray, Go("crayon" + i).GetComponent<Image>().color));

            var first = Run("click crayon1", "wait 0.5");
            Assert.Equal(80, Y("crayon1"));
            Assert.Equal(Color.white, Go("crayon1").GetComponent<Image>().color);
            Assert.Equal(1, Painter.nowFoodIndex);
            Assert.Equal(Color.red, Painter.foodMaterial.color);
            var crumbs = Go("eating_particle").GetComponent<EatingParticleSetColor>();
            Assert.Equal(new Color(1, 0, 0, 0.25f), crumbs.target.GetColor("_TintColor"));
            Assert.Equal(new Color(1, 0, 0, 0.25f), crumbs.target1.GetColor("_TintColor"));
            Assert.DoesNotContain("select_crayon", first);   // the first pick says nothing

            Assert.Contains("sound: select_crayon", Run("click crayon3", "wait 0.5"));
            Assert.Equal(60, Y("crayon1"));
            Assert.Equal(Color.gray, Go("crayon1").GetComponent<Image>().color);
            Assert.Equal(80, Y("crayon3"));
            Assert.Equal(3, Painter.nowFoodIndex);
            Assert.DoesNotContain("select_crayon", Run("click crayon3", "wait 0.5"));   // the picked one again: no change
        }

        [Fact]
        public void NewColourRequestPicksAnotherCrayon()
        {
            Load("Main");
            Do("click crayon2");
            for (int i = 0; i < 6; i++)
            {
                int was = Painter.nowFoodIndex;
                Assert.Contains("sound: select_crayon", Run("notify feed_crayon_new_color", "wait 0.5"));
                Assert.NotEqual(was, Painter.nowFoodIndex);
                Assert.Equal(80, Y("crayon" + Painter.nowFoodIndex));
                Assert.Equal(60, Y("crayon" + was));
            }
        }

        [Fact]
        public void TastingTheFoodSaysTheTasteOfThePickedCrayon()
        {
            Load("Main");
            var spicy = Run("click crayon1", "touch 890 300", "wait 1.5");
            Assert.Contains("anim: Qiqi -> taste", spicy);
            Assert.Contains("sound: 辣 on SoundMaster", spicy);
            Assert.Contains("sound: 酸 on SoundMaster", Run("click crayon5", "wait 1", "touch 890 300", "wait 1.5"));
            var pear = Run("click crayon2", "wait 1", "touch 890 300", "wait 1.5");
            Assert.Contains("anim: Qiqi -> taste", pear);
            Assert.DoesNotContain("sound: 梨", pear);   // a food with no special taste: nothing said
        }

        [Fact]
        public void FoodSoundsByIndex()
        {
            Load("Main");
            var qiqi = Go("Qiqi");
            var food = qiqi.GetComponent<FoodSoundType>();
            // animation events on Qiqi (sent by name, as the animator sends them)
            Painter.nowFoodIndex = 8;
            Assert.Contains("sound: 苹果好吃 on", Said(qiqi, "PlayTasty", null));
            Painter.nowFoodIndex = 3;
            Assert.Matches("sound: tasty[012]_speech on", Said(qiqi, "PlayTasty", null));
            Assert.Contains("sound: 包子 on", Said(qiqi, "PlayFoodNameSound", 13));
            Assert.Contains("Error: 食物名字索引错误", Said(qiqi, "PlayFoodNameSound", 18));
            Assert.Equal(3f, food.GetSoundLenth(6));   // watermelon
            Assert.Equal(1f, food.GetSoundLenth(0));   // the length of "苦" (a 1 s placeholder)
            Assert.Equal(0f, food.GetSoundLenth(2));
        }

        string Said(GameObject go, string method, object arg)
        {
            int from = Screen.Length;
            Host.SendMessage(go, method, arg);
            return Screen.Substring(from);
        }

        [Fact]
        public void SplashLocksRecordingWhilePressed()
        {
            Load("Main");
            var sar = Object.FindObjectOfType<SoundActivityRecorder>();
            var echo = Object.FindObjectOfType<CharEchoActivity>();
            var drops = Go("splash").transform.Find("drops").gameObject;
            var down = Run("press 1150 200", "wait 1");
            Assert.Contains("sound: splash on splash", down);
            Assert.Contains("anim: splash -> press", down);
            Assert.Equal(0.2f, Go("splash").GetComponent<AudioSource>().volume);
            Assert.False(sar.enabled);
            Assert.False(echo.enabled);
            Assert.True(drops.activeSelf);   // kept while pressed
            Assert.Contains("anim: splash -> still", Run("release", "wait 0.1"));
            Assert.True(sar.enabled);
            Assert.True(echo.enabled);
            Assert.False(drops.activeSelf);   // its particle no longer plays: hidden
        }

        [Fact]
        public void VaseTapsAndPropsIgnoreTouchesWhileTimeIsStopped()
        {
            Load("Main");
            Assert.Contains("anim: vase -> tap", Run("touch 1150 450", "wait 0.1"));
            Do("wait 1");
            Time.timeScale = 0;
            var stopped = Run("touch 1150 450", "press 1150 200", "wait 0.5", "release", "wait 0.1");
            Assert.DoesNotContain("vase -> tap", stopped);
            Assert.DoesNotContain("splash", stopped);
            Assert.True(Object.FindObjectOfType<SoundActivityRecorder>().enabled);
            Assert.False(Go("splash").transform.Find("drops").gameObject.activeSelf);
        }

        [Fact]
        public void DraggedBoatIsLetGoAtTheEdgeThenSwimsBack()
        {
            Load("Main");
            var boat = Go("boat").transform;
            var swim = boat.GetComponent<PropSwimBack>();
            Do("press 250 450", "move 150 450");
            Assert.False(swim.enabled);
            Assert.InRange(boat.position.x, 200, 240);   // pulled toward the pointer on the water
            var hit = Run("move 40 450", "wait 0.5");
            Assert.Contains("collision: boat at", hit);
            Assert.True(swim.enabled);   // the edge lets it go while the pointer is still down
            Assert.Contains("particle played: wave", hit);
            Do("wait 1.5");
            float slowed = boat.position.x;
            Do("release", "wait 2");
            Assert.Equal(slowed, boat.position.x, 0);   // stays until delaySwimBackTime (5 s)
            Do("wait 8");
            Assert.InRange(boat.position.x, 249.5f, 250.5f);
            Assert.False(boat.Find("wave").GetComponent<ParticleSystem>().isPlaying);
        }

        [Fact]
        public void AnotherPropDoesNotLetTheHeldBoatGoButReleaseDoes()
        {
            Load("Main");
            var boat = Go("boat");
            var swim = boat.GetComponent<PropSwimBack>();
            Do("press 250 450");
            Physics.Collide(boat, new GameObject("duck") { tag = "Prop" });
            Assert.False(swim.enabled);
            Do("release");
            Assert.True(swim.enabled);
            Do("press 600 450", "wait 0.1");   // off the boat: nothing is taken
            Assert.True(swim.enabled);
        }

        [Fact]
        public void CloudFloatsAndDrifts()
        {
            Load("Main");
            var cloud = Go("cloud").transform;
            var seen = new List<Vector3>();
            for (int i = 0; i < 300; i++) { Host.Frame(); seen.Add(cloud.position); }
            Assert.All(seen, p => Assert.InRange(p.y, 640, 660));
            Assert.All(seen, p => Assert.InRange(p.x, 230, 270));
            Assert.True(seen.Max(p => p.y) - seen.Min(p => p.y) > 5);
            Assert.True(seen.Max(p => p.x) - seen.Min(p => p.x) > 0.5f);
        }

        class Probe : MonoBehaviour, IRaycastReact
        {
            public readonly List<Vector3> moves = new List<Vector3>();
            public void OnMouseMove(Vector3 mousePosition) { moves.Add(mousePosition); }
        }

        [Fact]
        public void MouseMovesGoToTheRaycastReactUnderIt()
        {
            Load("Main");
            var probe = Go("vase").AddComponent<Probe>();
            Do("move 1150 200");
            Assert.Empty(probe.moves);
            Do("move 1160 460");
            Assert.Equal(new Vector3(1160, 460, 0), probe.moves.Last());
            Object.FindObjectOfType<RaycastManager>().ignoreMouseMoveRaycast = true;
            int n = probe.moves.Count;
            Do("move 1150 450", "wait 0.2");
            Assert.Equal(n, probe.moves.Count);
        }
    }
}
