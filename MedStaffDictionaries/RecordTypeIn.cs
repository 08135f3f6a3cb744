/*
 * Enrolment record type entry holding an ID and a Name, serializable for binary copying.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип записи о зачислении
    /// </summary>
    [Serializable]
    public class RecordTypeIn
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
