using System.IO;
using System.Xml.Serialization;

namespace Talmenix.Framework.Serialization
{
    /// <summary>
    /// XML 序列化工具
    /// </summary>
    public class XmlUtility
    {
        public static T DeserializeXml<T>(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
