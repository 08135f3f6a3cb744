using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using KLADRDictionary;
using MedStaffBusiness;
using Microsoft.Win32;
using Xunit;

namespace KladrSupport.Tests
{
    /// <summary>
    /// The shipped set unpacked as Program.cs and Form_Loader do it: KladrManager over a fresh
    /// dictionaries folder, VersionManager with the "Kladr\" folder name and a registry folder of
    /// its own, KladrData over the unpacked folder.
    /// </summary>
    public class KladrTests : IDisposable
    {
        private readonly string _dictionaries = Path.Combine(Path.GetTempPath(), "KladrTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly string _registryFolder = @"Software\KladrTests" + Guid.NewGuid().ToString("N");
        private readonly VersionManager _versionManager;
        private readonly List<int> _progress = new List<int>();

        public KladrTests()
        {
            Directory.CreateDirectory(_dictionaries);
            _versionManager = new VersionManager(new KladrManager(_dictionaries), @"Kladr\", _registryFolder);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_registryFolder, false);
            Directory.Delete(_dictionaries, true);
        }

        private bool Flush()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.ProgressChanged += (s, e) => _progress.Add(e.ProgressPercentage);
            return _versionManager.Flush(worker);
        }

        private KladrData Unpacked()
        {
            Assert.True(Flush());
            return new KladrData(Path.Combine(_dictionaries, @"Kladr\"));
        }

        [Fact]
        public void FlushUnpacksTheShippedSetIntoAnEmptyFolder()
        {
            KladrData data = Unpacked();

            Assert.Equal(100, _progress[_progress.Count - 1]);
            Assert.All(_progress, p => Assert.InRange(p, 0, 100));
            List<Kladr> region = data.GetTerritory(5000000000000);
            Assert.Contains(region, k => k.ID == 5000000000000 && k.KladrLevel == 1);
            Assert.Contains(region, k => k.Parent == 5000000000000 && k.KladrLevel == 2);
            Assert.NotNull(data.GetTerritory(4700000000000));
            Assert.False(data.Error);
        }

        [Fact]
        public void SecondStartFindsTheSetUpToDateUntilTheVersionChanges()
        {
            Assert.False(_versionManager.KladrUpToDate());
            Flush();
            Assert.True(_versionManager.KladrUpToDate());

            Registry.CurrentUser.CreateSubKey(_registryFolder).SetValue("kladr", "0.0.0.0");
            Assert.False(_versionManager.KladrUpToDate());
        }

        /// <summary>
        /// KladrHelper keeps the children of the selected code (Parent == code, level within its
        /// limit) and the type rows they point to (ID == type, ParentType null, not an address:
        /// ID &lt; 0); a code without children gives null, so it falls back to the parent.
        /// </summary>
        [Fact]
        public void TerritoryHoldsTheChildrenAndTheirTypeRows()
        {
            KladrData data = Unpacked();
            const long district = 5002000000000;

            List<Kladr> list = data.GetTerritory(district);
            List<Kladr> children = list.FindAll(k => k.Parent == district);
            Assert.Equal(new long[] { 5002000100000, 5002000000100 }, children.ConvertAll(k => k.ID).ToArray());
            foreach (Kladr child in children)
            {
                Assert.Contains(list, k => k.ID == child.ParentType && k.ParentType == null && k.ID < 0);
            }
            Assert.Contains(list, k => k.Parent == 5002000100000 && k.KladrLevel == 5);
            Assert.Null(data.GetTerritory(50020001000000100));
            Assert.Null(data.GetTerritory(6100000000000));
        }

        [Fact]
        public void AddressChainClimbsToTheSubject()
        {
            KladrData data = Unpacked();
            var settlement = data.GetTerritory(5002000000000).Find(k => k.ID == 5002000000100);

            var compatibility = new AddressCompatibility(data);
            compatibility.Compute(settlement);

            Assert.Equal(new long[] { 5002000000100, 5002000000000, 5000000000000 },
                compatibility.AddressKladrChain.ConvertAll(k => k.ID).ToArray());
        }
    }
}
