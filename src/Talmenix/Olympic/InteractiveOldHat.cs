/*
 * A scene component added to the character. On enable it loops wind audio, picks a random starting
 * parity and opens clicks after 10.2 seconds. Each accepted click on "qiqi" advances the parity
 * and alternates between a hat swap through OldHatManager and a snowball throw, each followed by a
 * waitTime lock. The "freakHat" message adds five seconds to that lock. OnDestroy stops the
 * effects, hides the snowball and hats, and unwatches the message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.Olympic;
using DG.Tweening;
namespace Talmenix.Olympic
{
    /// <summary>
    /// 过圣诞节背景的时候 奇奇头上的帽子自动换
    /// 
    /// </summary>
    public class InteractiveOldHat:MonoBehaviour,IPointerClickHandler,IBgInteractive
    {
		public float waitTime;
		public Animator qiqi;
		public int currentIndex;
        public int randomAnimatorID ;
        public AudioSource audioSource;
        public bool isBeginAnimator;
        public void OnEnable()
        {
            GNotify.Player.Watch("freakHat", RefreshTime);
            // audioSource is fetched here because OnEnable runs before Start, and PlayAniAndEff
            // from Start uses it.
            audioSource = this.GetComponent<AudioSource>();
            SoundMaster.Ins.PlaySoundTo("风雪声-可循环",audioSource,-1);
            // The int overload excludes the upper bound, so this gives 0 or 1. A click increments
            // it first, so a start of 1 makes the first click a hat swap and a start of 0 makes it
            // a snowball.
            randomAnimatorID = Random.Range(0, 2);
            MonoBehaviourExtension.InvokeWaitForSeconds(this, () => { isBeginAnimator = true; }, 10.20f);
        }
        void Start()
		{
			qiqi = GetComponent<Animator>();
            // Sends "freakHat", which RefreshTime was subscribed to in OnEnable.
            PlayAniAndEff(true);
		}

        void Update()
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isBeginAnimator)
            { 
                GameObject clickNode = eventData.pointerPressRaycast.gameObject;
                if (waitTime <= 0 && clickNode.name == "qiqi")
                {
                    randomAnimatorID++;
                    Singleton<LeagueTotal>.Instance.ClickQiQi();
                    Singleton<LeagueTotal>.Instance.PlayWithObject("qq068");
                 
                    if (randomAnimatorID % 2 == 0)
                    {
                        waitTime = 3.6f;
                        //加上换帽子的音效
                        currentIndex++;
                        SoundMaster.Ins.PlaySound("DZ04_24奇奇换帽", -1);
                        qiqi.SetTrigger("换帽子");
                        SoundMaster.Ins.PlaySound("CJ04_22圣诞帽切换", -1);
                        Singleton<OldHatManager>.Instance.ShowHat(currentIndex);
                    }
                    else
                    {
                        waitTime = 4.4f;
                        qiqi.SetTrigger("扔雪球");
                        SoundMaster.Ins.PlaySound("CJ04_28雪球砸屏幕", -1);
                        SoundMaster.Ins.PlaySound("DZ04_31奇奇扔雪球",-1);
                        // Deactivating and then reactivating the snowball makes its OnDisable and
                        // OnEnable callbacks run again even if it was already visible.
                        Singleton<OldHatManager>.Instance.ShowSnowBall(false);
                        Singleton<OldHatManager>.Instance.ShowSnowBall(true);
                        GetComponent<EffectPlay>().Play("雪球");
                    }
                }
            }
        }
        public void RefreshTime()
        {
            // This adds to the lock rather than setting it, so two notifications in a row add 10
            // seconds.
            waitTime += 5;
        }
        public void PlayAniAndEff(bool trigger)
        {
            if (trigger)
            {
                GNotify.Player.Send("freakHat");
                audioSource.enabled = true;
				SoundMaster.Ins.PlaySound("DZ04_03奇奇戴圣诞帽", -1);
                MonoBehaviourExtension.InvokeWaitForSeconds(this, () =>
                {
                    // Audio is disabled at 10.25 seconds, just after clicks unlock at 10.2
                    // seconds.
                    audioSource.enabled = false;
                }, 10.25f);
                qiqi.SetTrigger("发抖");
                GetComponent<EffectPlay>().Play("风");
            }
            else
            {
                GetComponent<EffectPlay>().Stop("风");
                // Resetting the index makes the next swap start again from hat 1.
                currentIndex = 0;
            }
        }

        private void OnDestroy()
        {
            GetComponent<EffectPlay>().Stop("雪球");
            GetComponent<EffectPlay>().Stop("风");
            Singleton<OldHatManager>.Instance.ShowSnowBall(false);
            // An index of -1 hides every hat and parks hat 0 at the end position without showing
            // it.
            Singleton<OldHatManager>.Instance.ShowHat(-1);
            GNotify.Player.Unwatch("freakHat", RefreshTime);
        }
    }
}
