using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Тип записи об окончании трудовых отношений
    /// </summary>
    [Serializable]
    public class RecordTypeOut
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
