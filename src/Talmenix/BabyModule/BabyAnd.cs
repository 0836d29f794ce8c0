namespace Talmenix.BabyModule
{
    /// <summary>
    /// 安卓平台接口
    /// </summary>
    public class BabyAnd
    {
        /// <summary>
        /// 打开链接(推荐应用: 包名, 应用名, 来源位置)
        /// </summary>
        public static void OpenLink(string url, bool market, string packageName, string appName, string from, int type)
        {
            BabySystem.CallPlugin("openLink", url, market, packageName, appName, from, type);
        }
        /// <summary>
        /// 在应用内打开网页
        /// </summary>
        public static void OpenLocalLink(string url, bool landscape)
        {
            BabySystem.CallPlugin("openLocalLink", url, landscape);
        }
    }
}
