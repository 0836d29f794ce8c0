using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Qiqi.Tests
{
    public class GardenTests : HostTest
    {
        int mark;
        string Since { get { return Screen.Substring(mark); } }
        void Mark() { mark = Screen.Length; }

        // 花园打开, 三叶草第一次出现的反应放完, 可以点了
        void Idle()
        {
            Load("Garden");
            Host.Run(4.5f);
            Mark();
        }

        static Transform Cup(int i) { return GameObject.Find("cup" + i).transform; }

        [Fact]
        public void FlowerReactsOnAppearingAndWhenTappedCallsTheSprinkler()
        {
            Load("Garden");
            Assert.Contains("sound: 三叶草与奇奇互动反馈1三叶草", Screen);
            Assert.Contains("anim: Clover -> 反馈1", Screen);
            Assert.Equal(1, FlowerControl.Ins.soilState);
            Mark();
            Do("click Clover");   // 还在反应中
            Assert.DoesNotContain("反馈1", Since);
            Host.Run(4.5f);
            Assert.Equal(0, FlowerControl.Ins.soilState);

            SoundMaster.Ins.PlaySound("三叶草与奇奇互动反馈2奇奇");
            Host.TouchCount = 2;
            Do("click Clover");   // 两个手指
            Assert.DoesNotContain("反馈1", Since);
            Host.TouchCount = -1;
            var seeds = GameObject.Find("seeds").transform;
            var y = seeds.localPosition.y;
            Do("click Clover");
            Assert.Contains("sound: 三叶草与奇奇互动反馈1奇奇", Since);
            Assert.Contains("anim: Clover -> 反馈1", Since);
            Assert.DoesNotContain(SoundMaster.Ins.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "三叶草与奇奇互动反馈2奇奇");
            Assert.Equal(1, FlowerControl.Ins.soilState);
            Host.Run(1.1f);
            Assert.Equal(y + 200, seeds.localPosition.y, 1);
            Assert.Equal(new Vector3(760, 550, 0), Sprinkler.Ins.transform.position);
        }

        [Fact]
        public void WateringWetsTheSoilPlaysTheSecondReactionAndTheSoilDriesLater()
        {
            Idle();
            var soil = GameObject.Find("Soil").GetComponent<MeshRenderer>().material;
            Do("click Clover");
            Host.Run(1.1f);
            Assert.Contains("particle played: water", Since);
            Assert.Contains("sound: 三叶草与奇奇互动反馈2三叶草", Since);
            Assert.Contains("anim: Clover -> 反馈2", Since);
            Assert.True(soil.GetFloat("_Indentity") > 0);
            Host.Run(2);
            Assert.Equal(0, soil.GetFloat("_Indentity2"));   // 湿透
            Host.Run(6);
            Assert.InRange(soil.GetFloat("_Indentity2"), 0.1f, 1.4f);   // 正在变干
            Host.Run(9);
            Assert.Equal(1.5f, soil.GetFloat("_Indentity2"), 1);
        }

        [Fact]
        public void CloverRegrowsAsANewSeedlingWithoutItsFirstReaction()
        {
            Idle();
            var old = GameObject.Find("Clover");
            Do("click Clover");
            Host.Run(3.2f);
            Assert.True(old == null);
            var clover = FlowerControl.Ins.GetComponentInChildren<Clover>();
            Assert.Equal("Clover(Clone)", clover.name);
            Assert.Equal(new Vector3(0, 50, 0), clover.transform.localPosition);
            Assert.True(FlowerControl.Ins.isCloverAgain);
            Assert.Equal(0, FlowerControl.Ins.soilState);
            Assert.Contains("anim: Clover(Clone) -> idle", Since);
            Assert.DoesNotContain("Clover(Clone) -> 反馈1", Since);
            Do("click Clover(Clone)");   // 新苗马上可以点
            Assert.Contains("anim: Clover(Clone) -> 反馈1", Since);
        }

        [Fact]
        public void GopherJumpsWhenTheSprinklerIsBackAlternatingItsJumps()
        {
            Idle();
            Random.InitState(1);   // 两次都抽到 1
            Do("click Clover");
            Host.Run(5.2f);
            Assert.Equal(new Vector3(1100, 450, 0), Sprinkler.Ins.transform.position);
            Assert.Contains("anim: dishu -> play1", Since);
            Assert.Contains("sound: 地鼠扔泥土", Since);
            Assert.False(QiQiFlowerControl.Ins.isCanInteract);
            Mark();
            Do("click Clover(Clone)");   // 地鼠在外面
            Assert.DoesNotContain("反馈1", Since);
            Host.Run(3.8f);
            Assert.True(QiQiFlowerControl.Ins.isCanInteract);
            Do("click Clover(Clone)");
            Host.Run(5.2f);
            Assert.Contains("anim: dishu -> play2", Since);
        }

        [Fact]
        public void GopherStaysInWhileAFlowerIsReacting()
        {
            Load("Garden");
            Sprinkler.Ins.MoveSprikler(false);   // 三叶草第一次出现的反应还在放
            Host.Run(1.2f);
            Assert.DoesNotContain("dishu", Screen);
            Assert.True(QiQiFlowerControl.Ins.isCanInteract);
        }

        [Fact]
        public void SeedCupsBetweenTheEdgesShakeRightToLeftAndStopPutsThemBack()
        {
            Load("Garden");
            GameObject.Find("seeds").GetComponent<ClickLeftRightButton>().moveOutObj = Cup(2).gameObject;
            Host.Run(3.1f);   // 第一次出现的反应放完, 提示选种子
            Assert.Contains("list2", Screen);
            Host.Run(0.4f);
            Assert.True(Cup(3).rotation != Quaternion.identity);
            Assert.True(Cup(1).rotation == Quaternion.identity);
            Host.Run(1f);
            Assert.True(Cup(3).rotation == Quaternion.identity);
            Assert.True(Cup(1).rotation != Quaternion.identity);
            FlowerUIControl.Ins.seedTips.Stop();
            Host.Run(2f);
            foreach (var i in new[] { 0, 1, 2, 3, 4 }) Assert.True(Cup(i).rotation == Quaternion.identity);
        }

        [Fact]
        public void EdgePositionsGoToTheCupMaterials()
        {
            Load("Garden");
            var edges = GameObject.Find("seeds").GetComponent<SetUIEdgePosi>();
            foreach (var m in new[] { Cup(0).GetComponent<Image>().material, edges.mate, edges.mate2 })
            {
                Assert.Equal(1040, m.GetFloat("_MaxEdgeX"));
                Assert.Equal(240, m.GetFloat("_MinEdgeX"));
            }
        }

        [Fact]
        public void ShadowFollowsTheSprinklerOnlySidewaysWhileItIsRaised()
        {
            Idle();
            var shadow = GameObject.Find("SprinklerShadow").transform;
            Do("click Clover");
            Host.Run(1.1f);
            Assert.Equal(new Vector3(760, 120, 0), shadow.position);
            Sprinkler.Ins.transform.position = new Vector3(1000, 400, 0);
            Host.Frame();
            Assert.Equal(new Vector3(1000, 70, 0), shadow.position);
        }

        [Fact]
        public void CactusGrowsItsFlowerOnlyTheFirstTimeItIsWatered()
        {
            Idle();
            FlowerControl.Ins.PlayHuaMiao(FlowerKind.Cactus);
            Host.Frame();
            var cactus = FlowerControl.Ins.GetComponentInChildren<Cactus>();
            Assert.Contains("sound: CJ05_11仙人掌甩刺", Since);
            Assert.True(cactus.IMangryEffect.gameObject.activeSelf);
            var petals = cactus.cactusFlower.GetComponent<SkinnedMeshRenderer>().materials[1];
            Assert.True(petals.color == Color.clear);
            Host.Run(3.5f);
            Do("click Cactus(Clone)");
            Host.Run(1.2f);
            Assert.Contains("sound: CJ05_12仙人掌长花", Since);
            Assert.Contains("anim: Cactus(Clone) -> 反馈2", Since);
            Assert.True(petals.color == Color.white);
            Host.Run(8f);
            Mark();
            Do("click Cactus(Clone)");
            Host.Run(1.2f);
            Assert.Contains("anim: Cactus(Clone) -> 反馈2", Since);
            Assert.DoesNotContain("长花", Since);
        }

        [Fact]
        public void CornPopsAndFadesAtTheEndOfItsSecondReaction()
        {
            Idle();
            FlowerControl.Ins.PlayHuaMiao(FlowerKind.Corn);
            Host.Run(10.5f);
            var corn = FlowerControl.Ins.GetComponentInChildren<Corn>();
            Assert.Contains("sound: CJ05_13玉米变成爆米花", Since);
            Assert.Contains("particle played: boom", Since);
            Assert.Contains("particle played: back", Since);
            Do("click Corn(Clone)");
            Host.Run(3.3f);
            Assert.Contains("anim: Corn(Clone) -> 反馈2", Since);
            Assert.True(corn.material.color == Color.white);
            Host.Run(0.8f);
            Assert.Equal(0, corn.material.color.a, 2);
        }
    }
}
