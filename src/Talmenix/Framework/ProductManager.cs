/*
 * Loads a product-name plist once, from a primary resource or a fallback, and answers queries
 * about the entry for BabySystem.productName. That entry is a dictionary: GetSupportLanguages
 * lists its keys, and GetProductName picks a value by channel key, then by language key, then
 * falls back to the application's name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Talmenix.Framework;
using Talmenix.Framework.Extension;
using UnityEngine;

namespace Talmenix.Framework
{
    public class ProductManager
    {
        private static PList plist;
        static ProductManager()
        {
            plist = new PList ();
            TextAsset config = Resources.Load<TextAsset> ("产品名配置");
            // Resources.Load returns null for a missing asset, so the second path is tried.
            if (config == null) 
            {
                config = Resources.Load<TextAsset> ("配置/产品名");
            }
            plist.Load (config.bytes);
        }
        public static List<string> GetSupportLanguages()
        {
            List<string> languages = new List<string>();

            if (plist.ContainsKey(BabySystem.productName))
            {
                Dictionary<string, object> product = plist[BabySystem.productName] as Dictionary<string, object>;
                foreach (var pair in product)
                {
                    // IsMatch is unanchored, so any key containing A and three digits, such as
                    // A001 or XA1234, is left out.
                    if (Regex.IsMatch(pair.Key, @"A[0-9]{3}")) continue;
                    languages.Add(pair.Key);
                }
            }

            return languages;
        }

        public static string GetProductName(string language)
        {
            if (plist.ContainsKey(BabySystem.productName))
            {
                Dictionary<string, object> product = plist[BabySystem.productName] as Dictionary<string, object>;
                foreach (var pair in product)
                {
                    // A key equal to the channel wins over the language key even when both exist.
                    if(pair.Key == BabySystem.GetUmengChanel())
                    {
                        return pair.Value as string;
                    }
                }
                foreach (var pair in product)
                {
                    if (pair.Key == language)
                    {
                        return pair.Value as string;
                    }
                }
            }
            // Reached when the product is absent or no key matches.
            return Application.productName;
        }
    }
}
