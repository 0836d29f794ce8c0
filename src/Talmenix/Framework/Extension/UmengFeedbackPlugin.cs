/*
 * Launches an Android feedback screen by static calls into a Java plugin class, with every step
 * skipped inside the Unity editor.
 */
using UnityEngine;
using Talmenix.Framework.Extension;
namespace Talmenix.Framework.Extension
{
    public class UmengFeedbackPlugin
    {
        private static AndroidJavaClass PluginUmengFeedback;
        static UmengFeedbackPlugin()
        {
            // In the editor the field stays null, so each method repeats this check before using
            // it.
            if (Application.isEditor) return;
            PluginUmengFeedback = new AndroidJavaClass("com.lormevo.talmenix.plugins.PluginUmengFeedback");
        }
        private static void SetUpUmengFeedback(bool isDebugMode)
        {

            if (Application.isEditor) return;
            PluginUmengFeedback.CallStatic("setUpUmengFeedback", isDebugMode);
        }
        public static void StartFeedbackActivity(string appKey)
        {

            if (Application.isEditor) return;
            // Setup runs before every launch, with debug mode off.
            SetUpUmengFeedback(false);
            PluginUmengFeedback.CallStatic("startFeedbackActivity");
        }
    }
}
