using UnityEngine;

namespace Talmenix.ParentCenter.Events
{
    public static class ParentCenterNetworkUtility
    {
        /// <summary>
        /// 当前网络状态
        /// </summary>
        public static NetworkReachability NetWorkState
        {
            get { return Application.internetReachability; }
        }
    }
}
