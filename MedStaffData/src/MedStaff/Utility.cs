using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace MedStaff
{
    /// <summary>
    /// Вспомогательные функции: копирование объектов и коды территорий КЛАДР
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Глубокая копия сериализуемого объекта (через двоичную сериализацию)
        /// </summary>
        public static T Duplicate<T>(T source)
        {
            if (source == null)
            {
                return default(T);
            }
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Значения списка без повторов, в порядке первого появления
        /// </summary>
        public static IEnumerable<long> GetUniques(List<long> list)
        {
            return list.Distinct();
        }

        /// <summary>
        /// Код (ID) элемента КЛАДР или субъекта РФ; 0, если элемента нет
        /// </summary>
        public static long GetTerritoryID<T>(object value)
        {
            return GetCode(value, "ID");
        }

        /// <summary>
        /// Код родителя элемента КЛАДР; 0, если элемента или родителя нет
        /// </summary>
        public static long GetParentTerritoryID<T>(object value)
        {
            return GetCode(value, "Parent");
        }

        private static long GetCode(object value, string propertyName)
        {
            if (value == null)
            {
                return 0;
            }
            var property = value.GetType().GetProperty(propertyName);
            object code = property != null ? property.GetValue(value, null) : null;
            return code != null ? Convert.ToInt64(code) : 0;
        }
    }
}
