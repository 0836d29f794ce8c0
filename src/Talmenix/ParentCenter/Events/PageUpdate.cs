/*
 * Page that checks for an app update when shown with the network reachable, and shows the result
 * in a message box. On success, the box's confirm action opens the store rating page. On iPhone,
 * the entry hides itself during Init.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using UnityEngine.Events;

namespace Talmenix.ParentCenter.Events
{
    public class PageUpdate:PageBase
    {
        public override PageType Type { get { return PageType.MessageBox; } }

        public override void Init ()
        {
            base.Init ();
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                gameObject.SetActive (false);
            }

        }
        protected override void Show(ShowOption option)
        {
            base.Show (option);
            if (ParentCenterNetworkUtility.NetWorkState != NetworkReachability.NotReachable) {
                PCCheckUpdate.CheckUpdate (CheckUpdate);
            }else
            {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("检查更新", "请打开网络哦！", null);
            }
        }

        /// <summary>
        /// Callback for PCCheckUpdate.CheckUpdate: the message is shown as it is in either case,
        /// and only success attaches the store action.
        /// </summary>
        void CheckUpdate(string message, bool success)
        {
            if (success) {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show ("检查更新", message, () => {
                    BabySystem.OpenAppleStoreScore ();
                });
            } else {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show ("检查更新", message);
            }
        }
    }
}
