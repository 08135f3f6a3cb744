/*
 * Marital status entry pairing an int ID with the Name that ToString returns.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Семейное положение
    /// </summary>
    [Serializable]
    public class Marriage
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
