// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.Collections.Generic;

namespace ServiceCore
{
    /// <summary>
    /// Словарь, индексатор которого для отсутствующего ключа возвращает значение по умолчанию
    /// (null, 0) вместо исключения. Запись по индексатору добавляет или заменяет значение.
    /// </summary>
    public class SmartHashtable<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public SmartHashtable()
        {
        }

        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                return TryGetValue(key, out value) ? value : default(TValue);
            }
            set { base[key] = value; }
        }
    }
}
