/*
 * Educational institution entry with an ID, a Name and an optional Parent ID.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Учебное заведение
    /// </summary>
    [Serializable]
    public class EducationInstitution
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Nullable, so an entry can exist with no Parent value.
        /// </summary>
        public int? Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
