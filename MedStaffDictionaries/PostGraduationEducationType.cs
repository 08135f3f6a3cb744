/*
 * Postgraduate education type entry with an ID and a Name; ToString yields the Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип послевузовского образования
    /// </summary>
    [Serializable]
    public class PostGraduationEducationType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
