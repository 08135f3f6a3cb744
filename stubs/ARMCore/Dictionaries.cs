// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;

namespace ARMCore
{
    /// <summary>
    /// Элемент справочника.
    /// </summary>
    public interface IDictionary
    {
        long ItemID { get; set; }
        string StringID { get; }
        string Name { get; set; }
    }

    /// <summary>
    /// Элемент иерархического справочника.
    /// </summary>
    public interface IHierarchicalDictionary : IDictionary
    {
        long? ParentID { get; }
    }

    /// <summary>
    /// Связывает элемент перечисления справочников с типом его записей.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DictionaryAttribute : Attribute
    {
        public DictionaryAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }

    /// <summary>
    /// Заголовок рабочего места.
    /// </summary>
    public interface IARMHeader
    {
        string Header { get; }
        string SubHeader { get; }
    }
}

namespace ARMCore
{
    /// <summary>
    /// Простой элемент справочника, заданный только именем.
    /// </summary>
    public class BaseDictionary : IDictionary
    {
        public BaseDictionary() { }

        public BaseDictionary(string name)
        {
            Name = name;
        }

        public long ItemID { get; set; }
        public string StringID { get { return ItemID.ToString(); } }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Расширения для элементов справочников.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Наименование элемента или null, если элемента нет.
        /// </summary>
        public static string GetName(this IDictionary item)
        {
            return item == null ? null : item.Name;
        }

        /// <summary>
        /// Полное наименование элемента: текст, который строит для него справочник
        /// (например, путь по иерархии), иначе наименование.
        /// </summary>
        public static string GetFullName(this IDictionary item)
        {
            if (item == null)
                return null;
            var info = ARMCore.UI.Controls.DictionaryStore.Instance[item.GetType().Name];
            if (info != null && info.ValueTextConverter != null)
                return info.ValueTextConverter(item);
            return item.Name;
        }
    }
}
