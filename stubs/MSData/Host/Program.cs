// Host of the replacement of the data server (stubs/MSData) that the Windows Forms program
// reaches over .NET Remoting: serves MSDBServer on 127.0.0.1 as the well-known object "Listner".
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace MSData.Host
{
    internal static class Program
    {
        /// <summary>
        /// MSDataHost.exe &lt;порт&gt; &lt;папка данных&gt; - запустить сервер;
        /// MSDataHost.exe adduser &lt;папка данных&gt; &lt;логин&gt; &lt;пароль&gt; - завести пользователя
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length == 4 && args[0] == "adduser")
            {
                MSDBServer.DataFolder = args[1];
                try
                {
                    MSDBServer.AddUser(args[2], args[3]);
                }
                catch (InvalidOperationException ex)
                {
                    Console.WriteLine(ex.Message);
                    return 1;
                }
                Console.WriteLine("Пользователь " + args[2] + " заведен");
                return 0;
            }
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.WriteLine("MSDataHost.exe <порт> <папка данных>");
                Console.WriteLine("MSDataHost.exe adduser <папка данных> <логин> <пароль>");
                return 1;
            }
            MSDBServer.DataFolder = args[1];
            IDictionary properties = new Hashtable();
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(MSDBServer), "Listner", WellKnownObjectMode.Singleton);
            Console.WriteLine("Сервер слушает tcp://127.0.0.1:" + port + "/Listner");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
