using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Serialization;

namespace MedStaff.Tests
{
    internal sealed partial class App
    {
        /// <summary>
        /// КЛАДР, как его открывает Program.Main, из файлов субъектов рядом с тестами
        /// </summary>
        partial void Setup()
        {
            Program.GetProperty("Kladrdata").SetValue(null, new KladrSupport.KladrData(KladrPath));
        }

        /// <summary>
        /// Карточка, проходящая проверки программы (адрес, документ, СНИЛС, табельный номер)
        /// </summary>
        public static Employee Card(string surname, string snils)
        {
            Employee e = NewCard(surname, "Анна", "Викторовна");
            e.SNILS = snils;
            e.TabelNumber = "17";
            e.Document.Type = First<Dictionaries.DocumentType>("m_DocumentTypeList");
            e.Document.Serie = "45 01";
            e.Document.Number = "123456";
            e.Document.Issued = "ОВД района Арбат города Москвы";
            e.Document.IssueDate = new DateTime(2001, 4, 2);
            AddressEntity a = new AddressEntity();
            a.Registration = First<Dictionaries.RegistrationType>("m_RegistrationTypeList");
            a.RegistrationDate = new DateTime(2000, 5, 1);
            a.PostIndex = "125009";
            e.Addresses.Add(a);
            return e;
        }

        /// <summary>
        /// Карточки из employee.xml папки данных
        /// </summary>
        public List<Employee> Saved()
        {
            List<Employee> list = new List<Employee>();
            SystemAdapter.ListXmlDeserialize(ref list, "Employee", Folder + "employee.xml");
            return list;
        }

        public static string KladrPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kladr") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Выбор строк главной таблицы по фамилиям
        /// </summary>
        public void Select(params string[] surnames)
        {
            DataGridView grid = Find<DataGridView>(Main, "grid_main");
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                Guid id = new Guid(((System.Data.DataRowView)row.DataBoundItem).Row["ID"].ToString());
                row.Selected = surnames.Contains(Main.EmployeeList.Single(x => x.ID == id).Surname);
            }
        }

        /// <summary>
        /// Ответ окну нового источника: файл и кнопка "Создать"
        /// </summary>
        public static void AnswerSourceForm(Form source, string file)
        {
            Find<TextBox>(source, "txt_Path").Text = file;
            Find<Button>(source, "btn_Create").PerformClick();
            source.Close();
        }

        /// <summary>
        /// Ответ диалогу выбора файла (под Mono это окно программы Mono): имя файла и кнопка сохранения/открытия
        /// </summary>
        public static void AnswerFileDialog(FileDialog dialog, string file)
        {
            Field<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = file;
            Field<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
        }
    }
}
