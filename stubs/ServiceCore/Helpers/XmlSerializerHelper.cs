// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ServiceCore.Helpers
{
    /// <summary>
    /// Чтение файлов XmlSerializer (формат прежних версий) и атрибутов версии корневого элемента.
    /// </summary>
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// Читает объект XmlSerializer'ом с заданным пространством имен по умолчанию (так пишет
        /// прежняя программа: new XmlSerializer(typeof(List&lt;T&gt;), "Employee")).
        /// </summary>
        public static T Deserialize<T>(string fileName, string defaultNamespace)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (T)new XmlSerializer(typeof(T), defaultNamespace).Deserialize(stream);
            }
        }

        /// <summary>
        /// Читает атрибуты version и tool корневого элемента файла. Отсутствующий атрибут дает null.
        /// Возвращает false, если файл не удалось прочитать как XML до корневого элемента.
        /// </summary>
        public static bool TryReadXmlVersion(string fileName, out string version, out string tool)
        {
            version = null;
            tool = null;
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = XmlReader.Create(stream))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element)
                        return false;
                    version = reader.GetAttribute(DCSerializerHelper.VersionAttribute);
                    tool = reader.GetAttribute(DCSerializerHelper.ToolAttribute);
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
