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

namespace MedStaff.WinForms.Tests
{
    /// <summary>
    /// Запуск программы в тесте: своя папка данных (значение реестра repository), справочники
    /// программы и ответы на модальные окна по таймеру.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private static readonly string[] Keys = { "repository", "by", "now" };
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        private readonly MyRegistry.Handler registry = new MyRegistry.Handler(SystemVariables.RegistryFolder);
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> handled = new HashSet<Form>();

        public readonly string Folder;

        public Func<Form, bool> Dialogs = f => false;

        private Ui()
        {
            foreach (string key in Keys)
            {
                saved[key] = registry.GetValue(key);
                registry.SetValue(key, "");
            }
            Folder = Path.Combine(Path.GetTempPath(), "medstaff-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            registry.SetValue("repository", Folder);
            LoadDictionaries();
            timer.Interval = 100;
            timer.Tick += OnTick;
            timer.Start();
        }

        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static Thread thread;

        /// <summary>
        /// Тело теста в потоке окон. Поток один на все тесты, как в Program.Main: контекст
        /// синхронизации WinForms под Mono привязан к первому потоку окон.
        /// </summary>
        public static void Run(Action<Ui> body)
        {
            lock (Work)
            {
                if (thread == null)
                {
                    thread = new Thread(() =>
                    {
                        foreach (Action action in Work.GetConsumingEnumerable())
                        {
                            action();
                        }
                    });
                    thread.IsBackground = true;
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                }
            }
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Work.Add(() =>
            {
                try
                {
                    using (Ui ui = new Ui())
                    {
                        body(ui);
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
        /// Класс Program программы (internal)
        /// </summary>
        public static readonly Type Program = typeof(Main).Assembly.GetType("MedStaff.Program");

        public static Dictionaries.Territory Territory
        {
            get { return ((List<Dictionaries.Territory>)Program.GetField("m_TerritoryList").GetValue(null))[0]; }
        }

        private static void LoadDictionaries()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            Program.GetMethod("LoadDictionaries", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { worker });
        }

        private void OnTick(object sender, EventArgs e)
        {
            List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !handled.Contains(f)).ToList();
            // Сначала закрываются сообщения: пока открыто модальное окно, другие окна ждут
            List<Form> messages = forms.Where(f => f.GetType().Name == "MessageBoxForm").ToList();
            foreach (Form f in messages)
            {
                handled.Add(f);
                f.Close();
            }
            if (messages.Count > 0)
            {
                return;
            }
            foreach (Form f in forms)
            {
                if (Dialogs(f))
                {
                    handled.Add(f);
                }
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void SetRegistry(string key, string value)
        {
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
            user.Login = "admin";
            user.Password = MedStaffBusiness.Crypto.getMd5Hash("secret");
            user.Terr = Territory;
            user.UZ = new LPU();
            user.UZ.ID = Guid.NewGuid();
            user.UZ.Name = "ГБУЗ Городская больница";
            user.UZ.KladrMunicipality = new KladrSupport.Kladr();
            user.UZ.KladrMunicipality.ID = 7700000000000;
            user.UZ.KladrMunicipality.Name = "Москва";
            new SystemAdapter().ListBinarySerialize(new List<User> { user }, Folder + "Data.dat");
            return user;
        }

        public void Dispose()
        {
            timer.Stop();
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
