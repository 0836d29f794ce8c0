using System;
using UnityEngine;
using Talmenix.Framework.Android;
using Talmenix.Framework.Android.Callbacks;
using Talmenix.Framework.Extension;

namespace Talmenix.ParentCenter.Events
{
    /// <summary>
    /// 检查更新：编辑器里没有更新，安卓上通过更新插件
    /// </summary>
    public static class PCCheckUpdate
    {
        const string NoUpdate = "当前已是最新版本";
        const string HaveUpdate = "发现新版本，是否更新？";

        public static void CheckUpdate(Action<string, bool> callback)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                callback(NoUpdate, false);
                return;
            }
            AndroidJavaObject packageInfo = Activity.currentActivity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", BabySystem.bundleIdentifier, 0);
            AppUpdatePlugin.GetUpdateInfo(BabySystem.bundleIdentifier, packageInfo.Get<int>("versionCode"), ApplicationMetaData.GetString("UMENG_APPKEY"),
                BabySystem.GetUmengChanel(), AppUpdatePlugin.Platform.Auto, new UpdateListener(callback));
        }

        /// <summary>
        /// 更新插件的回调：有地址即有更新
        /// </summary>
        class UpdateListener : APPUpdateListener
        {
            Action<string, bool> callback;

            public UpdateListener(Action<string, bool> callback)
            {
                this.callback = callback;
            }

            public override void onCheckComplete(string url)
            {
                base.onCheckComplete(url);
                bool haveUpdate = !string.IsNullOrEmpty(url);
                ThreadHelper.QueueOnMainThread(() => callback(haveUpdate ? HaveUpdate : NoUpdate, haveUpdate));
            }
        }
    }
}
