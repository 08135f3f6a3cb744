/*
 * Wraps a backup file and derives display text from it. Setting File, directly or through the
 * constructor, reparses it: Comment becomes the file's creation time, and ToolTip comes from the
 * part of the name before the first underscore. Both stay writable, so a later File assignment
 * overwrites values set by hand.
 */
using System;
using System.Windows;
using System.IO;
using System.Text.RegularExpressions;

namespace MedStaff.ARM
{
    public class BackupItem
    {
        #region Свойства

        private FileInfo _file;
        public FileInfo File
        {
            get { return _file; }
            set
            {
                _file = value;
                ParseFileInfo();
            }
        }

        /// <summary>
        /// Комментарий к бэкапу
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// "Подсказка"
        /// </summary>
        public string ToolTip { get; set; }

        #endregion

        /// <summary>
        /// Инициализирует элемент
        /// </summary>
        public BackupItem()
        { 
        }

        /// <summary>
        /// Инициализирует элемент для заданного файла
        /// </summary>
        /// <param name="file">Файл</param>
        /// <exception cref="ArgumentNullException">file=null</exception>
        public BackupItem(FileInfo file)
        {
            if (file == null) throw new ArgumentNullException("file");

            this.File = file;
        }

        /// <summary>
        /// Разбор имени файла
        /// </summary>
        private void ParseFileInfo()
        {
            // With no file, both texts are reset, so nothing stale from the previous file remains.
            if (_file == null)
            {
                Comment = null;
                ToolTip = null;
                return;
            }
            
            // The month abbreviation follows the current culture.
            Comment = string.Format("{0}",
                _file.CreationTime.ToString("dd MMM yyyy HH:mm")
                );

            // Captures the leading run of non-underscore characters, so "auto_db.bak" yields
            // "auto", which is uppercased before the switch. If the name starts with an
            // underscore, the match fails and ToolTip keeps its previous value.
            var lblmatch = Regex.Match(_file.Name, @"^([^_]+)");
            if (lblmatch.Success)
            {
                switch (lblmatch.Groups[1].Value.ToUpperInvariant())
                {
                    case "AUTO":
                        ToolTip = "Автоматическая резервная копия";
                        break;
                    
                    case "TOOL":
                        ToolTip = "Служебная резервная копия";
                        break;

                    // A name with no underscore is compared as a whole.
                    default:
                        ToolTip = null;
                        break;
                }
            }
        }
    }


}
