using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Serialization;

namespace MedStaff.Print.Tests
{
    /// <summary>
    /// Главное окно программы в тесте: своя папка данных (значение реестра repository),
    /// пользователь в Data.dat, справочники программы и заданный список карточек.
    /// </summary>
    internal sealed class App : IDisposable
    {
        private static readonly string[] Keys = { "repository", "by", "now" };
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        private readonly MyRegistry.Handler registry = new MyRegistry.Handler(SystemVariables.RegistryFolder);

        public readonly string Folder;
        public readonly Main Main;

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
            // explorer.exe ищется в текущей папке: программа запускается из своей папки
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            Program.GetMethod("LoadDictionaries", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { worker });

            User user = new User();
            user.ID = Guid.NewGuid();
            user.FIO = "Сидоров Пётр Павлович";
            user.Post = "Главный врач";
            user.Login = "admin";
            user.Terr = First<Dictionaries.Territory>("m_TerritoryList");
            user.UZ = new LPU();
            user.UZ.ID = Guid.NewGuid();
            user.UZ.Name = "ГБУЗ Городская больница";
            user.UZ.KladrMunicipality = new KladrSupport.Kladr();
            user.UZ.KladrMunicipality.ID = 7700000000000;
            user.UZ.KladrMunicipality.Name = "Москва";
            new SystemAdapter().ListBinarySerialize(new List<User> { user }, Folder + "Data.dat");

            Main = new Main(null);
            Main.EmployeeList = cards();
            Main.Show();
            Pump();
        }

        /// <summary>
        /// Тело теста в отдельном STA-потоке, как в Program.Main; карточки создаются после загрузки справочников
        /// </summary>
        public static void Run(Func<List<Employee>> cards, Action<App> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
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
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Карточка, как ее создает Form_Employee, с записью личного дела (закрытой, если уволен)
        /// </summary>
        public static Employee Card(string surname, string name, string patroname, bool dismissed)
        {
            Employee e = new Employee();
            e.ID = Guid.NewGuid();
            e.Surname = surname;
            e.Name = name;
            e.Patroname = patroname;
            e.Birthdate = new DateTime(1980, 5, 17);
            e.SNILS = "112-233-445 95";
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
            CardRecord r = new CardRecord();
            r.Organisation = "ГБУЗ Городская больница";
            r.RecordPost = First<Dictionaries.Post>("m_PostList");
            r.RecordSubdivision = First<Dictionaries.Subdivision>("m_SubdivisionList");
            r.Conditions = First<Dictionaries.MedicalCondition>("m_MedicalConditionList");
            r.DateBegin = new DateTime(2010, 3, 1);
            if (dismissed)
            {
                r.DateEnd = new DateTime(2020, 8, 31);
            }
            e.EmployeeRecords.Add(r);
            return e;
        }

        /// <summary>
        /// Класс Program программы закрыт для сборки тестов: его справочники берутся отражением
        /// </summary>
        private static readonly System.Type Program = typeof(Main).Assembly.GetType("MedStaff.Program");

        private static T First<T>(string list)
        {
            return ((List<T>)Program.GetField(list).GetValue(null))[0];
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

        public void Dispose()
        {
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
