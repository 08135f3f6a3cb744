/*
 * Kind of medical care entry; ID and Name only, and string conversion gives Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Вид медицинской помощи
    /// </summary>
    [Serializable]
    public class MedicalCare
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
