/*
 * Position kind entry: int ID plus Name, which string conversion returns unchanged.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Вид должности
    /// </summary>
    [Serializable]
    public class Position
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
