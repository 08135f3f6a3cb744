/*
 * Writes data in the older program's formats with its own libraries (WinForms for domain types,
 * Dic for dictionaries), reads it back into the types this program expects, and converts it with
 * OldDataConverter.MagicConvert. Binary files go through SystemAdapter.ListBinarySerialize and
 * come back through ReadBinary. XML lists go through SystemAdapter.ListXmlSerialize and
 * XmlSerializerHelper.Deserialize with the same default namespace. Both tests build the same
 * OldCard and check it with CheckConverted, so the XML and binary paths must give the same
 * employee. Each test instance works in its own temporary directory, created in the constructor
 * and deleted recursively in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using MedStaff.ARM;
using MedStaff.ARM.Old;
using MedStaff.Serialization;
using ServiceCore.Helpers;
using Xunit;
using Dic = MedStaff.Dictionaries;
using WinForms = MedStaff.Domain;

namespace ARM.Tests
{
    /// <summary>
    /// Импорт данных старой версии: файлы пишутся библиотеками программы Windows Forms так же, как
    /// пишет она сама, и читаются так, как их читает OldData.ImportData (сам OldData держит Core,
    /// а Core под Mono не загружается).
    /// </summary>
    public class OldDataTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives 32 hex digits with no dashes, so each test instance gets a
        /// directory no other instance uses.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "arm-tests-" + Guid.NewGuid().ToString("N"));

        public OldDataTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Чтение как в OldData.BinaryDeserialize
        /// </summary>
        private static T ReadBinary<T>(string file)
        {
            // The binder resolves each type name written by the older program, and the cast below
            // needs those names to resolve to the cast's types. FormatterAssemblyStyle.Simple
            // makes assembly lookup ignore the written version.
            var formatter = new BinaryFormatter { Binder = new CustomBinaryFormaterBinding(), AssemblyFormat = FormatterAssemblyStyle.Simple };
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                return (T)formatter.Deserialize(stream);
        }

        /// <summary>
        /// The fixed ID lets CheckConverted compare EmployeeID after either path.
        /// </summary>
        private static WinForms.Employee OldCard()
        {
            return new WinForms.Employee
            {
                ID = new Guid("6f1c2a1e-0d3b-4c55-9f51-2d9c0b7a1e01"),
                ChangeTime = new DateTime(2012, 6, 1, 10, 30, 0),
                Surname = "Сидорова",
                Name = "Анна",
                Patroname = "Ивановна",
                Sex = WinForms.SexEnum.Female,
                Birthdate = new DateTime(1975, 2, 10),
                SNILS = "112-233-445 95",
                INN = "500100732259",
                TabelNumber = "42",
                HasAuto = true,
                MarriageState = new Dic.Marriage { ID = 2, Name = "Замужем" },
                Document = new WinForms.DocumentEntity
                {
                    Type = new Dic.DocumentType { ID = 14, Name = "Паспорт гражданина Российской Федерации" },
                    Serie = "45 03",
                    Number = "654321",
                    Issued = "ОВД Тверского района",
                    IssueDate = new DateTime(2003, 3, 1)
                },
                Addresses = new List<WinForms.AddressEntity>
                {
                    new WinForms.AddressEntity
                    {
                        // PostIndex is text here; CheckConverted expects the number 125009 after
                        // conversion.
                        Street = "Тверская",
                        House = "7",
                        PostIndex = "125009",
                        Registration = new Dic.RegistrationType { ID = 1, Name = "Постоянная" },
                        KladrExport = new KladrSupport.Kladr { ID = 7700000000000, Name = "Москва" }
                    }
                },
                EmployeeRecords = new List<WinForms.CardRecord>
                {
                    new WinForms.CardRecord
                    {
                        // The first record is open, with old TypeIn 2. The second is closed, with
                        // old TypeIn 0, TypeOut 7 and a DateEnd. CheckConverted expects them in
                        // this order at indexes 0 and 1.
                        Organisation = "ГБУЗ Больница №1",
                        RecordPost = new Dic.Post { ID = 15, Name = "Врач-терапевт" },
                        TypeIn = new Dic.RecordTypeIn { ID = 2, Name = "Переход: декретный отпуск" },
                        DateBegin = new DateTime(2010, 9, 1),
                        OrderIn = "12-к",
                        Wage = 0.75m
                    },
                    new WinForms.CardRecord
                    {
                        Organisation = "ГБУЗ Больница №1",
                        RecordPost = new Dic.Post { ID = 16, Name = "Медицинская сестра" },
                        TypeIn = new Dic.RecordTypeIn { ID = 0, Name = "Прием" },
                        TypeOut = new Dic.RecordTypeOut { ID = 7, Name = "Уволен по возрасту" },
                        DateBegin = new DateTime(1995, 9, 1),
                        DateEnd = new DateTime(2009, 8, 31),
                        Wage = 1m
                    }
                },
                EmployeeQualification = new List<WinForms.Qualification>
                {
                    new WinForms.Qualification { Category = new Dic.QualificationCategory { ID = 3, Name = "Высшая" }, Year = 2015 }
                },
                EmployeeSpecialities = new List<WinForms.DiplomaEducation>
                {
                    new WinForms.DiplomaEducation { GraduationDate = 1998, DiplomaSerie = "АВС", DiplomaNumber = "0012345" }
                }
            };
        }

        /// <summary>
        /// Each expected value traces back to OldCard. For example, wage 0.75m becomes the double
        /// 0.75, and the Kladr code becomes Location.ID.
        /// </summary>
        private static void CheckConverted(MedStaff.ARM.Domain.Employee e)
        {
            Assert.Equal(new Guid("6f1c2a1e-0d3b-4c55-9f51-2d9c0b7a1e01"), e.EmployeeID);
            Assert.Equal("Сидорова Анна Ивановна", e.FIO);
            Assert.Equal(MedStaff.ARM.Domain.SexEnum.Female, e.General.Sex);
            Assert.Equal(new DateTime(1975, 2, 10), e.General.Birthdate);
            Assert.Equal("500100732259", e.Document.INN);
            Assert.Equal("112-233-445 95", e.Document.SNILS);
            Assert.Equal(14, e.Document.Type.ID);
            Assert.Equal(new DateTime(2003, 3, 1), e.Document.IssueDate);
            Assert.True(e.Extended.HasAuto);
            Assert.Equal("Замужем", e.Extended.MarriageState.Name);

            // Assert.Single returns the only element and fails on an empty list or one with more
            // than one element.
            var address = Assert.Single(e.AddressList);
            Assert.Equal(125009, address.PostIndex);
            Assert.Equal(7700000000000, address.Location.ID);
            Assert.Equal(1, address.Registration.ID);

            // Прежний код 2 (декретный отпуск) - движение внутри организации с уходом в отпуск
            var leave = e.CardRecordList[0];
            // Old TypeIn 2 on an open record becomes TypeIn 8 with TypeInGoIn 1 and IsVacation
            // set.
            Assert.Equal(8, leave.TypeIn.ID);
            Assert.Equal(1, leave.TypeInGoIn.ID);
            Assert.True(leave.IsVacation);
            Assert.Equal(0.75, leave.Wage);
            Assert.Equal(15, leave.Post.ID);
            Assert.Equal("ГБУЗ Больница №1", leave.Organization.Name);
            // Прежний код выбытия 7 - увольнение по возрасту
            var closed = e.CardRecordList[1];
            // Old TypeIn 0 with old TypeOut 7 becomes TypeIn 9 with TypeInAdd 5, and TypeOut 2
            // with TypeOutDel 6. The DateEnd makes IsActual false. All four codes are in
            // DictionaryTests' Named table.
            Assert.Equal(9, closed.TypeIn.ID);
            Assert.Equal(5, closed.TypeInAdd.ID);
            Assert.Equal(2, closed.TypeOut.ID);
            Assert.Equal(6, closed.TypeOutDel.ID);
            Assert.False(closed.IsActual);

            Assert.Equal(new DateTime(2015, 1, 1), Assert.Single(e.QualificationList).DateGet);
            Assert.Equal(1998, Assert.Single(e.DiplomaEducationList).YearGraduation);
            // The leave record must not produce a vocation entry.
            Assert.Empty(e.VocationList);
        }

        [Fact]
        public void DataDatEmployeeXmlAndStaffXmlOfTheWinFormsProgramBecomeArmData()
        {
            string dataDat = Path.Combine(_dir, "Data.dat");
            string employeeXml = Path.Combine(_dir, "Employee.xml");
            string staffXml = Path.Combine(_dir, "Staff.xml");
            // ListBinarySerialize is called on an instance, while ListXmlSerialize below is
            // static.
            new SystemAdapter().ListBinarySerialize(new List<WinForms.User>
            {
                new WinForms.User
                {
                    ID = Guid.NewGuid(),
                    FIO = "Петров Олег Игоревич",
                    Post = "Начальник отдела кадров",
                    Login = "admin",
                    Password = "secret",
                    Activ = true,
                    Role = WinForms.Role.Admin,
                    Terr = new Dic.Territory { ID = 77, KLADR = 7700000000000, Name = "Москва", Order = 1 },
                    UZ = new WinForms.LPU { ID = Guid.NewGuid(), Name = "ГБУЗ Больница №1", INN = "7701000000", LPULevel = new Dic.Level { ID = 3, Name = "Муниципальный" } }
                }
            }, dataDat);
            // The second argument is the default namespace. It must match the one passed to
            // Deserialize below, or XmlSerializer will not recognize the root element.
            SystemAdapter.ListXmlSerialize(new List<WinForms.Employee> { OldCard() }, "Employee", employeeXml);
            SystemAdapter.ListXmlSerialize(new List<WinForms.StaffEntry>
            {
                new WinForms.StaffEntry
                {
                    Branch = new Dic.Subdivision { ID = 40, Name = "Терапевтическое отделение" },
                    Unit = "Терапия №2",
                    StuffPost = new Dic.Post { ID = 15, Name = "Врач-терапевт" },
                    Quantity = 2.5m,
                    Comment = "вакансия"
                }
            }, "StaffEntry", staffXml);

            // FirstOrDefault gives null on an empty list, and MagicConvert would then receive
            // null.
            User user = ReadBinary<List<User>>(dataDat).FirstOrDefault();
            UserSettings settings = new OldDataConverter().MagicConvert(user);
            Assert.Equal("ГБУЗ Больница №1", settings.OrganizationName);
            // The old user carries no OID, and the converter yields an empty string, not null.
            Assert.Equal("", settings.OID);
            Assert.Equal("Петров Олег Игоревич", settings.ResponsiblePerson);
            Assert.Equal("Начальник отдела кадров", settings.ResponsiblePersonPost);
            Assert.False(settings.IsVUS);

            // Deserialize opens the file for reading and lets exceptions through: a missing file
            // or a wrong namespace fails the test here.
            List<Employee> old = XmlSerializerHelper.Deserialize<List<Employee>>(employeeXml, "Employee");
            CheckConverted(Assert.Single(new OldDataConverter().MagicConvert(old)));

            List<StaffEntry> oldStaff = XmlSerializerHelper.Deserialize<List<StaffEntry>>(staffXml, "StaffEntry");
            MedStaff.ARM.Domain.StaffEntry entry = Assert.Single(new OldDataConverter().MagicConvert(oldStaff));
            Assert.Equal(40, entry.SubdivisionType.ID);
            Assert.Equal("Терапия №2", entry.SubdivisionName);
            Assert.Equal("Врач-терапевт", entry.Post.Name);
            // The decimal 2.5m from the old file becomes the double 2.5.
            Assert.Equal(2.5, entry.TotalWage);
            Assert.Equal("вакансия", entry.Comment);
        }

        [Fact]
        public void BinaryEmployeeListOfTheWinFormsProgramIsReadAsArchive()
        {
            string archive = Path.Combine(_dir, "Archive.dat");
            // The same card is written in the binary format instead of XML. It goes through the
            // same binder and must pass the same CheckConverted.
            new SystemAdapter().ListBinarySerialize(new List<WinForms.Employee> { OldCard() }, archive);

            List<Employee> old = ReadBinary<List<Employee>>(archive);
            CheckConverted(Assert.Single(new OldDataConverter().MagicConvert(old)));
        }
    }
}
