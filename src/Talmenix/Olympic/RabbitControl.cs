/*
 * The rabbit background component. 12.75 seconds after enable, it shows the bird, fetches the
 * character's InteractiveQiQi and opens bird clicks. A bird click is allowed only when neither the
 * bird nor the character reaction is running. It reports events, flies the bird and makes the
 * character "watch". Update then runs two timers: waitFresh clears isClickBird and later returns
 * the bird, and waiTimePlayIdle fires one of two idle triggers. It also owns the two carrots that
 * InteractiveQiQi toggles.
 */
using UnityEngine;
using Talmenix.Olympic;

using UnityEngine.EventSystems;

namespace Talmenix.Olympic
{
   public class RabbitControl:MonoBehaviour,IPointerClickHandler,IBgInteractive
    {
        public Transform bird;
        public bool isClickBird;
        public float waitFresh;
        public Transform ripe;
        public InteractiveQiQi qiqi;
        [Tooltip("随机调用动作")]
        public int randomId;
        public float waiTimePlayIdle;
        [Tooltip("待机物体")]
        public GameObject bordobject;
        [Tooltip("背景物体")]
        public GameObject bordObject;
        [Tooltip("特殊萝卜特殊处理")]
        public GameObject carrot;
        public GameObject carrot1;
        public bool beginInteractive;
        public void OnEnable()
        {
            MonoBehaviourExtension.InvokeWaitForSeconds(this, () => {
                bird.gameObject.SetActive(true);
                SoundMaster.Ins.PlaySound("CJ04_19小鸟叫声", -1);

                waitFresh=0;
                // beginInteractive becomes true only after qiqi is fetched, so OnPointerClick
                // never reads qiqi before this runs.
                qiqi = Singleton<ReplaceBgControl>.Instance.qiqi.GetComponent<InteractiveQiQi>();
                isClickBird = false;
                beginInteractive = true;
            }, 12.75f);
        }
        public void Update()
        {
            if (waitFresh > 0)
            {
                waitFresh -= Time.deltaTime;
                // Starting from 9.1, isClickBird clears after about 4.1 seconds, so character
                // clicks reopen before the bird returns.
                if(isClickBird&&waitFresh<5f)
                {
                    isClickBird = false;
                }

                if (waitFresh <= 0)
                {
                    // This runs once per bird click, because the outer check stops once waitFresh
                    // reaches zero.
                    SoundMaster.Ins.PlaySound("CJ04_19小鸟叫声", -1);
                    bird.GetComponent<Animator>().SetTrigger("return");
                }
            }
            if (waiTimePlayIdle>0)
            {
                waiTimePlayIdle -= Time.deltaTime;
                if (waiTimePlayIdle <= 0)
                {
                    if (randomId == 0)
                    {
                        qiqi.GetComponent<Animator>().SetTrigger("随机待机0");
                    }
                    else
                    {
                        qiqi.GetComponent<Animator>().SetTrigger("随机待机1");
                    }
                }
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (beginInteractive)
            {
                GameObject go;
                RaycastResult result = eventData.pointerCurrentRaycast;
                go = result.gameObject;
                if ((go) && !isClickBird && !qiqi.clickqiqi && go.gameObject.name == "bird")
                {
					Singleton<LeagueTotal>.Instance.PlayWithObject("qq055");
					Singleton<LeagueTotal>.Instance.PlayInteractive("qq050");

                    waiTimePlayIdle = 4;
                    // randomId alternates 1, 0, 1 and so on from 0, so the first click fires
                    // "随机待机1" and the next fires "随机待机0".
                    randomId = ++randomId % 2;
                    SoundMaster.Ins.PlaySound("DZ04_16奇奇看小鸟", -1);
                    isClickBird = true;
                    BirdAction();
                    waitFresh = 9.1f;
                }
            }
        }
  
        public void BirdAction()
        {
            bird.GetComponent<Animator>().SetTrigger("fly");
            SoundMaster.Ins.PlaySound("CJ04_20小鸟转圈叫声", -1);
            qiqi.PlayAnimator("watch");
           
        }

        /// <summary>
        /// isHide true deactivates the chosen carrot. isFirstCarrot selects carrot (the default) or
        /// carrot1.
        /// </summary>
        public void HideSpecialCarrot(bool isHide,bool isFirstCarrot=true)
		{
            if (isFirstCarrot)
            {
                carrot.SetActive(!isHide);
            }
            else
            {
                carrot1.SetActive(!isHide);
            }
		}
    }
}
