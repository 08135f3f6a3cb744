using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Территория (орган управления здравоохранением)
    /// </summary>
    [Serializable]
    public class Territory
    {
        public int ID { get; set; }

        /// <summary>
        /// Код КЛАДР территории
        /// </summary>
        public long? KLADR { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Орган управления здравоохранением
        /// </summary>
        public string OUZ { get; set; }

        public int? Order { get; set; }

        public int? Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
