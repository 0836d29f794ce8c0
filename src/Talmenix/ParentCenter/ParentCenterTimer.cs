using UnityEngine;

namespace Talmenix.ParentCenter
{
    /// <summary>
    /// 家长中心的计时器
    /// </summary>
    public class ParentCenterTimer : MonoBehaviour
    {
        /// <summary>
        /// 是否正在休息（闹钟、小百合）
        /// </summary>
        public bool isRestting;
    }
}
