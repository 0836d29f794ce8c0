/*
 * Routes clicks on the menu area by the name of the hit object; "返回" calls Return. DeleteDress
 * stops scene audio, plays the delete sounds and the button animation. After 0.4 seconds it hides
 * the button and sends "删除当前场景" with "待机状态". ReplaceBgControl.DeleteBind handles that message by
 * removing the scene components and triggering the idle state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.Olympic;
namespace Talmenix.Olympic
{
    public class MainUiManager : MonoBehaviour, IPointerClickHandler
    {
        public GameObject deleteButton;
        public void OnPointerClick(PointerEventData eventData)
        {
            // The raycast's gameObject is null when nothing is under the pointer, hence the check.
            GameObject clickGameObject = eventData.pointerCurrentRaycast.gameObject;

            if (clickGameObject != null)
            {
                MenuControl(clickGameObject.name);
            }
        }

        /// <summary>
        /// 点击菜单四周的物体 做出相应的动作
        /// </summary>
        public void MenuControl(string name)
        {
            switch (name)
            {
                case "返回":
                    Return();
                    break;
                case "删除":
                    break;
                default:
                    break;
            }
        }

        public void Return()
        {
        }
        public void DeleteDress()
        {
            SoundMaster.Ins.StopSceneSound();
            SoundMaster.Ins.PlaySound("DZ04_02奇奇衣服被删", -1);
            SoundMaster.Ins.PlaySound("CJ04_13删除服装", -1);
            deleteButton.GetComponent<Animator>().Play("deleScale");
            // Deactivating the button at once would cut off "deleScale". The delay lets the
            // animation play first.
            MonoBehaviourExtension.InvokeWaitForSeconds(this, () =>
            {
                deleteButton.SetActive(false);
                GNotify.Player.Send("删除当前场景","待机状态");
            }, 0.4f);
        }
    }
}
