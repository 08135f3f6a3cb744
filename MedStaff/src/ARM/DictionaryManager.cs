/*
 * Holds the staff workstation's reference dictionaries as typed lists, reads and writes them
 * through a binary reader/writer, and hands them to the shared dictionary store used by the
 * dictionary editing UI. The inherited `dics` collection, indexed by the Dictionaries enum, holds
 * the lists as the base class keeps them. LoadDictionary and SaveDictionary are the hooks for
 * reading and writing a single dictionary file, and both forward to one BinaryDicIO. OnLoad copies
 * each entry of `dics` into a typed field that a read-only property exposes. OnUpdate then
 * rebuilds DictionaryStore from those same fields, so it needs OnLoad to have run first; until
 * then every field is null.
 */
using System;
using System.Xaml;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

using ARMCore;

using ARMCore.UI.Controls;

namespace MedStaff.ARM
{
    /// <summary>Менеджер словарей АРМ Медперсонал.</summary>
    public sealed class DictionaryManager : BaseDictionaryManager<Dictionaries>
    {
        /// <summary>
        /// Single reader/writer shared by both persistence hooks; it is set once in the constructor
        /// and never reassigned in this class.
        /// </summary>
        private BinaryDicIO loader;

        #region Ассоциированные справочники

        /// <summary>
        /// One typed list per dictionary, 35 in all, each assigned only in OnLoad and read by its
        /// property and by OnUpdate. Adding a dictionary takes a new Dictionaries member plus a
        /// field here, a property, a cast in OnLoad and a registration in OnUpdate; all four places
        /// list the dictionaries in the same order, which makes a missing one easy to spot.
        /// </summary>
        private List<Domain.Kladr> _dicKladr;
        private List<Domain.AcademicDegree> _dicAcademicDegree;
        private List<Domain.Citizenship> _dicCitizenship;
        private List<Domain.DocumentType> _dicDocumentType;
        private List<Domain.EducationInstitution> _dicEducationInstitution;
        private List<Domain.EducationType> _dicEducationType;
        private List<Domain.Marriage> _dicMarriage;
        private List<Domain.MedicalCare> _dicMedicalCare;
        private List<Domain.MedicalCondition> _dicMedicalCondition;
        private List<Domain.Military> _dicMilitary;
        private List<Domain.Nomenclature> _dicNomenclature;
        private List<Domain.Position> _dicPosition;
        private List<Domain.PositionType> _dicPositionType;
        private List<Domain.Post> _dicPost;
        private List<Domain.PostGraduationEducationType> _dicPostGraduationEducationType;
        private List<Domain.QualificationCategory> _dicQualificationCategory;
        private List<Domain.RecordTypeIn> _dicRecordTypeIn;
        private List<Domain.RecordTypeOut> _dicRecordTypeOut;
        private List<Domain.Regime> _dicRegime;
        private List<Domain.RegistrationType> _dicRegistrationType;
        private List<Domain.SkipPaymentReason> _dicSkipPaymentReason;
        private List<Domain.Speciality> _dicSpeciality;
        private List<Domain.Subdivision> _dicSubdivision;
        private List<Domain.Territory> _dicTerritory;
        private List<Domain.YesNo> _dicYesNo;
        private List<Domain.AbsenceType> _dicAbsenceType;
        private List<Domain.Country> _dicCountry;
        private List<Domain.Nomination> _dicNomination;
        private List<Domain.Level> _dicLevel;
        private List<Domain.RecordTypeMoveInOrg> _dicRecordTypeMoveInOrg;
        private List<Domain.RecordTypeMoveOutOrg> _dicRecordTypeMoveOutOrg;
        private List<Domain.CertificateSpeciality> _dicCertificateSpeciality;
        private List<Domain.RecordTypeInAdd> _dicRecordTypeInAdd;
        private List<Domain.RecordTypeOutDel> _dicRecordTypeOutDel;
        private List<Domain.RecordTypeInStudType> _dicRecordTypeInStudType;

        /// <summary>Справочник КЛАДР</summary>
        public List<Domain.Kladr> Kladr
        {
            // Every getter in this region returns its field as it is: null before OnLoad has run,
            // and afterwards the same list object that OnUpdate passes to the store as Data.
            get { return _dicKladr; }
        }

        /// <summary>Ученая степень</summary>
        public List<Domain.AcademicDegree> AcademicDegree
        {
            get { return _dicAcademicDegree; }
        }

        /// <summary>Гражданство</summary>
        public List<Domain.Citizenship> Citizenship
        {
            get { return _dicCitizenship; }
        }

