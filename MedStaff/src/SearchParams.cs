/*
 * Holds the criteria for a staff search as independent settable properties, with no checks or
 * logic of its own.
 */
using System;

using MedStaff.Dictionaries;

namespace MedStaff
{
    public class SearchParams
    {
        public string FIO { get; set; }
        public Post SearchPost { get; set; }
        public Subdivision SearchSubdivision { get; set; }
        /// <summary>
        /// These nullable dates stay null until set, so a missing bound can be told apart from any
        /// real date.
        /// </summary>
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public string SNILS { get; set; }
        public SertificateSpeciality PostGraduate { get; set; }
        public SertificateSpeciality Retraining { get; set; }
        public EducationType Type { get; set; }
        /// <summary>
        /// Decimal properties default to zero when not set.
        /// </summary>
        public decimal Sertificate { get; set; }
        public decimal Qualification { get; set; }
        public decimal ExactQualification { get; set; }
        /// <summary>
        /// Fired and NotFired are separate flags, so both, either or neither can be true at once.
        /// </summary>
        public bool Fired { get; set; }
        public bool NotFired { get; set; }
        public DateTime? ImprovmentExpire { get; set; }
        public DateTime? ImprovmentExpired { get; set; }
        public Speciality SpecialitySearch { get; set; }
        public QualificationCategory QualificationCategorySearch { get; set; }
    }
}
