using System;

namespace KladrSupport
{
    /// <summary>
    /// Элемент КЛАДР: адресный объект или тип объекта (ID == тип, ParentType == null)
    /// </summary>
    [Serializable]
    public class Kladr
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public long? Parent { get; set; }

        public long? ParentType { get; set; }

        public int? KladrLevel { get; set; }

        public string IndexCode { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Субъект РФ
    /// </summary>
    [Serializable]
    public class KladrTerritory
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public int? ParentType { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Тип адресного объекта
    /// </summary>
    [Serializable]
    public class KladrClassificator
    {
        public long ClassificatorID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