        /// <summary>Тип документа</summary>
        public List<Domain.DocumentType> DocumentType
        {
            get { return _dicDocumentType; }
        }

        /// <summary>Базовая организация</summary>
        public List<Domain.EducationInstitution> EducationInstitution
        {
            get { return _dicEducationInstitution; }
        }

        /// <summary>Тип образования</summary>
        public List<Domain.EducationType> EducationType
        {
            get { return _dicEducationType; }
        }

        /// <summary>Семейное положение</summary>
        public List<Domain.Marriage> Marriage
        {
            get { return _dicMarriage; }
        }

        /// <summary>Вид МП</summary>
        public List<Domain.MedicalCare> MedicalCare
        {
            get { return _dicMedicalCare; }
        }

        /// <summary>Условие МП</summary>
        public List<Domain.MedicalCondition> MedicalCondition
        {
            get { return _dicMedicalCondition; }
        }

        /// <summary>Отношение к военной службе</summary>
        public List<Domain.Military> Military
        {
            get { return _dicMilitary; }
        }

        /// <summary>Тип учреждения</summary>
        public List<Domain.Nomenclature> Nomenclature
        {
            get { return _dicNomenclature; }
        }

        /// <summary>Вид должности</summary>
        public List<Domain.Position> Position
        {
            get { return _dicPosition; }
        }

        /// <summary>Тип занятия должности</summary>
        public List<Domain.PositionType> PositionType
        {
            get { return _dicPositionType; }
        }

        /// <summary>Должность (специальность, профессия), разряд, класс (категория) квалификации</summary>
        public List<Domain.Post> Post
        {
            get { return _dicPost; }
        }

        /// <summary>Тип образования</summary>
        public List<Domain.PostGraduationEducationType> PostGraduationEducationType
        {
            // Its summary, like its header in OnUpdate, repeats the text used for EducationType,
            // so the two dictionaries can't be told apart by caption; only the property name, Key
            // and element type differ.
            get { return _dicPostGraduationEducationType; }
        }

        /// <summary>Категория</summary>
        public List<Domain.QualificationCategory> QualificationCategory
        {
            get { return _dicQualificationCategory; }
        }

        /// <summary>Тип начала записи</summary>
        public List<Domain.RecordTypeIn> RecordTypeIn
        {
            get { return _dicRecordTypeIn; }
        }

        /// <summary>Тип окончания записи</summary>
        public List<Domain.RecordTypeOut> RecordTypeOut
        {
            get { return _dicRecordTypeOut; }
        }

        /// <summary>Режим работы</summary>
        public List<Domain.Regime> Regime
        {
            get { return _dicRegime; }
        }

        /// <summary>Тип регистрации</summary>
        public List<Domain.RegistrationType> RegistrationType
        {
            get { return _dicRegistrationType; }
        }

        /// <summary>Причина</summary>
        public List<Domain.SkipPaymentReason> SkipPaymentReason
        {
            get { return _dicSkipPaymentReason; }
        }

        /// <summary>Специальность по диплому</summary>
        public List<Domain.Speciality> Speciality
        {
            get { return _dicSpeciality; }
        }

        /// <summary>Тип подразделения</summary>
        public List<Domain.Subdivision> Subdivision
        {
            get { return _dicSubdivision; }
        }

        /// <summary>Субъект РФ</summary>
        public List<Domain.Territory> Territory
        {
            get { return _dicTerritory; }
        }

        /// <summary>Справочник Да/Нет</summary>
        public List<Domain.YesNo> YesNo
        {
            get { return _dicYesNo; }
        }

        /// <summary>Тип</summary>
        public List<Domain.AbsenceType> AbsenceType
        {
            // The caption here is a single generic word, so in the store this dictionary is
            // identified by its Key and Type rather than by its header.
            get { return _dicAbsenceType; }
        }

        /// <summary>Страна</summary>
        public List<Domain.Country> Country
        {
            get { return _dicCountry; }
        }

        /// <summary>Номинация</summary>
        public List<Domain.Nomination> Nomination
        {
            get { return _dicNomination; }
        }

        /// <summary>Уровень</summary>
        public List<Domain.Level> Level
        {
            get { return _dicLevel; }
        }

        /// <summary>Движение кадров внутри организации (Начало)</summary>
        public List<Domain.RecordTypeMoveInOrg> RecordTypeMoveInOrg
        {
            get { return _dicRecordTypeMoveInOrg; }
        }

        /// <summary>Движение кадров внутри организации (Окончание)</summary>
        public List<Domain.RecordTypeMoveOutOrg> RecordTypeMoveOutOrg
        {
            get { return _dicRecordTypeMoveOutOrg; }
        }

