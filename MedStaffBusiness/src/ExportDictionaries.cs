/*
 * Writes each embedded dictionary resource of the given assembly into a folder as an XML file,
 * then adds a kladr.xml built from the territory data files. Export returns a numbered text list
 * of the files written, and the last line carries the territory record count. Failures are
 * rethrown as ApplicationException, with a missing file reported by its own message.
 */
namespace MedStaffBusiness
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using MedStaff.Serialization;
    using KladrSupport;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Экспорт словарей
    /// </summary>
    public class ExportDictionaries
    {
        private readonly string _path;
        private readonly string _kladrPath;
        private readonly IKladrContext _kladrData;
        private readonly Assembly _assembly;

        public ExportDictionaries(string path, Assembly assembly, string kladrPath, IKladrContext kladrData)
        {
            _path = path;
            _kladrPath = kladrPath;
            _kladrData = kladrData;
            _assembly = assembly;
        }

        public string Export()
        {
            try
            {
                string[] names = _assembly.GetManifestResourceNames();
                StringBuilder result = new StringBuilder();

                int counter = 0;
                foreach (string s in names)
                {
                    // Only resources whose names start with "MedStaff.Dictionaries" are copied.
                    // The third dot-separated segment becomes the file name, so
                    // "MedStaff.Dictionaries.Posts.xml" gives "Posts".
                    if (s.IndexOf("MedStaff.Dictionaries") == 0)
                    {
                        string dict = s.Split('.')[2];
                        string dictExt = ".xml";

                        counter++;
                        result.Append(counter + ". " + dict + dictExt + "\r\n");

                        Stream dictStream = _assembly.GetManifestResourceStream(s);

                        string dictFile = string.Format("{0}\\{1}{2}", _path, dict, dictExt);
                        // Existing files are not overwritten: Posts.xml is followed by Posts1.xml,
                        // then Posts2.xml, and so on.
                        int i = 1;
                        while (File.Exists(dictFile))
                        {
                            dictFile = string.Format("{0}\\{1}{2}", _path, dict + i, dictExt);
                            i++;
                        }

                        FileStream fs = new FileStream(dictFile, FileMode.Create, FileAccess.ReadWrite);
                        StreamReader sr = new StreamReader(dictStream);
                        StreamWriter sw = new StreamWriter(fs);

                        // The resource is copied as text through a reader and a writer.
                        sw.Write(sr.ReadToEnd());
                        sw.Flush();
                        sw.Close();
                        sr.Close();
                    }
                }

                // The territory file takes the next number in the list, for example 4 after three
                // dictionaries.
                counter++;
                int count = SaveAllKladrFromDatToXml(_path + "\\kladr.xml");
                result.Append(counter + ". kladr.xml (содержит: " + count + " записей)");

                return result.ToString();
            }
            catch (FileNotFoundException ex)
            {
                throw new ApplicationException("Не найден путь к папке выгрузки словарей", ex);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка выгрузки словарей", ex);
            }
        }

        /// <summary>
        /// Collects the territories from every file in the territory folder into one list and
        /// serializes it to pathAndFileName. Returns the record count. When the folder is missing,
        /// the count is 0 and no file is written.
        /// </summary>
        private int SaveAllKladrFromDatToXml(string pathAndFileName)
        {
            List<Kladr> _list = new List<Kladr>();

            try
            {
                if (Directory.Exists(_kladrPath))
                {
                    List<Kladr> temp;
                    DirectoryInfo di = new DirectoryInfo(_kladrPath);
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        // The file name with ".dat" removed is taken as the top-level code. A name
                        // that does not parse leaves topLevel at 0, and GetTerritory is still
                        // called with 0.
                        string name = fi.Name.Replace(".dat", "");
                        long.TryParse(name, out var topLevel);

                        temp = _kladrData.GetTerritory(topLevel);

                        // Null or empty results add nothing to the list.
                        if (temp != null && temp.Count > 0)
                        {
                            foreach (Kladr kladr in temp)
                            {
                                _list.Add(kladr);
                            }
                        }
                    }

                    SystemAdapter.ListXmlSerialize(_list, "Kladr", pathAndFileName);
                }

                return _list.Count;
            }
            catch (IOException ex)
            {
                string error = "IO Kladr export exception";
                throw new ApplicationException(error, ex);
            }
            catch (Exception ex)
            {
                string error = "Save Kladr Error";
                throw new ApplicationException(error, ex);
            }
        }
    }
}
