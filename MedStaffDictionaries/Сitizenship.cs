/*
 * Citizenship entry holding an ID and a Name, with Name as its string form.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Гражданство
    /// </summary>
    [Serializable]
    public class Сitizenship
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
