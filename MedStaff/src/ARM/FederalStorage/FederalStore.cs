/*
 * Connects the application to a remote data store service. It builds configured WCF clients,
 * checks that the server can be reached, and starts the export of selected employees. The
 * constructor installs a process-wide server certificate check. GetClient is an instance method,
 * so that check is already in place before any client is built. GetClient also changes global
 * proxy and HTTP settings before TestConnection uses the client. Test results come back
 * asynchronously through a callback carried as the call's user state.
 */
namespace MedStaff.ARM.FederalStorage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.Windows;
    using System.Xml.Schema;
    using Domain;
    using Ionic.Zip;
    using System.ServiceModel.Channels;
    using UI;
    using ARMCore;
    using System.Net.Security;
    using System.Threading;
    using System.Net;
    using System.Xml.Serialization;

    public class FederalStore
    {
        /// <summary>
        /// Shared instance, created lazily by Instance.
        /// </summary>
        private static FederalStore _instance;

        public FederalStore()
        {
            // Обработчик, проверяющий сертификат сервера ЦХД
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) =>
                    {
                        try
                        {
                            // Any chain or name error rejects the server outright, before the
                            // issuer is looked at.
                            if (sslPolicyErrors != SslPolicyErrors.None)
                            {
                                return false;
                            }
                            var c2 = certificate as X509Certificate2;
                            if (c2 != null)
                            {
                                // Passing the standard checks is not enough: the issuer's
                                // distinguished name must exactly equal one of two fixed strings,
                                // including the order and spacing of its parts.
                                var issuerName = c2.IssuerName.Name;
                                return
                                    issuerName ==
                                    "CN=УЦ Минздравсоцразвития России, OU=Удостоверяющий центр, O=Министерство здравоохранения и социального развития РФ, L=Москва, C=RU, E=di_ib@rosminzdrav.ru"
                                    ||
                                    issuerName ==
                                    "CN=УЦ Минздрава России, O=Минздрав России, OU=Департамент информационных технологий и связи, L=Москва, S=77 г.Москва, C=RU, E=ca@rosminzdrav.ru, STREET=Рахмановский переулок д.3/25, ИНН=007707778246, ОГРН=1127746460896";
                            }
                            // A certificate that is not an X509Certificate2 cannot be checked by
                            // issuer, so it is rejected.
                            return false;
                        }
                        catch
                        {
                            // An exception inside the check counts as a rejection instead of
                            // propagating into the network stack.
                            return false;
                        }
                    };
        }


        /// <summary>
        /// Creates a client from the named configuration endpoint and prepares global networking
        /// for it. The settings argument must not be null, because its properties are read at once.
        /// </summary>
        public FederalService.ServiceClient GetClient(NetworkSettings settings)
        {
            // This is a ServicePointManager setting, so turning it off affects every later HTTP
            // request in the process, not only this client.
            System.Net.ServicePointManager.Expect100Continue = false;

            var endpoint = "Production";

            var client1 = new FederalService.ServiceClient(endpoint);

            // Настойки прокси сервера
            if (settings.UseProxy)
            {
                var host = (settings.ProxyHost ?? "").Trim();
                // If proxy use is on but the host is blank or the port is zero, the current
                // default proxy is left as it was rather than cleared.
                if (host.Length > 0 && settings.ProxyPort != 0)
                {
                    var wp = new WebProxy(settings.ProxyHost, settings.ProxyPort);
                    System.Net.WebRequest.DefaultWebProxy = wp;
                    if (settings.UseProxyAuthentication)
                    {
                        var userName = (settings.ProxyUserName ?? "").Trim();
                        // Credentials are attached only with a non-blank user name; the password
                        // is trimmed, and an empty one is accepted.
                        if (userName.Length > 0)
                        {
                            var pass = (settings.ProxyPassword ?? "").Trim();
                            wp.Credentials = new NetworkCredential(userName, pass);
                        }
                    }
                }
            }
            else
            {
                // A null default proxy makes requests connect directly.
                System.Net.WebRequest.DefaultWebProxy = null;
            }

            //Сертификат
            if (!(client1.Endpoint.Binding as BasicHttpBinding).Security.Mode.Equals(BasicHttpSecurityMode.TransportCredentialOnly))
            {
                // A client certificate is required only when the binding's security mode is
                // anything other than TransportCredentialOnly. The settings value is the key
                // passed to CertificateHelper.
                if (string.IsNullOrWhiteSpace(settings.Certificate))
                {
                    throw new Exception("В настройках не указан сертификат для подключения к ЦХД");
                }
                var cert = CertificateHelper.GetCertificate(settings.Certificate);
                if (cert == null)
                {
                    throw new Exception(string.Format("Не найден сертификат с серийным номером '{0}' для подключения к ЦХД.", settings.Certificate));
                }
                client1.ClientCredentials.ClientCertificate.Certificate = cert;
            }

            return client1;
        }

        /// <summary>
        /// Starts an asynchronous connection check. act receives true and a success message, or
        /// false and an error message. Failures while building the client or starting the call,
        /// such as a null settings argument, are reported on the calling thread before this method
        /// returns.
        /// </summary>
        public void TestConnection(Action<bool,string> act, NetworkSettings settings = null)
        {
            FederalService.ServiceClient client = null;
            try
            {
                
                client = GetClient(settings);
                client.TestConnectionCompleted += Client_TestConnectionCompleted;
                // act travels as user state so the shared completion handler can recover the right
                // callback.
                client.TestConnectionAsync(act);
            }
            catch (Exception ex)
            {
                if (client != null)
                {
                    // Abort tears the channel down without the graceful close exchange that Close
                    // would attempt.
                    client.Abort();
                }
                var message = string.Format("Ошибка при проверке соединения с ЦХД: {0}",ex.Message);
                Core.Instance.Log(message);
                Core.Instance.Log(ex);
                act.Invoke(false,message);
            }
        }

        void Client_TestConnectionCompleted(object sender, FederalService.TestConnectionCompletedEventArgs e)
        {
            // The callback is the user state passed by TestConnection.
            var act = e.UserState as Action<bool,string>;
            var client = sender as FederalService.ServiceClient;
            if (client != null)
            {
                if (e.Error == null)
                {
                    client.Close();
                    act.Invoke(true, "Соединение успешно установлено");
                }
                else
                {
                    // After an error the channel is aborted rather than closed, mirroring the
                    // synchronous failure path.
                    client.Abort();
                    var message = string.Format("Ошибка при проверке соединения с ЦХД: {0}", e.Error.Message);
                    Core.Instance.Log(message);
                    Core.Instance.Log(e.Error);
                    act.Invoke(false, message);
                }
            }
        }

        public void ShowExport(Window owner, System.Windows.Data.ListCollectionView view)
        {
            // A null range means the user cancelled, and nothing happens.
            var range = RangeWindow.SelectRangeFederal("Экспорт в ЦХД", "Экспорт данных", owner, view);
            if (range != null)
            {
                var empls = range.ToList();
                List<EmployeeValidationInfo> validationInfo;
                // When validation finds problems, the user reviews them. Rows left unchecked
                // (false or null) are dropped from the export, and cancelling the review ends the
                // whole export.
                if (!EmployeeValidator.Check(empls, out validationInfo))
                {
                    var dlg = new EmployeeExportWindow();
                    dlg.Employees = validationInfo;
                    dlg.Owner = owner;
                    if (dlg.ShowDialog() == true)
                    {
                        var validated =
                            dlg.Employees.Where(
                                e => (e.IsChecked ?? false) == false).ToList();

                        foreach (var item in validated)
                        {
                            empls.Remove(item.Data);
                        }
                    }
                    else return;
                }

                // The review can remove every employee, which is why the list is checked for being
                // empty here.
                if (empls.Count == 0)
                {
                    MessageBoxHelper.ShowWarning("Сотрудники для экспорта не выбраны", null, MessageBoxButton.OK);
                }
                else
                {
                    var transferer = new FederalTransferer(this, owner, empls);
                    // The transfer runs on its own thread so the window stays responsive; this
                    // method returns without waiting for it.
                    var thread = new Thread(transferer.Run);
                    thread.Start();
                }
            }
        }

        public static FederalStore Instance
        {
            get
            {
                // Creates the store on first access; later calls return the same object.
                return _instance ?? (_instance = new FederalStore());
            }
        }
    }
}
