/*
 * A scene component for the rabbit background. Awake turns off idle chatter, plays the entry
 * animation on both the character and the background's RabbitControl, and locks clicks for 12.5
 * seconds. A click on "qiqi" is accepted while unlocked and while the bird reaction is not
 * running. It reports events, shows the first carrot, plays "look" and locks again for 7.3
 * seconds. When a lock ends, Update hides that carrot and reopens clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.Olympic;
namespace Talmenix.Olympic
{
    public class InteractiveQiQi : MonoBehaviour,IPointerClickHandler,IBgInteractive
    {
        public Animator qiqi;
        public bool clickqiqi;
		public float waitTime;
        [Tooltip("随机播放")]
        public int randomAnimator;
        public RabbitControl rabbitControl;
        public void Awake()
        {
            randomAnimator = Random.Range(1, 3);
            GetComponent<Internactive>().enabled = false;
            qiqi = GetComponent<Animator>();
            // backGroud must already hold the rabbit background, because AddComponent runs Awake
            // immediately; AddInteractive assigns backGroud before binding.
            rabbitControl = Singleton<ReplaceBgControl>.Instance.backGroud.GetComponent<RabbitControl>();
            PlayEnterAnimator();
        }
      

        public void OnPointerClick(PointerEventData eventData)
        {
            GameObject clickNode = eventData.pointerPressRaycast.gameObject;
            if (clickNode.name == "qiqi"&&!clickqiqi && !rabbitControl.isClickBird)
            {
                randomAnimator = 1;
                if (randomAnimator % 2 == 1)
				{

					Singleton<LeagueTotal>.Instance.ClickQiQi();
					Singleton<LeagueTotal>.Instance.PlayWithObject("qq069");
					SoundMaster.Ins.PlaySound("CJ04_21萝卜掉落音效",-1);
					SoundMaster.Ins.PlaySound("DZ04_14奇奇想吃萝卜",-1);
					rabbitControl.HideSpecialCarrot(false);


					PlayAnimator("look");
					waitTime = 7.30f;
				}
                clickqiqi = true;
            }
        }
        public void PlayEnterAnimator()
        {
			// The entry shows carrot1 and hides it again after 11 seconds. Calls with the default
			// isFirstCarrot=true target the other carrot.
			rabbitControl.HideSpecialCarrot(false,false);
            qiqi.Play("兔子帽");
            rabbitControl.gameObject.GetComponent<Animator>().Play("兔子帽");
            SoundMaster.Ins.PlaySound("DZ04_06奇奇穿兔子装",-1);
			SoundMaster.Ins.PlaySound("萝卜掉下一堆", -1);
			waitTime =12.5f;


			MonoBehaviourExtension.InvokeWaitForSeconds(this, () =>{
				rabbitControl.HideSpecialCarrot(true, false);
			}, 11f);
			// clickqiqi acts as the busy flag: Update clears it when a lock ends, and
			// RabbitControl refuses bird clicks while it is true.
			clickqiqi = true;
        }

        public void Update()
        {
			if (waitTime > 0) {
				waitTime -= Time.deltaTime;
				if (waitTime <= 0) {
					clickqiqi = false;
					rabbitControl.HideSpecialCarrot(true);
				}
			}
        }
        public void PlayAnimator(string trigger)
        {
            qiqi.SetTrigger(trigger);
          

            // Called from BirdAction, isClickBird is already true, so ripe is left alone. Called
            // from this class's click, it is false, so ripe is activated on first use and gets
            // "重新吃" afterwards.
            if (!rabbitControl.isClickBird)
            {
                if (!rabbitControl.ripe.gameObject.activeSelf)
                {
                    rabbitControl.ripe.gameObject.SetActive(true);
                }
                else
                {
                    rabbitControl.ripe.GetComponent<Animator>().SetTrigger("重新吃");
                }
            }
        }

        public void OnDestroy()
        {
         
        }
    }
}
