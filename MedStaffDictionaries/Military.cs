/*
 * Military service status entry with ID and Name, marked Serializable for binary serialization.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Отношение к военной службе
    /// </summary>
    [Serializable]
    public class Military
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
