// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;
using System.Linq;
using System.Reflection;

namespace ServiceCore.Extensions.Reflection
{
    /// <summary>
    /// Расширения для работы с метаданными.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Возвращает первый атрибут сборки типа T или null, если его нет.
        /// </summary>
        public static T GetAttribute<T>(this Assembly assembly, bool inherit) where T : Attribute
        {
            return assembly.GetCustomAttributes(typeof(T), inherit).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Возвращает текст атрибута ServiceCore.DescriptionAttribute поля или null, если атрибута нет.
        /// </summary>
        public static string GetObjectDescription(this FieldInfo field)
        {
            var attribute = field.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>().FirstOrDefault();
            return attribute == null ? null : attribute.Description;
        }

        /// <summary>
        /// Возвращает имя поля, как оно объявлено в коде.
        /// </summary>
        public static string GetObjectName(this FieldInfo field)
        {
            return field.Name;
        }

        /// <summary>
        /// Возвращает поля значений перечисления в порядке объявления.
        /// </summary>
        public static FieldInfo[] GetEnumFields(this Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static);
        }
    }
}
