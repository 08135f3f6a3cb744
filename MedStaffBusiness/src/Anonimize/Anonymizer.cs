/*
 * Hashes the personal strings of employees in place by walking, through reflection, only the
 * properties marked with BarCode. A marked string with Encode set is replaced by Crypto.getMd5Hash
 * of its value. Marked properties of type List or Class are entered recursively, so nested records
 * are covered as deep as the markings go.
 */
namespace MedStaff.Anonimize
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using MedStaff.Domain;
    using MedStaff.Domain.Utils;
    using MedStaffBusiness;

    /// <summary>
    /// Обезличивание сотрудников перед выгрузкой
    /// </summary>
    public static class Anonymizer
    {
        /// <summary>
        /// Заменяет персональные строки (BarCode с признаком Encode) их хэшем MD5,
        /// так что одинаковые значения остаются одинаковыми
        /// </summary>
        public static void Anonimize(List<Employee> employees)
        {
            foreach (Employee employee in employees)
            {
                AnonimizeObject(employee);
            }
        }

        private static void AnonimizeObject(object item)
        {
            foreach (PropertyInfo prop in item.GetType().GetProperties())
            {
                BarCode b = (BarCode)Attribute.GetCustomAttribute(prop, typeof(BarCode));
                if (b == null)
                {
                    continue;
                }
                object value = prop.GetValue(item, null);
                if (value == null)
                {
                    continue;
                }
                if (b.Encode && value is string)
                {
                    // Empty strings are left as they are, so an empty field does not turn into a
                    // non-empty hash.
                    if (((string)value).Length > 0)
                    {
                        prop.SetValue(item, Crypto.getMd5Hash((string)value), null);
                    }
                }
                else if (b.Type == ElementType.List)
                {
                    // Each element is processed by the BarCode markings on its own properties.
                    foreach (object element in (IList)value)
                    {
                        AnonimizeObject(element);
                    }
                }
                else if (b.Type == ElementType.Class)
                {
                    AnonimizeObject(value);
                }
            }
        }
    }
}
