/*
 * Shared helpers for the Business tests. They give the location of the KLADR files next to the
 * test binaries, the subject list from the KladrSupport resource, lookup of one KLADR entry under
 * a parent, fresh temporary folders, and employee cards with every list created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using KladrSupport;
using MedStaff.Domain;

namespace Business.Tests
{
    /// <summary>
    /// КЛАДР из файлов субъектов рядом с тестами, субъекты РФ из справочника KladrSupport, временные папки
    /// </summary>
    internal static class TestData
    {
        public static string KladrPath
        {
            // The KLADR .dat files are expected in a Kladr folder under the test run's base
            // directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kladr"); }
        }

        public static List<KladrTerritory> SubjectRf()
        {
            List<KladrTerritory> list = null;
            // Load fills the list through its ref parameter from the named embedded resource.
            KladrDictionariesHelper.Load(ref list, "KladrSupport.Dictionaries.kladrterritory.xml");
            return list;
        }

        public static Kladr Find(IKladrContext kladr, long parent, long id)
        {
            // Fetches the children of the parent code and picks the one whose ID matches.
            return kladr.GetTerritory(parent).Find(k => k.ID == id);
        }

        public static string TempDir()
        {
            // The GUID in "N" form is 32 hex digits without hyphens, so each call gets a new
            // folder, which is created before it is returned.
            string dir = Path.Combine(Path.GetTempPath(), "business-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Карточка со всеми списками, как ее создает импорт
        /// </summary>
        public static Employee Employee(string surname)
        {
            var e = new Employee();
            // Each card gets a new GUID, which the export test uses to match exported cards to
            // their sources.
            e.ID = Guid.NewGuid();
            e.Surname = surname;
            e.Name = "Иван";
            e.Patroname = "Петрович";
            e.SNILS = "112-233-445 95";
            // Every list starts empty rather than null, so code that walks these cards finds empty
            // lists.
            e.Document = new DocumentEntity();
            e.Addresses = new List<AddressEntity>();
            e.EmployeeSkipPayment = new List<SkipPayment>();
            e.EmployeeAwards = new List<Award>();
            e.EmployeeRecords = new List<CardRecord>();
            e.EmployeeSpecialities = new List<DiplomaEducation>();
            e.EmployeePostGraduateEducation = new List<PostGraduateEducation>();
            e.EmployeeSertificateEducation = new List<SertificateEducation>();
            e.EmployeeSkillImprovement = new List<SkillImprovement>();
            e.EmployeeRetrainment = new List<Retrainment>();
            e.EmployeeQualification = new List<Qualification>();
            return e;
        }
    }
}
