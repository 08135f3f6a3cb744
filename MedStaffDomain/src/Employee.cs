using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using MedStaff.Domain.Utils;
using System.Drawing;
using MedStaff.Dictionaries;

namespace MedStaff.Domain
{
    /// <summary>
    /// Сотрудник
    /// </summary>
    [Serializable]
    [BarCode("EMP", ElementType.Class)]
    public class Employee : IComparable
    {
        public Employee() { }

        public Employee(string organizationName, IList<SertificateSpeciality> specCertifList, IList<Speciality> specList) 
        {
            _organizationName = organizationName;
            _specCertifList = specCertifList;
            _specList = specList;
        }

        /// <summary>
        /// Общая численность
        /// </summary>
        [XmlIgnore]
        public decimal Population;

        private string _organizationName;

        private IList<SertificateSpeciality> _specCertifList;

        private IList<Speciality> _specList;

        [XmlIgnore]
        public IList<Speciality> SpecialityList
        {
            get { return _specList; }
            set { _specList = value; }
        }

        [XmlIgnore]
        public IList<SertificateSpeciality> SpecialityCertificateList
        {
            get { return _specCertifList; }
            set { _specCertifList = value; }
        }

        public override string ToString()
        {
            return FIO;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        [BarCode("ID", ElementType.Value)]
        public Guid ID { get; set; }

              
        /// <summary>
        /// Табельный номер
        /// </summary>
        [BarCode("TN", ElementType.Value, true)]
        [ExcelName("Табельный номер")]
        public string TabelNumber { get; set; }

        /// <summary>
        /// Учреждение
        /// </summary>
        public LPU UZ { get; set; }

        /// <summary>
        /// Время внесения записи в базу данных
        /// </summary>
        [BarCode("CT", ElementType.Value)]
        [ExcelName("Метка времени")]
        public DateTime ChangeTime { set; get; }

        /// <summary>
        /// Регион
        /// </summary>
        [ExcelName("Субъект РФ")]
        [BarCode("REG", ElementType.Link)]
        public Territory Region { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        [ExcelName("Имя")]
        [BarCode("NA", ElementType.Value, true)]
        [ParusSynonym("/Сотрудник/ФИО/Имя")]
        public string Name { get; set; }

        /// <summary>
        /// Фамилия
        /// </summary>
        [ParusSynonym("/Сотрудник/ФИО/Фамилия")]
        [ExcelName("Фамилия")]
        [BarCode("SU", ElementType.Value, true)]
        public string Surname { get; set; }

        /// <summary>
        /// Отчество
        /// </summary>
        [ExcelName("Отчество")]
        [BarCode("PA", ElementType.Value, true)]
        [ParusSynonym("/Сотрудник/ФИО/Отчество")]
        public string Patroname { get; set; }


        /// <summary>
        /// Пол
        /// </summary>
        [BarCode("SEX", ElementType.Value)]
        [ExcelName("Пол")]
        [ParusSynonym("/Сотрудник/ФИО/Пол")]
        public SexEnum Sex { get; set; }

        public string SexName
        {
            get
            {
                if (Sex == SexEnum.Female)
                    return "жен";
                else
                    return "муж";
            }
        }

        /// <summary>
        /// Дата рождения
        /// </summary>
        [BarCode("BID", ElementType.Value)]
        [ParusSynonym("/Сотрудник/ФИО/ДатаРожд")]
        [ExcelName("Дата рождения")]
        public DateTime? Birthdate { get; set; }
        public Boolean BirthdateHasValue { get { return Birthdate.HasValue; } }
        /// <summary>
        /// With no birthdate this returns today, so date comparisons that use it need
        /// BirthdateHasValue checked first.
        /// </summary>
        public DateTime BirthdateValue { get { if (!Birthdate.HasValue) return DateTime.Now.Date; else return Birthdate.Value.Date; } }

        /// <summary>
        /// Дата смерти
        /// </summary>
        [ExcelName("Дата смерти")]
        [BarCode("DED", ElementType.Value)]
        [ParusSynonym("/Сотрудник/ФИО/ДатаСмерти")]
        public DateTime? Deathdate { get; set; }
        public Boolean DeathdateHasValue { get { return Deathdate.HasValue; } }
        public DateTime DeathdateValue { get { if (!Deathdate.HasValue) return DateTime.Now; else return Deathdate.Value; } }

        /// <summary>
        /// Документ
        /// </summary>
        [BarCode("DOC", ElementType.Class)]
        [ExcelName("Документ")]
        [ParusSynonym("/Сотрудник/ДокументЛичн")]
        public DocumentEntity Document { get; set; }

        /// <summary>
        /// СНИЛС
        /// </summary>
        [ParusSynonym("/Сотрудник/ДокументЛичн/СНИЛС")]
        [ExcelName("СНИЛС")]
        [BarCode("SNI", ElementType.Value)]
        public string SNILS { get; set; }

        /// <summary>
        /// ИНН
        /// </summary>
        [ExcelName("ИНН")]
        [BarCode("INN", ElementType.Value)]
        public string INN { get; set; }

        /// <summary>
        /// Список адресов
        /// </summary>
        [ParusSynonym("/Сотрудник/АдрМЖРФ")]
        [BarCode("LAE", ElementType.List)]
        [ExcelName("Адреса")]
        public List<AddressEntity> Addresses { get; set; }

        /// <summary>
        /// Телефон сотрудника
        /// </summary>
        [BarCode("PHO", ElementType.Value, true)]
        [ParusSynonym("/Сотрудник/РасширенныеДанные/Телефон")]
        [ExcelName("Телефон")]
        public string Phone { get; set; }

        /// <summary>
        /// Семейное положение
        /// </summary>
        [ParusSynonym("/Сотрудник/РасширенныеДанные/СемПоложение", "MarriageList")]
        [ExcelName("Семейное положение")]
        [BarCode("MS", ElementType.Link)]
        public Marriage MarriageState { get; set; }

        public string MarriageStateName
        {
            get
            {
                string str = string.Empty;
                if (MarriageState != null)
                    str += MarriageState.Name;
                return str;
            }
        }

        /// <summary>
        /// Гражданство
        /// </summary>
        [ExcelName("Гражданство")]
        [BarCode("CS", ElementType.Link)]
        [ParusSynonym("/Сотрудник/РасширенныеДанные/Гражданство", "СitizenshipList")]
        public Сitizenship CitezenshipState { get; set; }

        public string CitezenshipStateName
        {
            get
            {
                string str = string.Empty;
                if (CitezenshipState != null)
                    str += CitezenshipState.Name;
                return str;
            }
        }

        /// <summary>
        /// Сотрудник является реальным
        /// </summary>
        [BarCode("IRP", ElementType.Value)]
        public Boolean? IsRealPerson { get; set; }

        /// <summary>
        /// Сотрудник является владельцем личного транспорта
        /// </summary>
        [BarCode("HA", ElementType.Value)]
        public Boolean? HasAuto { get; set; }

        /// <summary>
        /// Сотрудник является опекуном детей
        /// </summary>
        [BarCode("HC", ElementType.Value)]
        public Boolean? HasChildren { get; set; }

        /// <summary>
        /// Список записей о невыплатах
        /// </summary>
        [BarCode("ESP", ElementType.List)]
        [ExcelName("Невыплаты")]
        public List<SkipPayment> EmployeeSkipPayment { get; set; }

        /// <summary>
        /// Список записей о поощрениях
        /// </summary>
        [BarCode("LAW", ElementType.List)]
        [ExcelName("Награды")]
        public List<Award> EmployeeAwards { get; set; }

        /// <summary>
        /// История изменения трудовых отношений
        /// </summary>
        [ParusSynonym("/Сотрудник/ЛичноеДело")]
        [ExcelName("Личное дело")]
        [BarCode("LCR", ElementType.List)]
        public List<CardRecord> EmployeeRecords { get; set; }

        /// <summary>
        /// Список записей об образовании
        /// </summary>
        [BarCode("LDE", ElementType.List)]
        [ParusSynonym("/Сотрудник/СпециальностиДиплом")]
        [ExcelName("Специальность по диплому")]
        public List<DiplomaEducation> EmployeeSpecialities { get; set; }

        /// <summary>
        /// Послевузовское образование
        /// </summary>
        [BarCode("LPG", ElementType.List)]
        [ParusSynonym("/Сотрудник/ПослевузОбраз")]
        [ExcelName("Послевузовское образование")]
        public List<PostGraduateEducation> EmployeePostGraduateEducation { get; set; }

        /// <summary>
        /// Образовательные специальности сотрудника 
        /// </summary>
        [ParusSynonym("/Сотрудник/Сертификации")]
        [BarCode("LSE", ElementType.List)]
        [ExcelName("Специальность по сертификату")]
        public List<SertificateEducation> EmployeeSertificateEducation { get; set; }

        /// <summary>
        /// Дополнительное образование
        /// </summary>
        [ParusSynonym("/Сотрудник/ПовышенияКвалиф")]
        [ExcelName("Повышение квалификации")]
        [BarCode("LSI", ElementType.List)]
        public List<SkillImprovement> EmployeeSkillImprovement { get; set; }

        /// <summary>
        /// Переподготовка сотрудника
        /// </summary>
        [ParusSynonym("/Сотрудник/ПрофПодготовки")]
        [ExcelName("Переподготовка")]
        [BarCode("LRE", ElementType.List)]
        public List<Retrainment> EmployeeRetrainment { get; set; }

        /// <summary>
        /// Квалификация сотрудника
        /// </summary>
        [ExcelName("Квалификационная категория")]
        [BarCode("LQU", ElementType.List)]
        public List<Qualification> EmployeeQualification { get; set; }

        /// <summary>
        /// Фамилия Имя Отчество
        /// </summary>
        public string FIO
        {
            get { return Surname + " " + Name + " " + Patroname; }
        }

        public string FioAndFullAges 
        {
            get 
            {
                string str = "";
                str += FIO;
                if(Birthdate.HasValue)
                    str += " (" + FullAges.ToString() + " лет)";
                return str;
            } 
        }

        public int FullAges
        {
            get
            {
                DateTime dt = DateTime.Now;
                DateTime birth = Birthdate.HasValue ? Birthdate.Value : DateTime.Now;
                // Full years of age: one year is subtracted when this year's birthday is still
                // ahead. Born 20 June 1990, checked on 19 June 2024, this gives 2024 - 1990 - 1 =
                // 33. With no birthdate the result is 0.
                int age = dt.Year - birth.Year - ((dt.Month > birth.Month) ? 0 : (dt.Month < birth.Month) ? 1 : (dt.Day >= birth.Day) ? 0 : 1);
                return age;
            }
        }

        /// <summary>
        /// Возвращает наименование должности
        /// </summary>
        public string Post
        {
            get
            {
                string FPost = string.Empty;
                if (EmployeeRecords != null && EmployeeRecords.Count > 0)
                {
                    CardRecord rec = EmployeeRecords[0];
                    foreach (CardRecord r in EmployeeRecords)
                    {
                        // The current main position is picked as the open record of position type
                        // 1 with the latest start date. If none is open, the first record remains
                        // and, when it is closed, an empty string is returned. The same selection
                        // is repeated in PostID, Subdivision and SubdivisionID.
                        if ((!r.DateEndHasValue && r.RecordPositionType != null && r.RecordPositionType.ID == 1) && (r.DateBeginValue > rec.DateBeginValue))
                            rec = r;
                    }
                    if (rec.RecordPost != null && !rec.DateEndHasValue)
                        FPost = rec.RecordPostName;
                }
                return FPost;
            }
        }

        public int PostID
        {
            get
            {
                int FPostID = -1;
                if (EmployeeRecords != null && EmployeeRecords.Count > 0)
                {
                    CardRecord rec = EmployeeRecords[0];
                    foreach (CardRecord r in EmployeeRecords)
                    {
                        if ((!r.DateEndHasValue && r.RecordPositionType != null && r.RecordPositionType.ID == 1) && (r.DateBeginValue > rec.DateBeginValue))
                            rec = r;
                    }
                    if (rec.RecordPost != null && !rec.DateEndHasValue)
                        FPostID = rec.RecordPost.ID;
                }
                return FPostID;
            }
        }

        /// <summary>
        /// Возвращает наименование структурного подразделения
        /// </summary>
        public string Subdivision
        {
            get
            {
                string FPost = string.Empty;
                if (EmployeeRecords != null && EmployeeRecords.Count > 0)
                {
                    CardRecord rec = EmployeeRecords[0];
                    foreach (CardRecord r in EmployeeRecords)
                    {
                        // As in Post, records with no RecordPositionType are skipped.
                        if (!r.DateEndHasValue && r.RecordPositionType != null && r.RecordPositionType.ID == 1 && (r.DateBeginValue > rec.DateBeginValue))
                            rec = r;
                    }
                    if (rec.RecordSubdivision != null && !rec.DateEndHasValue)
                        FPost = rec.RecrodSubdivisionName;
                }
                return FPost;
            }
        }

        public int SubdivisionID
        {
            get
            {
                int subdivID = -1;
                if (EmployeeRecords != null && EmployeeRecords.Count > 0)
                {
                    CardRecord rec = EmployeeRecords[0];
                    foreach (CardRecord r in EmployeeRecords)
                    {
                        if (!r.DateEndHasValue && r.RecordPositionType != null && r.RecordPositionType.ID == 1 && (r.DateBeginValue > rec.DateBeginValue))
                            rec = r;
                    }
                    if (rec.RecordSubdivision != null && !rec.DateEndHasValue)
                        subdivID = rec.RecordSubdivision.ID;
                }
                return subdivID;
            }
        }

        /// <summary>
        /// Возвращает дату выдачи сертификата
        /// </summary>
        public string SertificateDate
        {
            get
            {
                string FSertif = string.Empty;
                if (EmployeeSertificateEducation != null && EmployeeSertificateEducation.Count > 0)
                {
                    SertificateEducation rec = EmployeeSertificateEducation[0];
                    foreach (SertificateEducation r in EmployeeSertificateEducation)
                    {
                        if (r.IssueDateValue > rec.IssueDateValue)
                            rec = r;
                    }
                    FSertif = rec.IssueDateValue.ToShortDateString();
                }
                return FSertif;
            }
        }

        /// <summary>
        /// Возвращает дату по повышению квалыфикации
        /// </summary>
        public string ImprovmentDateYear
        {
            get
            {
                string FDate = string.Empty;
                if (EmployeeSkillImprovement.Count > 0)
                {
                    SkillImprovement rec = EmployeeSkillImprovement[0];
                    foreach (SkillImprovement r in EmployeeSkillImprovement)
                    {
                        // The comparison uses the nullable IssueDate, where a null is never
                        // greater, so entries with no date are never chosen over the first one.
                        if (r.IssueDate > rec.IssueDate)
                            rec = r;
                    }
                    FDate = rec.IssueDateValue.Year.ToString();
                }
                return FDate;
            }
        }

        /// <summary>
        /// Возвращает дату повышения квалифакации
        /// </summary>
        public string ImprovmentDate
        {
            get
            {
                string FDate = string.Empty;
                if (EmployeeSkillImprovement.Count > 0)
                {
                    SkillImprovement rec = EmployeeSkillImprovement[0];
                    foreach (SkillImprovement r in EmployeeSkillImprovement)
                    {
                        if (r.IssueDate > rec.IssueDate)
                            rec = r;
                    }
                    FDate = rec.IssueDateValue.ToShortDateString();
                }
                return FDate;
            }
        }

        /// <summary>
        /// Возвращает последнюю дату квалификационной
        /// </summary>
        public string CategoryDate
        {
            get
            {
                string FCard = string.Empty;
                if (EmployeeQualification.Count > 0)
                {
                    Qualification rec = EmployeeQualification[0];
                    foreach (Qualification r in EmployeeQualification)
                    {
                        if (r.Year > rec.Year)
                            rec = r;
                    }
                    FCard = rec.Year.ToString();
                }
                return FCard;
            }
        }
        public string CategoryName
        {
            get
            {
                string FCard = string.Empty;
                if (EmployeeQualification.Count > 0)
                {
                    Qualification rec = EmployeeQualification[0];
                    foreach (Qualification r in EmployeeQualification)
                    {
                        if (r.Year > rec.Year)
                            rec = r;
                    }
                    FCard = rec.CategoryName;
                }
                return FCard;
            }
        }
        public string BirthdateString
        {
            get
            {
                return BirthdateValue.ToShortDateString();
            }
        }
        public string EditCard
        {
            get
            {
                return ("Редактировать");
            }
        }
        public string EditEducation
        {
            get
            {
                return "Редактировать";
            }
        }
        public string EditJob
        {
            get
            {
                return "Редактировать";
            }
        }
        public string EditHistory
        {
            get
            {
                return "Редактировать";
            }
        }
        /// <summary>
        /// Copies a card into this instance for another organization. The ID is kept and ChangeTime
        /// is reset. Lists and owned objects such as addresses, the document and records are copied
        /// field by field, while directory references like Region and MarriageState are shared. A
        /// null list in Source leaves this instance's list unchanged.
        /// </summary>
        public void Duplicate(Employee Source, LPU organization)
        {
            ChangeTime = DateTime.Now;
            ID = Source.ID;
            TabelNumber = Source.TabelNumber;
            Region = Source.Region;
            Population = Source.Population;
            UZ = organization;

            #region Информация о персоне

            if (Source.Addresses != null)
            {
                Addresses = new List<AddressEntity>();
                foreach (AddressEntity a in Source.Addresses)
                {
                    AddressEntity newAddress = new AddressEntity();
                    newAddress.Apartment = a.Apartment;
                    newAddress.Building = a.Building;
                    newAddress.City = a.City;
                    newAddress.District = a.District;
                    newAddress.House = a.House;
                    newAddress.Region = a.Region;
                    newAddress.Registration = a.Registration;
                    newAddress.RegistrationDate = a.RegistrationDate;
                    newAddress.Street = a.Street;
                    Addresses.Add(newAddress);
                }
            }

            Birthdate = Source.Birthdate;
            CitezenshipState = Source.CitezenshipState;

            Deathdate = Source.Deathdate;
            if (Source.Document != null)
            {
                DocumentEntity doc = new DocumentEntity();
                doc.Issued = Source.Document.Issued;
                doc.IssueDate = Source.Document.IssueDate;
                doc.Number = Source.Document.Number;
                doc.Serie = Source.Document.Serie;
                doc.Type = Source.Document.Type;
                Document = doc;
            }

            HasAuto = Source.HasAuto;
            IsRealPerson = Source.IsRealPerson;
            HasChildren = Source.HasChildren;
            MarriageState = Source.MarriageState;

            Name = Source.Name;
            Patroname = Source.Patroname;
            Phone = Source.Phone;
            Sex = Source.Sex;
            SNILS = Source.SNILS;
            INN = Source.INN;
            Surname = Source.Surname;

            if (Source.EmployeeSpecialities != null)
            {
                EmployeeSpecialities = new List<DiplomaEducation>();
                foreach (DiplomaEducation d in Source.EmployeeSpecialities)
                {
                    DiplomaEducation newDiplomaEducation = new DiplomaEducation();
                    newDiplomaEducation.Type = d.Type;
                    newDiplomaEducation.DiplomaNumber = d.DiplomaNumber;
                    newDiplomaEducation.DiplomaSerie = d.DiplomaSerie;
                    newDiplomaEducation.GraduatedFrom = d.GraduatedFrom;
                    newDiplomaEducation.GraduationDate = d.GraduationDate;
                    newDiplomaEducation.GraduationSpeciality = d.GraduationSpeciality;
                    EmployeeSpecialities.Add(newDiplomaEducation);
                }
            }
            if (Source.EmployeeSkipPayment != null)
            {
                EmployeeSkipPayment = new List<SkipPayment>();
                foreach (SkipPayment d in Source.EmployeeSkipPayment)
                {
                    SkipPayment newSkipPayment = new SkipPayment();
                    newSkipPayment.DateBegin = d.DateBegin;
                    newSkipPayment.DateEnd = d.DateEnd;
                    newSkipPayment.Reason = d.Reason;
                    EmployeeSkipPayment.Add(newSkipPayment);
                }
            }
            if (Source.EmployeePostGraduateEducation != null)
            {
                EmployeePostGraduateEducation = new List<PostGraduateEducation>();
                foreach (PostGraduateEducation d in Source.EmployeePostGraduateEducation)
                {
                    PostGraduateEducation newPostGraduateEducation = new PostGraduateEducation();
                    newPostGraduateEducation.BaseOrg = d.BaseOrg;
                    newPostGraduateEducation.DateBegin = d.DateBegin;
                    newPostGraduateEducation.DateDocum = d.DateDocum;
                    newPostGraduateEducation.DateEnd = d.DateEnd;
                    newPostGraduateEducation.Degree = d.Degree;
                    newPostGraduateEducation.DiplomaNumber = d.DiplomaNumber;
                    newPostGraduateEducation.DiplomaSerie = d.DiplomaSerie;
                    newPostGraduateEducation.PostGraduationSpeciality = d.PostGraduationSpeciality;
                    newPostGraduateEducation.Type = d.Type;
                    EmployeePostGraduateEducation.Add(newPostGraduateEducation);
                }
            }
            if (Source.EmployeeSertificateEducation != null)
            {
                EmployeeSertificateEducation = new List<SertificateEducation>();
                foreach (SertificateEducation d in Source.EmployeeSertificateEducation)
                {
                    SertificateEducation newSertificateEducation = new SertificateEducation();
                    newSertificateEducation.EducationSpeciality = d.EducationSpeciality;
                    newSertificateEducation.IssueDate = d.IssueDate;
                    newSertificateEducation.IssueOrg = d.IssueOrg;
                    newSertificateEducation.SertificateNumber = d.SertificateNumber;
                    newSertificateEducation.SertificateSerie = d.SertificateSerie;
                    EmployeeSertificateEducation.Add(newSertificateEducation);
                }
            }
            if (Source.EmployeeSkillImprovement != null)
            {
                EmployeeSkillImprovement = new List<SkillImprovement>();
                foreach (SkillImprovement d in Source.EmployeeSkillImprovement)
                {
                    SkillImprovement newSkillImprovement = new SkillImprovement();
                    newSkillImprovement.Cycle = d.Cycle;
                    newSkillImprovement.DiplomaNumber = d.DiplomaNumber;
                    newSkillImprovement.DiplomaSerie = d.DiplomaSerie;
                    newSkillImprovement.EducationSpeciality = d.EducationSpeciality;
                    newSkillImprovement.Hours = d.Hours;
                    newSkillImprovement.IssueDate = d.IssueDate;
                    newSkillImprovement.Organisation = d.Organisation;
                    newSkillImprovement.Year = d.Year;
                    EmployeeSkillImprovement.Add(newSkillImprovement);
                }
            }
            if (Source.EmployeeRetrainment != null)
            {
                EmployeeRetrainment = new List<Retrainment>();
                foreach (Retrainment d in Source.EmployeeRetrainment)
                {
                    Retrainment newRetrainment = new Retrainment();
                    newRetrainment.DiplomaNumber = d.DiplomaNumber;
                    newRetrainment.DiplomaSerie = d.DiplomaSerie;
                    newRetrainment.EducationSpeciality = d.EducationSpeciality;
                    newRetrainment.Hours = d.Hours;
                    newRetrainment.Organisation = d.Organisation;
                    newRetrainment.TrainingDate = d.TrainingDate;
                    EmployeeRetrainment.Add(newRetrainment);
                }
            }
            if (Source.EmployeeQualification != null)
            {
                EmployeeQualification = new List<Qualification>();
                foreach (Qualification d in Source.EmployeeQualification)
                {
                    Qualification newQualification = new Qualification();
                    newQualification.Category = d.Category;
                    newQualification.Speciality = d.Speciality;
                    newQualification.Year = d.Year;
                    EmployeeQualification.Add(newQualification);
                }
            }
            if (Source.EmployeeAwards != null)
            {
                EmployeeAwards = new List<Award>();
                foreach (Award d in Source.EmployeeAwards)
                {
                    Award newAward = new Award();
                    newAward.Issued = d.Issued;
                    newAward.Name = d.Name;
                    newAward.Number = d.Number;
                    EmployeeAwards.Add(newAward);
                }
            }
            if (Source.EmployeeRecords != null)
            {
                EmployeeRecords = new List<CardRecord>();
                foreach (CardRecord d in Source.EmployeeRecords)
                {
                    CardRecord newRecord = new CardRecord();
                    newRecord.Population = d.Population;
                    newRecord.Care = d.Care;
                    newRecord.Conditions = d.Conditions;
                    newRecord.Organisation = d.Organisation;
                    newRecord.DateBegin = d.DateBegin;
                    newRecord.OrderIn = d.OrderIn;
                    newRecord.TypeIn = d.TypeIn;
                    newRecord.DateEnd = d.DateEnd;
                    newRecord.OrderOut = d.OrderOut;
                    newRecord.TypeOut = d.TypeOut;
                    newRecord.Duration = d.Duration;
                    newRecord.RecordMilitary = d.RecordMilitary;
                    newRecord.RecordPositionType = d.RecordPositionType;
                    newRecord.RecordRegime = d.RecordRegime;
                    newRecord.RecrodPosition = d.RecrodPosition;
                    newRecord.RecordPost = d.RecordPost;
                    newRecord.Unit = d.Unit;
                    newRecord.Wage = d.Wage;
                    newRecord.RecordSubdivision = d.RecordSubdivision;
                    EmployeeRecords.Add(newRecord);
                }
            }

            #endregion
        }


        /// <summary>
        /// Сравнение двух сотрудников
        /// </summary>
        /// <param name="obj">Сотрудник, с которым сравнивается целевой</param>
        /// <returns>True - если указанный сотрудник равен целевому</returns>
        public bool Equals(Employee obj)
        {
            bool flag = true;
            var p = this.GetType().GetProperties();
            foreach (var prop in p)
            {
                // ChangeTime is excluded so that cards differing only in save time compare as
                // equal. Only properties marked with BarCode take part in the comparison.
                if (prop.CanRead && prop.CanWrite && prop.Name != "ChangeTime")
                {
                    BarCode at = (BarCode)System.Attribute.GetCustomAttribute(prop, typeof(BarCode));
                    if (at != null)
                        if (at.Type == ElementType.Value)
                        {
                            // Value fields are compared through ToString, and null counts as an
                            // empty string, so null and "" are treated as equal.
                            string o1 = prop.GetValue(this, null) == null ? "" : prop.GetValue(this, null).ToString();
                            string o2 = prop.GetValue(obj, null) == null ? "" : prop.GetValue(obj, null).ToString();
                            flag &= o1 == o2;
                        }
                        else if (at.Type == ElementType.Link)
                        {
                            // Link fields are compared by the ID property of the referenced
                            // object. Each referenced type must expose a readable ID.
                            string o1 = prop.GetValue(this, null) == null ? "" : prop.GetValue(this, null).GetType().GetProperty("ID").GetValue(prop.GetValue(this, null), null).ToString();
                            string o2 = prop.GetValue(obj, null) == null ? "" : prop.GetValue(obj, null).GetType().GetProperty("ID").GetValue(prop.GetValue(obj, null), null).ToString();
                            flag &= o1 == o2;
                        }
                        else if (at.Type == ElementType.List)
                        {
                            var o1 = (System.Collections.IList)prop.GetValue(this, null);
                            var o2 = (System.Collections.IList)prop.GetValue(obj, null);
                            if ((o1 == null) && (o2 == null)) flag &= true ;
                            else
                            if ((o1 != null) && (o2 != null))
                            {
                                // Lists are compared item by item in order, so the same entries in
                                // a different order count as different.
                                if (o1.Count == o2.Count)
                                {
                                    for (int i = 0; i < o1.Count; i++)
                                    {
                                        var one1 = o1[i];
                                        var one2 = o2[i];
                                        flag &= SubEqulas(one1, one2);
                                    }
                                }
                                else flag &= false;
                            }
                            else flag &= false;
                        }
                        else if (at.Type == ElementType.Class)
                        {
                            var o1 = prop.GetValue(this, null);
                            var o2 = prop.GetValue(obj, null);
                            flag &= SubEqulas(o1, o2);
                        }
                }
            }
            return flag;
        }

        /// <summary>
        /// Метод рекурсивного сравнения объектов
        /// </summary>
        /// <param name="o1">Объект первый</param>
        /// <param name="o2">Объект второй</param>
        /// <returns>True - если объекты равны</returns>
        public bool SubEqulas(object o1, object o2)
        {
            bool flag = true;
            if (o1 == null || o2 == null)
                return o1 == o2;
            var p = o1.GetType().GetProperties();
            foreach (var prop in p)
            {
                if (prop.CanRead && prop.CanWrite)
                {
                    BarCode at = (BarCode)System.Attribute.GetCustomAttribute(prop, typeof(BarCode));
                    if (at != null)
                        if (at.Type == ElementType.Value)
                        {
                            string one1 = prop.GetValue(o1, null) == null ? "" : prop.GetValue(o1, null).ToString();
                            string one2 = prop.GetValue(o2, null) == null ? "" : prop.GetValue(o2, null).ToString();
                            flag &= one1 == one2;
                        }
                        else if (at.Type == ElementType.Link)
                        {
                            string one1 = prop.GetValue(o1, null) == null ? "" : prop.GetValue(o1, null).GetType().GetProperty("ID").GetValue(prop.GetValue(o1, null), null).ToString();
                            string one2 = prop.GetValue(o2, null) == null ? "" : prop.GetValue(o2, null).GetType().GetProperty("ID").GetValue(prop.GetValue(o2, null), null).ToString();
                            flag &= one1 == one2;
                        }
                        else if (at.Type == ElementType.List)
                        {
                            var one1 = (System.Collections.IList)prop.GetValue(o1, null);
                            var one2 = (System.Collections.IList)prop.GetValue(o2, null);
                            if ((one1 == null) && (one2 == null)) flag &= true;
                            else
                            if ((one1 != null) && (one2 != null))
                            {
                                if (one1.Count == one2.Count)
                                {
                                    for (int i = 0; i < one1.Count; i++)
                                    {
                                        var o1o1 = one1[i];
                                        var o1o2 = one2[i];
                                        flag &= SubEqulas(o1o1, o1o2);
                                    }
                                }
                                else flag &= false;
                            }
                            else flag &= false;
                        }
                        else if (at.Type == ElementType.Class)
                        {
                            var o1o1 = prop.GetValue(o1, null);
                            var o1o2 = prop.GetValue(o2, null);
                            flag &= SubEqulas(o1o1, o1o2);
                        }
                }
            }
            return flag;
        }

        /// <summary>
        /// Иконка требует внимания
        /// </summary>
        public Bitmap ImageHint
        {
            get
            {
                #region Проверка на необходимость внимания

                // Проверка записей в образовании
                Boolean flag1 = true;

                // Повышения квалификации
                Boolean flag2 = true;
                Boolean flag3 = false;

                Boolean flagEdu = true;

                // Ошибка прослеживается по отсутствию всех атрибутов образования
                flagEdu &= EmployeeSpecialities == null || EmployeeSpecialities.Count == 0;
                flagEdu &= EmployeePostGraduateEducation == null || EmployeePostGraduateEducation.Count == 0;
                flagEdu &= EmployeeSertificateEducation == null || EmployeeSertificateEducation.Count == 0;
                flagEdu &= EmployeeRetrainment == null || EmployeeRetrainment.Count == 0;
                flagEdu &= EmployeeSkillImprovement == null || EmployeeSkillImprovement.Count == 0;
                flagEdu &= EmployeeQualification == null || EmployeeQualification.Count == 0;

                // Проверка, что у сотрудника есть свои трудовые записи
                Boolean flagEmpty = true;
                flagEmpty &= EmployeeRecords == null || EmployeeRecords.Count == 0;

                // Проверка, что сотрудник уволен
                if (EmployeeRecords != null)
                    if (EmployeeRecords.Count > 0)
                    {
                        // The dismissal test is true when every work record has an end date. It
                        // takes priority over every other state, so a dismissed employee shows the
                        // silhouette icon whatever their education status.
                        int index = EmployeeRecords.Count - 1;
                        Boolean flagWork = true;
                        for (int i = index; i >= 0; i--)
                        {
                            flagWork &= EmployeeRecords[i].DateEndHasValue;
                        }
                        if (flagWork)
                            return Properties.Resources.user_silhouette;
                    }

                // Проверка, что сотрудник в отпуске
                if (EmployeeSkipPayment != null)
                    if (EmployeeSkipPayment.Count > 0)
                    {
                        int index = EmployeeSkipPayment.Count - 1;
                        Boolean flagSkip = false;
                        for (int i = index; i >= 0; i--)
                        {
                            // A record with a start date and no end date counts as an absence
                            // still going on, even if it starts in the future. A closed record
                            // counts only while the current time lies strictly between its start
                            // and its end.
                            if (EmployeeSkipPayment[i].DateBeginHasValue)
                            {
                                if (!EmployeeSkipPayment[i].DateEndHasValue)
                                    flagSkip = true;
                                else
                                    flagSkip |= EmployeeSkipPayment[i].DateBeginValue < DateTime.Now && DateTime.Now < EmployeeSkipPayment[i].DateEndValue;
                            }
                        }
                        if (flagSkip)
                            return Properties.Resources.user_white;
                    }


                // Проверка последней категории
                if (EmployeeQualification != null && EmployeeQualification.Count > 0)
                {
                    // The newest qualification year is found here. If it is more than 5 years old,
                    // the category counts as expired: in 2024 a category from 2018 fails and one
                    // from 2019 passes.
                    decimal year = -1;
                    foreach(Qualification qual in EmployeeQualification)
                    {
                        if(qual.Year > year)
                            year = qual.Year;
                    }
                    decimal curYear = DateTime.Now.Year;
                    if ((curYear - year) > 5)
                        flag1 = false;
                }

                // Проверка повышения квалификации
                DateTime dt;
                if (EmployeeSkillImprovement != null && EmployeeSkillImprovement.Count > 0)
                {
                    dt = DateTime.MinValue;
                    foreach (SkillImprovement impr in this.EmployeeSkillImprovement)
                    {
                        if (impr.IssueDateValue > dt)
                            dt = impr.IssueDateValue;
                    }
                    // The latest certificate date also counts as a qualification update. This loop
                    // runs only when there is at least one skill improvement, and it skips a
                    // null EmployeeSertificateEducation.
                    if (this.EmployeeSertificateEducation != null)
                    foreach (SertificateEducation cert in this.EmployeeSertificateEducation)
                    {
                        if (cert.IssueDateValue > dt)
                            dt = cert.IssueDateValue;
                    }

                    // The update is expired 5 years after the latest date. In the last month
                    // before that, it is only flagged: for a date of 1 March 2019, the warning
                    // starts after 1 February 2024 and the expiry after 1 March 2024.
                    if (dt.AddYears(5) < DateTime.Now)
                        flag2 = false;
                    else
                        if (dt.AddMonths(59) < DateTime.Now)
                            flag3 = true;
                }

                // Priority order of the icons: dismissed, then absent, then any error (cross),
                // then the one-month warning, then tick. TextHint must keep the same order so the
                // hint matches the icon.
                if (!flag1 || !flag2 || flagEdu || flagEmpty)
                    return Properties.Resources.cross_circle;

                // Перед истечением повышения предельного срока
                if(flag3)
                    return Properties.Resources.exclamation;

                return Properties.Resources.tick;
                #endregion
            }
        }
        /// <summary>
        /// Подсказка для иконки требует внимания
        /// </summary>
        public string TextHint
        {
            get
            {
                String s = string.Empty;
                #region Проверка на необходимость внимания

                Boolean flag1 = true;

                // Повышения квалификации
                Boolean flag2 = true;

                Boolean flagEdu = true;

                // Ошибка прослеживается по отсутствию всех атрибутов образования
                flagEdu &= EmployeeSpecialities == null || EmployeeSpecialities.Count == 0;
                flagEdu &= EmployeePostGraduateEducation == null || EmployeePostGraduateEducation.Count == 0;
                flagEdu &= EmployeeSertificateEducation == null || EmployeeSertificateEducation.Count == 0;
                flagEdu &= EmployeeRetrainment == null || EmployeeRetrainment.Count == 0;
                flagEdu &= EmployeeSkillImprovement == null || EmployeeSkillImprovement.Count == 0;
                flagEdu &= EmployeeQualification == null || EmployeeQualification.Count == 0;

                // Проверка, что у сотрудника есть свои трудовые записи
                Boolean flagEmpty = true;
                flagEmpty &= EmployeeRecords == null || EmployeeRecords.Count == 0;

                // The missing-section messages are collected first, but a dismissal or absence
                // found below replaces them with a single status line.
                if (flagEdu)
                {
                    s += "Не заполнен раздел образование";
                }
                if (flagEmpty)
                {
                    if (s.Length > 0)
                        s += Environment.NewLine;
                    s += "Не заполнен раздел личное дело";
                }
                
                // Проверка, что сотрудник уволен
                if (EmployeeRecords != null)
                    if (EmployeeRecords.Count > 0)
                    {
                        int index = EmployeeRecords.Count - 1;
                        Boolean flagWork = true;
                        for (int i = index; i >= 0; i--)
                        {
                            flagWork &= EmployeeRecords[i].DateEndHasValue;
                        }
                        if (flagWork)
                        {
                            s = "Уволен";
                            return s;
                        }
                    }

                // Проверка, что сотрудник в отпуске
                if (EmployeeSkipPayment != null)
                    if (EmployeeSkipPayment.Count > 0)
                    {
                        int index = EmployeeSkipPayment.Count - 1;
                        Boolean flagSkip = false;
                        for (int i = index; i >= 0; i--)
                        {
                            if (EmployeeSkipPayment[i].DateBeginHasValue)
                            {
                                if (!EmployeeSkipPayment[i].DateEndHasValue)
                                    flagSkip = true;
                                else
                                    flagSkip |= EmployeeSkipPayment[i].DateBeginValue < DateTime.Now && DateTime.Now < EmployeeSkipPayment[i].DateEndValue;
                            }
                        }
                        if (flagSkip)
                        {
                            s = "Временная нетрудоспособность (отпуск, учеба)";
                            return s;
                        }
                    }


                // Проверка последней категории
                if (EmployeeQualification != null && EmployeeQualification.Count > 0)
                {
                    decimal year = -1;
                    foreach (Qualification qual in EmployeeQualification)
                    {
                        if (qual.Year > year)
                            year = qual.Year;
                    }
                    decimal curYear = DateTime.Now.Year;
                    if ((curYear - year) > 5)
                    {
                        flag1 = false;
                        if (s.Length > 0)
                            s += Environment.NewLine;
                        s += "Просрочена квалификационная категория";
                    }
                }

                // Проверка повышения квалификации
                DateTime dt;
                if (EmployeeSkillImprovement != null && EmployeeSkillImprovement.Count > 0)
                {
                    dt = DateTime.MinValue;
                    foreach (SkillImprovement impr in this.EmployeeSkillImprovement)
                    {
                        if (impr.IssueDateValue > dt)
                            dt = impr.IssueDateValue;
                    }
                    if (this.EmployeeSertificateEducation != null)
                    foreach (SertificateEducation cert in this.EmployeeSertificateEducation)
                    {
                        if (cert.IssueDateValue > dt)
                            dt = cert.IssueDateValue;
                    }

                    if (dt.AddYears(5) < DateTime.Now)
                    {
                        flag2 = false;
                        if (s.Length > 0)
                            s += Environment.NewLine;
                        s += "Просрочено повышение квалификации";
                    }
                    else
                        if (dt.AddMonths(59) < DateTime.Now)
                        {
                            // The one-month warning is added only when the category has not
                            // expired. flag2 is always true in this branch, so only flag1 matters
                            // here.
                            if (flag2)
                            {
                                if (flag1)
                                {
                                    if (s.Length > 0)
                                        s += Environment.NewLine;
                                    s += "Повышение квалификации истекает через 1 месяц";
                                }
                            }
                        }
                }


                return s;
                #endregion
            }
        }

        [XmlIgnore]
        public Boolean Import { get; set; }

        /// <summary>
        /// Проверка персональной карточки
        /// </summary>
        /// <returns>True - если карточка не содержит ошибок</returns>
        public Boolean ValidateEmployee(IErrorWriter e, IList<Employee> employeeList)
        {
            // An empty document is created first, so every Document access below can skip null
            // checks. As a side effect, the card keeps that empty document after validation.
            if (Document == null)
                Document = new DocumentEntity();

            // flag collects every failed rule. flagDate collects only "date is not in the future"
            // checks, which are reported together as one error at the end.
            Boolean flag = true;
            Boolean flagDate = true;

            #region Учетная информация

            flag &= Surname != null && Surname.Length > 0;
            e.Write(Error.НеУказанаФамилия, Surname != null && Surname.Length > 0);
            flag &= Name != null && Name.Length > 0;
            e.Write(Error.НеУказаноИмя, Name != null && Name.Length > 0);
            flag &= Patroname != null && Patroname.Length > 0;
            e.Write(Error.НеУказаноОтчество, Patroname != null && Patroname.Length > 0);

            if (Surname != null && Surname.Length > 0 && Name != null && Name.Length > 0 && Patroname != null && Patroname.Length > 0)
            {
                // A pattern with a {N} count and no anchors, where N is the string's own length,
                // matches only when the whole string is N consecutive allowed characters: Cyrillic
                // letters, ё/Ё, hyphen or space. "Иванов" matches, while "Иванов1" fails because
                // no run of 7 allowed characters exists.
                flag &= (System.Text.RegularExpressions.Regex.IsMatch(Surname, "[а-яА-Я\\- ёЁ]{" + Surname.Length + "}")
                    && System.Text.RegularExpressions.Regex.IsMatch(Name, "[а-яА-Я\\- ёЁ]{" + Name.Length + "}")
                    && System.Text.RegularExpressions.Regex.IsMatch(Patroname, "[а-яА-Я\\- ёЁ]{" + Patroname.Length + "}"));
                e.Write(Error.НеверныеСимволыВФамилииИмениОтчестве, (System.Text.RegularExpressions.Regex.IsMatch(Surname, "[а-яА-Я\\- ёЁ]{" + Surname.Length + "}")
                    && System.Text.RegularExpressions.Regex.IsMatch(Name, "[а-яА-Я\\- ёЁ]{" + Name.Length + "}")
                    && System.Text.RegularExpressions.Regex.IsMatch(Patroname, "[а-яА-Я\\- ёЁ]{" + Patroname.Length + "}")));
            }

            // Document type 9 carries the identifying number in the document's series and number,
            // so uniqueness is checked on that pair instead of on SNILS. Every other type falls
            // into the SNILS branch below.
            if (Document.Type != null)
                if (Document.Type.ID == 9)
                    if (Document.Serie != null && Document.Number != null)
                    {
                        foreach (Employee emp in employeeList)
                        {
                            // A card is not compared with itself. Matching by ID lets a saved card
                            // be validated again while it is still in employeeList.
                            if (emp.ID != ID)
                                if (emp.Document != null && emp.Document.Serie == Document.Serie && emp.Document.Number == Document.Number)
                                {
                                    flag = false;
                                    e.Write(Error.СотрудникСТакимСНИЛСУжеСуществует, false);
                                    // One duplicate is enough to fail the card, so the scan stops
                                    // at the first match.
                                    break;
                                }
                        }
                    }
            if (Document.Type != null)
                if (Document.Type.ID != 9)
                {
                    // The SNILS pattern has no anchors, so any string that contains the 3-3-3-2
                    // digit group with dashes passes the format test. The checksum in
                    // ControlSum.CheckSNILS is the stricter test.
                    flag &= SNILS != null && System.Text.RegularExpressions.Regex.IsMatch(SNILS, "([0-9]){3}-([0-9]){3}-([0-9]){3}-([0-9]){2}");
                    if (SNILS != null && System.Text.RegularExpressions.Regex.IsMatch(SNILS, "([0-9]){3}-([0-9]){3}-([0-9]){3}-([0-9]){2}"))
                    {
                        foreach (Employee emp in employeeList)
                        {
                            if (emp.ID != ID)
                                if (emp.SNILS == SNILS)
                                {
                                    flag = false;
                                    e.Write(Error.СотрудникСТакимСНИЛСУжеСуществует, false);
                                    break;
                                }
                        }
                    }
                    e.Write(Error.НеверныйФорматСНИЛС, SNILS != null && System.Text.RegularExpressions.Regex.IsMatch(SNILS, "([0-9]){3}-([0-9]){3}-([0-9]){3}-([0-9]){2}"));
                    flag &= SNILS != null && System.Text.RegularExpressions.Regex.IsMatch(SNILS, "([0-9]){3}-([0-9]){3}-([0-9]){3}-([0-9]){2}");
                    if (SNILS != null && System.Text.RegularExpressions.Regex.IsMatch(SNILS, "([0-9]){3}-([0-9]){3}-([0-9]){3}-([0-9]){2}"))
                    {
                        flag &= ControlSum.CheckSNILS(SNILS);
                        e.Write(Error.НевернаяКонтрольнаяСуммаВСНИЛС, ControlSum.CheckSNILS(SNILS));
                    }
                    // An all-zero SNILS is rejected separately from the format and checksum tests,
                    // and it is reported under the checksum error.
                    if (SNILS == "000-000-000-00")
                    {
                        flag = false;
                        e.Write(Error.НевернаяКонтрольнаяСуммаВСНИЛС, false);
                    }
                }
            if (INN != null && INN.Length > 0)
            {
                // The INN pattern is not anchored either. Any string holding 12 consecutive digits
                // passes, and CheckINNPHYS then checks the checksum for an individual's INN.
                e.Write(Error.НеверныйФорматИНН, System.Text.RegularExpressions.Regex.IsMatch(INN, "([0-9]){12}"));
                flag &= System.Text.RegularExpressions.Regex.IsMatch(INN, "([0-9]){12}");
                if (System.Text.RegularExpressions.Regex.IsMatch(INN, "([0-9]){12}"))
                {
                    flag &= ControlSum.CheckINNPHYS(INN);
                    e.Write(Error.НевернаяКонтрольнаяСуммаИНН, ControlSum.CheckINNPHYS(INN));
                }
            }
            flag &= Birthdate.HasValue;
            e.Write(Error.НеУказанаДатаРождения, Birthdate.HasValue);
            if (Birthdate.HasValue)
            {
                flagDate &= Birthdate.Value <= DateTime.Now;
                // The age must be strictly between 16 and 110 full years. Someone who turned 16
                // today gives FullAges 16, which fails.
                flag &= FullAges > 16 && FullAges < 110;
                e.Write(Error.РаботникДолженБытьСтарше16ИМладше110Лет, (FullAges > 16 && FullAges < 110));
                if (Deathdate.HasValue)
                {
                    // A death date must fall more than 16 years after the birth date. The error
                    // named for a death date earlier than birth also covers this wider rule.
                    flag &= Deathdate.Value > Birthdate.Value.AddYears(16);
                    e.Write(Error.ДатаСмертиМеньшеДатыРождения, (Deathdate.Value > Birthdate.Value.AddYears(16)));
                }
                if (Document.IssueDateHasValue)
                {
                    flag &= Document.IssueDateValue > BirthdateValue;
                    e.Write(Error.ДатаВыдачиДокументаМеньшеДатыРождения, (Document.IssueDateValue > BirthdateValue));
                }
            }
            // Once a death date is set, every work record must carry a leaving type and a leaving
            // order number. Records with no end date are checked under a separate error that names
            // the end date as well.
            if (DeathdateHasValue && EmployeeRecords != null)
            {
                foreach (CardRecord r in EmployeeRecords)
                {
                    if (!r.DateEndHasValue)
                    {
                        // The DateEndHasValue == false term is always true inside this branch.
                        // Whether this rule passes depends only on TypeOut and OrderOut.
                        flag &= r.DateEndHasValue == false && r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut);
                        e.Write(Error.ВОднойИзТрудовыхЗаписейНезаполненыПоляДатаОкончанияТрудовыхОтношенийТипЗаписиНомерПриказа, r.DateEndHasValue == false && r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut));
                    }
                    else
                    {
                        flag &= r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut);
                        e.Write(Error.ВОднойИзТрудовыхЗаписейНезаполненыПоляТипЗаписиОкончанияТрудовыхОтношенийНомерПриказа, r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut));
                    }
                }
            }

