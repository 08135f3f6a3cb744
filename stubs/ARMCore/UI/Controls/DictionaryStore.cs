// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections;
using System.Collections.Generic;

namespace ARMCore.UI.Controls
{
    /// <summary>
    /// Режим работы со справочником.
    /// </summary>
    public enum DictionaryModeTypes
    {
        /// <summary>
        /// Справочник ведется приложением.
        /// </summary>
        Management
    }

    /// <summary>
    /// Описание справочника для элементов выбора.
    /// </summary>
    public class DictionaryInfo
    {
        /// <summary>
        /// Ключ справочника в хранилище (обычно имя типа элементов).
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Элементы справочника.
        /// </summary>
        public IList Data { get; set; }

        /// <summary>
        /// Заголовок окна выбора.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Показывать элементы отсортированными по тексту.
        /// </summary>
        public bool Sort { get; set; }

        public Type Type { get; set; }

        public DictionaryModeTypes DictionaryMode { get; set; }

        /// <summary>
        /// Можно ли выбрать элемент (null - можно любой).
        /// </summary>
        public Func<object, bool> NodeCanBeSelected { get; set; }

        /// <summary>
        /// Текст элемента (null - наименование).
        /// </summary>
        public Func<object, string> ValueTextConverter { get; set; }

        /// <summary>
        /// Текст элемента для показа пользователю.
        /// </summary>
        public string GetText(object value)
        {
            if (value == null)
                return null;
            if (ValueTextConverter != null)
                return ValueTextConverter(value);
            var item = value as IDictionary;
            return item != null ? item.Name : value.ToString();
        }
    }

    /// <summary>
    /// Хранилище справочников по ключу.
    /// </summary>
    public class DictionaryStore
    {
        private static readonly DictionaryStore _instance = new DictionaryStore();
        private readonly Dictionary<string, DictionaryInfo> _items = new Dictionary<string, DictionaryInfo>();

        public static DictionaryStore Instance { get { return _instance; } }

        /// <summary>
        /// Справочник по ключу (null, если не зарегистрирован).
        /// </summary>
        public DictionaryInfo this[string key]
        {
            get
            {
                DictionaryInfo info;
                return key != null && _items.TryGetValue(key, out info) ? info : null;
            }
        }

        public void Register(DictionaryInfo info)
        {
            _items[info.Key] = info;
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
