using System;
using MedStaff.Dictionaries;
using MedStaff.Domain;
using KladrSupport;

namespace MedStaff.Domain
{
    /// <summary>
    /// Сущность ЛПУ (ИМЯ)
    /// </summary>
    [Serializable]
    public class LPU
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID { get; set; }
        
        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ИНН
        /// </summary>
        public string INN { get; set; }

        /// <summary>
        /// КПП
        /// </summary>
        public string KPP { get; set; }

        /// <summary>
        /// ОГРН
        /// </summary>
        public string OGRN { get; set; }

        /// <summary>
        /// Организационно-экономическая принадлежность
        /// </summary>
        public Level LPULevel { get; set; }

        /// <summary>
        /// Коды по Номенклатуре организаций здравоохранения
        /// </summary>
        public Nomenclature Nomen { get; set; }

        /// <summary>
        /// Наименование муниципального образования где расположено ЛПУ
        /// </summary>
        public KLADR Municipality { get; set; }

        /// <summary>
        /// KLADR для экспорта
        /// </summary>
        public Kladr KladrMunicipality { get; set; }
    }
}
