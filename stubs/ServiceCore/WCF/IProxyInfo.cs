// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
namespace ServiceCore.WCF
{
    /// <summary>
    /// Параметры прокси-сервера (реализует MedStaff.ARM.NetworkSettings).
    /// </summary>
    public interface IProxyInfo
    {
        bool UseProxy { get; }
        string ProxyHost { get; }
        int ProxyPort { get; }
        bool UseProxyAuthentication { get; }
        string ProxyUserName { get; }
        string ProxyPassword { get; }
    }
}
