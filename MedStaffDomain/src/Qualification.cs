/*
 * Holds a qualification's category, certificate speciality and year. The speciality text is not
 * computed on read. PrepareSpecialityName must first be called with the certificate speciality
 * list, and SpecialityName then returns what that call stored. Qualifications sort by Year.
 */
namespace MedStaff.Domain
{
    using System;
    using System.Collections.Generic;

    using MedStaff.Dictionaries;

    using MedStaff.Domain.Utils;

    /// <summary>
    /// Квалификация
    /// </summary>
    [Serializable, BarCode("QU", ElementType.Class)]
    public class Qualification : IComparable
    {
        private string _specName;

        /// <summary>
        /// Категория
        /// </summary>
        [ExcelName("Категория")]
        [BarCode("CA", ElementType.Link)]
        public QualificationCategory Category { get; set; }
       
        /// <summary>
        /// Специальность
        /// </summary>
        [ExcelName("Специальность")]
        [BarCode("SP", ElementType.Link)]
        public SertificateSpeciality Speciality { get; set; }

        public string SpecialityName
        {
            get
            {
                // Returns null until PrepareSpecialityName has stored a value, unlike
                // CategoryName, which falls back to an empty string.
                return _specName;
            }
        }

        /// <summary>
        /// A null list throws ArgumentException before the speciality is checked; when no
        /// speciality is linked it returns empty and leaves _specName untouched.
        /// </summary>
        public string PrepareSpecialityName(IList<SertificateSpeciality> specCertList)
        {
            if (specCertList == null)
            {
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");
            }

            if (Speciality == null)
            {
                return string.Empty;
            }

            _specName = this.Speciality.GetFullName(specCertList);
            return _specName;
        }
       
        /// <summary>
        /// Наименование категории
        /// </summary>
        public string CategoryName 
        { 
            get 
            {
                string rt = string.Empty;
                if (this.Category != null)
                {
                    rt += this.Category.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Год
        /// </summary>
        [BarCode("YE", ElementType.Value)]
        [ExcelName("Год")]
        public decimal Year { get; set; }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            Qualification p = (Qualification)obj;

            // Ascending by Year; obj must be a non-null Qualification.
            return Year.CompareTo(p.Year);
        }

        #endregion
    }
}
