using System.Linq;
using Talmenix.Olympic;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    public class DressUpTests : HostTest
    {
        const string HeadBone = "New_qiqi_Hub002Bone001Bone001";

        GameObject Qiqi { get { return GameObject.Find("qiqi"); } }
        bool InState(string state) { return Qiqi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }
        int Count(string text) { return Screen.Split('\n').Count(l => l.Contains(text)); }

        void Drags(int dx, int times)
        {
            for (int i = 0; i < times; i++) Do("drag qiqi " + dx, "wait 1");
        }

        [Fact]
        public void ClothesAreDressedAndDeleted()
        {
            Load("DressUp");
            var view = Object.FindObjectOfType<DressView>();
            Do("click 换装面板/兔子帽");
            var sk = Qiqi.GetComponent<SkinnedMeshRenderer>();
            Assert.Equal("兔子帽", sk.sharedMesh.name);
            Assert.Same(Qiqi.transform.Find(HeadBone), sk.bones.Single());   // 骨骼按名字对到琪琪身上
            Assert.False(view.dress[1].Value.activeSelf);
            Assert.Equal(27f, view.qiqiHead.GetBlendShapeWeight(32));
            Assert.Equal("兔子装", view.qiqiSkin.material.mainTexture.name);
            Assert.Equal("兔子帽", Object.FindObjectOfType<PaneControl>().currentAttribute);

            Do("click 换装面板/生日帽");   // 面板滑动时挡住
            Assert.Contains("pointer: 生日帽 is not reachable", Screen);
            Do("wait 0.5", "click 换装面板/生日帽");
            Assert.True(view.dress[3].Value.activeSelf);
            Assert.Equal(0f, view.qiqiHead.GetBlendShapeWeight(32));
            Assert.Equal("qiqi_skin", view.qiqiSkin.material.mainTexture.name);

            Do("click 删除");
            Assert.True(view.dress[3].Value.activeSelf);   // 删除按钮缩小 0.4 秒后才删
            Do("wait 0.5");
            Assert.Null(Qiqi.GetComponent<SkinnedMeshRenderer>());
            Assert.False(view.dress[3].Value.activeSelf);
            Assert.False(Object.FindObjectOfType<MainUiManager>().deleteButton.activeSelf);
            Assert.Contains("sound: DZ04_02奇奇衣服被删", Screen);
        }

        [Fact]
        public void EachBackgroundBindsItsInteractionUntilTheNextDressOrDelete()
        {
            Load("DressUp");
            var bg = Object.FindObjectOfType<ReplaceBgControl>();
            Do("click 换装面板/兔子帽");
            Assert.NotNull(Qiqi.GetComponent<InteractiveQiQi>());
            Assert.Equal(2, Qiqi.GetComponent<SceneInternactive>().currentSceneID);
            Assert.Equal("兔子场景背景音乐", bg.currentMusicKey);
            Assert.True(bg.backGroud.GetComponent<RabbitControl>().enabled);

            // 圣诞背景上没有脚本: 绑的是圣诞帽上的 OldHatManager
            Do("wait 0.5", "click 换装面板/圣诞帽");
            Assert.Null(Qiqi.GetComponent<InteractiveQiQi>());
            Assert.IsType<InteractiveOldHat>(Qiqi.GetComponents<IBgInteractive>().Single());
            Assert.Equal(1, Qiqi.GetComponents<SceneInternactive>().Single().currentSceneID);
            Assert.Equal("圣诞场景背景音乐", bg.currentMusicKey);
            Assert.True(bg.oldHat.GetComponent<OldHatManager>().enabled);

            Do("wait 0.5", "click 删除", "wait 0.5");
            Assert.Null(Qiqi.GetComponent<IBgInteractive>());
            Assert.Null(Qiqi.GetComponent<SceneInternactive>());
        }

        [Fact]
        public void RabbitBackgroundAnswersQiqiAndTheBird()
        {
            Load("DressUp");
            Do("click 换装面板/兔子帽", "click qiqi");   // 开场时不理
            var rabbit = Object.FindObjectOfType<RabbitControl>();
            Assert.Equal(0, Count("qq069"));
            Do("wait 13", "click qiqi");
            Assert.Equal(1, Count("BabySystem event(qq069, qq069)"));
            Assert.True(rabbit.carrot.activeSelf);
            Assert.True(rabbit.ripe.gameObject.activeSelf);
            Assert.True(InState("look"));
            Do("click bird");   // 琪琪吃萝卜时小鸟不理
            Assert.Equal(0, Count("qq055"));

            Do("wait 7.5");
            Assert.False(rabbit.carrot.activeSelf);
            Do("click bird");
            Assert.True(InState("watch"));
            Do("click qiqi");   // 看小鸟时琪琪不理
            Assert.Equal(1, Count("qq069"));
            Do("wait 5", "click bird");
            Assert.Equal(2, Count("BabySystem event(qq055, qq055)"));
            Assert.Equal(1, Count("BabySystem event(qq050, qq050)"));   // 第一次的互动只记一次
        }

        [Fact]
        public void FourTurnsTheSameWaySpinQiqi()
        {
            Load("DressUp");
            Drags(-200, 3);
            Assert.Equal(3, Count("anim: qiqi -> turnRight"));
            Assert.Equal(0, Count("anim: qiqi -> Rotate"));
            Drags(-200, 1);
            Assert.Equal(1, Count("anim: qiqi -> Rotate"));
            Assert.True(Qiqi.transform.Find("特效/眩晕").gameObject.activeSelf);
            Assert.Contains("sound: DZ04_26奇奇转圈晕眩", Screen);
        }

        [Fact]
        public void TurnCountStartsAgainOnTheOtherWayOrAfterFiveSeconds()
        {
            Load("DressUp");
            Drags(200, 3);
            Drags(-200, 3);   // 换了方向: 从头数
            Assert.Equal(0, Count("奇奇转圈晕眩"));
            Drags(-200, 1);
            Assert.Equal(1, Count("奇奇转圈晕眩"));
            Do("wait 4");
            Drags(-200, 3);
            Do("wait 5");     // 超过 5 秒: 从头数
            Drags(-200, 1);
            Assert.Equal(1, Count("奇奇转圈晕眩"));
        }

        [Fact]
        public void HeadAndBodyAnswerTapsUntilTheFirstDress()
        {
            Load("DressUp");
            Do("click " + HeadBone);
            Assert.True(InState("head"));
            Do("click qiqi");   // 动作没做完不理
            Assert.Equal(0, Count("点击奇奇身体"));
            Do("wait 3", "click qiqi");
            Assert.True(InState("body1"));
            Do("wait 3", "drag " + HeadBone + " 200");
            Assert.True(InState("dragHead"));

            Do("wait 3", "click 换装面板/生日帽", "wait 0.5");
            Assert.Null(Qiqi.GetComponent<InteractiveControl>());
            Assert.False(Qiqi.GetComponent<Internactive>().enabled);
            Assert.False(Qiqi.GetComponent<Animator>().GetBool("IsInternactive"));
        }
    }
}
