/*
 * Writes an object as XML to a file, replacing any existing content; only public read-write
 * members are serialized.
 */
using System.IO;
using System.Xml.Serialization;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// XML 序列化
    /// </summary>
    public static class XmlHelper
    {
        public static void Save<T>(string path, T obj)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }
    }
}
