/*
 * Loads a plist of per-language exit tips once, in the static constructor, and returns the entry
 * whose key equals the current language.
 */
using Talmenix.Framework;
using Talmenix.Framework.Extension;
using UnityEngine;

namespace Talmenix.Framework
{
    public class EscapeTipManager
    {
        private static PList plist;

        static EscapeTipManager()
        {
            plist = new PList ();
            plist.Load (Resources.Load<TextAsset> ("配置/退出提示").bytes);
        }

        public static string GetTip()
        {
            var language = BabySystem.GetLanguage ();
            // A non-string value yields null; when no key matches, an empty string is returned.
            foreach (var pair in plist) 
            {
                if(language == pair.Key)
                {
                    return pair.Value as string;
                }
            }
            return string.Empty;
        }

    }
}
