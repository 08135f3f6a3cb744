/*
 * Two employee filter objects that a UI fills in and then reads back as search criteria.
 * EmpFilterExtended holds optional criteria such as kinds of care, posts, education records,
 * certificate dates and years, and flags. Each of its setters stores the new value and raises
 * PropertyChanged with the property's name, but only when the value actually differs, so bound
 * controls refresh once per real change. EmpFilterGeneral is a plain holder with no change
 * notification. Its Prepare method turns the single free-text FIO string into Surname, FirstName,
 * Patronymic or FIOPart, so Prepare must run after FIO is set and before those derived properties
 * are read.
 */
#region Using directives

using System;
using System.ComponentModel;

using MedStaff.ARM.Domain;
using EducationType=MedStaff.ARM.Domain.EducationType;

#endregion

namespace MedStaff.ARM.UI.Filters
{
    // Фильтр сотрудников (расширенный).
    public class EmpFilterExtended : INotifyPropertyChanged
    {
        #region Свойства (публичные)

        // Деятельность медицинской организации.
        public MedicalCare Care
        {
            get { return p_Care; }
            set
            {
                // The comparison is by reference identity, not by content. Assigning a different
                // instance that describes the same care raises the event. Assigning the same
                // instance again, or null when the field is already null, does nothing.
                if (!ReferenceEquals(p_Care, value))
                {
                    // The field is written before the notification so that any handler which reads
                    // Care back during the event already sees the new value.
                    p_Care = value;
                    // The string must match the property name exactly. If the property is renamed
                    // and this literal is not, listeners that filter on the name stop reacting.
                    OnPropertyChanged("Care");
                }
            }
        }

        // Истекший сертификат о специализации и/или подготовке (пустой сертификат или срок действия сертификата истек на отчетную дату).
        public bool CertificateEducationIsEmpty
        {
            get { return p_CertificateEducationIsEmpty; }
            set
            {
                // For a bool the event fires only when the flag flips between true and false, so
                // repeating the same assignment from a checkbox binding raises nothing.
                if (p_CertificateEducationIsEmpty != value)
                {
                    p_CertificateEducationIsEmpty = value;
                    OnPropertyChanged("CertificateEducationIsEmpty");
                }
            }
        }

        // Сертификат о специализации и/или подготовке истекает на дату.
        public DateTime? CertificateEducationIsExpiredOnDate
        {
            get { return p_CertificateEducationIsExpiredOnDate; }
            set
            {
                // A lifted nullable comparison is used. Null against null counts as equal and
                // raises nothing, and null against any date counts as different. Two dates are
                // compared on their full value, time of day included, so the same calendar day
                // with a different time still raises the event.
                if (p_CertificateEducationIsExpiredOnDate != value)
                {
                    p_CertificateEducationIsExpiredOnDate = value;
                    OnPropertyChanged("CertificateEducationIsExpiredOnDate");
                }
            }
        }

        // Специальность для сертификата о специализации.
        public CertificateSpeciality CertificateEducationSpeciality
        {
            get { return p_CertificateEducationSpeciality; }
            set
            {
                // This follows the same identity rule as the other reference-typed criteria. A
                // freshly loaded instance for the same speciality counts as a change.
                if (!ReferenceEquals(p_CertificateEducationSpeciality, value))
                {
                    p_CertificateEducationSpeciality = value;
                    OnPropertyChanged("CertificateEducationSpeciality");
                }
            }
        }

        // Год выдачи сертификата о специализации.
        public int? CertificateEducationYear
        {
            get { return p_CertificateEducationYear; }
            set
            {
                // int? is compared by value. Clearing the year to null after it held a number
                // raises the event, and setting the same number twice does not.
                if (p_CertificateEducationYear != value)
                {
                    p_CertificateEducationYear = value;
                    OnPropertyChanged("CertificateEducationYear");
                }
            }
        }

        // Состояние сотрудника.
        public MedicalCondition Conditions
        {
            get { return p_Conditions; }
            set
            {
                if (!ReferenceEquals(p_Conditions, value))
                {
                    p_Conditions = value;
                    OnPropertyChanged("Conditions");
                }
            }
        }

