/*
 * Holds one certificate record: issuing institution, speciality, certificate series and number,
 * and an optional issue date. OrgName and SerieAndNumber give display strings. SpecialityName is
 * cached only after PrepareSpecialityName is called with the speciality list. CompareTo orders
 * certificates by issue date.
 */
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
    /// Данные об образовании
    /// </summary>
    [BarCode ("SE", ElementType.Class)]
    [Serializable]
    public class SertificateEducation : IComparable
    {
        [BarCode("IO", ElementType.Link), ExcelName("Учебное заведение")]
        /// <summary>
        /// Организация, выдавшая документ
        /// </summary>
        public EducationInstitution IssueOrg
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
                // Returns String.Empty, not null, when IssueOrg is missing.
                String result = String.Empty;
                if (IssueOrg != null)
                {
                    result += IssueOrg.Name;
                }
                return result;
            }
        }
        /// <summary>
        /// Speciality name cache; it is null until PrepareSpecialityName runs with
        /// EducationSpeciality set.
        /// </summary>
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

        public string PrepareSpecialityName(IList<SertificateSpeciality> specCertList)
        {
            // A null list throws ArgumentException before the speciality is checked, even when
            // EducationSpeciality is null.
            if (specCertList == null)
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");

            // With no speciality, String.Empty is returned and the cached _specName is left
            // unchanged.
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
                // A null series or number concatenates as empty, so a certificate with only number
                // 123 gives " 123".
                return SertificateSerie + " " + SertificateNumber; 
            }
        }

        [BarCode ("ID", ElementType.Value), ExcelName("Дата выдачи")]
        /// <summary>
        /// Дата выдачи удостоверения
        /// </summary>
        public DateTime? IssueDate
        {
            get;
            set;
        }
        public Boolean IssueDateHasValue
        {
            get
            {
                return this.IssueDate.HasValue;
            }
        }
        public DateTime IssueDateValue
        {
            get
            {
                // An undated certificate reads as the current time, so in CompareTo it sorts after
                // every past issue date.
                return (DateTime) (this.IssueDate ?? DateTime.Now);
            }
        }


        [BarCode("SS", ElementType.Value, true), ExcelName("Серия")]
        /// <summary>
        /// Серия удостоверения
        /// </summary>
        public string SertificateSerie
        {
            get;
            set;
        }

        [BarCode("SN", ElementType.Value, true), ExcelName("Номер")]
        /// <summary>
        /// Номер удостоверения
        /// </summary>
        public string SertificateNumber
        {
            get;
            set;
        }

        [BarCode("ES", ElementType.Link), ExcelName("Специальность")]
        /// <summary>
        /// Специальность согласно Номенклатуре
        /// </summary>
        public SertificateSpeciality EducationSpeciality { get; set; }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for an object that is not a SertificateEducation.
            SertificateEducation award = (SertificateEducation)obj;
            return this.IssueDateValue.CompareTo(award.IssueDateValue);
        }

        #endregion
    }
}