            flag &= TabelNumber != null && TabelNumber.Length > 0;
            e.Write(Error.НеУказанТабельныйНомер, TabelNumber != null && TabelNumber.Length > 0);
            flag &= Document.Type != null;
            e.Write(Error.НеУказанТипДокумента, Document.Type != null);
            flag &= Document.Serie != null && Document.Serie.Length > 0;
            e.Write(Error.НеУказанаСерияДокумента, Document.Serie != null && Document.Serie.Length > 0);
            flag &= Document.Number != null && Document.Number.Length > 0;
            e.Write(Error.НеУказанНомерДокумента, Document.Number != null && Document.Number.Length > 0);
            flag &= Document.Issued != null && Document.Issued.Length > 0;
            e.Write(Error.НеУказаноКемВыданДокумент, Document.Issued != null && Document.Issued.Length > 0);
            flag &= Document.IssueDate.HasValue;
            e.Write(Error.НеУказаноКогдаВыданДокумент, Document.IssueDate.HasValue);
            if (Document.IssueDate.HasValue)
            {
                flagDate &= Document.IssueDate.Value <= DateTime.Now;
            }
            
            
            if (Addresses != null && Addresses.Count > 0)
            {
                foreach (AddressEntity a in Addresses)
                {
                    flag &= a.RegistrationDate.HasValue;
                    e.Write(Error.ВОдномИзАдресовНеУказанаДатаРегистрации, a.RegistrationDate.HasValue);
                    flag &= a.Registration != null;
                    e.Write(Error.ВОдномИзАдресовНеУказанТипРегистрации, a.Registration != null);
                    // Address checks against the KLADR directories and the postal index are
                    // skipped for imported cards. Registration date and type are still checked.
                    if (!Import)
                    {
                        if (a.KladrExport != null)
                        {
                            // Moscow and St Petersburg are accepted with only a top-level KLADR
                            // code. The ID and the name must both match for this exemption to
                            // apply.
                            if (!((a.KladrExport.ID == 7700000000000 || a.KladrExport.ID == 7800000000000)
                                && (a.KladrExport.Name.ToLower() == "москва" || a.KladrExport.Name.ToLower() == "санкт-петербург")))
                            {

                                flag &= a.SubRf != null;
                                e.Write(Error.ВОдномИзАдресовНеУказанСубьектРФ, a.SubRf != null);
                                // The KLADR code must be deeper than level 2. This is required for
                                // every place except the two cities above.
                                flag &= a.KladrExport.KladrLevel > 2 && a.KladrExport.KladrLevel != null;
                                e.Write(Error.ВОдномИзАдресовНеУказанКодКЛАДР, (a.KladrExport.KladrLevel > 2 && a.KladrExport.KladrLevel != null));
                            }
                        }
                        else
                        {
                            flag &= a.SubRf != null;
                            e.Write(Error.ВОдномИзАдресовНеУказанСубьектРФ, a.SubRf != null);
                            flag &= a.level2 != null;
                            e.Write(Error.ВОдномИзАдресовНеВыбраныЗначенияСправочникаКЛАДР, a.level2 != null);
                        }
                        flag &= (a.PostIndex != null) && (a.PostIndex.Length > 0);
                        e.Write(Error.ВОдномИзАдресовНеУказанПочтовыйИндекс, (a.PostIndex != null) && (a.PostIndex.Length > 0));
                        if ((a.PostIndex != null) && (a.PostIndex.Length > 0))
                        {
                            // A postal index must be exactly 6 characters long. Only the length is
                            // checked here, not whether the characters are digits.
                            flag &= a.PostIndex.Length == 6;
                            e.Write(Error.ВОдномИзАдресовПочтовыйИндексУказанНеВерно, (a.PostIndex.Length == 6));
                        }
                    }
                    if (a.RegistrationDate.HasValue)
                    {
                        flagDate &= a.RegistrationDate.Value <= DateTime.Now;
                    }
                    if(a.RegistrationDate.HasValue && BirthdateHasValue)
                    {
                        flag &= a.RegistrationDate.Value >= BirthdateValue;
                        e.Write(Error.ВодномИзАдресовДатаРегистрацииМеньшеДатыРождения, (a.RegistrationDate.Value >= BirthdateValue));
                    }
                }
            }
            else
            {
                // A card with no addresses, whether the list is null or empty, always fails.
                flag = false;
                e.Write(Error.НеУказанАдрес, false);
            }

