// Replacement of the outside library ARMCore, written from its callers (004_MedStaff/src/ARM).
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