        // Специальность для базового образования.
        public Speciality DiplomaEducationSpeciality
        {
            get { return p_DiplomaEducationSpeciality; }
            set
            {
                // Only this property and its field use the Speciality type. Every other speciality
                // criterion in the class uses CertificateSpeciality, so the two are not
                // interchangeable when a value is assigned.
                if (!ReferenceEquals(p_DiplomaEducationSpeciality, value))
                {
                    p_DiplomaEducationSpeciality = value;
                    OnPropertyChanged("DiplomaEducationSpeciality");
                }
            }
        }

        // Тип базового образования (С, СО, ВО, ВО-ИНТ, ВО-ОРД, ВО-КАД).
        public EducationType DiplomaEducationType
        {
            get { return p_DiplomaEducationType; }
            set
            {
                // EducationType here resolves through the alias in the using directives to
                // MedStaff.ARM.Domain.EducationType. This keeps the property pointing at the
                // domain type even if another type with that name is in scope.
                if (!ReferenceEquals(p_DiplomaEducationType, value))
                {
                    p_DiplomaEducationType = value;
                    OnPropertyChanged("DiplomaEducationType");
                }
            }
        }

        // Непроставленный ИНН на сотруднике.
        public bool IncorrectINN
        {
            get { return p_IncorrectINN; }
            set
            {
                // This is a flag, not an INN value. It starts false, and the class keeps no link
                // between it and any stored identifier.
                if (p_IncorrectINN != value)
                {
                    p_IncorrectINN = value;
                    OnPropertyChanged("IncorrectINN");
                }
            }
        }

        // Непроставленный СНИЛС на сотруднике.
        public bool IncorrectSNILS
        {
            get { return p_IncorrectSNILS; }
            set
            {
                // Like IncorrectINN, this is only a flag with a false default and no value
                // attached.
                if (p_IncorrectSNILS != value)
                {
                    p_IncorrectSNILS = value;
                    OnPropertyChanged("IncorrectSNILS");
                }
            }
        }

        // Уволенный сотрудник.
        public bool IsFired
        {
            get { return p_IsFired; }
            set
            {
                // IsFired and IsWorks are stored independently. Nothing here stops both from being
                // true or both false at once, so code reading the filter has to decide what each
                // combination means.
                if (p_IsFired != value)
                {
                    p_IsFired = value;
                    OnPropertyChanged("IsFired");
                }
            }
        }

        // Действующий сотрудник.
        public bool IsWorks
        {
            get { return p_IsWorks; }
            set
            {
                // This changes only on a real flip, like the other flags, and does not touch
                // IsFired.
                if (p_IsWorks != value)
                {
                    p_IsWorks = value;
                    OnPropertyChanged("IsWorks");
                }
            }
        }

        // Тип должности.
        public PositionType PositionType
        {
            get { return p_PositionType; }
            set
            {
                // This property has type PositionType, while the property named PostType has type
                // Position. A binding has to be checked against the type it actually assigns, not
                // the name.
                if (!ReferenceEquals(p_PositionType, value))
                {
                    p_PositionType = value;
                    OnPropertyChanged("PositionType");
                }
            }
        }

        // Должность.
        public Post Post
        {
            get { return p_Post; }
            set
            {
                if (!ReferenceEquals(p_Post, value))
                {
                    p_Post = value;
                    OnPropertyChanged("Post");
                }
            }
        }

        // Ученая степень для послевузовского образования.
        public AcademicDegree PostGraduateEducationAcademicDegree
        {
            get { return p_PostGraduateEducationAcademicDegree; }
            set
            {
                if (!ReferenceEquals(p_PostGraduateEducationAcademicDegree, value))
                {
                    p_PostGraduateEducationAcademicDegree = value;
                    OnPropertyChanged("PostGraduateEducationAcademicDegree");
                }
            }
        }

        // Специальность для послевузовского образования.
        public CertificateSpeciality PostGraduateEducationSpeciality
        {
            get { return p_PostGraduateEducationSpeciality; }
            set
            {
                if (!ReferenceEquals(p_PostGraduateEducationSpeciality, value))
                {
                    p_PostGraduateEducationSpeciality = value;
                    OnPropertyChanged("PostGraduateEducationSpeciality");
                }
            }
        }

