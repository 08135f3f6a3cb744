using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using MedStaff.Domain;
using MedStaff.Utils;
using MSDBServer = MSData.MSDBServer;
using MSDBRequest = MSData.MSDBRequest;

namespace MedStaff.ServerMode.Tests
{
    /// <summary>
    /// Сервер данных (stubs/MSData) в процессе теста, как его поднимает хост: TcpChannel на
    /// 127.0.0.1, свободный порт, своя папка данных. Один на процесс: канал и объект Listner
    /// регистрируются один раз, пользователи заводятся до первого запроса. Login настроен, как
    /// после первого входа; сервер связывает машину с пользователем, вошедшим последним.
    /// </summary>
    internal static class Server
    {
        public const string Login = "ivanov";
        public const string Password = "secret";

        /// <summary>
        /// Пользователь, который еще не входил (ФИО не задано)
        /// </summary>
        public const string NewLogin = "petrov";
        public const string Ogrn = "1027700132195";
        public const long Municipality = 7700000000000;

        /// <summary>
        /// Значение реестра connection для этого сервера
        /// </summary>
        public static readonly string Connection;

        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "msdata-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        static Server()
        {
            MSDBServer.DataFolder = Folder;
            AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(Folder, true); };
            MSDBServer.AddUser(Login, Password);
            MSDBServer.AddUser(NewLogin, Password);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            IDictionary properties = new Hashtable();
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(MSDBServer), "Listner", WellKnownObjectMode.Singleton);
            Connection = "127.0.0.1:" + port;

            // Первый вход: ФИО и организацию пользователь задает в настройках, Main шлет SetUser
            User user = Converter.MigrateUser((MSData.User)Send("Validate", Login, Password));
            user.FIO = "Иванов Иван Иванович";
            user.UZ = new LPU { ID = Guid.NewGuid(), Name = "ГБУЗ Городская больница", INN = "7701000001", KPP = "770101001", OGRN = Ogrn };
            user.UZ.Municipality = new Dictionaries.KLADR { ID = Municipality, Name = "Москва" };
            user.UZ.KladrMunicipality = new KladrSupport.Kladr { ID = Municipality, Name = "Москва", KladrLevel = 1 };
            Send("SetUser", Converter.MigrateUserBack(user), Environment.MachineName);
        }

        /// <summary>
        /// Запрос, как его шлет программа: tcp://connection/Listner
        /// </summary>
        public static object Send(string operation, params object[] parameters)
        {
            MSDBServer server = (MSDBServer)Activator.GetObject(typeof(MSDBServer), "tcp://" + Connection + "/Listner");
            return server.SendRequest(new MSDBRequest { Operation = operation, Parameters = parameters }).Result;
        }

        public static List<MSData.Employee> List()
        {
            return (List<MSData.Employee>)Send("GetList", Environment.MachineName);
        }
    }
}
