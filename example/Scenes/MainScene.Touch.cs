// 主场景之触摸: 琪琪的身体部位 (碰撞盒)、触摸反应 (CharInteractManager 和动画状态上的 StateMachineBehaviour)、
// 跟着琪琪动的道具 (帽子) 和特殊状态 (变大、变透明)。
using UnityEngine;
using static Qiqi.Example.SceneKit;

namespace Qiqi.Example
{
    public static partial class MainScene
    {
        static partial void BuildTouch(GameObject qiqi)
        {
            CharInteractParam P(string name, string value, CharInteractParamCompareMode mode = 0) { return new CharInteractParam { name = name, value = value, mode = mode }; }
            CharInteractAnim Set(string name, string value, CharInteractSetterMode mode)
            {
                return new CharInteractAnim { settersOnEnter = new[] { new CharInteractSetter { name = name, value = value, mode = mode } }, settersOnExit = new CharInteractSetter[0] };
            }
            CharAnimationStateEvent Event(string onEnter, string arg, string onExit = null, string exitArg = null)
            {
                return new CharAnimationStateEvent { eventNameOnEnter = onEnter, eventArgOnEnter = arg, eventNameOnExit = onExit, eventArgOnExit = exitArg };
            }
            GameObject Particle(string name, GameObject parent) { var go = Obj(name, parent).Inactive(); go.Add<ParticleSystem>(); return go; }

            qiqi.At(640, 300);
            // 身体部位: 屏幕坐标直接对应世界坐标, 头在 (640,500), 肚子在 (640,300), 手里的食物在 (890,300)
            var head = Obj("head", qiqi).At(0, 200);
            head.Add<BoxCollider>(c => c.size = new Vector3(300, 200, 1));
            var belly = Obj("belly", qiqi);
            belly.Add<BoxCollider>(c => c.size = new Vector3(300, 200, 1));
            var food = Obj("food", qiqi).At(250, 0);
            food.Add<BoxCollider>(c => c.size = new Vector3(100, 100, 1));

            // 反应中不能再触摸, 也不录音
            var busy = new StateMachineBehaviour[] { new CharInteractDisabling { disableOnEnter = true, reEnableOnExit = true }, new CharRecordDisabling { disableOnEnter = true, enableOnExit = true } };
            var anim = qiqi.GetComponent<Animator>() ?? qiqi.Add<Animator>();
            anim.AddState("touch head", 1f, busy[0], busy[1], Set("touch_count", "1", CharInteractSetterMode.Sub),
                    Event("PlayEffect", "hearts", "SendEffectSyncEvent", "stars"), Event("SendAnimSyncEvent", "hat_jump"))
                .AddState("touch belly", 1f, busy[0], busy[1], Set("touch_count", "1", CharInteractSetterMode.Add), Event("PlayObjectSoundRandom", "giggle1,giggle2"))
                .AddState("belly angry", 1f, true, busy[0], Set("touch_count", "0", CharInteractSetterMode.Replace),
                    new CharPlayAnimDelay { stateFullName = "Base Layer.idle", delay = 1f })
                .AddState("tickle", 1f, true, Set("tickling", "1", CharInteractSetterMode.Replace))
                .AddState("eat", 1f, busy[0]).AddState("taste", 1f, new EnterTalk(), Event(null, null, "PlayTasty"))
                .AddState("yawn", 2f).AddState("talk to me", 1f, true)
                .AddTransition("Any", "touch head", "touch_head").AddTransition("Any", "touch belly", "touch_belly")
                .AddTransition("Any", "belly angry", "belly_angry").AddTransition("Any", "tickle", "tickle")
                .AddTransition("tickle", "idle", null, a => !a.GetBool("is_swipe"))
                .AddTransition("Any", "eat", "eat").AddTransition("eat", "taste")
                .AddTransition("idle", "yawn", "yawn")
                .AddTransition("idle", "talk to me", null, a => a.GetBool("is_playing_talk_to_me"))
                .AddTransition("talk to me", "idle", null, a => !a.GetBool("is_playing_talk_to_me"))
                .SetDefault("idle");
            qiqi.Add<AudioSource>();

            var swipe = Obj("swipe_particle", qiqi);
            swipe.Add<ParticleSystem>();
            qiqi.Add<CharInteractManager>(m =>
            {
                m.raycastCamera = Camera.main;
                m.parameters = new[] { P("touch_count", "0") };
                m.interactData = new[]
                {
                    new CharInteractData { bodyPart = head, mode = CharInteractMode.Point, triggerName = "touch_head" },
                    new CharInteractData { bodyPart = belly, mode = CharInteractMode.Point, triggerName = "touch_belly", parameters = new[] { P("touch_count", "2", CharInteractParamCompareMode.Less) } },
                    new CharInteractData { bodyPart = belly, mode = CharInteractMode.Point, triggerName = "belly_angry", parameters = new[] { P("touch_count", "1", CharInteractParamCompareMode.Greater) } },
                    new CharInteractData { bodyPart = belly, mode = CharInteractMode.Swipe, triggerName = "tickle" },
                    new CharInteractData { bodyPart = food, mode = CharInteractMode.Point, triggerName = "eat" },
                };
                m.idleInteractTimeRange = new Vector2(6, 10);
                m.idleInteractTriggers = new[] { "yawn", "talk_to_me" };
                m.effectsToPlay = new[] { new EffectToPlay { name = "hearts", effect = Particle("hearts", qiqi) } };
                m.swipeParticle = swipe;
                m.uiEffectContrl = Obj("mic_tip", (Transform)null, true).Add<UIEffectContrl>();
            });

            // 帽子跟着琪琪的动作: 收到 "hat_jump" 播放 jump, jump 里发动画事件 PlayEffect
            var hat = Obj("hat", head).At(0, 120);
            hat.Add<Animator>().AddState("rest", 1f, true).AddState("jump", 1f, Event("PlayEffect", "sparkle")).SetDefault("rest");
            hat.Add<CharPropAnimation>(p => p.dataList = new[] { new AnimationTriggers { triggerName = "hat_jump", stateFullName = "Base Layer.jump" } });
            hat.Add<PropAnimSync>(p => p.effectsToPlay = new[] { new EffectToPlay { name = "sparkle", effect = Particle("sparkle", hat) } });
            hat.Add<PropEffectSync>(p => p.effects = new[] { new EffectToPlay { name = "stars", effect = Particle("stars", hat) } });

            // 特殊状态: 变大 (缩放琪琪) 和变透明 (身体材质的 _Alpha)
            var skin = new Material();
            skin.SetFloat("_Alpha", 1f);
            qiqi.Add<CharSpecialState>();
            Obj("special/big", qiqi).Add<SpecialStateScale>(s => { s.stateName = "big"; s.target = qiqi; s.targetScale = 1.5f; s.duration = 0.5f; s.originScale = Vector3.one; });
            Obj("special/ghost", qiqi).Add<SpecialStateTransparentAlpha>(s => { s.stateName = "ghost"; s.materials = new[] { skin }; });
        }
    }
}