        // Тип послевузовского образования.
        public PostGraduationEducationType PostGraduateEducationType
        {
            get { return p_PostGraduateEducationType; }
            set
            {
                if (!ReferenceEquals(p_PostGraduateEducationType, value))
                {
                    p_PostGraduateEducationType = value;
                    OnPropertyChanged("PostGraduateEducationType");
                }
            }
        }

        // Тип позиции.
        public Position PostType
        {
            get { return p_PostType; }
            set
            {
                // This is the property declared with type Position, as distinct from PositionType
                // above. It follows the same identity-based change rule.
                if (!ReferenceEquals(p_PostType, value))
                {
                    p_PostType = value;
                    OnPropertyChanged("PostType");
                }
            }
        }

        // Квалификационная категория.
        public QualificationCategory QualificationCategory
        {
            get { return p_QualificationCategory; }
            set
            {
                // The same reference rule applies. Note that the backing field, unlike its
                // neighbours, is declared without an explicit initializer.
                if (!ReferenceEquals(p_QualificationCategory, value))
                {
                    p_QualificationCategory = value;
                    OnPropertyChanged("QualificationCategory");
                }
            }
        }

        // Действие квалификационной категории истекает на дату.
        public DateTime? QualificationCategoryIsExpiredOnDate
        {
            get { return p_QualificationCategoryIsExpiredOnDate; }
            set
            {
                // This follows the same nullable-date rule as the certificate expiry date. Only a
                // change in presence or in exact value raises the event.
                if (p_QualificationCategoryIsExpiredOnDate != value)
                {
                    p_QualificationCategoryIsExpiredOnDate = value;
                    OnPropertyChanged("QualificationCategoryIsExpiredOnDate");
                }
            }
        }

        // Специальность для присвоенной квалификации.
        public CertificateSpeciality QualificationSpeciality
        {
            get { return p_QualificationSpeciality; }
            set
            {
                // This is a separate speciality slot from the certificate, retraining and
                // skill-improvement ones. Each has its own field and notification name, so setting
                // one never changes another.
                if (!ReferenceEquals(p_QualificationSpeciality, value))
                {
                    p_QualificationSpeciality = value;
                    OnPropertyChanged("QualificationSpeciality");
                }
            }
        }

        // Год присвоения квалификации.
        public int? QualificationYear
        {
            get { return p_QualificationYear; }
            set
            {
                // Value comparison on int?. Setting the same year or null twice in a row is
                // silent.
                if (p_QualificationYear != value)
                {
                    p_QualificationYear = value;
                    OnPropertyChanged("QualificationYear");
                }
            }
        }

        // Специальность для сертификата о переподготовке.
        public CertificateSpeciality RetrainmentSpeciality
        {
            get { return p_RetrainmentSpeciality; }
            set
            {
                // This is the only retraining criterion the class holds. It has no year or date
                // counterpart like the other certificate groups.
                if (!ReferenceEquals(p_RetrainmentSpeciality, value))
                {
                    p_RetrainmentSpeciality = value;
                    OnPropertyChanged("RetrainmentSpeciality");
                }
            }
        }

        // Истекший сертификат о повышении квалификации (пустой сертификат или срок действия сертификата истек на отчетную дату).
        public bool SkillImprovementIsEmpty
        {
            get { return p_SkillImprovementIsEmpty; }
            set
            {
                // This flag sits beside SkillImprovementIsExpiredOnDate but is stored on its own.
                // Setting one does not clear or change the other.
                if (p_SkillImprovementIsEmpty != value)
                {
                    p_SkillImprovementIsEmpty = value;
                    OnPropertyChanged("SkillImprovementIsEmpty");
                }
            }
        }

        // Сертификат о повышении квалификации истекает на дату.
        public DateTime? SkillImprovementIsExpiredOnDate
        {
            get { return p_SkillImprovementIsExpiredOnDate; }
            set
            {
                // Null against null is equal, and any difference in the date or time raises
                // SkillImprovementIsExpiredOnDate.
                if (p_SkillImprovementIsExpiredOnDate != value)
                {
                    p_SkillImprovementIsExpiredOnDate = value;
                    OnPropertyChanged("SkillImprovementIsExpiredOnDate");
                }
            }
        }

