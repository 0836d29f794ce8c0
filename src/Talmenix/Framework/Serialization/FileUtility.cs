using System.IO;

namespace Talmenix.Framework.Serialization
{
    /// <summary>
    /// 文件工具
    /// </summary>
    public class FileUtility
    {
        /// <summary>
        /// 写入文件, 文件夹不存在时先创建
        /// </summary>
        public static void WriteAllBytes(string path, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }
    }
}
