/*
 * Holds the user profile: organization name, organization OID, responsible person, that person's
 * post and a flag that marks a VUS administrator profile. Each setter raises PropertyChanged only
 * when the value actually changes. The organization name and responsible person are also exposed
 * as header and subheader through IARMHeader. GetOrganizationInfo turns the current values into an
 * OrganizationInfo, and Clone copies the five stored values into a new profile.
 */
using System.ComponentModel;
using ARMCore;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
    /// <summary>
    /// Предоставляет доступ к профилю пользователя.
    /// </summary>
    public class UserSettings : IARMHeader, INotifyPropertyChanged, System.ICloneable
    {
        #region Private Members

        private OrganizationInfo _organizationInfo;
        private bool p_IsVUS;
        private string p_OID;
        private string p_OrganizationName;
        private string p_ResponsiblePerson;
        private string p_ResponsiblePersonPost;

        #endregion

        #region Methods

        /// <summary>
        /// One OrganizationInfo is created on first call and reused afterwards. Every call rewrites
        /// its Name and OID from the current properties, so a caller holding an earlier result sees
        /// it change. For example, with IsVUS true and OID "X", the result has OID null. With IsVUS
        /// false it has OID "X".
        /// </summary>
        public OrganizationInfo GetOrganizationInfo()
        {
            if (_organizationInfo == null)
            {
                _organizationInfo = new OrganizationInfo();
            }
            _organizationInfo.Name = OrganizationName;
            // A VUS profile never passes its OID on, even when one is stored.
            if (IsVUS)
            {
                _organizationInfo.OID = null;
            }
            else
            {
                _organizationInfo.OID = OID;
            }
            return _organizationInfo;
        }

        #endregion

        #region IARMHeader Members

        /// <summary>
        /// These members are explicit, so they are reachable only through an IARMHeader reference
        /// and not through UserSettings directly.
        /// </summary>
        string IARMHeader.Header
        {
            get { return OrganizationName; }
        }

        string IARMHeader.SubHeader
        {
            get { return ResponsiblePerson; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Указывает, является-ли профиль администратора ВУС.
        /// </summary>
        public bool IsVUS
        {
            get { return p_IsVUS; }
            set
            {
                // The value is compared before assignment, so setting the same value raises no
                // event.
                if (p_IsVUS != value)
                {
                    p_IsVUS = value;
                    OnPropertyChanged("IsVUS");
                }
            }
        }

        /// <summary>
        /// OID организации.
        /// </summary>
        public string OID
        {
            get { return p_OID; }
            set
            {
                // The string comparison is by content, so assigning equal text held in a different
                // string object does not notify.
                if (p_OID != value)
                {
                    p_OID = value;
                    OnPropertyChanged("OID");
                }
            }
        }

        /// <summary>
        /// Наименование организации.
        /// </summary>
        public string OrganizationName
        {
            get { return p_OrganizationName; }
            set
            {
                if (p_OrganizationName != value)
                {
                    p_OrganizationName = value;
                    OnPropertyChanged("OrganizationName");
                }
            }
        }

        /// <summary>
        /// Ответственное лицо.
        /// </summary>
        public string ResponsiblePerson
        {
            get { return p_ResponsiblePerson; }
            set
            {
                if (p_ResponsiblePerson != value)
                {
                    p_ResponsiblePerson = value;
                    OnPropertyChanged("ResponsiblePerson");
                }
            }
        }

        /// <summary>
        /// Должность ответственного лица.
        /// </summary>
        public string ResponsiblePersonPost
        {
            get { return p_ResponsiblePersonPost; }
            set
            {
                if (p_ResponsiblePersonPost != value)
                {
                    p_ResponsiblePersonPost = value;
                    OnPropertyChanged("ResponsiblePersonPost");
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Создаёт копию объекта.
        /// </summary>
        /// <returns>Возвращает новый объект с начальными данными объекта-источника.</returns>
        public UserSettings Clone()
        {
            // The initializer goes through the setters, but the new object has no subscribers yet,
            // so no events fire. The cached OrganizationInfo is not copied, so the clone builds
            // its own on first GetOrganizationInfo call.
            return new UserSettings
            {
                IsVUS = IsVUS,
                OrganizationName = OrganizationName,
                OID = OID,
                ResponsiblePerson = ResponsiblePerson,
                ResponsiblePersonPost = ResponsiblePersonPost
            };
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The explicit interface member forwards to the typed Clone.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        #endregion
    }
}