        // Специальность для сертификата о повышении квалификации.
        public CertificateSpeciality SkillImprovementSpeciality
        {
            get { return p_SkillImprovementSpeciality; }
            set
            {
                // This is an identity comparison, the same as the other CertificateSpeciality
                // properties.
                if (!ReferenceEquals(p_SkillImprovementSpeciality, value))
                {
                    p_SkillImprovementSpeciality = value;
                    OnPropertyChanged("SkillImprovementSpeciality");
                }
            }
        }

        // Год выдачи сертификата о повышении квалификации.
        public int? SkillImprovementYear
        {
            get { return p_SkillImprovementYear; }
            set
            {
                // This is the last int? criterion. It uses the same value comparison, so repeating
                // a value raises nothing.
                if (p_SkillImprovementYear != value)
                {
                    p_SkillImprovementYear = value;
                    OnPropertyChanged("SkillImprovementYear");
                }
            }
        }

        // Подразделение.
        public Subdivision SubdivisionType
        {
            get { return p_SubdivisionType; }
            set
            {
                // The property is named SubdivisionType but holds a Subdivision instance, matching
                // the SubdivisionType property on EmpFilterGeneral.
                if (!ReferenceEquals(p_SubdivisionType, value))
                {
                    p_SubdivisionType = value;
                    OnPropertyChanged("SubdivisionType");
                }
            }
        }

        #endregion

        #region Реализация интерфейса INotifyPropertyChanged

        /// <summary>
        /// The event is null until the first handler is attached. Every setter in the class reaches
        /// it only through OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is public, so outside code can also raise a notification for any name. That
        /// includes names that are not properties here, and such names reach handlers unchanged.
        /// Each setter calls it only after storing the new value.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when no one has subscribed, so a filter that is not
            // bound to a view can still be filled in.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Поля (закрытые)

        // Деятельность медицинской организации.
        private MedicalCare p_Care = null;

        // Истекший сертификат о специализации и/или подготовке (пустой сертификат или срок действия сертификата истек на отчетную дату).
        private bool p_CertificateEducationIsEmpty = false;

        // Сертификат о специализации и/или подготовке истекает на дату.
        private DateTime? p_CertificateEducationIsExpiredOnDate = null;

        // Специальность для сертификата о специализации.
        private CertificateSpeciality p_CertificateEducationSpeciality = null;

        // Год выдачи сертификата о специализации.
        private int? p_CertificateEducationYear = null;

        // Состояние сотрудника.
        private MedicalCondition p_Conditions = null;

        // Специальность для базового образования.
        private Speciality p_DiplomaEducationSpeciality = null;

        // Тип базового образования (С, СО, ВО, ВО-ИНТ, ВО-ОРД, ВО-КАД).
        private EducationType p_DiplomaEducationType = null;

        // Непроставленный ИНН на сотруднике.
        private bool p_IncorrectINN = false;

        // Непроставленный СНИЛС на сотруднике.
        private bool p_IncorrectSNILS = false;

        // Уволенный сотрудник.
        private bool p_IsFired = false;

        // Действующий сотрудник.
        private bool p_IsWorks = false;

        // Тип должности.
        private PositionType p_PositionType = null;

        // Должность.
        private Post p_Post = null;

        // Ученая степень для послевузовского образования.
        private AcademicDegree p_PostGraduateEducationAcademicDegree = null;

        // Специальность для послевузовского образования.
        private CertificateSpeciality p_PostGraduateEducationSpeciality = null;

        // Тип послевузовского образования.
        private PostGraduationEducationType p_PostGraduateEducationType = null;

        // Тип позиции.
        private Position p_PostType = null;

        // Квалификационная категория.
        private QualificationCategory p_QualificationCategory;

        // Действие квалификационной категории истекает на дату.
        private DateTime? p_QualificationCategoryIsExpiredOnDate = null;

        // Специальность для присвоенной квалификации.
        private CertificateSpeciality p_QualificationSpeciality = null;

