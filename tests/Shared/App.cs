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

namespace MedStaff.Tests
{
    /// <summary>
    /// Программа в тесте (общий файл проектов тестов окон): своя папка данных (значение реестра
    /// repository), справочники программы, главное окно с заданным списком карточек и ответы
    /// на модальные окна по таймеру. Свое каждый проект дописывает в partial App.
    /// </summary>
    internal sealed partial class App : IDisposable
    {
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

        /// <summary>
        /// Действия проекта после загрузки справочников
        /// </summary>
        partial void Setup();

        private App(Func<List<Employee>> cards)
        {
            foreach (string key in new[] { "by", "now" })
            {
                SetRegistry(key, "");
            }
            Folder = Path.Combine(Path.GetTempPath(), "medstaff-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            SetRegistry("repository", Folder);
            // explorer.exe ищется в текущей папке: программа запускается из своей папки
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            Program.GetMethod("LoadDictionaries", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { worker });
            Setup();

            timer.Interval = 100;
            timer.Tick += OnTick;
            timer.Start();

            if (cards != null)
            {
                WriteUser();
                Main = new Main(null);
                Main.EmployeeList = cards();
                Main.Show();
                Pump();
            }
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
        /// Тело теста в потоке окон, без главного окна
        /// </summary>
        public static void Run(Action<App> body)
        {
            Run(null, body);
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
        /// Значение реестра программы на время теста, потом прежнее
        /// </summary>
        public void SetRegistry(string key, string value)
        {
            if (!saved.ContainsKey(key))
            {
                saved[key] = registry.GetValue(key);
            }
            registry.SetValue(key, value);
        }

        /// <summary>
        /// Data.dat с заполненным пользователем: Main не открывает первичную настройку
        /// </summary>
        public User WriteUser()
        {
            User user = new User();
            user.ID = Guid.NewGuid();
            user.FIO = "Сидоров Пётр Павлович";
            user.Post = "Главный врач";
            user.Login = "admin";
            user.Password = MedStaffBusiness.Crypto.getMd5Hash("secret");
            user.Terr = First<Dictionaries.Territory>("m_TerritoryList");
            user.UZ = new LPU();
            user.UZ.ID = Guid.NewGuid();
            user.UZ.Name = "ГБУЗ Городская больница";
            user.UZ.INN = "7701234567";
            user.UZ.KladrMunicipality = new KladrSupport.Kladr();
            user.UZ.KladrMunicipality.ID = 7700000000000;
            user.UZ.KladrMunicipality.Name = "Москва";
            new SystemAdapter().ListBinarySerialize(new List<User> { user }, Folder + "Data.dat");
            return user;
        }

        /// <summary>
        /// Карточка с пустым документом и пустыми списками, как ее создает Form_Employee
        /// </summary>
        private static Employee NewCard(string surname, string name, string patroname)
        {
            Employee e = new Employee();
            e.ID = Guid.NewGuid();
            e.Surname = surname;
            e.Name = name;
            e.Patroname = patroname;
            e.Birthdate = new DateTime(1980, 5, 17);
            e.Document = new DocumentEntity();
            e.Addresses = new List<AddressEntity>();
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
        /// Класс Program программы закрыт для сборки тестов: его справочники берутся отражением
        /// </summary>
        public static readonly System.Type Program = typeof(Main).Assembly.GetType("MedStaff.Program");

        public static T First<T>(string list)
        {
            return ((List<T>)Program.GetField(list).GetValue(null))[0];
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return Field<T>(owner, name, owner.GetType());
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
            List<Form> forms = Application.OpenForms.Cast<Form>().ToList();
            seen.UnionWith(forms);
            // Сначала закрываются сообщения: пока открыто сообщение (например, из Load главного окна), другие окна ждут
            if (forms.Any(IsMessage))
            {
                foreach (Form f in forms.Where(f => IsMessage(f) && f.Visible && handled.Add(f)))
                {
                    Messages.Add(Field<string>(f, "msgbox_text"));
                    MessageBoxButtons buttons = Field<MessageBoxButtons>(f, "msgbox_buttons");
                    string click = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? "YesClick" : "OkClick";
                    f.GetType().GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                }
                return;
            }
            foreach (Form f in forms.Where(f => f.Visible && handled.Add(f)))
            {
                // Ответ идет вне обработчика таймера: пока он работает, таймер Mono не срабатывает,
                // а ответ может открыть вложенное модальное окно
                Form form = f;
                f.BeginInvoke(new Action(() =>
                {
                    if (Application.OpenForms.Cast<Form>().Any(IsMessage) || !Dialogs(form))
                    {
                        handled.Remove(form);
                    }
                }));
            }
        }

        private static bool IsMessage(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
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
            foreach (KeyValuePair<string, string> pair in saved)
            {
                registry.SetValue(pair.Key, pair.Value);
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
