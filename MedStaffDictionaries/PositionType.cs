/*
 * Entry for how a position is held, with an ID and a display Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип занятия должности
    /// </summary>
    [Serializable]
    public class PositionType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