        // Год присвоения квалификации.
        private int? p_QualificationYear = null;

        // Специальность для сертификата о переподготовке.
        private CertificateSpeciality p_RetrainmentSpeciality = null;

        // Истекший сертификат о повышении квалификации (пустой сертификат или срок действия сертификата истек на отчетную дату).
        private bool p_SkillImprovementIsEmpty = false;

        // Сертификат о повышении квалификации истекает на дату.
        private DateTime? p_SkillImprovementIsExpiredOnDate = null;

        // Специальность для сертификата о повышении квалификации.
        private CertificateSpeciality p_SkillImprovementSpeciality = null;

        // Год выдачи сертификата о повышении квалификации.
        private int? p_SkillImprovementYear = null;

        // Подразделение.
        private Subdivision p_SubdivisionType = null;

        #endregion
    }

    // Фильтр сотрудников (общий).
    public class EmpFilterGeneral
    {
        #region Свойства (публичные)

        // Заданная начальная дата.
        public DateTime? DateBegin { get; set; }

        // Заданная конечная дата.
        public DateTime? DateEnd { get; set; }

        // Введенные в фильтр Фамилия, Имя и Отчество.
        public string FIO { get; set; }

        // Части введенных Фамилии, Имени и Отчества.
        public string FIOPart { get; set; }

        // Имя.
        public string FirstName { get; set; }

        // Отчество.
        public string Patronymic { get; set; }

        // Должность.
        public Post Post { get; set; }

        // СНИЛС.
        public string SNILS { get; set; }

        // Подразделение.
        public Subdivision SubdivisionType { get; set; }

        // Фамилия.
        public string Surname { get; set; }

        #endregion

        #region Методы (открытые)

        // Подготовить фильтр.
        public void Prepare()
        {
            // A null FIO is treated as empty. Trim removes the outer spaces, and
            // RemoveEmptyEntries collapses runs of inner spaces, so "  aa   bb " yields two parts,
            // "aa" and "bb". Only the space character separates words, so a tab leaves the words
            // on either side joined in one part.
            string[] parts = (FIO ?? String.Empty).Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // The number of words decides how the text is spread over the name properties. Every
            // branch assigns all four of them, so nothing left over from an earlier Prepare call
            // survives. DateBegin, DateEnd, SNILS, Post and SubdivisionType are not touched here.
            switch (parts.Length)
            {
                // An empty or blank FIO clears every derived name field, so the filter then
                // applies no name condition.
                case 0:
                    {
                        // В фильтре не задано ФИО.
                        Surname = null;
                        FIOPart = null;
                        FirstName = null;
                        Patronymic = null;
                        break;
                    }
                // A single word is not taken as the surname. It goes to FIOPart, so a reader of
                // the filter can match it against any part of the name, and the three specific
                // fields stay null.
                case 1:
                    {
                        // В фильтре введена только часть ФИО.
                        Surname = null;
                        // For FIO "aa" the result is FIOPart "aa", with Surname, FirstName and
                        // Patronymic all null.
                        FIOPart = parts[0];
                        FirstName = null;
                        Patronymic = null;
                        break;
                    }
                // Two words are read in the order surname then first name, so "aa bb" gives
                // Surname "aa" and FirstName "bb".
                case 2:
                    {
                        // В фильтре введены Фамилия и Имя без отчества.
                        Surname = parts[0];
                        FIOPart = null;
                        // FIOPart is cleared because the words are now assigned to specific
                        // positions instead of being matched anywhere.
                        FirstName = parts[1];
                        Patronymic = null;
                        break;
                    }
                // Three or more words fill all three name fields from the first three words. Any
                // later words are dropped, so "aa bb cc dd" gives Surname "aa", FirstName "bb" and
                // Patronymic "cc", and "dd" is ignored.
                default:
                    {
                        // В фильтре введены Фамилия, Имя и Отчество.
                        Surname = parts[0];
                        FIOPart = null;
                        FirstName = parts[1];
                        // Only the third part is used as the patronymic. A patronymic written as
                        // two words loses its second word.
                        Patronymic = parts[2];
                        break;
                    }
            }
        }

        #endregion
    }
}
