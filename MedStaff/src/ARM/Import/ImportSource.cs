using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using MedStaff.ARM.Domain;
using ServiceCore.Helpers;

namespace MedStaff.ARM.Import
{
    /// <summary>
    /// Источник данных для импорта.
    /// </summary>
    public class ImportSource : INotifyPropertyChanged, IComparable<ImportSource>
    {
        #region Properties

        public string FileName { get; set; }

        /// <summary>
        /// Дата последнего изменения файла.
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Сами данные в исходном виде (МИС).
        /// </summary>
        public List<Employee> Data { get; set; }

        /// <summary>
        /// Указывает, является-ли источник архивом.
        /// </summary>
        public bool IsArchive { get; set; }

        /// <summary>
        /// Имя.
        /// </summary>
        public string Name
        {
            get
            {
                if (IsArchive)
                {
                    return "Архив";
                }
                // For example, "imp/staff.xml" gives "staff".
                return Path.GetFileNameWithoutExtension(FileName);
            }
        }

        /// <summary>
        /// Общее количество сотрудников в источнике.
        /// </summary>
        public int Count
        {
            // A source without data counts as 0, not null.
            get { return Data != null ? Data.Count : 0; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Вызывает уведомления <see cref="PropertyChanged"/> для свойств
        /// счётчиков.
        /// </summary>
        public void Update()
        {
            // Only the counter properties are announced. Name and FileName changes raise nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Count"));
                PropertyChanged(this, new PropertyChangedEventArgs("Modified"));
            }
        }

        public void Save()
        {
            // Takes the clock time before writing, while FromFile reads the file's last write
            // time, so the two values can differ slightly.
            Modified = DateTime.Now;
            DCSerializerHelper.Serialize(FileName, Data);
        }

        #region Loader

        public static ImportSource FromFile(string filename, bool isArchive = false)
        {
            var dc = DCSerializerHelper.Deserialize<List<Employee>>(filename);

            return new ImportSource
            {
                Data = dc,
                FileName = filename,
                IsArchive = isArchive,
                Modified = new FileInfo(filename).LastWriteTime
            };
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IComparable<ImportSource> Members

        public int CompareTo(ImportSource other)
        {
            // A null other always sorts after this source.
            if (other == null)
            {
                return -1;
            }

            // Any archive passed as other sorts ahead of this one, whatever the names. Two
            // archives compare as equal.
            if (other.IsArchive)
            {
                return IsArchive ? 0 : 1;
            }

            if (IsArchive)
            {
                return -1;
            }

            // Arguments are reversed (other before this), so names sort descending and ignore
            // case. With this "alpha" and other "beta", the result is positive, so "alpha" sorts
            // after "beta".
            return String.Compare(other.Name, Name, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
