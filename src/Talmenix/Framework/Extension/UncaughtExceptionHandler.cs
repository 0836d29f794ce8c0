/*
 * Saves the preference stores when the app crashes, and in debug builds also mails the crash
 * message. RegisterCrashHandler passes a proxy instance to a Java crash handler, which calls
 * onUncaughtException on it; that forwards to the static CrashHandler.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Talmenix.Framework.Extension
{
    public class UncaughtExceptionHandler : AndroidJavaProxy
    {
        private delegate void StrDelegate(string str);
        [DllImport("__Internal")]
        private static extern void _registerCrashHandler(IntPtr functionPointer);

        public UncaughtExceptionHandler() : base("com.lormevo.talmenix.CrashHandler$UncaughtExceptionListener") { }

        public void onUncaughtException(string message)
        {
            CrashHandler(message);
        }

        /// <summary>
        /// Being static and carrying this attribute lets an AOT build use it as a native callback
        /// matching StrDelegate.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(StrDelegate))]
        static void CrashHandler(string message)
        {
            KeychainPrefs.Save();
            StreamPrefs.Save();
            if (BabySystem.isDebugBuild)
            {
                BabySystem.MailTo("developer@mail.example", "崩溃报告", message, null);
            }
        }

        public static void RegisterCrashHandler()
        {
            if (Application.isEditor) return;
            // With no current activity, no handler is installed.
            if (Talmenix.Framework.Android.Activity.currentActivity != null)
            {
                var handle = new AndroidJavaClass("com.lormevo.talmenix.CrashHandler");
                handle.CallStatic("registerCrashHandler", new UncaughtExceptionHandler());
            }
        }
    }
}
