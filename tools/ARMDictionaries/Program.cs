/*
 * Groups the lines of Dictionaries.txt into sections keyed by their bracketed header. For each
 * marked member of Dictionaries, it fills a list of the attribute's type from the section with the
 * same name as the member. The first row of a section names the properties, and each later row
 * supplies values in that column order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ARMCore;
using MedStaff.ARM;

namespace ARMDictionaries
{
    /// <summary>
    /// Пишет через BinaryDicIO.Save файл &lt;член&gt;.dic для каждого члена Dictionaries с атрибутом
    /// [Dictionary] из его раздела в Dictionaries.txt; аргумент - папка этого файла, туда же пишутся .dic.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var sections = new Dictionary<string, List<string[]>>();
            // This stays null until the first header line, so a data line before any header
            // throws.
            List<string[]> rows = null;
            foreach (string line in File.ReadAllLines(Path.Combine(args[0], "Dictionaries.txt")))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                // Duplicate section names make Add throw.
                if (line.StartsWith("["))
                    sections.Add(line.Trim('[', ']'), rows = new List<string[]>());
                else
                    rows.Add(line.Split(';'));
            }

            var io = new BinaryDicIO();
            foreach (FieldInfo member in typeof(Dictionaries).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DictionaryAttribute attribute = member.GetCustomAttribute<DictionaryAttribute>();
                if (attribute == null)
                    continue;
                // The indexer throws if no section has the member's name.
                List<string[]> section = sections[member.Name];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(attribute.Type));
                // Row 0 holds the property names, so it is skipped.
                foreach (string[] row in section.Skip(1))
                {
                    object item = Activator.CreateInstance(attribute.Type);
                    for (int i = 0; i < row.Length; i++)
                    {
                        // An empty cell leaves the property at its default.
                        if (row[i].Length == 0)
                            continue;
                        PropertyInfo property = attribute.Type.GetProperty(section[0][i]);
                        // A property of type int? receives "5" converted to int 5.
                        Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(item, Convert.ChangeType(row[i], type, CultureInfo.InvariantCulture));
                    }
                    list.Add(item);
                }
                io.Save(attribute.Type, list, Path.Combine(args[0], member.Name + ".dic"));
                Console.WriteLine("{0}.dic: {1}", member.Name, list.Count);
            }
        }
    }
}
