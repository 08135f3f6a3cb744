/*
 * Checks the dictionaries embedded as XML resources. A table maps each resource's file stem to its
 * element type, and Load calls the generic UserResources.Dictionaries.Load through reflection so
 * that one loop can load all of them. The other tests check IDs and names the code relies on, and
 * the KLADR subject and type lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KladrSupport;
using MedStaff.Dictionaries;
using Xunit;

namespace MedStaff.Foundation.Tests
{
    public class DictionaryTests
    {
        /// <summary>
        /// Must list every resource in the UserResources assembly, because the first test compares
        /// this count of 25 entries with the resource count.
        /// </summary>
        private static readonly Dictionary<string, Type> Files = new Dictionary<string, Type>
        {
            { "academicdegree", typeof(AcademicDegree) }, { "documtypes", typeof(DocumentType) },
            { "educationinstitution", typeof(EducationInstitution) }, { "educationtype", typeof(EducationType) },
            { "marriage", typeof(Marriage) }, { "posteducation", typeof(PostGraduationEducationType) },
            { "qualificationcategory", typeof(QualificationCategory) }, { "registration", typeof(RegistrationType) },
            { "citizenship", typeof(Сitizenship) }, { "sertificatespeciality", typeof(SertificateSpeciality) },
            { "specialities", typeof(Speciality) }, { "territories", typeof(Territory) },
            { "military", typeof(Military) }, { "position", typeof(Position) },
            { "positiontype", typeof(PositionType) }, { "post", typeof(Post) },
            { "regime", typeof(Regime) }, { "recordtypein", typeof(RecordTypeIn) },
            { "recordtypeout", typeof(RecordTypeOut) }, { "subdivision", typeof(Subdivision) },
            { "level", typeof(Level) }, { "nomenclature", typeof(Nomenclature) },
            { "medicalcare", typeof(MedicalCare) }, { "medicalcondition", typeof(MedicalCondition) },
            { "skippaymentreason", typeof(SkipPaymentReason) },
        };

        private static IList Load(Type type, string file)
        {
            // Load is generic and the type is known only at run time, so the method is closed over
            // that type by reflection.
            var load = typeof(UserResources.Dictionaries).GetMethod("Load").MakeGenericMethod(type);
            // The first slot receives the loaded list. Invoke copies out and ref values back into
            // this array, which is why args[0] is read afterwards.
            object[] args = { null, "MedStaff.Dictionaries." + file + ".xml" };
            // False means the resource was not loaded, and the file stem becomes the failure
            // message.
            Assert.True((bool)load.Invoke(null, args), file);
            return (IList)args[0];
        }

        [Fact]
        public void EveryEmbeddedDictionaryLoads()
        {
            Assert.Equal(Files.Count, typeof(UserResources).Assembly.GetManifestResourceNames().Length);
            foreach (var f in Files)
            {
                IList list = Load(f.Value, f.Key);
                Assert.NotEmpty(list);
                foreach (object item in list)
                {
                    // Reads Name by reflection, so every mapped type needs a public string Name
                    // property and every item must have a non-empty value.
                    Assert.False(string.IsNullOrEmpty((string)f.Value.GetProperty("Name").GetValue(item, null)), f.Key);
                }
            }

            List<AcademicDegree> none;
            // A resource that does not exist makes Load return false instead of throwing.
            Assert.False(UserResources.Dictionaries.Load(out none, "MedStaff.Dictionaries.missing.xml"));
        }

        [Fact]
        public void DictionariesHoldTheIdsTheCodeNeeds()
        {
            // ID 9 is the document type the validation tests give a foreign passport, and the
            // qualification categories must come in the order shown.
            Assert.Contains(Load(typeof(DocumentType), "documtypes").Cast<DocumentType>(), x => x.ID == 9);
            Assert.Contains(Load(typeof(PositionType), "positiontype").Cast<PositionType>(), x => x.ID == 1);
            Assert.Equal(new[] { "Вторая", "Первая", "Высшая" },
                Load(typeof(QualificationCategory), "qualificationcategory").Cast<QualificationCategory>().Select(x => x.Name));

            var specs = Load(typeof(SertificateSpeciality), "sertificatespeciality").Cast<SertificateSpeciality>().ToList();
            // Specialities form a tree whose root has ID 0 and no parent.
            Assert.Contains(specs, x => x.ID == 0 && x.Parent == null);
            // GetFullName joins the names of entry 101 and its ancestors in the list, root first,
            // with " / ", which gives four levels here.
            Assert.Equal("Специальности / Лечебное дело / Терапия / Кардиология", specs.Single(x => x.ID == 101).GetFullName(specs));
        }

        [Fact]
        public void KladrSubjectsAndTheirTypesLoad()
        {
            List<KladrClassificator> types = null;
            List<KladrTerritory> subjects = null;
            KladrDictionariesHelper.Load(ref types, "KladrSupport.Dictionaries.kladrclassificator.xml");
            KladrDictionariesHelper.Load(ref subjects, "KladrSupport.Dictionaries.kladrterritory.xml");

            Assert.Contains(subjects, x => x.ID == 7700000000000 && x.Name == "Москва");
            Assert.Contains(subjects, x => x.ID == 7800000000000);
            // Every subject's ParentType must name an existing classificator.
            Assert.All(subjects, s => Assert.Contains(types, t => t.ClassificatorID == s.ParentType));
        }
    }
}
