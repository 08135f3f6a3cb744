/*
 * Exercises the storage helpers directly, without any forms. It covers XML save and load of
 * employee cards, splitting of a large export into numbered files, binary save and load of users,
 * deep copy of a card, column settings under a registry key, and encryption of chosen XML
 * elements. xUnit builds a new instance for each test, so every test writes into its own empty
 * temporary folder, which Dispose removes with all its contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using MedStaff.Dictionaries;
using MedStaff.Domain;
using MedStaff.MyRegistry;
using MedStaff.Serialization;
using MedStaffData;
using Microsoft.Win32;
using Xunit;

namespace MedStaff.Foundation.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) keeps repeated or parallel runs from
        /// sharing a folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "medstaff-tests-" + Guid.NewGuid().ToString("N"));

        public StorageTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void EmployeesRoundTripThroughEmployeeXml()
        {
            string file = Path.Combine(_dir, "employee.xml");
            SystemAdapter.ListXmlSerialize(new List<Employee> { Cards.Valid() }, "Employee", file);
            Assert.Contains("version=", File.ReadAllText(file));

            // ListXmlDeserialize fills the list through ref, so the variable starts null and is
            // read only after the call.
            List<Employee> read = null;
            SystemAdapter.ListXmlDeserialize(ref read, "Employee", file);
            Employee e = Assert.Single(read);
            Assert.Equal("Иванов", e.Surname);
            Assert.Equal("112-233-445-95", e.SNILS);
            Assert.Equal(14, e.Document.Type.ID);
            Assert.Equal(7700000000000, e.Addresses[0].KladrExport.ID);
            Assert.Equal(7700000000000, e.Region.KLADR);
        }

        [Fact]
        public void ExportOverSevenMegabytesIsSplit()
        {
            string file = Path.Combine(_dir, "export.xml");
            // 80 strings of 100 × 1024 = 102,400 characters give 8,192,000 characters, above 7 ×
            // 1024 × 1024 = 7,340,032. The export is therefore expected not under the requested
            // name but as export_1.xml and export_2.xml beside it.
            List<string> list = Enumerable.Repeat(new string('x', 100 * 1024), 80).ToList();
            SystemAdapter.ListSplitXmlSerializeNoEncode(list, "Employee", file);
            Assert.False(File.Exists(file));
            Assert.True(File.Exists(Path.Combine(_dir, "export_1.xml")));
            Assert.True(File.Exists(Path.Combine(_dir, "export_2.xml")));
        }

        [Fact]
        public void UsersRoundTripThroughDataDat()
        {
            string file = Path.Combine(_dir, "Data.dat");
            var user = new User
            {
                ID = Guid.NewGuid(),
                FIO = "Петрова Анна Ивановна",
                Login = "petrova",
                Terr = new Territory { ID = 78, KLADR = 7800000000000, Name = "Санкт-Петербург", Order = 2 },
                UZ = new LPU { Name = "Городская поликлиника № 1", INN = "7707083893", LPULevel = new Level { ID = 1, Name = "Первый уровень" } }
            };
            // Binary save and load are instance methods, unlike the static XML ones; the asserts
            // reach into Terr, UZ and UZ.LPULevel to show nested objects come back with the user.
            var adapter = new SystemAdapter();
            adapter.ListBinarySerialize(new List<User> { user }, file);

            List<User> read;
            adapter.ListBinaryDeserialize(out read, file);
            User u = Assert.Single(read);
            Assert.Equal("petrova", u.Login);
            Assert.Equal(7800000000000, u.Terr.KLADR);
            Assert.Equal("7707083893", u.UZ.INN);
            Assert.Equal(1, u.UZ.LPULevel.ID);
        }

        [Fact]
        public void DuplicateGivesSeparateCopy()
        {
            Employee card = Cards.Valid();
            // Changing the copy's postal index must leave the original's "125009" intact, so the
            // copy may not share the address list or its entries; equal SNILS values show plain
            // fields were carried over.
            Employee copy = Utility.Duplicate(card);
            copy.Addresses[0].PostIndex = "000000";
            Assert.Equal("125009", card.Addresses[0].PostIndex);
            Assert.Equal(card.SNILS, copy.SNILS);
        }

        [Fact]
        public void RegistryHandlerKeepsKnownColumns()
        {
            // A unique key under HKEY_CURRENT_USER starts empty, so the first read shows the
            // handler's default columns; the finally block removes the whole key tree even when an
            // assert fails.
            string folder = @"Software\MedStaffTests" + Guid.NewGuid().ToString("N");
            try
            {
                var handler = new Handler(folder);
                Assert.Equal("FIO#FullAges", handler.GetValue("columns"));
                // Columns are joined with '#'; GetColumns is expected to drop the unknown
                // "Nothing" and keep the rest in order.
                handler.SetValue("columns", "FIO#Nothing#SNILS");
                Assert.Equal("FIO#SNILS", handler.GetColumns("columns"));
                Assert.False(handler.KeyExists("connection"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(folder);
            }
        }

        [Fact]
        public void EncryptedEmployeeElementsDecryptBack()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<ArrayOfEmployee xmlns=\"Employee\"><Employee><SNILS>112-233-445-95</SNILS></Employee></ArrayOfEmployee>");
            // A freshly generated 256-bit key object is used for both calls; the document is
            // checked after the using block because it does not depend on the key.
            using (var key = new RijndaelManaged { KeySize = 256 })
            {
                Cryptography.Encrypt(doc, "SNILS", key);
                Assert.DoesNotContain("112-233-445-95", doc.OuterXml);
                Assert.Contains("EncryptedData", doc.OuterXml);

                Cryptography.Decrypt(doc, key);
            }
            Assert.Contains("112-233-445-95", doc.OuterXml);
            Assert.DoesNotContain("EncryptedData", doc.OuterXml);
        }
    }
}
