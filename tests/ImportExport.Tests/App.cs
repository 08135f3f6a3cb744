using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Serialization;

namespace MedStaff.ImportExport.Tests
{
    /// <summary>
    /// Главное окно программы в тесте: своя папка данных (значение реестра repository),
    /// пользователь в Data.dat, справочники программы, заданный список карточек
    /// и ответы на модальные окна по таймеру.
    /// </summary>
    internal sealed class App : IDisposable
    {
        private static readonly string[] Keys = { "repository", "by", "now" };
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        private readonly MyRegistry.Handler registry = new MyRegistry.Handler(SystemVariables.RegistryFolder);
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly HashSet<Form> seen = new HashSet<Form>();

        public readonly string Folder;
        public readonly Main Main;

        /// <summary>
        /// Ответ на окно программы; true - окно обработано. Окна сообщений закрываются
        /// кнопкой "Да" (или "OK"), их тексты собираются в Messages.
        /// </summary>
        public Func<Form, bool> Dialogs = f => false;
        public readonly List<string> Messages = new List<string>();

        private App(Func<List<Employee>> cards)
        {
            foreach (string key in Keys)
            {
                saved[key] = registry.GetValue(key);
                registry.SetValue(key, "");
            }
            Folder = Path.Combine(Path.GetTempPath(), "medstaff-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            registry.SetValue("repository", Folder);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            Program.GetMethod("LoadDictionaries", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { worker });
            // КЛАДР, как его открывает Program.Main, из файлов субъектов рядом с тестами
            Program.GetProperty("Kladrdata").SetValue(null, new KladrSupport.KladrData(KladrPath));

            User user = new User();
            user.ID = Guid.NewGuid();
            user.FIO = "Сидоров Пётр Павлович";
            user.Login = "admin";
            user.Terr = First<Dictionaries.Territory>("m_TerritoryList");
            user.UZ = new LPU();
            user.UZ.ID = Guid.NewGuid();
            user.UZ.Name = "ГБУЗ Городская больница";
            user.UZ.INN = "7701234567";
            user.UZ.KladrMunicipality = new KladrSupport.Kladr();
            user.UZ.KladrMunicipality.ID = 7700000000000;
            user.UZ.KladrMunicipality.Name = "Москва";
            new SystemAdapter().ListBinarySerialize(new List<User> { user }, Folder + "Data.dat");

            timer.Interval = 100;
            timer.Tick += OnTick;
            timer.Start();

            Main = new Main(null);
            Main.EmployeeList = cards();
            Main.Show();
            Pump();
        }

        /// <summary>
        /// Один STA-поток для всех тестов, как в Program.Main: под Mono контекст синхронизации
        /// Windows Forms (через него BackgroundWorker сообщает о завершении) привязан к первому потоку с окнами
        /// </summary>
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly Thread UiThread = StartUiThread();

        private static Thread StartUiThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in Queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Тело теста в потоке окон; карточки создаются после загрузки справочников
        /// </summary>
        public static void Run(Func<List<Employee>> cards, Action<App> body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Queue.Add(() =>
            {
                try
                {
                    using (App app = new App(cards))
                    {
                        body(app);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        f.Dispose();
                    }
                    done.Set();
                }
            });
            if (!done.WaitOne(120000))
            {
                throw new TimeoutException("UI thread hangs");
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Карточка, проходящая проверки программы (адрес, документ, СНИЛС, табельный номер)
        /// </summary>
        public static Employee Card(string surname, string snils)
        {
            Employee e = new Employee();
            e.ID = Guid.NewGuid();
            e.Surname = surname;
            e.Name = "Анна";
            e.Patroname = "Викторовна";
            e.Birthdate = new DateTime(1980, 5, 17);
            e.SNILS = snils;
            e.TabelNumber = "17";
            e.Document = new DocumentEntity();
            e.Document.Type = First<Dictionaries.DocumentType>("m_DocumentTypeList");
            e.Document.Serie = "45 01";
            e.Document.Number = "123456";
            e.Document.Issued = "ОВД района Арбат города Москвы";
            e.Document.IssueDate = new DateTime(2001, 4, 2);
            AddressEntity a = new AddressEntity();
            a.Registration = First<Dictionaries.RegistrationType>("m_RegistrationTypeList");
            a.RegistrationDate = new DateTime(2000, 5, 1);
            a.PostIndex = "125009";
            e.Addresses = new List<AddressEntity> { a };
            e.EmployeeAwards = new List<Award>();
            e.EmployeeSkipPayment = new List<SkipPayment>();
            e.EmployeeRecords = new List<CardRecord>();
            e.EmployeeSpecialities = new List<DiplomaEducation>();
            e.EmployeePostGraduateEducation = new List<PostGraduateEducation>();
            e.EmployeeSertificateEducation = new List<SertificateEducation>();
            e.EmployeeSkillImprovement = new List<SkillImprovement>();
            e.EmployeeRetrainment = new List<Retrainment>();
            e.EmployeeQualification = new List<Qualification>();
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

        /// <summary>
        /// Класс Program программы закрыт для сборки тестов: его справочники берутся отражением
        /// </summary>
        private static readonly System.Type Program = typeof(Main).Assembly.GetType("MedStaff.Program");

        public static string KladrPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kladr") + Path.DirectorySeparatorChar; }
        }

        private static T First<T>(string list)
        {
            return ((List<T>)Program.GetField(list).GetValue(null))[0];
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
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
        /// Ответ диалогу выбора файла (под Mono это окно программы Mono): имя файла и кнопка сохранения/открытия
        /// </summary>
        public static void AnswerFileDialog(FileDialog dialog, string file)
        {
            Field<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = file;
            Field<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
        }

        private static T Field<T>(object owner, string name, System.Type type)
        {
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                seen.Add(f);
                if (!f.Visible || handled.Contains(f))
                {
                    continue;
                }
                if (f.GetType().Name == "MessageBoxForm")
                {
                    handled.Add(f);
                    Messages.Add(Field<string>(f, "msgbox_text", f.GetType()));
                    MessageBoxButtons buttons = Field<MessageBoxButtons>(f, "msgbox_buttons", f.GetType());
                    string click = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? "YesClick" : "OkClick";
                    f.GetType().GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                }
                else
                {
                    // Ответ идет вне обработчика таймера: пока он работает, таймер Mono не срабатывает,
                    // а ответ может открыть вложенное модальное окно
                    handled.Add(f);
                    Form form = f;
                    f.BeginInvoke(new Action(() =>
                    {
                        if (!Dialogs(form))
                        {
                            handled.Remove(form);
                        }
                    }));
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            // Окна, которые программа закрывает, но не освобождает: под Mono их финализатор
            // обращается к окну-владельцу, уже освобожденному к тому времени
            foreach (Form f in seen)
            {
                if (f != Main)
                {
                    f.Dispose();
                }
            }
            foreach (string key in Keys)
            {
                registry.SetValue(key, saved[key]);
            }
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
