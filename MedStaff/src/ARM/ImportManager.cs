using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.IO;
using ARMCore;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Import;

namespace MedStaff.ARM
{
    /// <summary>
    /// Опрацовка импорта данных.
    /// </summary>
    public class ImportManager
    {
        #region Поля
        /// <summary>
        /// Полный путь до архива.
        /// </summary>
        private string _archivePath;

        /// <summary>
        /// Полный путь до папки с источниками импорта.
        /// </summary>
        private string _dataPath;

        /// <summary>
        /// Коллекция источников импорта.
        /// </summary>
        private ObservableCollection<ImportSource> _sources;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        private ImportManager()
        {
            // Both paths are fixed once, from Core's data path at the moment the instance is
            // created.
            _archivePath = Path.Combine(Core.Instance.DataPath, "Archive.xml");
            _dataPath = Path.Combine(Core.Instance.DataPath, "Import");
            // A failure to create the folder is only logged. Refresh then skips the folder because
            // it does not exist.
            try
            {
                if (!Directory.Exists(_dataPath))
                {
                    Directory.CreateDirectory(_dataPath);
                }
            }
            catch (Exception e)
            {
                Core.Instance.Log("Не удалось создать папку для импорта");
                Core.Instance.Log(e);
            }
        }
        #endregion

        #region Методы
        /// <summary>
        /// Обновление данных о источниках импорта.
        /// </summary>
        public void Refresh()
        {
            List<ImportSource> sources = new List<ImportSource>();

            //Архив - необязательный и вычитывается отдельно.
            try
            {
                // Passing false means that listing sources never creates an archive file. A
                // missing archive simply leaves it out of the list.
                ImportSource archive = GetArchive(false);
                if (archive != null)
                {
                    sources.Add(archive);
                }
            }
            catch (Exception e)
            {
                Core.Instance.Log("Ошибка при чтении архива");
                Core.Instance.Log(e);
                MessageBoxHelper.ShowErrorFormat("Ошибка при чтении архива: {0}", e);
            }

            try
            {
                //Вычитывают источники из папки импорта.
                if (Directory.Exists(_dataPath))
                {
                    FileInfo[] files = new DirectoryInfo(_dataPath).GetFiles("*.xml");
                    foreach (FileInfo file in files)
                    {
                        try
                        {
                            // A file that cannot be read as a source is skipped silently, so one
                            // bad file does not hide the others.
                            sources.Add(ImportSource.FromFile(file.FullName, false));
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception e)
            {
                Core.Instance.Log("Ошибка при чтении списка источников импорта");
                Core.Instance.Log(e);
                MessageBoxHelper.ShowErrorFormat("Ошибка при чтении списка источников импорта: {0}", e);
            }

            //Сортирует и выдаёт коллекцию.
            sources.Sort();
            // A new collection is created, so anything bound to the previous Sources instance does
            // not see the refresh. Sources stays null until Refresh has run, and AddSource and
            // DeleteSource need it.
            _sources = new ObservableCollection<ImportSource>(sources);
        }

        /// <summary>
        /// Добавление нового источника в коллекцию.
        /// </summary>
        /// <param name="source">Источник.</param>
        public void AddSource(ImportSource source)
        {
            // Contains relies on ImportSource equality.
            if (_sources.Contains(source))
            {
                return;
            }

            string filename = Path.GetFileName(source.FileName);
            // A source with the same file name, compared case-sensitively and including the
            // extension, is replaced rather than duplicated.
            ImportSource exist = _sources.FirstOrDefault(e => String.Equals(Path.GetFileName(e.FileName), filename));
            if (exist != null)
            {
                _sources.Remove(exist);
            }

            // Counts the sources that the new one sorts after, so insertion keeps the collection
            // in the order produced by Refresh. Example: inserting B into A, C gives index 1.
            int index = 0;
            foreach (ImportSource e in _sources)
            {
                if (source.CompareTo(e) > 0)
                {
                    index++;
                }
            }

            _sources.Insert(index, source);

            //и сохраняет отдельный файл в папке импорта.
            source.FileName = Path.Combine(_dataPath, Path.GetFileNameWithoutExtension(filename) + ".xml");
            source.Save();
        }

        /// <summary>
        /// Удаление источника импорта.
        /// </summary>
        /// <param name="source">Источник импорта.</param>
        public void DeleteSource(ImportSource source)
        {
            if (_sources.Contains(source))
            {
                try
                {
                    // The file is deleted before the entry is removed, so if the deletion fails
                    // the source stays listed. File.Delete does not throw when the file is already
                    // gone.
                    File.Delete(source.FileName);
                    _sources.Remove(source);
                }
                catch (Exception e)
                {
                    Core.Instance.Log("Ошибка при попытке удаления источника");
                    Core.Instance.Log(e);
                }
            }
        }

        /// <summary>
        /// Получение источника архива из файла.
        /// </summary>
        /// <param name="create">Флаг создания архива.</param>
        /// <returns>Источник архива.</returns>
        public ImportSource GetArchive(bool create)
        {
            // With no file and create false, the result is null.
            ImportSource archive = File.Exists(_archivePath) ? ImportSource.FromFile(_archivePath, true) : null;
            if (archive == null)
            {
                if (create)
                {
                    // A new archive is saved immediately, so the file exists even if the caller
                    // fails later.
                    archive = new ImportSource { Data = new List<Employee>(), FileName = _archivePath, IsArchive = true };
                    archive.Save();
                }
            }

            return archive;
        }

        /// <summary>
        /// Положить в архив указанных сотрудников, перезаписывая дубликаты.
        /// </summary>
        /// <param name="employees">Список устаревших сотрудников.</param>
        /// <returns>Успешно ли прошла операция.</returns>
        public bool PutArchive(IEnumerable<Employee> employees)
        {
            try
            {
                ImportSource archive = GetArchive(true);
                List<Employee> data = archive.Data;
                foreach (Employee e in employees)
                {
                    // A matching employee already in the archive is removed, and the new entry is
                    // appended at the end. Duplicates within employees resolve the same way, so
                    // the last one wins.
                    Employee dup = Helper.FindSameEmployee(e, data, true);
                    if (dup != null)
                    {
                        data.Remove(dup);
                    }

                    data.Add(e);
                }

                // The file is written once, after all changes, so an exception before this point
                // leaves the file as it was.
                archive.Save();
                return true;
            }
            catch (Exception e)
            {
                string message = string.Format("Ошибка при архивировании данных: {0}", e.Message);
                MessageBoxHelper.ShowError(message);
                Core.Instance.Log(message);
                Core.Instance.Log(e);
                return false;
            }
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Полный путь до архива.
        /// </summary>
        public string ArchivePath { get { return _archivePath; } }

        /// <summary>
        /// Полный путь до директории с источниками импорта.
        /// </summary>
        public string DataPath { get { return _dataPath; } }

        /// <summary>
        /// Список источников импорта.
        /// </summary>
        public ObservableCollection<ImportSource> Sources
        {
            get
            {
                return _sources;
            }

            set
            {
                _sources = value;
            }
        }

        /// <summary>Получение экземпляра класса.</summary>
        /// <remarks>Создаётся (через закрытый конструктор), только если его ещё не существует, то есть не инициализировался <see cref="_instance"/>.</remarks>
        public static ImportManager Instance
        {
            get
            {
                return _instance ?? (_instance = new ImportManager());
            }
        }

        /// <summary>
        /// Экземпляр класса.
        /// </summary>
        private static ImportManager _instance;
        #endregion
    }
}