        /// <summary>Специальность</summary>
        public List<Domain.CertificateSpeciality> CertificateSpeciality
        {
            // Not the same dictionary as Speciality: it has its own element type, and its header
            // lacks Speciality's suffix.
            get { return _dicCertificateSpeciality; }
        }

        /// <summary>Тип устройства (личное дело)</summary>
        public List<Domain.RecordTypeInAdd> RecordTypeInAdd
        {
            get { return _dicRecordTypeInAdd; }
        }

        /// <summary>Тип увольнения (личное дело)</summary>
        public List<Domain.RecordTypeOutDel> RecordTypeOutDel
        {
            get { return _dicRecordTypeOutDel; }
        }

        /// <summary>Тип устройства после окончания интернатуры, ординатуры или аспирантуры в образовательной организации (личное дело)</summary>
        public List<Domain.RecordTypeInStudType> RecordTypeInStudType
        {
            // Same shape as the other getters; the summary text matches the Header string
            // registered for this key in OnUpdate.
            get { return _dicRecordTypeInStudType; }
        }

        #endregion

        /// <summary>Конструктор менеджера.</summary>
        public DictionaryManager()
        {
            // Created in the constructor, so the loader exists before either hook below can run;
            // neither hook checks it for null.
            loader = new BinaryDicIO();
        }

        /// <summary>
        /// Reads one dictionary by passing its element type and file name to BinaryDicIO.Load and
        /// returning that list unchanged, with no conversion or checks here.
        /// </summary>
        protected override IList LoadDictionary(Type type, string filename)
        {
            // Load takes the type then the file name, whereas Save below takes the type, the list,
            // then the file name.
            return loader.Load(type, filename);
        }

        /// <summary>
        /// Writes one dictionary through BinaryDicIO.Save. The list is the third parameter of this
        /// override but the second argument of Save, so the arguments are reordered when forwarded.
        /// </summary>
        protected override void SaveDictionary(Type type, string filename, IList list)
        {
            loader.Save(type, list, filename);
        }

        /// <summary>
        /// Fetches each list from `dics` by its Dictionaries key and stores it in the matching
        /// typed field. Every line uses `as`, so a stored list of any other type leaves that field
        /// null instead of throwing. The null then surfaces only later, through the property or
        /// through the Data registered in OnUpdate.
        /// </summary>
        protected override void OnLoad()
        {
            // Example: if dics[Dictionaries.Kladr] holds a List<Domain.Kladr>, _dicKladr receives
            // that same list. If it holds a List<object> or an ArrayList, the cast yields null and
            // the Kladr property returns null.
            _dicKladr = dics[Dictionaries.Kladr] as List<Domain.Kladr>;
            _dicAcademicDegree = dics[Dictionaries.AcademicDegree] as List<Domain.AcademicDegree>;
            _dicCitizenship = dics[Dictionaries.Citizenship] as List<Domain.Citizenship>;
            _dicDocumentType = dics[Dictionaries.DocumentType] as List<Domain.DocumentType>;
            _dicEducationInstitution = dics[Dictionaries.EducationInstitution] as List<Domain.EducationInstitution>;
            _dicEducationType = dics[Dictionaries.EducationType] as List<Domain.EducationType>;
            _dicMarriage = dics[Dictionaries.Marriage] as List<Domain.Marriage>;
            _dicMedicalCare = dics[Dictionaries.MedicalCare] as List<Domain.MedicalCare>;
            _dicMedicalCondition = dics[Dictionaries.MedicalCondition] as List<Domain.MedicalCondition>;
            _dicMilitary = dics[Dictionaries.Military] as List<Domain.Military>;
            _dicNomenclature = dics[Dictionaries.Nomenclature] as List<Domain.Nomenclature>;
            _dicPosition = dics[Dictionaries.Position] as List<Domain.Position>;
            _dicPositionType = dics[Dictionaries.PositionType] as List<Domain.PositionType>;
            _dicPost = dics[Dictionaries.Post] as List<Domain.Post>;
            // The field name, enum member and element type match on each line, and all three must
            // change together if a dictionary is renamed.
            _dicPostGraduationEducationType = dics[Dictionaries.PostGraduationEducationType] as List<Domain.PostGraduationEducationType>;
            _dicQualificationCategory = dics[Dictionaries.QualificationCategory] as List<Domain.QualificationCategory>;
            _dicRecordTypeIn = dics[Dictionaries.RecordTypeIn] as List<Domain.RecordTypeIn>;
            _dicRecordTypeOut = dics[Dictionaries.RecordTypeOut] as List<Domain.RecordTypeOut>;
            _dicRegime = dics[Dictionaries.Regime] as List<Domain.Regime>;
            _dicRegistrationType = dics[Dictionaries.RegistrationType] as List<Domain.RegistrationType>;
            _dicSkipPaymentReason = dics[Dictionaries.SkipPaymentReason] as List<Domain.SkipPaymentReason>;
            _dicSpeciality = dics[Dictionaries.Speciality] as List<Domain.Speciality>;
            _dicSubdivision = dics[Dictionaries.Subdivision] as List<Domain.Subdivision>;
            _dicTerritory = dics[Dictionaries.Territory] as List<Domain.Territory>;
            _dicYesNo = dics[Dictionaries.YesNo] as List<Domain.YesNo>;
            _dicAbsenceType = dics[Dictionaries.AbsenceType] as List<Domain.AbsenceType>;
            _dicCountry = dics[Dictionaries.Country] as List<Domain.Country>;
            _dicNomination = dics[Dictionaries.Nomination] as List<Domain.Nomination>;
            _dicLevel = dics[Dictionaries.Level] as List<Domain.Level>;
            _dicRecordTypeMoveInOrg = dics[Dictionaries.RecordTypeMoveInOrg] as List<Domain.RecordTypeMoveInOrg>;
            _dicRecordTypeMoveOutOrg = dics[Dictionaries.RecordTypeMoveOutOrg] as List<Domain.RecordTypeMoveOutOrg>;
            _dicCertificateSpeciality = dics[Dictionaries.CertificateSpeciality] as List<Domain.CertificateSpeciality>;
            _dicRecordTypeInAdd = dics[Dictionaries.RecordTypeInAdd] as List<Domain.RecordTypeInAdd>;
            _dicRecordTypeOutDel = dics[Dictionaries.RecordTypeOutDel] as List<Domain.RecordTypeOutDel>;
            // All 35 fields are reassigned on every call, so after each OnLoad the properties
            // point at whatever `dics` held at that moment.
            _dicRecordTypeInStudType = dics[Dictionaries.RecordTypeInStudType] as List<Domain.RecordTypeInStudType>;
        }

