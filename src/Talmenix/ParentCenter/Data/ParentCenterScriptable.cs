/*
 * Holds the parent-center settings asset: sex and age descriptions, time lists, traffic weights
 * and group join details. On first access, Instance loads the asset from Resources, picks the
 * portrait or landscape folder from BabySystem.IsPortrait, and caches it. MaxAge scans the age
 * list, and BabyDataTraffic converts its unit fields to a byte count.
 */
using UnityEngine;
using System.Collections.Generic;
using Talmenix.ParentCenter.Core;

namespace Talmenix.ParentCenter.Data
{
    /// <summary>
    /// 家长中心的配置文件
    /// </summary>
    public class ParentCenterScriptable:ScriptableObject
    {
        static ParentCenterScriptable instance;
        /// <summary>
        /// 年龄配置
        /// </summary>
        public string BoyDescription = "小王子";
        public string GirlDescription = "小公主";
        public List<BabyAgeDescription> Age;
        /// <summary>
        /// 睡眠时间配置
        /// </summary>
        public List<PCTimeScriptable> SleepTime;
        /// <summary>
        /// 唤醒时间配置
        /// </summary>
        public List<PCTimeScriptable> WakeTime;
        /// <summary>
        /// 静止状态延迟配置
        /// </summary>
        public PCTime RestDelay;
        /// <summary>
        /// 休息间隔配置
        /// </summary>
        public List<PCTimeScriptable> RestInterval;
        /// <summary>
        /// 数据流量的权重区间配置
        /// </summary>
        public List<BabyDataTraffic> DataTraffic;

        /// <summary>
        /// 加入官方群的QQ号配置
        /// </summary>
        public string QQNumber;

        /// <summary>
        /// 加入群的URl
        /// </summary>
        public string QQURL;

        public static ParentCenterScriptable Instance
        {
            get { 
                // The orientation is read only while nothing is cached, and a failed load leaves
                // null, so the next access tries again.
                if (instance == null)
                {
					if (!BabySystem.IsPortrait) {
						instance = Resources.Load<ParentCenterScriptable> ("ParentCenter/ScriptableObject/ParentCenterSetting");
					} 
					else {
						instance = Resources.Load<ParentCenterScriptable> ("ParentCenterPortrait/ScriptableObject/ParentCenterSetting");
					}
                }
                return instance;
            }
        }

        /// <summary>
        /// 最大年龄<///summary>
        public int MaxAge()
        {
            // Seeds the search with the first entry, so the list needs at least one element and an
            // empty list throws. For example, ages 3, 1, 5 give 5.
            int maxage = Age[0].Age;
            //这样循环是为了可以让配置表的配置数据不按照规则
            for (int i = 1; i < Age.Count; i++)
            {
                if (maxage < Age[i].Age)
                {
                    maxage = Age[i].Age;
                }
            }
            return maxage;
        }
    }

    /// <summary>
    /// 数据流量的权重区间<///summary>
    [System.SerializableAttribute]
    public struct BabyDataTraffic
    {
        public long Byte;
        public long KB;
        public long MB;
        public long GB;

        public long GetByteSize()
        {
            // Nested form of Byte + KB*1024 + MB*1024^2 + GB*1024^3. For KB = 1 and MB = 2, the
            // inner sum is 1 + 2*1024 = 2049, and times 1024 that gives 2098176 bytes.
            long sm =  Byte + (KB + (MB + GB* 1024) *1024) * 1024;
            return sm;
        }

    }
}
