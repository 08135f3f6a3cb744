/*
 * Academic degree dictionary entry holding a numeric ID and a Name.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Учёная степень
    /// </summary>
    [Serializable]
    public class AcademicDegree
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// String conversion yields Name, null if unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