        /// <summary>
        /// Rebuilds the store's registrations from the typed fields. Because those fields are only
        /// set in OnLoad, running this first would register null Data for every dictionary.
        /// </summary>
        protected override void OnUpdate()
        {
            // Every registration below goes into the shared store returned by
            // DictionaryStore.Instance, not into anything owned by this manager.
            DictionaryStore ds = DictionaryStore.Instance;
            // Emptying the store first means each update registers onto a clean store rather than
            // on top of the previous round's entries.
            ds.Clear();

            // One variable reused for every registration. Each assignment builds a fresh
            // DictionaryInfo, so reusing the variable doesn't alter objects already registered.
            DictionaryInfo info;
            
            // Every entry follows this pattern: Key is the property name as a string literal, Data
            // the field filled in OnLoad, Header the caption, Sort true, Type the element type,
            // and mode Management. Renaming a property or enum member does not update the literal
            // Key, so it must be changed by hand.
            info = new DictionaryInfo() { Key = "Kladr", Data = _dicKladr, Header = "КЛАДР", Sort = true, Type = typeof(Domain.Kladr), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "AcademicDegree", Data = _dicAcademicDegree, Header = "Ученая степень", Sort = true, Type = typeof(Domain.AcademicDegree), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Citizenship", Data = _dicCitizenship, Header = "Гражданство", Sort = true, Type = typeof(Domain.Citizenship), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "DocumentType", Data = _dicDocumentType, Header = "Тип документа", Sort = true, Type = typeof(Domain.DocumentType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "EducationInstitution", Data = _dicEducationInstitution, Header = "Базовая организация", Sort = true, Type = typeof(Domain.EducationInstitution), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "EducationType", Data = _dicEducationType, Header = "Тип образования", Sort = true, Type = typeof(Domain.EducationType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Marriage", Data = _dicMarriage, Header = "Семейное положение", Sort = true, Type = typeof(Domain.Marriage), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "MedicalCare", Data = _dicMedicalCare, Header = "Вид МП", Sort = true, Type = typeof(Domain.MedicalCare), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "MedicalCondition", Data = _dicMedicalCondition, Header = "Условие МП", Sort = true, Type = typeof(Domain.MedicalCondition), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Military", Data = _dicMilitary, Header = "Отношение к военной службе", Sort = true, Type = typeof(Domain.Military), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Nomenclature", Data = _dicNomenclature, Header = "Тип учреждения", Sort = true, Type = typeof(Domain.Nomenclature), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Position", Data = _dicPosition, Header = "Вид должности", Sort = true, Type = typeof(Domain.Position), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "PositionType", Data = _dicPositionType, Header = "Тип занятия должности", Sort = true, Type = typeof(Domain.PositionType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // The longest caption in this block; it is the same text as the Post property's
            // summary.
            info = new DictionaryInfo() { Key = "Post", Data = _dicPost, Header = "Должность (специальность, профессия), разряд, класс (категория) квалификации", Sort = true, Type = typeof(Domain.Post), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // Header repeats the EducationType caption registered above, so Key and Type are what
            // distinguish these two entries.
            info = new DictionaryInfo() { Key = "PostGraduationEducationType", Data = _dicPostGraduationEducationType, Header = "Тип образования", Sort = true, Type = typeof(Domain.PostGraduationEducationType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "QualificationCategory", Data = _dicQualificationCategory, Header = "Категория", Sort = true, Type = typeof(Domain.QualificationCategory), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RecordTypeIn", Data = _dicRecordTypeIn, Header = "Тип начала записи", Sort = true, Type = typeof(Domain.RecordTypeIn), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RecordTypeOut", Data = _dicRecordTypeOut, Header = "Тип окончания записи", Sort = true, Type = typeof(Domain.RecordTypeOut), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Regime", Data = _dicRegime, Header = "Режим работы", Sort = true, Type = typeof(Domain.Regime), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RegistrationType", Data = _dicRegistrationType, Header = "Тип регистрации", Sort = true, Type = typeof(Domain.RegistrationType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "SkipPaymentReason", Data = _dicSkipPaymentReason, Header = "Причина", Sort = true, Type = typeof(Domain.SkipPaymentReason), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Speciality", Data = _dicSpeciality, Header = "Специальность по диплому", Sort = true, Type = typeof(Domain.Speciality), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Subdivision", Data = _dicSubdivision, Header = "Тип подразделения", Sort = true, Type = typeof(Domain.Subdivision), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Territory", Data = _dicTerritory, Header = "Субъект РФ", Sort = true, Type = typeof(Domain.Territory), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "YesNo", Data = _dicYesNo, Header = "Справочник Да/Нет", Sort = true, Type = typeof(Domain.YesNo), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // The header is a single generic word, unlike most captions here, so anything looking
            // this dictionary up must go by Key.
            info = new DictionaryInfo() { Key = "AbsenceType", Data = _dicAbsenceType, Header = "Тип", Sort = true, Type = typeof(Domain.AbsenceType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Country", Data = _dicCountry, Header = "Страна", Sort = true, Type = typeof(Domain.Country), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Nomination", Data = _dicNomination, Header = "Номинация", Sort = true, Type = typeof(Domain.Nomination), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "Level", Data = _dicLevel, Header = "Уровень", Sort = true, Type = typeof(Domain.Level), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // The MoveInOrg and MoveOutOrg headers differ only in their parenthesised suffix,
            // Начало versus Окончание.
            info = new DictionaryInfo() { Key = "RecordTypeMoveInOrg", Data = _dicRecordTypeMoveInOrg, Header = "Движение кадров внутри организации (Начало)", Sort = true, Type = typeof(Domain.RecordTypeMoveInOrg), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RecordTypeMoveOutOrg", Data = _dicRecordTypeMoveOutOrg, Header = "Движение кадров внутри организации (Окончание)", Sort = true, Type = typeof(Domain.RecordTypeMoveOutOrg), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // The caption is a shorter form of the Speciality header, but this is a separate
            // dictionary with its own Key and element type.
            info = new DictionaryInfo() { Key = "CertificateSpeciality", Data = _dicCertificateSpeciality, Header = "Специальность", Sort = true, Type = typeof(Domain.CertificateSpeciality), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RecordTypeInAdd", Data = _dicRecordTypeInAdd, Header = "Тип устройства (личное дело)", Sort = true, Type = typeof(Domain.RecordTypeInAdd), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            info = new DictionaryInfo() { Key = "RecordTypeOutDel", Data = _dicRecordTypeOutDel, Header = "Тип увольнения (личное дело)", Sort = true, Type = typeof(Domain.RecordTypeOutDel), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);

            // The 35th and last registration, one for each field loaded in OnLoad. A dictionary
            // added elsewhere shows up in the store only once it gets its own entry here.
            info = new DictionaryInfo() { Key = "RecordTypeInStudType", Data = _dicRecordTypeInStudType, Header = "Тип устройства после окончания интернатуры, ординатуры или аспирантуры в образовательной организации (личное дело)", Sort = true, Type = typeof(Domain.RecordTypeInStudType), DictionaryMode = DictionaryModeTypes.Management };
            ds.Register(info);
        }
    }
}
