/*
 * Page that, when shown with the network reachable, opens the feedback screen through
 * UmengFeedbackPlugin with an empty argument, and otherwise shows a no-network message with no
 * callback.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.Framework.Extension;

namespace Talmenix.ParentCenter.Events
{

    public class PageFeedBack:PageBase
    {
        public override PageType Type
        {
            get
            {
                return PageType.MessageBox;

            }
        }
      
        protected override void  Show(ShowOption option)
        {
			Debug.LogError ("show FeedBack");
            base.Show (option);
            // Reachability is read from ParentCenterNetworkUtility each time the page shows.
            if (ParentCenterNetworkUtility.NetWorkState != NetworkReachability.NotReachable)
            {
				Debug.LogError("ParentCenterFeedBack.StartFeedbackActivity");
				UmengFeedbackPlugin.StartFeedbackActivity (string.Empty);               

            }
            else
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("无法连接网络","请连接网络哦！",null);
        }

    }
}
