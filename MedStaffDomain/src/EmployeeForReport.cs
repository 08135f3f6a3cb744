/*
 * Flat report row for one employee. The attributed properties are the Excel columns, with headers
 * taken from ExcelName, and each carries a BarCode preamble. Birth date, hire date, education,
 * certificate and last improvement are held as preformatted strings, so whoever fills the row
 * decides their format. Age is a plain int and stays 0 if never set. IsActiveEmployee and
 * CardRecords carry no export attributes, and CardRecords is not initialized, so it is null until
 * assigned.
 */
using System;
using System.Collections.Generic;
using MedStaff.Domain;
using MedStaff.Domain.Utils;

namespace MedStaff.Domain
{
    /// <summary>
    /// Сущность сотрудника для отчета
    /// </summary>
    [Serializable]
    public class EmployeeForReport
    {
        [BarCode(PreAmbule = "FN", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "ФИО")]
        public string FIO { get; set; }

        [BarCode(PreAmbule = "BD", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Дата рождения")]
        public string BirthdateString { get; set; }

        [BarCode(PreAmbule = "AGE", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Возраст")]
        public int Age { get; set; }

        [BarCode(PreAmbule = "PS", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Должность")]
        public string Post { get; set; }

        [BarCode(PreAmbule = "DP", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "ВУЗ")]
        public string DiplomaVUZString { get; set; }

        [BarCode(PreAmbule = "DE", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Специальность по диплому")]
        public string DiplomaEducationString { get; set; }

        [BarCode(PreAmbule = "QN", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Квалификационная категория")]
        public string QualificationName { get; set; }

        [BarCode(PreAmbule = "SR", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Сертификат")]
        public string SertificateString { get; set; }

        [BarCode(PreAmbule = "LI", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Последнее усовершенствование")]
        public string LastImprovment { get; set; }

        /// <summary>
        /// Kept as a string like BirthdateString rather than a DateTime, so it cannot be sorted or
        /// compared as a date without parsing.
        /// </summary>
        [BarCode(PreAmbule = "FD", ElType = ElementType.Value, Ignore = true)]
        [ExcelName(Name = "Дата поступления в учреждение")]
        public string FirstDate { get; set; }

        /// <summary>
        /// Признак активности сотрудника
        /// </summary>
        public bool IsActiveEmployee { get; set; }

        /// <summary>
        /// Записи в карточке
        /// </summary>
        public List<CardRecord> CardRecords { get; set; }
        
    }
}
