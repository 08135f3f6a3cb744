/*
 * Work regime entry: an ID and a Name, which is also its string form.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Режим работы
    /// </summary>
    [Serializable]
    public class Regime
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
