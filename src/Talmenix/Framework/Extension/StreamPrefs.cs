using System.Collections.Generic;
using Talmenix.Framework.Serialization;
using UnityEngine;

namespace Talmenix.Framework.Extension
{
    /// <summary>
    /// 保存在 persistentDataPath 下文件里的键值存储(编辑器下代替钥匙串)
    /// 每次修改都写入文件
    /// </summary>
    public class StreamPrefs
    {
        static Dictionary<string, string> _dictionary;
        static Dictionary<string, string> dictionary
        {
            get
            {
                if (_dictionary == null)
                {
                    _dictionary = BinaryUtility.DeserializeBinary<Dictionary<string, string>>(path) ?? new Dictionary<string, string>();
                }
                return _dictionary;
            }
        }
        static string path { get { return Application.persistentDataPath + "/StreamPrefs"; } }

        public static void SetString(string key, string value)
        {
            dictionary[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            dictionary.Remove(key);
            Save();
        }

        public static void Save()
        {
            FileUtility.WriteAllBytes(path, BinaryUtility.SerializeBinary(dictionary));
        }
    }
}
