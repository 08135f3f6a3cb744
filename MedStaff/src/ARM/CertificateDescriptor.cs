/*
 * Describes a certificate by display name and serial number for use through the ARMCore
 * IDictionary contract. It can be built from a serial number looked up via CertificateHelper or
 * from an X509Certificate2 directly; ItemID is assigned separately.
 */
using System.Collections.Generic;
using ARMCore;
using System.Security.Cryptography.X509Certificates;

namespace MedStaff.ARM
{
    /// <summary>
    /// Описатель сертификата
    /// </summary>
    public class CertificateDescriptor : IDictionary
    {
        #region Реализация IDictionary

        public long ItemID { get; set; }
        public string StringID
        {
            // Decimal text of ItemID, so the default 0 gives "0".
            get { return ItemID.ToString(); }
        }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        #endregion

        /// <summary>
        /// Инициализирует описатель
        /// </summary>
        public CertificateDescriptor() { }

        /// <summary>
        /// Инициализирует описатель
        /// </summary>
        /// <param name="serialNumber">Серийный номер сертификата</param>
        public CertificateDescriptor(string serialNumber)
        {
            // A failed lookup yields a placeholder name, while the given serial number is still
            // stored.
            Name = CertificateHelper.GetCertificateName(serialNumber) ?? "(сертификат не найден)";
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// Инициализирует описатель
        /// </summary>
        /// <param name="certificate">Сертификат</param>
        public CertificateDescriptor(X509Certificate2 certificate)
        {
            // Subject is the full distinguished name, not only the common name.
            Name = certificate.Subject;
            SerialNumber = certificate.SerialNumber;
        }
    }
}
