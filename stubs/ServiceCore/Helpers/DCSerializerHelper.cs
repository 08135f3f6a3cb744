// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ServiceCore.Helpers
{
    /// <summary>
    /// Чтение и запись объектов через DataContractSerializer в файлы, потоки и массивы байт.
    /// SerializeWithVersion пишет в корневой элемент атрибуты version, format и tool, которые
    /// читает XmlSerializerHelper.TryReadXmlVersion; DataContractSerializer при чтении их пропускает.
    /// </summary>
    public static class DCSerializerHelper
    {
        internal const string VersionAttribute = "version";
        internal const string FormatAttribute = "format";
        internal const string ToolAttribute = "tool";

        public static T Deserialize<T>(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Deserialize<T>(stream);
            }
        }

        /// <summary>
        /// Читает объект из потока; поток не закрывается.
        /// </summary>
        public static T Deserialize<T>(Stream stream)
        {
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false }))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
            }
        }

        public static void Serialize<T>(string fileName, T obj)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Пишет объект в поток; поток не закрывается.
        /// </summary>
        public static void Serialize<T>(Stream stream, T obj)
        {
            Write(stream, obj, null, null, null);
        }

        public static void SerializeWithVersion<T>(string fileName, T obj, string version, string format, string tool)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Write(stream, obj, version, format, tool);
            }
        }

        public static byte[] SerializeWithVersion<T>(T obj, string version, string format, string tool)
        {
            using (var stream = new MemoryStream())
            {
                Write(stream, obj, version, format, tool);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Сериализатор строится по фактическому типу объекта (для null - по объявленному),
        /// поэтому список, переданный как object, пишется и читается как List&lt;T&gt;.
        /// </summary>
        private static void Write<T>(Stream stream, T obj, string version, string format, string tool)
        {
            var serializer = new DataContractSerializer(obj == null ? typeof(T) : obj.GetType());
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
            using (var writer = XmlDictionaryWriter.CreateDictionaryWriter(XmlWriter.Create(stream, settings)))
            {
                serializer.WriteStartObject(writer, obj);
                if (version != null)
                    writer.WriteAttributeString(VersionAttribute, version);
                if (format != null)
                    writer.WriteAttributeString(FormatAttribute, format);
                if (tool != null)
                    writer.WriteAttributeString(ToolAttribute, tool);
                serializer.WriteObjectContent(writer, obj);
                serializer.WriteEndObject(writer);
            }
        }
    }
}
