using UnityEngine;

namespace Talmenix.BabyModule
{
    /// <summary>
    /// iOS 平台接口(这里没有 iOS 设备, 只打印)
    /// </summary>
    public class BabyIos
    {
        public static void ShowToast(string message)
        {
            Debug.Log("BabyIos ShowToast: " + message);
        }
    }
}
