/*
 * Institution level entry: an ID, a Name and a nullable Parent, with Name used as display text.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Уровень учреждения
    /// </summary>
    [Serializable]
    public class Level
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int? Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
