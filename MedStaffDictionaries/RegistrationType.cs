/*
 * Registration type entry with an int ID and a display Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип регистрации
    /// </summary>
    [Serializable]
    public class RegistrationType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Returns Name, or null if unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
