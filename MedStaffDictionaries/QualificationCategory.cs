/*
 * Qualification category entry, an ID with a Name shown as its text.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Квалификационная категория
    /// </summary>
    [Serializable]
    public class QualificationCategory
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
