using System;
using System.Collections.Generic;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Полное (иерархическое) наименование элемента справочника
    /// </summary>
    internal static class FullNameBuilder
    {
        /// <summary>
        /// Наименования от корня до элемента через " / ". Родитель ищется в списке по ID.
        /// </summary>
        public static string Build<T>(T item, IList<T> list, Func<T, int> id, Func<T, int?> parent, Func<T, string> name) where T : class
        {
            string result = name(item);
            T current = item;
            // не дальше длины списка, чтобы петля в данных не зациклила обход
            for (int step = 0; step < list.Count && parent(current) != null; step++)
            {
                int parentId = parent(current).Value;
                T next = null;
                foreach (T x in list)
                {
                    if (id(x) == parentId && !ReferenceEquals(x, current))
                    {
                        next = x;
                        break;
                    }
                }
                if (next == null)
                {
                    break;
                }
                result = name(next) + " / " + result;
                current = next;
            }
            return result;
        }
    }
}
