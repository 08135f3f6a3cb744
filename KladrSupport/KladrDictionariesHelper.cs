using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace KladrSupport
{
    /// <summary>
    /// Справочники КЛАДР, встроенные в сборку: Dictionaries\*.xml как KladrSupport.Dictionaries.&lt;имя&gt;.xml
    /// </summary>
    public static class KladrDictionariesHelper
    {
        /// <summary>
        /// Загружает справочник из встроенного ресурса; если ресурса нет, список не меняется
        /// </summary>
        public static void Load<T>(ref List<T> list, string manifestName)
        {
            using (Stream stream = typeof(KladrDictionariesHelper).Assembly.GetManifestResourceStream(manifestName))
            {
                if (stream == null)
                {
                    return;
                }
                XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
                list = (List<T>)serializer.Deserialize(stream);
            }
        }
    }
}
