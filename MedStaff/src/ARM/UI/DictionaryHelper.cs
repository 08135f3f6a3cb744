/*
 * Configures the dictionary selectors. Prepare looks up DictionaryInfo entries by short type name
 * and sets which nodes are selectable and how a value is shown as text. It then installs the
 * dictionary ID validation rule. The text converters walk a value's parent chain in the loaded
 * list to build a full path. The validator dispatches on the value's runtime type to
 * VerifyDictionary_ methods found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MedStaff.ARM.Domain;
using ARMCore.UI.Controls;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Вспомогательный класс для работы со справочниками.
    /// </summary>
    public static class DictionaryHelper
    {
        private static DictionaryInfo GetDictionaryInfo<T>()
        {
            return DictionaryStore.Instance[typeof(T).Name];
        }

        private static DictionaryInfo GetDictionaryInfo(Type type)
        {
            return DictionaryStore.Instance[type.Name];
        }

        /// <summary>
        /// Подготовка настроек элементов управления выбора справочников, используемых в приложении.
        /// </summary>
        public static void Prepare()
        {
            DictionaryInfo dictionary = GetDictionaryInfo<CertificateSpeciality>();
            // Only nodes with a parent are selectable, so root entries of this hierarchy cannot be
            // chosen.
            dictionary.NodeCanBeSelected = e => e != null && (e as ARMCore.IHierarchicalDictionary).ParentID != null;

            dictionary = GetDictionaryInfo<EducationInstitution>();
            dictionary.NodeCanBeSelected = e =>
            {
                if (e == null)
                    return false;
                var x = e as ARMCore.IHierarchicalDictionary;
                // Besides any non-root node, the items with IDs 5000 and 6000 are selectable even
                // when they are roots.
                return x.ItemID == 5000L ||
                    x.ItemID == 6000L ||
                    x.ParentID != null;
            };

            dictionary = GetDictionaryInfo<Kladr>();
            dictionary.ValueTextConverter = x => KladrDictionaryConverter(x as Kladr);

            dictionary = GetDictionaryInfo<Post>();
            dictionary.ValueTextConverter = x => HierarchicalDictionaryConverter<Post>(x);

            dictionary = GetDictionaryInfo<Subdivision>();
            dictionary.ValueTextConverter = x => HierarchicalDictionaryConverter<Subdivision>(x);

            dictionary = GetDictionaryInfo<Speciality>();
            dictionary.ValueTextConverter = x => HierarchicalDictionaryConverter<Speciality>(x);

            dictionary = GetDictionaryInfo<CertificateSpeciality>();
            dictionary.ValueTextConverter = x => HierarchicalDictionaryConverter<CertificateSpeciality>(x);

            PrepareDictionaryIDValidator();
        }

        private static string KladrDictionaryConverter(Kladr value)
        {
            if (value == null)
                return null;

            DictionaryInfo dictionary = GetDictionaryInfo<Kladr>();
            // Without a loaded List<Kladr> there is no parent chain to follow, so only the value's
            // own name is returned.
            if (dictionary == null || !(dictionary.Data is List<Kladr>))
            {
                return value.Name;
            }

            List<Kladr> dic = dictionary.Data as List<Kladr>;
            // The list's entry with the same ID replaces the value when one exists.
            Kladr current = dic.FirstOrDefault(e => e.ID == value.ID) ?? value;
            StringBuilder str = new StringBuilder();
            do
            {
                long id = current.ID;
                // Names are prepended from the value up to the root, and names with a negative ID
                // get a trailing space. For child ID -2 "X" under root ID 7 "Y", the text goes "X
                // ", then ", X ", then "Y, X ".
                if (id > 0)
                {
                    str.Insert(0, current.Name);
                }
                else
                {
                    str.Insert(0, current.Name + " ");
                }

                if (current.Parent == null)
                {
                    break;
                }

                long pid = current.Parent.Value;
                current = dic.FirstOrDefault(e => e.ID == pid);
                // A comma is added only when the name just written had a negative ID. A
                // positive-ID child joins its parent's text with nothing between. The walk stops
                // at a root or at a parent ID that is not in the list.
                if (current != null && id < 0)
                {
                    str.Insert(0, ", ");
                }
            } while (current != null);

            return str.ToString();
        }

        private static string HierarchicalDictionaryConverter<T>(object value, string separator = " / ") where T : class, ARMCore.IHierarchicalDictionary
        {
            if (value == null)
                return null;

            if (value is T)
            {
                T dic = value as T;
                
                DictionaryInfo dictionary = GetDictionaryInfo(value.GetType());
                // The lookup uses the value's runtime type. With no entry or no List<T> loaded,
                // only the item's own name is returned.
                if (dictionary != null && dictionary.Data is List<T>)
                {
                    List<T> dics = dictionary.Data as List<T>;
                    T current = dics.FirstOrDefault(e => e.ItemID == dic.ItemID) ?? dic;
                    StringBuilder str = new StringBuilder();

                    do
                    {
                        str.Insert(0, current.Name);
                        if (current.ParentID == null)
                            break;

                        long pid = current.ParentID.Value;
                        current = dics.FirstOrDefault(e => e.ItemID == pid);
                        // The separator is added only when the parent is found. Root "Ward" above
                        // "Nurse" yields "Ward / Nurse", and a missing parent ends the path early.
                        if (current != null)
                            str.Insert(0, separator);
                    }
                    while (current != null);

                    return str.ToString();
                }
                else
                {
                    return dic.Name;
                }
            }
            else
            {
                return value.ToString();
            }
        }

        private static void PrepareDictionaryIDValidator()
        {
            Core core = Core.Instance;
            MedStaff.ARM.Valid.Validator validator = core.Validator;
            Type validatorType= validator.GetType();

            ServiceCore.SmartHashtable<Type, System.Reflection.MethodInfo> hash = new ServiceCore.SmartHashtable<Type, System.Reflection.MethodInfo>();
            // Instance methods of the validator, public or not, whose names start with
            // VerifyDictionary_ are indexed by their first parameter's type.
            foreach (var method in
                from e in validatorType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                where e.Name.StartsWith("VerifyDictionary_")
                select e)
            {
                hash.Add(method.GetParameters()[0].ParameterType, method);
            }

            ARMCore.UI.Validators.DictionaryIDValidationRule.Validator = value =>
                {
                    // Null values pass, and so do values whose runtime type has no indexed method.
                    if (value == null)
                        return true;

                    System.Reflection.MethodInfo info;
                    if (!hash.TryGetValue(value.GetType(), out info))
                        return true;

                    // The call targets the validator instance read when Prepare ran, and its
                    // result is unboxed to bool.
                    return (bool)info.Invoke(validator, new object[] { value });
                };
        }
    }
}
