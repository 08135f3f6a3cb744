/*
 * Exercises address handling against KLADR data files. AddressManager.FillAddress rebuilds an
 * address's levels and text from a single street-level KLADR entry and reports progress through a
 * BackgroundWorker. AddressCompatibility.Compute walks a non-street entry up to its region and
 * rejects a street entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using KladrSupport;
using MedStaff.Domain;
using MedStaffBusiness;
using Xunit;

namespace Business.Tests
{
    public class AddressTests
    {
        [Fact]
        public void FillAddressRestoresLevelsFromStreetCode()
        {
            var kladr = new KladrData(TestData.KladrPath);
            Employee employee = TestData.Employee("Петров");
            var address = new AddressEntity();
            address.KladrExport = TestData.Find(kladr, 5002000100000, 50020001000000100);
            employee.Addresses.Add(address);
            var worker = new BackgroundWorker();
            // ReportProgress throws InvalidOperationException unless this is set, and the test
            // reads the last percentage reported.
            worker.WorkerReportsProgress = true;
            int progress = 0;
            worker.ProgressChanged += (s, e) => progress = e.ProgressPercentage;

            new AddressManager(TestData.SubjectRf(), worker, kladr).FillAddress(new List<Employee> { employee });

            // Only the street entry was given, yet the region is filled in, level4 stays empty and
            // the export entry is left unchanged.
            Assert.Equal(5000000000000, address.SubRf.ID);
            Assert.Null(address.level4);
            Assert.Equal("Московская Одинцовский Одинцово  Маршала Жукова", address.TextAddress);
            Assert.Equal(50020001000000100, address.KladrExport.ID);
            Assert.Equal(100, progress);
        }

        [Fact]
        public void CompatibilityChainRunsFromElementUpToRegion()
        {
            var kladr = new KladrData(TestData.KladrPath);
            var compatibility = new AddressCompatibility(kladr);

            compatibility.Compute(TestData.Find(kladr, 5002000000000, 5002000000100));

            // The chain begins at the given entry and lists the codes from the element upward to
            // the region.
            Assert.Equal(new long[] { 5002000000100, 5002000000000, 5000000000000 }, compatibility.AddressKladrChain.Select(k => k.ID));
        }

        [Fact]
        public void CompatibilityRejectsStreetLevel()
        {
            var kladr = new KladrData(TestData.KladrPath);

            Assert.Throws<ApplicationException>(() => new AddressCompatibility(kladr).Compute(TestData.Find(kladr, 5002000100000, 50020001000000100)));
        }
    }
}
