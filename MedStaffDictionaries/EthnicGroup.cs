/*
 * Ethnic group entry with ID, Name and an optional Parent, serializable for binary copying.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Национальность
    /// </summary>
    [Serializable]
    public class EthnicGroup
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int? Parent { get; set; }

        /// <summary>
        /// Display text is Name alone.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
