/*
 * Extends the storage contract with a remote service: Connect, Disconnect and Ping, plus user
 * credentials, a service address and proxy settings with a UseProxy flag.
 */
namespace MedStaff.ARM.Database
{
    public interface IServiceConnector : IConnector
    {
        void   Connect();
        void   Disconnect();
        void   Ping();

        string UserName             { get; set; }
        string Password             { get; set; }
        string ServiceAddress       { get; set; }

        bool   UseProxy             { get; set; }
        string ProxyAddress         { get; set; }
        string ProxyUserName        { get; set; }
        string ProxyPassword        { get; set; }
    }
}
