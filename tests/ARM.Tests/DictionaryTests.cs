/*
 * Checks the shipped dictionaries and the binary dictionary format. The fact walks every public
 * static field of Dictionaries, loads the file named after the field, and checks names, the codes
 * listed in Named, and parent links. It then compares the shipped Kladr file with the KladrSupport
 * zip resource. The theory, fed by DictionaryTypes, builds two records per type by reflection,
 * saves them with BinaryDicIO to a temporary file and reads them back. Each test instance owns one
 * temporary file and deletes it in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using ARMCore;
using MedStaff.ARM;
using MedStaff.ARM.Domain;
using Xunit;

namespace ARM.Tests
{
    public class DictionaryTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file. xUnit makes a new class instance for each
        /// test and each theory case, so no two cases share this file.
        /// </summary>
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
            // GetCustomAttribute returns null for a field without DictionaryAttribute, and reading
            // .Type then throws. Every public static field of Dictionaries must therefore carry
            // the attribute, here and in the fact below.
            return typeof(Dictionaries).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => new object[] { f.GetCustomAttribute<DictionaryAttribute>().Type });
        }

        /// <summary>
        /// Коды, которые называет код АРМа: сравнения в окнах карточки, Validator, ToolsWindow,
        /// DictionaryHelper, записи OldDataConverter и константы Domain
        /// </summary>
        private static readonly Dictionary<Type, long[]> Named = new Dictionary<Type, long[]>
        {
            { typeof(DocumentType), new[] { 9, DocumentType.Passport, DocumentType.TemporaryCertificate } },
            { typeof(EducationType), new long[] { 3, 4 } },
            { typeof(EducationInstitution), new long[] { 5000, 6000 } },
            { typeof(QualificationCategory), new[] { QualificationCategory.Higher, 999 } },
            { typeof(PositionType), new long[] { 1 } },
            { typeof(RegistrationType), new long[] { 2 } },
            { typeof(RecordTypeIn), new[] { RecordTypeIn.MoveInOrganization, 9 } },
            { typeof(RecordTypeInAdd), new long[] { 1, 2, 3, 4, 5 } },
            { typeof(RecordTypeMoveInOrg), new long[] { 1, 2 } },
            { typeof(RecordTypeOut), new long[] { 2, 3, 12 } },
            { typeof(RecordTypeOutDel), new long[] { 2, 3, 4, 6, 7, 8, 9 } },
            { typeof(RecordTypeMoveOutOrg), new long[] { 1, 2 } },
            { typeof(YesNo), new long[] { 1 } }
        };

        [Fact]
        public void ShippedDictionariesHoldTheEntriesArmNames()
        {
            foreach (FieldInfo member in typeof(Dictionaries).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                Type type = member.GetCustomAttribute<DictionaryAttribute>().Type;
                // The file is named after the field rather than the record type, so a field whose
                // name differs from its type still finds its file.
                List<DictionaryItem> items = new BinaryDicIO().Load(type, Path.Combine(Cards.ShippedFolder, member.Name + ".dic")).Cast<DictionaryItem>().ToList();

                Assert.NotEmpty(items);
                Assert.All(items, e => Assert.False(string.IsNullOrEmpty(e.Name)));
                long[] named;
                // Assert.Subset takes the superset first, so this passes when every named code
                // exists in the file, and extra entries are allowed. For example, EducationType
                // codes 1..5 pass against {3, 4}, but codes 1..3 fail on 4. Types without a Named
                // entry skip this check.
                if (Named.TryGetValue(type, out named))
                    Assert.Subset(new HashSet<long>(items.Select(e => e.ID)), new HashSet<long>(named));
                // Родитель записи иерархического справочника есть в нем же
                Assert.All(items.OfType<HierarchicalDictionaryItem>(), e => Assert.True(e.Parent == null || items.Any(p => p.ID == e.Parent), member.Name + " " + e.ID));
            }

            // КЛАДР - места набора KladrSupport (строки "код;имя;родитель;тип;уровень;индекс", типы - с отрицательным кодом)
            var sample = new List<string>();
            // Each resource line is split on ';' and keeps fields 0, 1, 2, 4 and 5. Field 3, the
            // type, is dropped, and lines whose code starts with '-' are skipped. For example,
            // "a;b;c;d;e;f" becomes "a;b;c;e;f".
            using (var zip = new ZipArchive(typeof(KLADRDictionary.KladrManager).Assembly.GetManifestResourceStream("KladrSupport.Kladr.zip")))
                foreach (ZipArchiveEntry entry in zip.Entries)
                    using (var reader = new StreamReader(entry.Open()))
                        sample.AddRange(reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(line => line.Split(';')).Where(f => !f[0].StartsWith("-"))
                            .Select(f => string.Join(";", f[0], f[1], f[2], f[4], f[5])));
            // The shipped entries are joined in the same field order, and string.Join writes a
            // null Parent or PostIndex as empty text. Both sides are sorted before comparing, so
            // file order does not matter, but counts and duplicates do.
            IEnumerable<string> kladr = Cards.Shipped<Kladr>().Select(k => string.Join(";", k.ID, k.Name, k.Parent, k.Level, k.PostIndex));
            Assert.Equal(sample.OrderBy(l => l), kladr.OrderBy(l => l));
        }

        /// <summary>
        /// Записываемые свойства записи справочника: у первой записи заполнены все, у второй - только код
        /// </summary>
        private static object Item(Type type, long id, bool filled)
        {
            // For a filled record, strings get the property name, the non-ASCII text «ёЁ» and the
            // id; numbers are offset by the id. With id 1, an int gets 11 and a long gets
            // 7700000000001. An unfilled record skips nullable properties and leaves strings null,
            // but numeric properties are still set.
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
                // In a filled record, any property type other than string, long, int or decimal
                // (or their nullable forms) fails here with the type and property name. A new
                // property type on a record class needs a branch above.
                Assert.True(value != null || !filled, type.Name + "." + p.Name + ": тип " + t.Name);
                p.SetValue(item, value);
            }
            // ID is left out of the loop and set last, so every record's code is exactly the id
            // passed in.
            type.GetProperty("ID").SetValue(item, id);
            return item;
        }

        [Theory]
        [MemberData(nameof(DictionaryTypes))]
        public void DictionaryFileKeepsEveryField(Type type)
        {
            // The list is a real List<type> built by reflection, so Save and Load see the concrete
            // generic type that the IsType check below expects.
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            list.Add(Item(type, 1, true));
            list.Add(Item(type, 2, false));
            var io = new BinaryDicIO();

            io.Save(type, list, _file);
            IList read = io.Load(type, _file);

            Assert.IsType(list.GetType(), read);
            Assert.Equal(2, read.Count);
            // Every writable property, ID included, is compared through Equals on boxed values.
            // Each number must therefore come back with both the same value and the same type.
            foreach (PropertyInfo p in type.GetProperties().Where(p => p.CanWrite))
            {
                Assert.Equal(p.GetValue(list[0]), p.GetValue(read[0]));
                Assert.Equal(p.GetValue(list[1]), p.GetValue(read[1]));
            }
        }
    }
}
