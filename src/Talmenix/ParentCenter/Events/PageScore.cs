/*
 * Page that opens the app market listing through BabySystem.OpenMarket(null) when the network is
 * reachable, and otherwise shows a no-network message box.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Data;
using UnityEngine.Events;

namespace Talmenix.ParentCenter.Events
{
    public class PageScore:PageBase
    {
        public override PageType Type { get { return PageType.MessageBox; } }
        protected override void  Show(ShowOption option)
        {
            // The base call first enforces initialization and activates the module.
            base.Show (option);
            if (ParentCenterNetworkUtility.NetWorkState != NetworkReachability.NotReachable)
            {
                BabySystem.OpenMarket(null);
            }else
            {
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("无法连接网络", "请连接网络哦！");
            }
           
        }

    }
}
