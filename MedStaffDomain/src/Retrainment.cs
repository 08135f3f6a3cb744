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
    /// Данные о переподготовке и профессиональной переподготовке
    /// </summary>
    [BarCode ("RE", ElementType.Class)]
    [Serializable]
    public class Retrainment : IComparable
    {

        [BarCode("OR", ElementType.Link), ExcelName("Учебное заведение")]
        /// <summary>
        /// Организация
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

        [BarCode("ES", ElementType.Link),ExcelName("Специальность")]
        /// <summary>
        /// Специальность по образованию
        /// </summary>
        public SertificateSpeciality EducationSpeciality
        {
            get;
            set;
        }

        private string _specName;

        /// <summary>
        /// Gets the name of the speciality.
        /// </summary>
        /// <value>The name of the speciality.</value>
        public String SpecialityName
        {
          // Null until PrepareSpecialityName has set it.
          get
          {
              return _specName;
          }
        }
        /// <summary>
        /// Throws even when no speciality is set. When EducationSpeciality is null, _specName is
        /// left as it was, so SpecialityName keeps its previous value, which is null before the
        /// first successful call.
        /// </summary>
        public string PrepareSpecialityName(IList<SertificateSpeciality> specCertList)
        {
            if(specCertList == null)
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");

            if (EducationSpeciality == null)
            {
                return String.Empty;
            }
            else
                _specName= EducationSpeciality.GetFullName(specCertList);

            return _specName;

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

        public String SerieAndNumber
        {
            get
            {
                // A null part becomes empty, but the separating space is always present.
                return this.DiplomaSerie + " " + this.DiplomaNumber;
            }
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

        [BarCode("TD", ElementType.Value), ExcelName("Год")]
        /// <summary>
        /// Год обучения
        /// </summary>
        public Decimal TrainingDate
        {
            get;
            set;
        }

        /// <summary>
        /// Метод сравнения переподготовки 
        /// </summary>
        /// <param name="obj">сравниваемый объект</param>
        /// <returns></returns>
        public Int32 CompareTo(Object obj)
        {
            // Throws InvalidCastException for an object of another type. Ordering is by hours
            // only.
            Retrainment awr = (Retrainment)obj;
            return this.Hours.CompareTo(awr.Hours);
        }
    }
}
