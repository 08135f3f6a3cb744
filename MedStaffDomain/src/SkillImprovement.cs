#region Using Directives

using MedStaff.Dictionaries;
using System;
using System.Collections;
using System.Collections.Generic;
using MedStaff.Domain.Utils;

#endregion

namespace MedStaff.Domain
{
    /// <summary>
    /// Данные об обучении на курсах повышения квалификации
    /// </summary>
    [BarCode ("SI", ElementType.Class)]
    [Serializable]
    public class SkillImprovement : IComparable
    {
        [BarCode("ORG", ElementType.Link), ExcelName("Учебное заведение")]
        /// <summary>
        /// Организация, выдавшая документ
        /// </summary>
        public EducationInstitution Organisation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the org.
        /// </summary>
        /// <value>The name of the org.</value>
        public String OrgName
        {
            get
            {
                String result = String.Empty;
                if (Organisation != null)
                {
                    result += Organisation.Name;
                }
                return result;
            }
        }
        private string _specName;
        /// <summary>
        /// Gets the name of the speciality.
        /// </summary>
        /// <value>The name of the speciality.</value>
        public String SpecialityName
        {
            get
            {
                return _specName;
            }
        }
        /// <summary>
        /// Throws even when no speciality is set. When EducationSpeciality is null, _specName keeps
        /// its previous value.
        /// </summary>
        public string PrepareSpecialityName(IList<SertificateSpeciality> specCertList)
        {
            if (specCertList == null)
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");

            if (EducationSpeciality == null)
            {
                return String.Empty;
            }
            else
                _specName = EducationSpeciality.GetFullName(specCertList);

            return _specName;

        }

        public String SerieAndNumber
        {
            get
            {
                // A null part becomes empty, but the space is always present.
                return DiplomaSerie + " " + DiplomaNumber;
            }
        }
        [BarCode("CY", ElementType.Value,true), ExcelName("Цикл")]
        /// <summary>
        /// Цикл повышения квалификации
        /// </summary>
        public string Cycle
        {
            get;
            set;
        }

        [BarCode("HO", ElementType.Value), ExcelName("Количество часов")]
        /// <summary>
        /// Объём часов
        /// </summary>
        public Decimal Hours
        {
            get;
            set;
        }
        [BarCode("YE", ElementType.Value), ExcelName("Год")]
        /// <summary>
        /// Год обучения
        /// </summary>
        public Decimal Year
        {
            get;
            set;
        }

        [BarCode("DS", ElementType.Value,true), ExcelName("Серия")]
        /// <summary>
        /// Серия документа
        /// </summary>
        public string DiplomaSerie
        {
            get;
            set;
        }
        [BarCode("DN", ElementType.Value, true), ExcelName("Номер")]
        /// <summary>
        /// Номер документа
        /// </summary>
        public string DiplomaNumber
        {
            get;
            set;
        }
        [BarCode("ID", ElementType.Value), ExcelName("Дата документа")]
        /// <summary>
        /// Дата выдачи документа
        /// </summary>
        public DateTime? IssueDate
        {
            get;
            set;
        }
        public DateTime IssueDateValue
        {
            get
            {
                // Falls back to the current time when unset, so undated records sort as the newest
                // in CompareTo.
                return (DateTime)(this.IssueDate ?? DateTime.Now);
            }
        }
        public Boolean IssueDateHasValue
        {
            get
            {
                return this.IssueDate.HasValue;
            }
        }

        [BarCode("ES", ElementType.Link), ExcelName("Специальность")]
        /// <summary>
        /// Специальность согласно Номенклатуре
        /// </summary>
        public SertificateSpeciality EducationSpeciality { get; set; }

        #region IComparable Members

        /// <summary>
        /// Метод сравнения повышения квалификации 
        /// </summary>
        /// <param name="obj">сравниваемый объект</param>
        /// <returns></returns>
        public Int32 CompareTo(Object obj)
        {
            // Throws InvalidCastException for an object of another type. Ordering is by issue
            // date.
            SkillImprovement award = (SkillImprovement)obj;
            return this.IssueDateValue.CompareTo(award.IssueDateValue);
        }

        #endregion
    }
}
