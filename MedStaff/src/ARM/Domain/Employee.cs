/*
 * Employee aggregate: its single parts sit in fields written through Set, which raises
 * PropertyChanged, and its lists are plain properties that raise nothing when replaced. FIO and
 * Age are computed from General on each read. Clone copies the whole graph by a
 * DataContractSerializer round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace MedStaff.ARM.Domain
{
    /// <summary>
    /// Сотрудник
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Employee : DomainObject
    {
        private Guid _employeeID;
        private DateTime _lastChange;
        private GeneralData _general;
        private DocumentData _document;
        private ExtendedData _extended;
        private OrganizationInfo _organization;

        [DataMember]
        public Guid EmployeeID { get { return _employeeID; } set { Set(ref _employeeID, value); } }

        /// <summary>
        /// Время последнего изменения
        /// </summary>
        [DataMember]
        public DateTime LastChange { get { return _lastChange; } set { Set(ref _lastChange, value); } }

        [DataMember]
        public GeneralData General { get { return _general; } set { Set(ref _general, value); } }

        [DataMember]
        public DocumentData Document { get { return _document; } set { Set(ref _document, value); } }

        [DataMember]
        public ExtendedData Extended { get { return _extended; } set { Set(ref _extended, value); } }

        [DataMember]
        public OrganizationInfo Organization { get { return _organization; } set { Set(ref _organization, value); } }

        /// <summary>
        /// The lists are auto-properties: replacing or editing them raises no PropertyChanged, and
        /// each stays null until assigned.
        /// </summary>
        [DataMember]
        public List<Address> AddressList { get; set; }

        [DataMember]
        public List<Award> AwardList { get; set; }

        [DataMember]
        public List<CardRecord> CardRecordList { get; set; }

        [DataMember]
        public List<CertificateEducation> CertificateEducationList { get; set; }

        [DataMember]
        public List<DiplomaEducation> DiplomaEducationList { get; set; }

        [DataMember]
        public List<PostGraduateEducation> PostGraduateEducationList { get; set; }

        [DataMember]
        public List<Qualification> QualificationList { get; set; }

        [DataMember]
        public List<Retrainment> RetrainmentList { get; set; }

        [DataMember]
        public List<SkillImprovement> SkillImprovementList { get; set; }

        [DataMember]
        public List<SkipPayment> SkipPaymentList { get; set; }

        [DataMember]
        public List<TimeFact> TimeFactList { get; set; }

        [DataMember]
        public List<Vocation> VocationList { get; set; }

        /// <summary>
        /// Фамилия Имя Отчество
        /// </summary>
        public string FIO
        {
            // Null name parts join as empty strings, so a missing patronymic leaves a trailing
            // space.
            get { return General == null ? string.Empty : General.Surname + " " + General.Name + " " + General.Patroname; }
        }

        /// <summary>
        /// Полных лет на сегодня (0, если дата рождения не указана)
        /// </summary>
        public int Age
        {
            get
            {
                // DateTime.MinValue is the default of the non-nullable Birthdate and is read as no
                // date.
                if (General == null || General.Birthdate == DateTime.MinValue)
                    return 0;
                DateTime today = DateTime.Today;
                DateTime birth = General.Birthdate;
                // Subtracts one year while this year's birthday is still ahead. Example: for a
                // birth on day 29 of month 2, on day 28 of month 2 the months match and 28 < 29,
                // so one is subtracted; in a non-leap year the new age starts on day 1 of month 3.
                return today.Year - birth.Year - ((today.Month > birth.Month) ? 0 : (today.Month < birth.Month) ? 1 : (today.Day >= birth.Day) ? 0 : 1);
            }
        }

        /// <summary>
        /// Полная копия сотрудника со всеми его данными
        /// </summary>
        public Employee Clone()
        {
            // Only data members are written, so computed values and PropertyChanged subscribers
            // are not carried over, and the copy's dictionary records are new instances, not the
            // originals.
            DataContractSerializer serializer = new DataContractSerializer(typeof(Employee));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, this);
                // Rewinds the stream so ReadObject starts at the written data; without this,
                // reading would begin at the end of the stream.
                stream.Position = 0;
                return (Employee)serializer.ReadObject(stream);
            }
        }
    }
}
