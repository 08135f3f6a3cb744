// Replacement of the data server that the Windows Forms program reaches over .NET Remoting
// (tcp://<connection>/Listner), written from the client's calls in Form_Auth.cs, Main.cs and
// Form_Import.cs. Its data is kept in one file in the data folder the host gives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace MSData
{
    /// <summary>
    /// Запрос к серверу: операция и ее параметры; все операции, кроме Validate, последним
    /// параметром передают имя машины
    /// </summary>
    [Serializable]
    public class MSDBRequest
    {
        public string Operation { get; set; }
        public object[] Parameters { get; set; }
    }

    /// <summary>
    /// Ответ сервера
    /// </summary>
    [Serializable]
    public class MSDBResponse
    {
        public object Result { get; set; }
    }

    /// <summary>
    /// Данные сервера, хранимые в файле
    /// </summary>
    [Serializable]
    internal class MSDBData
    {
        public List<User> Users = new List<User>();

        /// <summary>
        /// Машина - пользователь, который последним вошел или сохранил настройки с нее
        /// </summary>
        public Dictionary<string, Guid> Machines = new Dictionary<string, Guid>();

        /// <summary>
        /// Организация - ее сотрудники
        /// </summary>
        public Dictionary<Guid, List<Employee>> Employees = new Dictionary<Guid, List<Employee>>();
    }

    /// <summary>
    /// Сервер данных
    /// </summary>
    public class MSDBServer : MarshalByRefObject
    {
        /// <summary>
        /// Папка данных; задает хост до первого обращения
        /// </summary>
        public static string DataFolder;

        private readonly object sync = new object();

        private MSDBData data;

        /// <summary>
        /// Пользователь, вошедший последним; Validate не передает имя машины, поэтому он
        /// закрепляется за машиной ее первого следующего запроса
        /// </summary>
        private User signedIn;

        /// <summary>
        /// Заблокированные карточки: сотрудник - машина
        /// </summary>
        private readonly Dictionary<Guid, string> blocks = new Dictionary<Guid, string>();

        private static string DataFile
        {
            get { return Path.Combine(DataFolder, "MSData.dat"); }
        }

        /// <summary>
        /// Объект живет, пока работает хост: блокировки и вход хранятся в нем
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool TestConnection()
        {
            lock (sync)
            {
                Load();
                return true;
            }
        }

        public MSDBResponse SendRequest(MSDBRequest request)
        {
            lock (sync)
            {
                Load();
                object[] p = request.Parameters;
                MSDBResponse response = new MSDBResponse();
                switch (request.Operation)
                {
                    case "Validate":
                        response.Result = Validate((string)p[0], (string)p[1]);
                        break;
                    case "SetUser":
                        SetUser((User)p[0], (string)p[1]);
                        break;
                    case "GetList":
                        response.Result = OrganisationList((string)p[0]);
                        break;
                    case "GetEmployee":
                        response.Result = OrganisationList((string)p[1]).Find(x => x.ID == (Guid)p[0]);
                        break;
                    case "SetEmployee":
                        SetEmployee((Employee)p[0], (string)p[1]);
                        break;
                    case "TryBlock":
                        response.Result = TryBlock((Guid)p[0], (string)p[1]);
                        break;
                    case "RemoveBlock":
                        string holder;
                        if (blocks.TryGetValue((Guid)p[0], out holder) && holder == (string)p[1])
                        {
                            blocks.Remove((Guid)p[0]);
                        }
                        break;
                    case "DeleteEmployees":
                        DeleteEmployees((List<Guid>)p[0], (string)p[1]);
                        break;
                    default:
                        throw new NotSupportedException("Неизвестная операция " + request.Operation);
                }
                return response;
            }
        }

        /// <summary>
        /// Заводит пользователя с логином и паролем; ФИО и организацию он заполнит в настройках
        /// программы при первом входе
        /// </summary>
        public static void AddUser(string login, string password)
        {
            MSDBServer server = new MSDBServer();
            server.Load();
            if (server.data.Users.Exists(x => x.Login == login))
            {
                throw new InvalidOperationException("Пользователь " + login + " уже есть");
            }
            server.data.Users.Add(new User { ID = Guid.NewGuid(), Login = login, Password = GetMd5Hash(password), Activ = true });
            server.Save();
        }

        /// <summary>
        /// Хэш md5 строки, как MedStaffBusiness.Crypto.getMd5Hash
        /// </summary>
        private static string GetMd5Hash(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] hash = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sBuilder.Append(hash[i].ToString("x2"));
                }
                return sBuilder.ToString();
            }
        }

        private void Load()
        {
            if (data != null)
            {
                return;
            }
            if (File.Exists(DataFile))
            {
                using (FileStream fs = File.OpenRead(DataFile))
                {
                    data = (MSDBData)new BinaryFormatter().Deserialize(fs);
                }
            }
            else
            {
                data = new MSDBData();
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(DataFolder);
            string temp = DataFile + ".tmp";
            using (FileStream fs = File.Create(temp))
            {
                new BinaryFormatter().Serialize(fs, data);
            }
            File.Copy(temp, DataFile, true);
            File.Delete(temp);
        }

        private User Validate(string login, string password)
        {
            string hash = GetMd5Hash(password);
            User user = data.Users.Find(x => x.Login == login && x.Password == hash);
            if (user != null)
            {
                signedIn = user;
            }
            return user;
        }

        /// <summary>
        /// Пользователь машины
        /// </summary>
        private User MachineUser(string machine)
        {
            Guid id;
            if (signedIn != null)
            {
                data.Machines[machine] = signedIn.ID;
                signedIn = null;
                Save();
            }
            User user = data.Machines.TryGetValue(machine, out id) ? data.Users.Find(x => x.ID == id) : null;
            if (user == null)
            {
                throw new InvalidOperationException("С машины " + machine + " никто не вошел");
            }
            return user;
        }

        /// <summary>
        /// Организация пользователя: его ЛПУ, а пока ЛПУ не задано - сам пользователь
        /// </summary>
        private static Guid Organisation(User user)
        {
            return user.UZ != null && user.UZ.ID != Guid.Empty ? user.UZ.ID : user.ID;
        }

        private List<Employee> OrganisationList(string machine)
        {
            Guid organisation = Organisation(MachineUser(machine));
            List<Employee> list;
            if (!data.Employees.TryGetValue(organisation, out list))
            {
                list = new List<Employee>();
                data.Employees[organisation] = list;
            }
            return list;
        }

        private void SetUser(User user, string machine)
        {
            signedIn = null;
            int index = data.Users.FindIndex(x => x.ID == user.ID);
            if (index >= 0)
            {
                // Сотрудники переходят к новой организации пользователя, если старая больше ничья
                Guid oldOrganisation = Organisation(data.Users[index]);
                Guid newOrganisation = Organisation(user);
                data.Users[index] = user;
                List<Employee> list;
                if (oldOrganisation != newOrganisation
                    && !data.Users.Exists(x => Organisation(x) == oldOrganisation)
                    && data.Employees.TryGetValue(oldOrganisation, out list))
                {
                    data.Employees.Remove(oldOrganisation);
                    List<Employee> newList;
                    if (data.Employees.TryGetValue(newOrganisation, out newList))
                    {
                        newList.AddRange(list);
                    }
                    else
                    {
                        data.Employees[newOrganisation] = list;
                    }
                }
            }
            else
            {
                data.Users.Add(user);
            }
            data.Machines[machine] = user.ID;
            Save();
        }

        private void SetEmployee(Employee employee, string machine)
        {
            List<Employee> list = OrganisationList(machine);
            int index = list.FindIndex(x => x.ID == employee.ID);
            if (index >= 0)
            {
                list[index] = employee;
            }
            else
            {
                list.Add(employee);
            }
            Save();
        }

        /// <summary>
        /// Пустая строка, если карточка заблокирована за этой машиной, иначе кем она занята
        /// </summary>
        private string TryBlock(Guid id, string machine)
        {
            string holder;
            if (blocks.TryGetValue(id, out holder) && holder != machine)
            {
                Guid userId;
                User user = data.Machines.TryGetValue(holder, out userId) ? data.Users.Find(x => x.ID == userId) : null;
                return user != null && user.FIO != null ? user.FIO + " (" + holder + ")" : holder;
            }
            blocks[id] = machine;
            return string.Empty;
        }

        /// <summary>
        /// Удаляет карточки, кроме заблокированных другой машиной, и снимает их блокировки
        /// </summary>
        private void DeleteEmployees(List<Guid> ids, string machine)
        {
            List<Guid> allowed = ids.FindAll(id => !blocks.ContainsKey(id) || blocks[id] == machine);
            OrganisationList(machine).RemoveAll(x => allowed.Contains(x.ID));
            allowed.ForEach(id => blocks.Remove(id));
            Save();
        }
    }
}
