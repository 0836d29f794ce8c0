using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Talmenix.Framework
{
    /// <summary>
    /// 苹果 plist (XML) 配置: 根 dict 的键值
    /// dict -> Dictionary&lt;string, object&gt;, array -> List&lt;object&gt;
    /// </summary>
    public class PList : Dictionary<string, object>
    {
        public void Load(byte[] data)
        {
            Clear();
            XDocument doc = XDocument.Load(new MemoryStream(data));
            foreach (var pair in ParseDict(doc.Root.Element("dict")))
            {
                Add(pair.Key, pair.Value);
            }
        }

        static Dictionary<string, object> ParseDict(XElement dict)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            List<XElement> items = dict.Elements().ToList();
            for (int i = 0; i + 1 < items.Count; i += 2)
            {
                result[items[i].Value] = Parse(items[i + 1]);
            }
            return result;
        }

        static object Parse(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "dict": return ParseDict(element);
                case "array": return element.Elements().Select(Parse).ToList();
                case "integer": return long.Parse(element.Value, CultureInfo.InvariantCulture);
                case "real": return double.Parse(element.Value, CultureInfo.InvariantCulture);
                case "true": return true;
                case "false": return false;
                case "date": return DateTime.Parse(element.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                default: return element.Value;
            }
        }
    }
}
