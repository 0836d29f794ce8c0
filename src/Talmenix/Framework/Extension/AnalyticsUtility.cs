namespace Talmenix.Framework.Extension
{
    /// <summary>
    /// 统计事件
    /// </summary>
    public class AnalyticsUtility
    {
        public static void Event(string eventId, string key, string value)
        {
            BabySystem.CallPlugin("analyticsEvent", eventId, key, value);
        }
    }
}
