using System.ComponentModel;
using System.IO;
using Microsoft.Win32;

namespace KLADRDictionary
{
    /// <summary>
    /// Следит, чтобы в папке словарей лежал набор КЛАДР той версии, что поставлена с программой.
    /// Версия распакованного набора хранится в реестре: HKCU\&lt;registryFolder&gt;, значение kladr.
    /// </summary>
    public class VersionManager
    {
        private const string VersionKey = "kladr";
        private readonly KladrManager _kladrManager;
        private readonly string _kladrDirectoryName;
        private readonly string _registryFolder;

        public VersionManager(KladrManager kladrManager, string kladrDirectoryName, string registryFolder)
        {
            _kladrManager = kladrManager;
            _kladrDirectoryName = kladrDirectoryName;
            _registryFolder = registryFolder;
        }

        /// <summary>
        /// Версия поставляемого набора - идентификатор сборки, в которую он встроен: сборка
        /// детерминированная, и он меняется с каждым изменением набора (номер версии сборки - нет)
        /// </summary>
        private static string ShippedVersion
        {
            get { return typeof(VersionManager).Assembly.ManifestModule.ModuleVersionId.ToString(); }
        }

        /// <summary>
        /// True, если набор этой версии уже распакован и папка с ним на месте
        /// </summary>
        public bool KladrUpToDate()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(_registryFolder);
            string version = rk == null ? null : rk.GetValue(VersionKey) as string;
            return version == ShippedVersion && Directory.Exists(_kladrManager.GetPath(_kladrDirectoryName));
        }

        /// <summary>
        /// Распаковывает набор (ход 0-100 через worker) и запоминает его версию
        /// </summary>
        public bool Flush(BackgroundWorker worker)
        {
            if (!_kladrManager.Extract(_kladrDirectoryName, worker))
            {
                return false;
            }
            Registry.CurrentUser.CreateSubKey(_registryFolder).SetValue(VersionKey, ShippedVersion);
            return true;
        }
    }
}
