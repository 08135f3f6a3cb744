/*
 * Education type entry; its ID is a long, unlike the int IDs of most entries here.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип образования
    /// </summary>
    [Serializable]
    public class EducationType
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
