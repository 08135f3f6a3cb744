using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ARMCore;
using MedStaff.ARM;
using Xunit;

namespace ARM.Tests
{
    public class DictionaryTests : IDisposable
    {
        private readonly string _file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Типы записей всех справочников АРМа (перечисление Dictionaries)
        /// </summary>
        public static IEnumerable<object[]> DictionaryTypes()
        {
            return typeof(Dictionaries).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => new object[] { f.GetCustomAttribute<DictionaryAttribute>().Type });
        }

        /// <summary>
        /// Записываемые свойства записи справочника: у первой записи заполнены все, у второй - только код
        /// </summary>
        private static object Item(Type type, long id, bool filled)
        {
            object item = Activator.CreateInstance(type);
            foreach (PropertyInfo p in type.GetProperties().Where(p => p.CanWrite && p.Name != "ID"))
            {
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (!filled && p.PropertyType != t)
                    continue;
                object value = t == typeof(string) ? (object)(filled ? p.Name + " «ёЁ» " + id : null)
                    : t == typeof(long) ? 7700000000000L + id
                    : t == typeof(int) ? (object)(int)(10 + id)
                    : t == typeof(decimal) ? (object)(7700000000000m + id)
                    : null;
                Assert.True(value != null || !filled, type.Name + "." + p.Name + ": тип " + t.Name);
                p.SetValue(item, value);
            }
            type.GetProperty("ID").SetValue(item, id);
            return item;
        }

        [Theory]
        [MemberData(nameof(DictionaryTypes))]
        public void DictionaryFileKeepsEveryField(Type type)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            list.Add(Item(type, 1, true));
            list.Add(Item(type, 2, false));
            var io = new BinaryDicIO();

            io.Save(type, list, _file);
            IList read = io.Load(type, _file);

            Assert.IsType(list.GetType(), read);
            Assert.Equal(2, read.Count);
            foreach (PropertyInfo p in type.GetProperties().Where(p => p.CanWrite))
            {
                Assert.Equal(p.GetValue(list[0]), p.GetValue(read[0]));
                Assert.Equal(p.GetValue(list[1]), p.GetValue(read[1]));
            }
        }
    }
}
