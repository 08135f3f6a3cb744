using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Элемент старого справочника КЛАДР (район, город, муниципалитет)
    /// </summary>
    [Serializable]
    public class KLADR
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public long? Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
