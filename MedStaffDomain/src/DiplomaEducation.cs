/*
 * Describes one education diploma: links to the institution, type and speciality, a graduation
 * value, and the diploma series and number. Name properties turn links into text and return an
 * empty string when a link is missing. The speciality text has two paths: SpecialityName reads the
 * entry's FullName, while PrepareSpecialityName builds the name from a speciality list passed in.
 * Diplomas sort by GraduationDate.
 */
namespace MedStaff.Domain
{
    using System;
    using System.Collections.Generic;
    using Dictionaries;
    using Utils;

    /// <summary>
    /// Диплом об образовании
    /// </summary>
    [Serializable, BarCode("DE", ElementType.Class)]
    public class DiplomaEducation : IComparable
    {
        /// <summary>
        /// Учебное заведение
        /// </summary>
        [BarCode("GF", ElementType.Link)]
        [ExcelName("Учебное заведение")]
        public EducationInstitution GraduatedFrom { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        [BarCode("TY", ElementType.Link)]
        [ExcelName("Тип")]
        public EducationType Type { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        public string TypeName 
        {
            get 
            {
                string rt = string.Empty;
                if (this.Type != null)
                {
                    rt += this.Type.Name;
                }

                return rt;
            }
        }

        /// <summary>
        /// Окончил (наименование учебного заведения)
        /// </summary>
        public string GraduatedFromName 
        {
            get 
            {
                string rt = string.Empty;
                if (this.GraduatedFrom != null)
                {
                    rt += this.GraduatedFrom.Name;
                }

                return rt;
            }
        }
        
        private string _specName;

        /// <summary>
        /// Специальность
        /// </summary>
        public string SpecialityName
        {
            get
            {
                // Recomputes from GraduationSpeciality.FullName on every read and overwrites
                // _specName, so any value stored earlier by PrepareSpecialityName is replaced
                // rather than returned.
                _specName = GraduationSpeciality != null ? GraduationSpeciality.FullName : string.Empty;
                return _specName;
            }
        }

        /// <summary>
        /// The list is checked before the speciality, so a null list throws ArgumentException even
        /// when no speciality is linked. With a list but no speciality it returns empty and leaves
        /// _specName unchanged.
        /// </summary>
        public string PrepareSpecialityName(IList<Speciality> specList)
        {
            if (specList == null)
            {
                throw new ArgumentException("Аргумент специальность по сертификату отсутствует");
            }

            if (GraduationSpeciality == null)
            {
                return string.Empty;
            }

            _specName = GraduationSpeciality.GetFullName(specList);
            return _specName;
        }

        /// <summary>
        /// Год окончания
        /// </summary>
        [BarCode("GD", ElementType.Value)]
        [ExcelName("Дата выпуска")]
        public decimal GraduationDate { get; set; }

        /// <summary>
        /// Серия диплома
        /// </summary>
        [ExcelName("Серия диплома")]
        [BarCode("DS", ElementType.Value, true)]
        public string DiplomaSerie { get; set; }

        /// <summary>
        /// Номер диплома
        /// </summary>
        [BarCode("DN", ElementType.Value, true)]
        [ExcelName("Номер диплома")]
        public string DiplomaNumber { get; set; }
        
        /// <summary>
        /// Серия и номер диплома
        /// </summary>
        public string SerieAndNumber 
        { 
            // Null parts concatenate as empty, so with neither series nor number set the result is
            // a single space.
            get { return DiplomaSerie + " " + DiplomaNumber; }
        }
        
        /// <summary>
        /// Специальность по диплому
        /// </summary>
        [BarCode("GS", ElementType.Link)]
        [ExcelName("Специальность")]
        public Speciality GraduationSpeciality { get; set; }

        #region IComparable Members

        /// <summary>
        /// Orders ascending by GraduationDate, so a diploma with a smaller value sorts first; obj
        /// must be a non-null DiplomaEducation.
        /// </summary>
        public int CompareTo(object obj)
        {
            DiplomaEducation p = (DiplomaEducation)obj;

            return GraduationDate.CompareTo(p.GraduationDate);
        }

        #endregion
    }
}
