using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Talmenix.Framework.Serialization
{
    /// <summary>
    /// 二进制序列化工具
    /// </summary>
    public class BinaryUtility
    {
        public static byte[] SerializeBinary(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 从文件反序列化, 文件不存在时返回默认值; 给了 binder 时只还原它允许的类型
        /// </summary>
        public static T DeserializeBinary<T>(string path, SerializationBinder binder = null)
        {
            if (!File.Exists(path))
            {
                return default(T);
            }
            return DeserializeBinary<T>(File.ReadAllBytes(path), binder);
        }

        public static T DeserializeBinary<T>(byte[] data, SerializationBinder binder = null)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return (T)new BinaryFormatter { Binder = binder }.Deserialize(stream);
            }
        }
    }
}
