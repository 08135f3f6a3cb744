using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Ресурсы пользователя, встроенные в сборку словарей
    /// </summary>
    public static class UserResources
    {
        /// <summary>
        /// Справочники: XML-файлы Dictionaries\*.xml, встроенные как MedStaff.Dictionaries.&lt;имя&gt;.xml
        /// </summary>
        public static class Dictionaries
        {
            /// <summary>
            /// Загружает справочник из встроенного ресурса; false, если ресурса нет или он не читается
            /// </summary>
            public static bool Load<T>(out List<T> list, string manifestName)
            {
                list = null;
                try
                {
                    using (Stream stream = typeof(UserResources).Assembly.GetManifestResourceStream(manifestName))
                    {
                        if (stream == null)
                        {
                            return false;
                        }
                        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
                        list = (List<T>)serializer.Deserialize(stream);
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // XmlSerializer сообщает так об ошибке в XML
                    return false;
                }
            }
        }
    }
}
