/*
 * Holds one postgraduate education record: institution, education type, academic degree, start,
 * end and document dates, diploma series and number, and a speciality. The name properties turn
 * each linked dictionary object into a display string, which is empty when the link is null.
 * SpecialityName is filled only by PrepareSpecialityName, which takes the speciality list, so that
 * call must come before the name is read. CompareTo orders records by start date.
 */
#region Using Directives

using MedStaff.Dictionaries;
using System;
using System.Collections.Generic;
using MedStaff.Domain.Utils;

#endregion

namespace MedStaff.Domain
{
    /// <summary>
    /// Данные о послевузовском образовании
    /// </summary>
    [BarCode("PGE", ElementType.Class)]
    [Serializable]
    public class PostGraduateEducation : IComparable
    {
        [BarCode("BO", ElementType.Link), ExcelName("Учебное заведение")]
        /// <summary>
        /// Базовая организация
        /// </summary>
        public EducationInstitution BaseOrg
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the base org.
        /// </summary>
        /// <value>The name of the base org.</value>
        public String BaseOrgName
        {
            get
            {
                // Appending to String.Empty returns an empty name, not null, when BaseOrg is
                // missing; DegreeName and TypeName follow the same pattern.
                String result = String.Empty;
                if (BaseOrg != null)
                {
                    result += BaseOrg.Name;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the name of the degree.
        /// </summary>
        /// <value>The name of the degree.</value>
        public String DegreeName
        {
            get
            {
                String result = String.Empty;
                if (Degree != null)
                {
                    result += Degree.Name;
                }
                return result;
            }
        }

        [BarCode("TY", ElementType.Link), ExcelName("Тип образования")]
        /// <summary>
        /// Тип образования
        /// </summary>
        public PostGraduationEducationType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public String TypeName
        {
            get
            {
                String result = String.Empty;
                if (Type != null)
                {
                    result += Type.Name;
                }
                return result;
            }
        }

        [BarCode("DB", ElementType.Value), ExcelName("Дата начала")]
        /// <summary>
        /// Дата начала обучения
        /// </summary>
        public DateTime? DateBegin
        {
            get;
            set;
        }
        public Boolean DateBeginHasValue
        {
            get
            {
                return this.DateBegin.HasValue;
            }
        }
        public DateTime DateBeginValue
        {
            get
            {
                // A missing start date is replaced by DateTime.Now. In CompareTo an undated record
                // therefore sorts as if it began at the moment of comparison, after all past
                // dates, and its position can drift between calls.
                return (DateTime)(this.DateBegin ?? DateTime.Now);
            }
        }

        [BarCode("DE", ElementType.Value), ExcelName("Дата окончания")]
        /// <summary>
        /// Дата окончания обучения
        /// </summary>
        public DateTime? DateEnd
        {
            get;
            set;
        }
        public Boolean DateEndHasValue
        {
            get
            {
                return this.DateEnd.HasValue;
            }
        }
        /// <summary>
        /// Uses the same current-time fallback as DateBeginValue; only DateEndHasValue tells it
        /// apart from a real date.
        /// </summary>
        public DateTime DateEndValue
        {
            get
            {
                return (DateTime)(this.DateEnd ?? DateTime.Now);
            }
        }

        [BarCode("DD", ElementType.Value), ExcelName("Дата получения документа")]
        /// <summary>
        /// Дата получения документа
        /// </summary>
        public DateTime? DateDocum
        {
            get;
            set;
        }

        public DateTime DateDocumValue
        {
            get
            {
                return (DateTime)(this.DateDocum ?? DateTime.Now);
            }
        }
        public Boolean DateDocumHasValue
        {
            get
            {
                return this.DateDocum.HasValue;
            }
        }

        [BarCode("DEG", ElementType.Link), ExcelName("Учёная степень")]
        /// <summary>
        /// Учен. Степень
        /// </summary>
        public AcademicDegree Degree
        {
            get;
            set;
        }

        public String SerieAndNumber
        {
            get
            {
                // Null parts concatenate as empty. A record with neither series nor number gives a
                // single space, and one with only number 123 gives " 123".
                return this.DiplomaSerie + " " + this.DiplomaNumber;
            }
        }
        [BarCode("DS", ElementType.Value, true), ExcelName("Серия")]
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

        [BarCode("PGS", ElementType.Link), ExcelName("Специальность")]
        /// <summary>
        /// Специальность согласно Номенклатуре
        /// </summary>
        public SertificateSpeciality PostGraduationSpeciality { get; set; }
        /// <summary>
        /// Cache filled by PrepareSpecialityName; it stays null until that method runs with a
        /// non-null PostGraduationSpeciality.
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
            // The list is checked first, so a null list throws ArgumentException even when there
            // is no speciality to name.
            if (specCertList == null)
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");

            // With no speciality the method returns String.Empty but leaves _specName as it was,
            // so SpecialityName keeps any earlier value.
            if (PostGraduationSpeciality == null)
            {
                return String.Empty;
            }
            else
                _specName = PostGraduationSpeciality.GetFullName(specCertList);

            return _specName;

        }
        #region IComparable Members

        /// <summary>
        /// Метод сравнения послевузовского образования 
        /// </summary>
        /// <param name="obj">сравниваемый объект</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for another type. For two undated records the left side
            // reads DateTime.Now first, so it compares as earlier or equal.
            PostGraduateEducation pge = (PostGraduateEducation)obj;
            return this.DateBeginValue.CompareTo(pge.DateBeginValue);
        }

        #endregion
    }
}
