/*
 * Page that asks the user, through a message box, to join the group when the network is reachable,
 * or reports no network otherwise. When entered from page number 0, it removes the web view and,
 * on cancel, re-invokes the button it came from.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Data;

namespace Talmenix.ParentCenter.Events
{
    public class PageCommunity:PageBase
    {
        /// <summary>
        /// Static, so it survives between page instances until a cancel consumes it.
        /// </summary>
        static bool backPcweixin = false;
        private int backNumber;
        public override PageType Type
        {
            get
            {
                return PageType.MessageBox;
            }
        }
        /// <summary>
        /// Unlike PageBase, repeated clicks on the same number still show the box; backNumber keeps
        /// the previous number before oldNumber is overwritten.
        /// </summary>
        protected override void OnClick(int number)
        {
            if (oldNumber == 0) {
                backPcweixin = true;
                BabySystem.RemoveWebViewFromGame ();
            }
            backNumber = oldNumber;
            oldNumber = number;
            Show (ShowOption.AutoActive);
        }
        protected override void  Show(ShowOption option)
        {
            base.Show (option);
            if (ParentCenterNetworkUtility.NetWorkState != NetworkReachability.NotReachable)
            {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("是否同意加入QQ群？","加入星星乐园用户大本营QQ群:\n" + ParentCenterScriptable.Instance.QQNumber + ",参加活动获好礼！",OnCancle,OnConfirm);
            }
            else
            {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("无法连接网络", "请连接网络哦！");
            }
        }
        void OnCancle()
        {
            if (backPcweixin) {
                //如果按取消回到微信
                Debug.LogError("backNumber:"+backNumber);
                // Re-runs the handler of the button recorded in backNumber, which returns to the
                // page shown before this one.
                PCModuleSingleton<ParentCenter>.Instance.ManagerButtonGroup.ButtonList [backNumber].InvokeNumberButtonEvent ();
                backPcweixin = false;
            }
        }
        void OnConfirm()
        {
            Application.OpenURL("http://qm.qq.com/cgi-bin/qm/qr?k=YOUR_QQ_GROUP_KEY");
        }

    }
}
