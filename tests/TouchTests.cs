using System.Linq;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    // 触摸琪琪 (主场景): 头在 (640,500), 肚子在 (640,300), 食物在 (890,300)
    public class TouchTests : HostTest
    {
        Animator Anim { get { return GameObject.Find("Qiqi").GetComponent<Animator>(); } }
        string Param(string name) { return CharInteractManager.Ins.parameters.First(p => p.name == name).value; }

        [Fact]
        public void TapsOnHeadAndBellyFireTheirOwnReactions()
        {
            Load("Main");
            var head = Run("touch 640 500", "wait 0.1");
            Assert.Contains("anim: Qiqi -> touch head", head);
            Assert.Contains("particle played: hearts", head);   // PlayEffect on entering the state
            Assert.DoesNotContain("touch belly", head);
            var belly = Run("wait 1.2", "touch 640 300", "wait 0.1");
            Assert.Contains("anim: Qiqi -> touch belly", belly);
            Assert.DoesNotContain("touch head", belly);
            Assert.DoesNotContain("-> touch", Run("wait 1.2", "touch 100 100", "wait 0.5"));   // nothing there
        }

        [Fact]
        public void TapsDuringAReactionAreIgnoredUntilItEnds()
        {
            Load("Main");
            Do("touch 640 500", "wait 0.1");
            Assert.True(CharInteractManager.Ins.DisableInteraction);
            Assert.True(CharInteractManager.Ins.DisableRecording);
            Assert.DoesNotContain("touch belly", Run("touch 640 300", "wait 0.2"));
            Do("wait 1");
            Assert.False(CharInteractManager.Ins.DisableInteraction);
            Assert.False(CharInteractManager.Ins.DisableRecording);
            Assert.Contains("touch belly", Run("touch 640 300", "wait 0.1"));
        }

        [Fact]
        public void ParameterConditionChangesTheReactionAndSettersChangeTheParameter()
        {
            Load("Main");
            Assert.Equal("0", Param("tickling"));   // added at Awake
            Do("touch 640 300", "wait 1.2");
            Assert.Equal("1", Param("touch_count"));   // Add on entering "touch belly"
            Do("touch 640 300", "wait 0.1");
            Assert.Equal("2", Param("touch_count"));
            var third = Run("wait 1.2", "touch 640 300", "wait 0.1");
            Assert.Contains("anim: Qiqi -> belly angry", third);   // touch_count > 1 now, no longer < 2
            Assert.DoesNotContain("touch belly", third);
            Assert.Equal("0", Param("touch_count"));   // Replace
            Do("wait 1.5");
            Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("belly angry"));   // a looping state
            Do("wait 0.6");
            Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("idle"));   // CharPlayAnimDelay: length + 1 s
            Do("touch 640 500", "wait 0.1");
            Assert.Equal("-1", Param("touch_count"));   // Sub on entering "touch head"
        }

        [Fact]
        public void OneOfSeveralMatchingReactionsAtRandom()
        {
            Load("Main");
            var m = CharInteractManager.Ins;
            m.interactData = m.interactData.Concat(new[] { new CharInteractData { bodyPart = m.interactData[0].bodyPart, mode = CharInteractMode.Point, triggerName = "touch_belly" } }).ToArray();
            Random.InitState(1);
            var seen = Run(Enumerable.Repeat(new[] { "touch 640 500", "wait 1.5" }, 8).SelectMany(c => c).ToArray());
            Assert.Contains("-> touch head", seen);
            Assert.Contains("-> touch belly", seen);
        }

        [Fact]
        public void DragEntersAndLeavesSwipeMode()
        {
            Load("Main");
            var start = Run("press 640 300", "move 760 300", "move 640 300");
            Assert.True(Anim.GetBool("is_swipe"));
            Assert.Contains("particle played: swipe_particle", start);
            Assert.Contains("anim: Qiqi -> tickle", start);
            Assert.Equal("1", Param("tickling"));
            Assert.Equal(new Vector3(640, 300, 0), GameObject.Find("swipe_particle").transform.position);   // follows the finger
            Do("wait 0.5");
            Assert.True(Anim.GetBool("is_swipe"));
            Do("wait 0.6");   // held still for swipeInteractSpacing: the swipe ends
            Assert.False(Anim.GetBool("is_swipe"));
            Assert.True(Anim.GetCurrentAnimatorStateInfo(0).IsName("idle"));
            Assert.Contains("anim: Qiqi -> tickle", Run("move 760 300", "move 640 300"));   // moving again swipes on
            Assert.True(Anim.GetBool("is_swipe"));
            var end = Run("release", "wait 0.5");
            Assert.False(Anim.GetBool("is_swipe"));
            Assert.False(GameObject.Find("swipe_particle").GetComponent<ParticleSystem>().isPlaying);
            Assert.DoesNotContain("-> touch belly", end);   // no tap after a swipe
            Assert.DoesNotContain("-> tickle", end);
        }

        [Fact]
        public void ReleaseWhileInteractionIsDisabledStillEndsTheSwipe()
        {
            Load("Main");
            Do("press 640 300", "move 760 300", "move 640 300");   // tickle
            CharInteractManager.Ins.DisableInteraction = true;
            Do("release", "wait 0.1");
            Assert.False(Anim.GetBool("is_swipe"));
            Assert.False(GameObject.Find("swipe_particle").GetComponent<ParticleSystem>().isPlaying);
            CharInteractManager.Ins.DisableInteraction = false;
            var tap = Run("touch 640 300", "wait 0.1");
            Assert.Contains("anim: Qiqi -> touch belly", tap);   // a tap again, not the old swipe
            Assert.DoesNotContain("tickle", tap);
        }

        [Fact]
        public void ASmallMoveIsStillATap()
        {
            Load("Main");
            var tap = Run("press 640 300", "move 700 300", "release", "wait 0.1");
            Assert.Contains("anim: Qiqi -> touch belly", tap);
            Assert.DoesNotContain("tickle", tap);
        }

        [Fact]
        public void IdleTriggersFireInTurnAfterTheIdleTime()
        {
            Load("Main");
            Assert.DoesNotContain("yawn", Run("wait 5.5"));   // idleInteractTimeRange 6..10 s
            Assert.Contains("anim: Qiqi -> yawn", Run("wait 5"));
            var talk = Run("wait 12.5");   // yawn 2 s, then idle again 6..10 s
            Assert.Contains("sound: talk_to_me", talk);
            Assert.Contains("anim: Qiqi -> talk to me", talk);
            Assert.False(Anim.GetBool("is_playing_talk_to_me"));   // held for the voice's length (1 s)
        }

        [Fact]
        public void PropPlaysItsStateOnTheSyncEvents()
        {
            Load("Main");
            CharInteractManager.Ins.SendAnimSyncEvent("other");
            Assert.DoesNotContain("hat -> jump", Run("wait 0.1"));
            var tap = Run("touch 640 500", "wait 1.2");
            Assert.Contains("anim: hat -> jump", tap);   // "prop_anim_sync" hat_jump from the touch head state
            Assert.Contains("particle played: sparkle", tap);   // PropAnimSync.PlayEffect from the jump state
            Assert.Contains("particle played: stars", tap);   // "effect_sync" stars on leaving touch head
        }

        [Fact]
        public void CannotRecordPlaysOnceQiqiIsIdle()
        {
            Load("Main");
            Do("touch 640 500", "wait 0.1");
            GNotify.Player.Send("cannot_record", null, null);
            Do("wait 0.5");
            Assert.False(Anim.GetCurrentAnimatorStateInfo(0).IsName("start talking"));
            Assert.Contains("sound: cannot_record", Run("wait 1"));
            Assert.True(CharInteractManager.Ins.DisableInteraction);
            Do("wait 5");
            Assert.False(CharInteractManager.Ins.DisableInteraction);
            Assert.False(Anim.GetBool("playing_echo"));
        }

        [Fact]
        public void SpecialStatesBeginByNameAndStop()
        {
            Load("Main");
            var qiqi = GameObject.Find("Qiqi").transform;
            var special = qiqi.GetComponent<CharSpecialState>();
            special.Begin("nothing", 1);
            Do("wait 1");
            Assert.Equal(Vector3.one, qiqi.localScale);
            int n = Screen.Length;
            special.Begin("big", 2);
            Do("wait 1");
            Assert.Contains("sound: grow_big", Screen.Substring(n));
            Assert.Equal(1.5f, qiqi.localScale.x, 3);
            Do("wait 1.6");
            Assert.Equal(1f, qiqi.localScale.x, 3);   // stopped after 2 s
            var skin = qiqi.Find("special/ghost").GetComponent<SpecialStateTransparentAlpha>().materials[0];
            special.Begin("ghost");
            Do("wait 1.1");
            Assert.Equal(0.5f, skin.GetFloat("_Alpha"), 3);
            special.Stop();
            Do("wait 1.1");
            Assert.Equal(1f, skin.GetFloat("_Alpha"), 3);
        }

        [Fact]
        public void BeginningAnotherSpecialStateStopsTheCurrentOne()
        {
            Load("Main");
            var qiqi = GameObject.Find("Qiqi").transform;
            var special = qiqi.GetComponent<CharSpecialState>();
            special.Begin("big");
            Do("wait 1");
            special.Begin("ghost");
            Do("wait 1");
            Assert.Equal(1f, qiqi.localScale.x, 3);   // big is undone
            Assert.Equal(0.5f, qiqi.Find("special/ghost").GetComponent<SpecialStateTransparentAlpha>().materials[0].GetFloat("_Alpha"), 3);
        }
    }
}
