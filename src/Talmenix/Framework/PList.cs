using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Talmenix.Framework
{
    /// <summary>
    /// 苹果 plist (XML) 配置: 根 dict 的键值, dict -> Dictionary&lt;string, object&gt;, 其它 -> 字符串
    /// </summary>
    public class PList : Dictionary<string, object>
    {
        public void Load(byte[] data)
        {
            ParseDict(XDocument.Load(new MemoryStream(data)).Root.Element("dict"), this);
        }

        static Dictionary<string, object> ParseDict(XElement dict, Dictionary<string, object> result)
        {
            List<XElement> items = dict.Elements().ToList();
            for (int i = 0; i + 1 < items.Count; i += 2)
            {
                XElement value = items[i + 1];
                result[items[i].Value] = value.Name.LocalName == "dict" ? ParseDict(value, new Dictionary<string, object>()) : value.Value;
            }
            return result;
        }
    }
}
