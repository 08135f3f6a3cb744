/*
 * Entry for conditions of providing medical care, holding an ID and a Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Условия оказания медицинской помощи
    /// </summary>
    [Serializable]
    public class MedicalCondition
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            // Null when Name is unset.
            return Name;
        }
    }
}
