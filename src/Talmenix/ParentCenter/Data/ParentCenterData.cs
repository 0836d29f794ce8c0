using UnityEngine;
using Talmenix.ParentCenter.Core;

namespace Talmenix.ParentCenter.Data
{
    /// <summary>
    /// 家长中心的数据，保存在PlayerPrefs中
    /// </summary>
    public static class ParentCenterData
    {
        /// <summary>
        /// 宝宝年龄，0为未设置
        /// </summary>
        public static int BabyAge
        {
            get { return PlayerPrefs.GetInt("ParentCenter_BabyAge", 0); }
            set { PlayerPrefs.SetInt("ParentCenter_BabyAge", value); }
        }

        /// <summary>
        /// 宝宝性别，-1为未设置
        /// </summary>
        public static BabySex BabySex
        {
            get { return (BabySex)PlayerPrefs.GetInt("ParentCenter_BabySex", -1); }
            set { PlayerPrefs.SetInt("ParentCenter_BabySex", (int)value); }
        }

        /// <summary>
        /// 宝宝小名
        /// </summary>
        public static string BabyName
        {
            get { return PlayerPrefs.GetString("ParentCenter_BabyName", string.Empty); }
            set { PlayerPrefs.SetString("ParentCenter_BabyName", value); }
        }

        /// <summary>
        /// 是否开启流量检查
        /// </summary>
        public static bool OpenTrafficCheck
        {
            get { return PlayerPrefs.GetInt("ParentCenter_OpenTrafficCheck", 0) == 1; }
            set { PlayerPrefs.SetInt("ParentCenter_OpenTrafficCheck", value ? 1 : 0); }
        }

        /// <summary>
        /// 流量上限（字节）
        /// </summary>
        public static long MaxDataTraffic
        {
            get { return long.Parse(PlayerPrefs.GetString("ParentCenter_MaxDataTraffic", "0")); }
            set { PlayerPrefs.SetString("ParentCenter_MaxDataTraffic", value.ToString()); }
        }

        /// <summary>
        /// 已使用的流量（字节）
        /// </summary>
        public static long CurrentUsedByte
        {
            get { return long.Parse(PlayerPrefs.GetString("ParentCenter_CurrentUsedByte", "0")); }
        }

        /// <summary>
        /// 已使用的流量（文字）
        /// </summary>
        public static string CurrentUsetDataTraffic
        {
            get { return DataTrafficToString(CurrentUsedByte); }
        }

        /// <summary>
        /// 休息间隔
        /// </summary>
        public static PCTime RestInterval
        {
            get { return PCTime.Parse(PlayerPrefs.GetString("ParentCenter_RestInterval", "0")); }
            set { PlayerPrefs.SetString("ParentCenter_RestInterval", value.ToString("HH:MM:SS")); }
        }

        /// <summary>
        /// 按宝宝年龄从配置中取建议的休息间隔
        /// </summary>
        public static PCTime GetSuggessInterval()
        {
            foreach (PCTimeScriptable interval in ParentCenterScriptable.Instance.RestInterval)
            {
                if (interval.Age == BabyAge)
                {
                    return interval.Time;
                }
            }
            return new PCTime();
        }

        /// <summary>
        /// 流量转文字，如 20MB、1GB
        /// </summary>
        public static string DataTrafficToString(long traffic)
        {
            if (traffic >= 1024L * 1024 * 1024)
            {
                return (traffic / (1024.0 * 1024 * 1024)).ToString("0.##") + "GB";
            }
            if (traffic >= 1024 * 1024)
            {
                return (traffic / (1024.0 * 1024)).ToString("0.##") + "MB";
            }
            if (traffic >= 1024)
            {
                return (traffic / 1024.0).ToString("0.##") + "KB";
            }
            return traffic + "B";
        }
    }
}
