using UnityEngine;
using Talmenix.Framework.Android;
using Talmenix.Framework.Extension;

/// <summary>
/// 平台接口: 设备(安卓)上调用 Java 插件, 编辑器下由引擎回答, 需要设备的操作只打印日志
/// </summary>
public class BabySystem
{
    const string PluginBaby = "com.lormevo.talmenix.plugins.PluginBaby";

    static bool IsDevice
    {
        get { return !Application.isEditor && Application.platform == RuntimePlatform.Android; }
    }

    /// <summary>
    /// 调用设备插件的方法, 编辑器下只打印
    /// </summary>
    internal static void CallPlugin(string method, params object[] args)
    {
        Debug.Log("BabySystem " + method + "(" + string.Join(", ", args) + ")");
        if (IsDevice)
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass(PluginBaby))
            {
                plugin.CallStatic(method, args);
            }
        }
    }

    public static bool IsPortrait
    {
        get { return Screen.height > Screen.width; }
    }
    /// <summary>
    /// 安卓包: 除 iOS 外都是(编辑器即安卓工程的编辑器)
    /// </summary>
    public static bool BABY_IS_AND
    {
        get { return !BABY_IS_IOS; }
    }
    public static bool BABY_IS_IOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }
    /// <summary>
    /// 编辑器下为调试版
    /// </summary>
    public static bool isDebugBuild
    {
        get { return Application.isEditor; }
    }
    public static string bundleIdentifier
    {
        get { return Application.identifier; }
    }
    public static string applicationIdentifier
    {
        get { return Application.identifier; }
    }
    public static string productName
    {
        get { return Application.productName; }
    }
    public static NetworkReachability internetReachability
    {
        get { return Application.internetReachability; }
    }

    /// <summary>
    /// 系统语言: zh 简体中文, zht 繁体中文, ar 阿拉伯语, 其它 en
    /// </summary>
    public static string GetLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                return "zh";
            case SystemLanguage.ChineseTraditional:
                return "zht";
            case SystemLanguage.Arabic:
                return "ar";
            default:
                return "en";
        }
    }

    /// <summary>
    /// 友盟渠道号(应用元数据 UMENG_CHANNEL), 编辑器下为空
    /// </summary>
    public static string GetUmengChanel()
    {
        return IsDevice ? ApplicationMetaData.GetString("UMENG_CHANNEL") : string.Empty;
    }

    /// <summary>
    /// SD 卡上的 Talmenix 文件夹, 没有 SD 卡时为空
    /// </summary>
    public static string GetSDCardTalmenixPath()
    {
        string root = Talmenix.Framework.Android.Environment.GetExternalStorageDirectory();
        return string.IsNullOrEmpty(root) ? string.Empty : root + "/Talmenix";
    }

    #region 钥匙串
    public static string GetKeychainValue(string key)
    {
        if (!IsDevice)
        {
            return string.Empty;
        }
        using (AndroidJavaClass plugin = new AndroidJavaClass(PluginBaby))
        {
            return plugin.CallStatic<string>("getKeychainValue", key);
        }
    }
    public static void SetKeychainValue(string key, string value)
    {
        CallPlugin("setKeychainValue", key, value);
    }
    public static void DeleteKeychain(string key)
    {
        CallPlugin("deleteKeychain", key);
    }
    #endregion

    #region 统计
    public static void Event(string eventId, string label)
    {
        CallPlugin("event", eventId, label);
    }
    public static void EventCount(string eventId, string label)
    {
        CallPlugin("eventCount", eventId, label);
    }
    #endregion

    /// <summary>
    /// 家长验证
    /// </summary>
    public static void ShowVerify(VerifyType type)
    {
        CallPlugin("showVerify", type.ToString());
    }
    public static void MailTo(string to, string subject, string body, string[] attachments)
    {
        CallPlugin("mailTo", to, subject, body, attachments);
    }
    /// <summary>
    /// 打开应用市场, id 为空时打开本应用
    /// </summary>
    public static void OpenMarket(string id)
    {
        SystemPlugin.LaunchMarket(string.IsNullOrEmpty(id) ? bundleIdentifier : id);
    }
    public static void OpenAppleStoreScore()
    {
        CallPlugin("openAppleStoreScore");
    }
    public static void PlayVideoList(string list)
    {
        CallPlugin("playVideoList", list);
    }
    public static void AddWebView(string url, string title, string param)
    {
        CallPlugin("addWebView", url, title, param);
    }
    public static void RemoveWebViewFromGame()
    {
        CallPlugin("removeWebViewFromGame");
    }
}
