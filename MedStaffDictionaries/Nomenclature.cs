/*
 * Institution nomenclature entry with an ID, a Name and a Parent that may be null.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Номенклатура учреждения
    /// </summary>
    [Serializable]
    public class Nomenclature
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int? Parent { get; set; }

        /// <summary>
        /// Name alone, without any parent names.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
