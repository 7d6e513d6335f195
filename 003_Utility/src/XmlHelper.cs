/*
 * Serialises objects to XML text and back with XmlSerializer. A plain StringWriter reports UTF-16,
 * which XmlSerializer writes into the XML declaration; the nested writer reports the given
 * encoding instead, so the declaration names it while the result is still an ordinary .NET string.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Utility
{
    public static class XmlHelper
    {
        public static string XmlSerialize(object obj, Encoding encoding)
        {
            using (var writer = new EncodingStringWriter(encoding))
            {
                // obj must not be null, since its runtime type picks the serializer.
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static T XmlDeserialize<T>(string xml, Encoding encoding)
        {
            // xml 已是按 encoding 解码后的文本，声明里的编码不再起作用
            using (var reader = new StringReader(xml))
            {
                // Throws InvalidOperationException when the root element or content does not match
                // T.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// 声明中写出指定编码的 StringWriter
        /// </summary>
        private class EncodingStringWriter : StringWriter
        {
            private readonly Encoding encoding;

            public EncodingStringWriter(Encoding encoding)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return encoding; }
            }
        }
    }
}
