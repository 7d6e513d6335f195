using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Utility
{
    public static class XmlHelper
    {
        public static string XmlSerialize(object obj, Encoding encoding)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding, Indent = false }))
                {
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                }
                return encoding.GetString(stream.ToArray());
            }
        }

        public static T XmlDeserialize<T>(string xml, Encoding encoding)
        {
            // xml 已是按 encoding 解码后的文本，声明里的编码不再起作用
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
