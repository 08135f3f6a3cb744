using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaffData;

namespace MedStaff.MyRegistry
{
    //- Это так, чтобы зафиксировать точку в реестре.
    //- Методы GetValue и SetValue служат соответственно для получения и записи значения.
    public class Handler
    {

        /// <summary>
        /// This is swapped for a writable handle on every SetValue, and reads use whichever handle
        /// is current.
        /// </summary>
        RegistryKey rk;
        Dictionary<string, string> dict;
        string _registryFolder;

        public Handler(string registryFolder)
        {
            _registryFolder = registryFolder;  
            
            //- Это словарь для заголовков колонок.
            dict = new Dictionary<string, string>();
            // Keys are the names stored in the columns value, and values are the column headers
            // shown.
            dict["FullAges"] = "Полных лет";
            dict["FIO"] = "ФИО";
            dict["SexName"] = "Пол";
            dict["BirthdateString"] = "Дата рождения";
            dict["SNILS"] = "СНИЛС";
            dict["Post"] = "Должность";
            dict["Subdivision"] = "Подразделение";
            dict["SertificateDate"] = "Дата выдачи сертификата";
            dict["ChangeTime"] = "Дата изменения";
            dict["ImprovmentDate"] = "Повышение квалификации";
            dict["CategoryName"] = "Квалификационная категория";
            dict["CategoryDate"] = "Дата квалификационной категории";

            //- Это ключ в реестре.
            rk = Registry.CurrentUser.OpenSubKey(_registryFolder);
            // OpenSubKey without a writable flag gives a read-only key. A missing key is created
            // instead, and that handle is writable.
            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey(_registryFolder);
                //- Это значение устанавливается по умолчанию.
                rk.SetValue("columns", "FIO#FullAges");
            }

            //- если не оказалось
            if (GetValue("columns").Length == 0)
            {
                // Covers a key that exists but whose columns value is missing or empty, since
                // GetValue returns an empty string for both.
                SetValue("columns", "FIO#FullAges");
            }

        }

        public void SetValue(string key, string value)
        {
            // Reopens the key for writing on each call, because the handle from the constructor
            // may be read-only.
            rk = Registry.CurrentUser.CreateSubKey(_registryFolder);
            rk.SetValue(key, value);
        }

        public bool KeyExists(string key)
        {
            if (rk.GetValue(key) == null)
                return false;
            return true;
        }

        public string GetValue(string key)
        {
            if (rk.GetValue(key) == null)
                return "";
            return rk.GetValue(key).ToString();
        }

        /// <summary>
        /// Этот метод определяет то колонки на нашей форме, которые мы должны делать видимыми, а которые нет. 
        /// </summary>
        public string GetColumns(string key)
        {
            // For example, "FIO#Foo#Post" gives "FIO#Post". Duplicates are kept, and no matches
            // give an empty string.
            string result = "";
            // The value must exist, since a missing one throws here.
            string tmp = rk.GetValue(key).ToString();
            string[] columns = tmp.Split(new char[1] { '#' });
            foreach (string s in columns)
            {
                //- Если пришло значение, которое не содержится в словаре, то  пропускаем его.
                if (dict.ContainsKey(s))
                {
                    result += s + "#";
                }
            }

            //- Если  есть в результирующей строке значения, то  убираем последний  символ.
            if (result.Length > 0)
                result = result.Substring(0, result.Length - 1);

            return result;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers affect GetColumns.
        /// </summary>
        public Dictionary<string, string> Mappings
        {
            get
            {
                return dict;
            }
        }
    }
}