            if (EmployeeAwards != null && EmployeeAwards.Count > 0)
            {
                foreach (Award a in EmployeeAwards)
                {
                    if (a.Issued.HasValue)
                    {
                        flagDate &= a.Issued.Value <= DateTime.Now;
                    }
                    flag &= a.Issued != null;
                    e.Write(Error.УОднойИзНаградНеУказанаДата, a.Issued != null);
                    flag &= a.Name != null && a.Name.Length > 0;
                    e.Write(Error.УОднойИзНаградНеУказаноНазвание, a.Name != null && a.Name.Length > 0);
                    flag &= a.Number != null && a.Number.Length > 0;
                    e.Write(Error.УОднойИзНаградНеУказанНомер, a.Number != null && a.Number.Length > 0);
                }
            }

            flag &= flagDate;
            e.Write(Error.ВсеДатыВКарточкеДолжныБытьМеньшеТекущейДаты, flagDate);

            #endregion
            return flag;
        }

        /// <summary>
        /// Проверка трудовых записей
        /// </summary>
        /// <returns>True - если записи не содержат ошибок</returns>
        public Boolean ValidateRecords(IErrorWriter e, IList<StaffEntry> staffEntryList)
        {
            Boolean flag = true;
            Boolean flagDate = true;

            #region Личное дело

            if (EmployeeRecords != null && EmployeeRecords.Count > 0)
            {

                foreach (CardRecord r in EmployeeRecords)
                {
                    if (r.DateBeginHasValue)
                    {
                        flagDate &= r.DateBeginValue <= DateTime.Now;
                    }
                    if (r.DateEndHasValue)
                    {
                        flagDate &= r.DateEndValue <= DateTime.Now;
                    }
                    if (r.DateBeginHasValue && r.DateEndHasValue)
                    {
                        flag &= r.DateBeginValue < r.DateEndValue;
                        e.Write(Error.ДатаОкончанияТрудовыхОтношенийМеньшеДатыНачала, (r.DateBeginValue < r.DateEndValue));
                    }
                    flag &= r.DateBegin != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанаДатаНачалаТрудовыхОтношений, r.DateBegin != null);
                    flag &= r.OrderIn != null && r.OrderIn.Length > 0;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанНомерПриказаНаЗачисление, r.OrderIn != null && r.OrderIn.Length > 0);
                    flag &= r.TypeIn != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанТипЗаписиНаЗачисление, r.TypeIn != null);
                    flag &= r.RecordMilitary != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказаноОтношениеКВоеннойСлужбе, r.RecordMilitary != null);
                    flag &= r.RecordPositionType != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанТипЗанятияДолжности, r.RecordPositionType != null);
                    flag &= r.RecordPost != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанаДолжность, r.RecordPost != null);
                    flag &= r.RecordRegime != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанРежимРаботы, r.RecordRegime != null);
                    flag &= r.RecrodPosition != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанВидДолжности, r.RecrodPosition != null);
                    flag &= r.Wage != 0.0M;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанаСтавка, r.Wage != 0.0M);
                    // The rate must lie between 0.1 and 3.0 inclusive. A zero rate fails this
                    // check as well as the "not set" check above.
                    flag &= r.Wage >= 0.1M && r.Wage <= 3.0M;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеверноУказанаСтавка, (r.Wage >= 0.1M && r.Wage <= 3.0M));
                    flag &= r.Organisation != null && r.Organisation.Length > 0;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанаОрганизация, r.Organisation != null && r.Organisation.Length > 0);
                    flag &= r.Care != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанВидМедицинскойПомощи, r.Care != null);
                    flag &= r.Conditions != null;
                    e.Write(Error.ВОднойИзТрудовыхЗаписейНеУказаныУсловияМедицинскойПомощи, r.Conditions != null);
                    if (r.DateEndHasValue)
                    {
                        flag &= r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut);
                        e.Write(Error.ВОднойИзТрудовыхЗаписейНезаполненыПоляТипЗаписиОкончанияТрудовыхОтношенийНомерПриказа, r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut));
                    }
                    if (DeathdateHasValue && !r.DateEndHasValue)
                    {
                        flag &= r.DateEndHasValue == false && r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut);
                        e.Write(Error.ВОднойИзТрудовыхЗаписейНезаполненыПоляДатаОкончанияТрудовыхОтношенийТипЗаписиНомерПриказа, r.DateEndHasValue == false && r.TypeOut != null && !String.IsNullOrEmpty(r.OrderOut));
                    }
                }

                // Start and end dates of main-position records (position type ID 1) are gathered
                // here. A missing start counts as DateTime.MinValue and a missing end as
                // DateTime.MaxValue, so open records extend without limit.
                ArrayList listPosBegin = new ArrayList();
                ArrayList listPosEnd = new ArrayList();
                foreach(CardRecord card in EmployeeRecords)
                {
                    if(card.RecordPositionType != null && card.RecordPositionType.ID == 1)
                    {
                        listPosBegin.Add(card.DateBegin.HasValue ? card.DateBegin.Value : DateTime.MinValue);
                        listPosEnd.Add(card.DateEnd.HasValue ? card.DateEnd.Value : DateTime.MaxValue);
                    }
                }
                for (int i = 0; i < listPosBegin.Count; i++)
                {
                    for (int j = 0; j < listPosBegin.Count; j++)
                    {
                        if(i != j)
                        {
                            DateTime? ibegin = (DateTime?)listPosBegin[i];
                            DateTime? iend = (DateTime?)listPosEnd[i];
                            DateTime? jbegin = (DateTime?)listPosBegin[j];
                            DateTime? jend = (DateTime?)listPosEnd[j];

                            // Two periods are disjoint when one ends on or before the other
                            // begins. A period ending on the day the next one begins is therefore
                            // not an overlap. Every overlapping pair is visited twice (i,j and
                            // j,i), so the error is written twice for each pair.
                            if(ibegin >= jend || iend <= jbegin) { }
                            else 
                            {
                                flag = false;
                                e.Write(Error.ВЛичномДелеОдновременноУказаноНесколькоОсновныхДолжностей, false);
                            }
                        }
                    }
                }
            }

            

            flag &= flagDate;
            e.Write(Error.ВсеДатыВЛичномДелеДолжныБытьМеньшеТекущейДаты, flagDate);
            #endregion

            #region Проверка стат расписания
            // The staffing-table check runs only when every other record rule has passed. A
            // missing subdivision or post would otherwise make the ID comparison below
            // meaningless.
            if (flag && EmployeeRecords != null)
            {
                // Определяем номер строки
                int ind = 1;
                foreach (CardRecord rec in this.EmployeeRecords)
                {
                    if (!rec.DateEndHasValue)
                    {
                        Boolean flag1 = false;
                        foreach (StaffEntry entr in staffEntryList)
                        {
                            // An open record is found in the staffing table only when both its
                            // subdivision and its post match the same entry. A missing position is
                            // reported but does not change the returned result.
                            if (rec.RecordSubdivision != null && rec.RecordSubdivision.ID == entr.Branch.ID
                                && rec.RecordPost.ID == entr.StuffPost.ID)
                            {
                                flag1 = true;
                                break;
                            }
                        }
                        if (!flag1)
                        {
                            e.Write(Error.ПозицияОтсутствуетВШтатномРасписании, false);
                        }
                    }
                    ind++;
                }
            }
            #endregion
            return flag;
        }

        /// <summary>
        /// Проверка записей о невыплатах
        /// </summary>
        /// <returns>True - если записи не содержат ошибок</returns>
        public Boolean ValidateSkipPayment(IErrorWriter e)
        {
            Boolean flag = true;
            Boolean flagDate = true;

            #region Невыплаты
            // EmployeeSkipPayment must not be null here, unlike the other lists, which are checked
            // for null first.
            foreach (SkipPayment skip in EmployeeSkipPayment)
            {
                if (skip.DateBeginHasValue)
                {
                    flagDate &= skip.DateBeginValue <= DateTime.Now;
                }
                if (skip.DateEndHasValue)
                {
                    flagDate &= skip.DateEndValue <= DateTime.Now;
                }
                flag &= skip.Reason != null;
                e.Write(Error.ВОднойИзЗаписейИсторииНевыплатНеУказанаПричина, skip.Reason != null);
                flag &= skip.DateBeginHasValue;
                e.Write(Error.ВОднойИзЗаписейИсторииНевыплатНеУказанаДатаНачала, skip.DateBeginHasValue);
                // Every skip-payment record must have both dates. ImageHint and TextHint still
                // treat a record with no end date as an ongoing absence.
                flag &= skip.DateEndHasValue;
                e.Write(Error.ВОднойИзЗаписейИсторииНевыплатНеУказанаДатаКонца, skip.DateEndHasValue);
            }
            #endregion
            return flag;
        }

        /// <summary>
        /// Проверка записей об образовании
        /// </summary>
        /// <returns>True - если записи не содержат ошибок</returns>
        public Boolean ValidateEducation(IErrorWriter e)
        {
            Boolean flag = true;
            Boolean flagDate = true;

            #region Образование
            if (EmployeeSpecialities != null)
            {
                foreach (DiplomaEducation dip in EmployeeSpecialities)
                {
                    flag &= dip.DiplomaSerie != null && dip.DiplomaSerie.Length > 0;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанаСерияДиплома, dip.DiplomaSerie != null && dip.DiplomaSerie.Length > 0);
                    flag &= dip.DiplomaNumber != null && dip.DiplomaNumber.Length > 0;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанНомерДиплома, dip.DiplomaNumber != null && dip.DiplomaNumber.Length > 0);
                    flag &= dip.GraduatedFrom != null;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказаноУчебноеЗаведение, dip.GraduatedFrom != null);
                    // GraduationDate holds a year as a decimal, and 0 means it was never entered.
                    flag &= dip.GraduationDate != 0.0M;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанГодОкончания, dip.GraduationDate != 0.0M);
                    flag &= dip.GraduationSpeciality != null;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанаСпециальность, dip.GraduationSpeciality != null);
                    flag &= dip.Type != null;
                    e.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанТипОбразования, dip.Type != null);
                }
            }
            if (EmployeePostGraduateEducation != null)
            {
                foreach (PostGraduateEducation post in EmployeePostGraduateEducation)
                {
                    if (post.DateBeginHasValue)
                    {
                        flagDate &= post.DateBeginValue <= DateTime.Now;
                    }
                    if (post.DateEndHasValue)
                    {
                        flagDate &= post.DateEndValue <= DateTime.Now;
                    }
                    if (post.DateDocumHasValue)
                    {
                        flagDate &= post.DateDocumValue <= DateTime.Now;
                    }

                    flag &= post.DiplomaNumber != null && post.DiplomaNumber.Length > 0;
                    e.Write(Error.ПослевузовскоеНеУказанНомерДиплома, post.DiplomaNumber != null && post.DiplomaNumber.Length > 0);
                    flag &= post.BaseOrg != null;
                    e.Write(Error.ПослевузовскоеНеУказанаБазоваяОрганизация, post.BaseOrg != null);
                    flag &= post.DateBeginHasValue;
                    e.Write(Error.ПослевузовскоеНеУказанаДатаНачалаОбучения, post.DateBeginHasValue);
                    flag &= post.DateEndHasValue;
                    e.Write(Error.ПослевузовскоеНеУказанаДатаОкончанияОбучения, post.DateEndHasValue);
                    flag &= post.DateDocumHasValue;
                    e.Write(Error.ПослевузовскоеНеУказанаДатаПолученияДокумента, post.DateDocumHasValue);
                    flag &= post.PostGraduationSpeciality != null;
                    e.Write(Error.ПослевузовскоеНеУказанаСпециальность, post.PostGraduationSpeciality != null);
                    flag &= post.Type != null;
                    e.Write(Error.ПослевузовскоеНеУказанТипОбразовавния, post.Type != null);
                    if (post.DateEndHasValue && this.BirthdateHasValue)
                    {
                        // Full-date fields are compared against the exact 18th birthday. For a
                        // birthdate of 15 May 1990, the earliest allowed date is 15 May 2008.
                        flag &= this.BirthdateValue.AddYears(18) <= post.DateEndValue;
                        e.Write(Error.ПослевузовскоеВОднойИзЗаписейДатаОкончания18, (this.BirthdateValue.AddYears(18) <= post.DateEndValue));
                    }
                    if (post.DateDocumHasValue && this.BirthdateHasValue)
                    {
                        flag &= this.BirthdateValue.AddYears(18) <= post.DateDocumValue;
                        e.Write(Error.ПослевузовскоеВОднойИзЗаписейДатаПолуяенияДиплома18, (this.BirthdateValue.AddYears(18) <= post.DateDocumValue));
                    }

                    if (post.DateBeginHasValue && post.DateEndHasValue)
                    {
                        flag &= post.DateBeginValue < post.DateEndValue;
                        e.Write(Error.ПослевузовскоеДатаОкончанияМеньшеДатыНачала, (post.DateBeginValue < post.DateEndValue));
                    }
                    if (post.DateBeginHasValue && post.DateDocumHasValue)
                    {
                        flag &= post.DateBeginValue < post.DateDocumValue;
                        e.Write(Error.ПослевузовскоеДатаПолученияДокументаМеньшеДатыНачала, (post.DateBeginValue < post.DateDocumValue));
                    }
                }
            }
            if (EmployeeSkillImprovement != null)
            {
                foreach (SkillImprovement impr in EmployeeSkillImprovement)
                {
                    if (impr.IssueDateHasValue)
                    {
                        flagDate &= impr.IssueDateValue <= DateTime.Now;
                    }
                    
                    flag &= impr.Cycle != null && impr.Cycle.Length > 0;
                    e.Write(Error.ПовышениеКвалификацииНеУказанЦикл, impr.Cycle != null && impr.Cycle.Length > 0);
                    flag &= impr.DiplomaNumber != null && impr.DiplomaNumber.Length > 0;
                    e.Write(Error.ПовышениеКвалификацииНеУказанНомерУдостоверения, impr.DiplomaNumber != null && impr.DiplomaNumber.Length > 0);
                    flag &= impr.EducationSpeciality != null;
                    e.Write(Error.ПовышениеКвалификацииНеУказанаСпециальность, impr.EducationSpeciality != null);
                    flag &= impr.Hours != 0.0M;
                    e.Write(Error.ПовышениеКвалификацииНеУказаноКоличествоЧасов, impr.Hours != 0.0M);
                    flag &= impr.IssueDate.HasValue;
                    e.Write(Error.ПовышениеКвалификацииНеУказанаДатаПолученияДиплома, impr.IssueDate.HasValue);
                    flag &= impr.Organisation != null;
                    e.Write(Error.ПовышениеКвалификацииНеУказаноУчебноеЗаведение, impr.Organisation != null);
                    flag &= impr.Year != 0.0M;
                    e.Write(Error.ПовышениеКвалификацииНеУказанГод, impr.Year != 0.0M);
                    if (impr.Year != 0.0M && this.BirthdateHasValue)
                    {
                        // Year fields are whole years. Birth year plus 18 gives the earliest
                        // allowed year: for someone born in 1990, a year of 2007 fails and 2008
                        // passes.
                        flag &= (this.BirthdateValue.Year + 18.0M) <= impr.Year;
                        e.Write(Error.ПовышениеКвалификацииВОднойИзЗаписейГодОкончания18, ((this.BirthdateValue.Year + 18.0M) <= impr.Year));
                    }
                    if (impr.IssueDateHasValue && this.BirthdateHasValue)
                    { 
                        flag &= this.BirthdateValue.AddYears(18) <= impr.IssueDateValue;
                        e.Write(Error.ПовышениеКвалификацииВОднойИзЗаписейДатаПолучения18, (this.BirthdateValue.AddYears(18) <= impr.IssueDateValue));
                    }
                }
            }
            if (EmployeeSertificateEducation != null)
            {
                foreach (SertificateEducation svid in EmployeeSertificateEducation)
                {
                    if (svid.IssueDateHasValue)
                    {
                        flagDate &= svid.IssueDateValue <= DateTime.Now;
                    }
                    flag &= svid.EducationSpeciality != null;
                    e.Write(Error.СертификатНеУказанаСпециальность, svid.EducationSpeciality != null);
                    flag &= svid.IssueDate != null;
                    e.Write(Error.СертификатНеУказанаДатаПолучения, svid.IssueDate != null);
                    flag &= svid.IssueOrg != null;
                    e.Write(Error.СертификатНеУказаноУчебноеЗаведение, svid.IssueOrg != null);
                    flag &= svid.SertificateSerie != null && svid.SertificateSerie.Length > 0;
                    e.Write(Error.СертификатНеУказанаСерияСертификата, svid.SertificateSerie != null && svid.SertificateSerie.Length > 0);
                    flag &= svid.SertificateNumber != null && svid.SertificateNumber.Length > 0;
                    e.Write(Error.СертификатНеУказанНомерСертификата, svid.SertificateNumber != null && svid.SertificateNumber.Length > 0);
                    if (svid.IssueDateHasValue && this.BirthdateHasValue)
                    {
                        flag &= this.BirthdateValue.AddYears(18) <= svid.IssueDateValue;
                        e.Write(Error.СертификатВОднойИзЗаписейДатаПолучения18, (this.BirthdateValue.AddYears(18) <= svid.IssueDateValue));
                    }
                }
            }
            if (EmployeeRetrainment != null)
            {
                foreach (Retrainment re in EmployeeRetrainment)
                {
                    flag &= re.EducationSpeciality != null;
                    e.Write(Error.ПереподготовкаНеУказанаСпециальность, re.EducationSpeciality != null);
                    flag &= re.Hours != 0.0M;
                    e.Write(Error.ПереподготовкаНеУказаноКоличествоЧасов, re.Hours != 0.0M);
                    flag &= re.TrainingDate != 0.0M;
                    e.Write(Error.ПереподготовкаНеУказанГодПрохождения, re.TrainingDate != 0.0M);
                    flag &= re.Organisation != null;
                    e.Write(Error.ПереподготовкаНеУказаноУчебноеЗаведение, re.Organisation != null);
                    if (re.TrainingDate != 0.0M && this.BirthdateHasValue)
                    {
                        flag &= (this.BirthdateValue.Year + 18.0M) <= re.TrainingDate;
                        e.Write(Error.ПереподготовкаКвалификацииВОднойИзЗаписейГодПрохождения18, ((this.BirthdateValue.Year + 18.0M) <= re.TrainingDate));
                    }
                }
            }
            if (EmployeeQualification != null)
            {
                foreach (Qualification qual in EmployeeQualification)
                {
                    flag &= qual.Category != null;
                    e.Write(Error.КвалификацияНеУказанаКатегория, qual.Category != null);
                    flag &= qual.Speciality != null;
                    e.Write(Error.КвалификацияНеУказанаСпециальность, qual.Speciality != null);
                    flag &= qual.Year != 0.0M;
                    e.Write(Error.КвалификацияНеУказанГодПрисвоения, qual.Year != 0.0M);
                    if (qual.Year != 0.0M && this.BirthdateHasValue)
                    {
                        flag &= (this.BirthdateValue.Year + 18.0M) <= qual.Year;
                        e.Write(Error.КвалификацияВОднойИзЗаписейГодПрисвоения18, ((this.BirthdateValue.Year + 18.0M) <= qual.Year));
                    }
                }
            }

            flag &= flagDate;
            e.Write(Error.ВсеДатыВОбразованииДолжныБытьМеньшеТекущейДаты, flagDate);
            #endregion
            return flag;
        }

        public int CompareTo(object obj)
        {
            // Cards are sorted by full name using culture-sensitive string comparison. Passing
            // anything other than an Employee throws.
            Employee other = (Employee)obj;
            return FIO.CompareTo(other.FIO);
        }

        public string DiplomaEducationString
        {
            get
            {
                string s = string.Empty;
                if (EmployeeSpecialities != null && EmployeeSpecialities.Count > 0)
                {
                    s = EmployeeSpecialities[0].SpecialityName;
                }
                return s;
            }
        }
        public string DiplomaVUZString
        {
            get
            {
                string s = string.Empty;
                if (EmployeeSpecialities != null && EmployeeSpecialities.Count > 0)
                {
                    s = EmployeeSpecialities[0].GraduatedFromName + "<br/>" + 
                        EmployeeSpecialities[0].GraduationDate.ToString() + "<br/>" + 
                        EmployeeSpecialities[0].SerieAndNumber;
                }
                return s;

            }
        }
        public string DiplomaVUZStringWithoutTags
        {
            get
            {
                string s = string.Empty;
                if (EmployeeSpecialities != null && EmployeeSpecialities.Count > 0)
                {
                    s = EmployeeSpecialities[0].GraduatedFromName + "\\" +
                        EmployeeSpecialities[0].GraduationDate.ToString() + "\\" +
                        EmployeeSpecialities[0].SerieAndNumber;
                }
                return s;

            }
        }

        public string QualificationName
        {
            get
            {
                string s = string.Empty;
                if (this.EmployeeQualification != null && this.EmployeeQualification.Count > 0)
                {
                    Qualification qual = this.EmployeeQualification[0];
                    foreach (Qualification q in this.EmployeeQualification)
                    {
                        if (q.Year > qual.Year)
                            qual = q;
                    }
                    s = qual.CategoryName + "<br/>" + qual.Year.ToString() + "<br/>" + qual.PrepareSpecialityName(this._specCertifList);
                }
                return s;
            }
        }
        public string QualificationNameString
        {
            get
            {
                string s = string.Empty;
                if (this.EmployeeQualification != null && this.EmployeeQualification.Count > 0)
                {
                    Qualification qual = this.EmployeeQualification[0];
                    foreach (Qualification q in this.EmployeeQualification)
                    {
                        if (q.Year > qual.Year)
                            qual = q;
                    }
                    s = qual.CategoryName;
                }
                return s;
            }
        }

        public string SertificateString
        {
            get
            {
                string s = string.Empty;
                if (this.EmployeeSertificateEducation != null && this.EmployeeSertificateEducation.Count > 0)
                {
                    SertificateEducation qual = this.EmployeeSertificateEducation[0];
                    foreach (SertificateEducation q in this.EmployeeSertificateEducation)
                    {
                        if (q.IssueDate > qual.IssueDate)
                            qual = q;
                    }
                    s = qual.PrepareSpecialityName(this._specCertifList) + "<br/>" + qual.IssueDateValue.ToShortDateString() + "<br/>" + qual.SerieAndNumber;
                }
                return s;
            }
        }
        public string SertificateStringWithoutTags
        {
            get
            {
                string s = string.Empty;
                if (this.EmployeeSertificateEducation != null && this.EmployeeSertificateEducation.Count > 0)
                {
                    SertificateEducation qual = this.EmployeeSertificateEducation[0];
                    foreach (SertificateEducation q in this.EmployeeSertificateEducation)
                    {
                        if (q.IssueDate > qual.IssueDate)
                            qual = q;
                    }
                    s = qual.PrepareSpecialityName(this._specCertifList) + "\\" + qual.IssueDateValue.ToShortDateString() + "\\" + qual.SerieAndNumber;
                }
                return s;
            }
        }
        public string LastImprovment
        {
            get
            {
                string s = string.Empty;
                DateTime dt = DateTime.MinValue;
                if (this.EmployeeSkillImprovement != null && this.EmployeeSkillImprovement.Count > 0)
                {
                    foreach (SkillImprovement impr in this.EmployeeSkillImprovement)
                    {
                        // Entries with no issue date never replace the current pick. The text uses
                        // the entry with the latest date, and the string stays empty if no entry
                        // is dated.
                        if (impr.IssueDateValue > dt)
                        {
                            dt = impr.IssueDateValue;
                            s = impr.PrepareSpecialityName(this._specCertifList) + "<br/>" + impr.OrgName + "<br/>" + impr.IssueDateValue.ToShortDateString();
                        }
                    }
                }
                return s;
            }
        }
        public string LastImprovmentWithoutTags
        {
            get
            {
                string s = string.Empty;
                DateTime dt = DateTime.MinValue;
                if (this.EmployeeSkillImprovement != null && this.EmployeeSkillImprovement.Count > 0)
                {
                    foreach (SkillImprovement impr in this.EmployeeSkillImprovement)
                    {
                        if (impr.IssueDateValue > dt)
                        {
                            dt = impr.IssueDateValue;
                            s = impr.PrepareSpecialityName(this._specCertifList) + "\\" + impr.OrgName + "\\" + impr.IssueDateValue.ToShortDateString();
                        }
                    }
                }
                return s;
            }
        }
        public string FirstDate
        {
            get
            {
                string s = string.Empty;
                DateTime dt = DateTime.MaxValue;
                if (this.EmployeeRecords != null && this.EmployeeRecords.Count > 0)
                {
                    foreach (CardRecord impr in this.EmployeeRecords)
                    {
                        // Only records whose organization name matches this organization exactly
                        // count towards the earliest start date. With no match the result is an
                        // empty string.
                        if (impr.DateBeginValue < dt && impr.Organisation == this._organizationName)
                            dt = impr.DateBeginValue;
                    }
                }
                s = dt.ToShortDateString();
                if (dt == DateTime.MaxValue)
                    s = "";
                return s;
            }
        }
    }
}
