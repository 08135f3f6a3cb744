/*
 * Post entry ordered by Name through IComparable.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Должность
    /// </summary>
    [Serializable]
    public class Post : IComparable
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int? Parent { get; set; }

        /// <summary>
        /// Сравнение по наименованию; отсутствующая должность меньше любой
        /// </summary>
        public int CompareTo(object obj)
        {
            Post p = obj as Post;
            // The as cast gives null both for null and for non-Post objects, and both return 1, so
            // this post sorts after them.
            if (p == null)
            {
                return 1;
            }
            // Culture-sensitive name order; a null Name sorts before any non-null one.
            return string.Compare(Name, p.Name, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
