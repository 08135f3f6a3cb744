using System.ComponentModel;
using System.IO;
using System.IO.Compression;

namespace KLADRDictionary
{
    /// <summary>
    /// Распаковывает поставляемый с программой набор КЛАДР (Kladr.zip, встроенный ресурс) в папку
    /// словарей
    /// </summary>
    public class KladrManager
    {
        private const string ResourceName = "KladrSupport.Kladr.zip";
        private readonly string _dictionariesPath;

        public KladrManager(string dictionariesPath)
        {
            _dictionariesPath = dictionariesPath;
        }

        /// <summary>
        /// Папка хранилища КЛАДР в папке словарей
        /// </summary>
        public string GetPath(string directoryName)
        {
            return Path.Combine(_dictionariesPath, directoryName);
        }

        /// <summary>
        /// Создает папку directoryName и распаковывает в нее файлы набора, заменяя прежние.
        /// Ход распаковки 0-100 сообщается через worker. False, если набора в сборке нет.
        /// </summary>
        public bool Extract(string directoryName, BackgroundWorker worker)
        {
            Stream stream = typeof(KladrManager).Assembly.GetManifestResourceStream(ResourceName);
            if (stream == null)
            {
                return false;
            }
            string path = GetPath(directoryName);
            Directory.CreateDirectory(path);
            worker.ReportProgress(0);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                for (int i = 0; i < zip.Entries.Count; i++)
                {
                    zip.Entries[i].ExtractToFile(Path.Combine(path, zip.Entries[i].Name), true);
                    worker.ReportProgress((i + 1) * 100 / zip.Entries.Count);
                }
            }
            return true;
        }
    }
}
