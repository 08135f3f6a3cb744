/*
 * Starts the application. It sets up logging and the data folders under the common application
 * data folder, then runs a login form, a loading dialog that fills the shared dictionary lists,
 * and finally the main window, one after another. The dictionary lists are static fields filled by
 * LoadDictionaries and later copied onto a main form by SetupMainForm, so they stay null until
 * loading has run. Any unhandled exception is shown to the user and logged before the log session
 * is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MedStaffBusiness;
using MedStaff.Dictionaries;
using MedStaff.Serialization;
using KLADRDictionary;
using KladrSupport;

using MedStaff.Logging;

namespace MedStaff
{
    static class Program
    {
        internal static string kladrFileName = "Kladr.zip";
        /// <summary>
        /// The path ends with a backslash so the Path.Combine calls below can simply append
        /// subfolders. With CommonApplicationData at C:\ProgramData, the three paths become
        /// C:\ProgramData\MedStaff\, C:\ProgramData\MedStaff\Dictionaries\ and
        /// C:\ProgramData\MedStaff\Dictionaries\Kladr\.
        /// </summary>
        public static string SystemPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MedStaff" + @"\";
        private static string DictionariesDirectoryName = @"Dictionaries\";
        public static string DictionariesFilePath = System.IO.Path.Combine(SystemPath, DictionariesDirectoryName);
        private static string KladrDirectoryName = @"Kladr\"; // Должно совпадать с именем директории которую создает KladrMenager!
        public static string KladrFilePath = System.IO.Path.Combine(DictionariesFilePath, KladrDirectoryName);

        const string cleanVersion = "1.4.12.0";

        /// <summary>
        /// Dictionary record lists shared across the application; each one stays null until
        /// LoadDictionaries assigns it.
        /// </summary>
        private static List<SkipPaymentReason> m_SkipPaymentReasonList;
        public static List<MedicalCondition> m_MedicalConditionList;
        public static List<MedicalCare> m_MedicalCareList;
        public static List<Level> m_LevelList;
        public static List<Nomenclature> m_NomenclatureList;
        public static List<Subdivision> m_SubdivisionList;
        public static List<RecordTypeIn> m_RecordTypeInList;
        public static List<RecordTypeOut> m_RecordTypeOutList;
        public static List<Military> m_MilitaryList;
        public static List<Regime> m_RegimeList;
        public static List<Position> m_PositionList;
        public static List<PositionType> m_PositionTypeList;
        public static List<Post> m_PostList;
        public static List<AcademicDegree> m_AcademicDegreeList;
        public static List<DocumentType> m_DocumentTypeList;
        public static List<EducationInstitution> m_EducationInstitutionList;
        public static List<EducationType> m_EducationTypeList;
        public static List<Marriage> m_MarriageList;
        public static List<PostGraduationEducationType> m_PostGraduationEducationTypeList;
        public static List<QualificationCategory> m_QualificationCategoryList;
        public static List<RegistrationType> m_RegistrationTypeList;
        public static List<SertificateSpeciality> m_SertificateSpecialityList;
        public static List<Сitizenship> m_СitizenshipList;
        public static List<Speciality> m_SpecialityList;
        public static List<Territory> m_TerritoryList;


        /// <summary>
        /// The KLADR lists are loaded through KladrDictionariesHelper, and their outcome is not
        /// part of the value LoadDictionaries returns.
        /// </summary>
        public static List<KladrClassificator> m_KladrClassificatorList;
        public static List<KladrTerritory> m_SubjectRf;

        /// <summary>
        /// Set once at start-up from KladrFilePath; only Program can assign it.
        /// </summary>
        public static KladrData Kladrdata { get; private set; }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first window is created, because
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once any window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Hooked first, so exceptions thrown anywhere later in start-up reach
            // UnhandledException.
            AppDomain.CurrentDomain.UnhandledException += UnhandledException;
            SystemLoggin.Initialize();
            SystemLoggin.Write(@"MedStaff path: " + SystemPath);
            SystemLoggin.Write(@"Dictionaries files path: " + DictionariesFilePath);
            SystemLoggin.Write(@"Kladr files path: " + KladrFilePath);

            Kladrdata = new KladrData(KladrFilePath);

            CreateDirectories();

            var localFile = SystemVariables.CommonApplicationDataFolder + @"Data.dat";
            // Assembly versions have the four-part Major.Minor.Build.Revision form.
            var currentAppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var authenticator = new Authenticator(localFile, new SystemAdapter(), currentAppVersion);
            var authFormInstance = new Form_Auth(authenticator);
            // Initialize reports whether the login form was set up; when it is false, nothing else
            // runs, and the failure is logged and shown.
            if (authFormInstance.Initialize)
            {
                // Application.Run returns only when the login form closes, and Passed is checked
                // after that; a failed login ends the program without any message.
                Application.Run(authFormInstance);

                if (authFormInstance.Passed)
                {
                    // The loader dialog is handed LoadDictionaries through the delegate, along
                    // with the version manager. ShowDialog blocks until the dialog closes, so
                    // loading finishes before the main form is built.
                    DelegateLoad dl = new DelegateLoad(LoadDictionaries);
                    KladrManager km = new KladrManager(DictionariesFilePath);
                    KLADRDictionary.VersionManager vm = new KLADRDictionary.VersionManager(km, KladrDirectoryName ,SystemVariables.RegistryFolder);
                    Form_Loader form = new Form_Loader(dl , vm);
                    form.ShowDialog();

                    // The main form receives the network user from the login form; this second
                    // Application.Run starts a new message loop after the first one has ended.
                    var mainFormInstance = new Main(authFormInstance.NetUser);
                    if (mainFormInstance.Initialize)
                    {
                        Application.Run(mainFormInstance);
                    }
                    else
                    {
                        SystemLoggin.Write(@"Faild occurs is main form!");
                        MessageBox.Show(@"Ошибка инициализации", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        mainFormInstance.Dispose();
                    }
                }
            }
            else
            {
                SystemLoggin.Write(@"Faild occurs in Authorization form!");
                MessageBox.Show(@"Ошибка инициализации", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                authFormInstance.Dispose();
            }

            // Every path that returns normally reaches this line, whether start-up succeeded or
            // not, so the log session is closed after the last form is gone.
            SystemLoggin.CloseSession();
        }

        /// <summary>
        /// Shows a fixed message, then logs the exception text and whether the runtime is
        /// terminating, and closes the log session. The message box blocks until the user dismisses
        /// it, so the log entry is written only after that.
        /// </summary>
        private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string m = "Возникла проблема с которой приложение не может справиться!\nПожалуйста, обратитесь в службу технической поддержки.";
            MessageBox.Show(m);
            SystemLoggin.Write(@"FatalError " + e.ExceptionObject + @" Application Terminating" + e.IsTerminating);
            SystemLoggin.CloseSession();
        }


        /// <summary>
        /// Copies every static dictionary list onto the given main form; calling it before
        /// LoadDictionaries has run hands the form null lists.
        /// </summary>
        public static void SetupMainForm(Main mainForm)
        {
            mainForm.SkipPaymentReasonList = m_SkipPaymentReasonList;
            mainForm.SkipPaymentReasonList = m_SkipPaymentReasonList;
            mainForm.MedicalConditionList = m_MedicalConditionList;
            mainForm.MedicalCareList = m_MedicalCareList;
            mainForm.LevelList = m_LevelList;
            mainForm.NomenclatureList = m_NomenclatureList;
            mainForm.SubdivisionList = m_SubdivisionList;
            mainForm.RecordTypeInList = m_RecordTypeInList;
            mainForm.RecordTypeOutList = m_RecordTypeOutList;
            mainForm.MilitaryList = m_MilitaryList;
            mainForm.RegimeList = m_RegimeList;
            mainForm.PositionList = m_PositionList;
            mainForm.PositionTypeList = m_PositionTypeList;
            mainForm.PostList = m_PostList;
            mainForm.AcademicDegreeList = m_AcademicDegreeList;
            mainForm.DocumentTypeList = m_DocumentTypeList;
            mainForm.EducationInstitutionList = m_EducationInstitutionList;
            mainForm.EducationTypeList = m_EducationTypeList;
            mainForm.MarriageList = m_MarriageList;
            mainForm.PostGraduationEducationTypeList = m_PostGraduationEducationTypeList;
            mainForm.QualificationCategoryList = m_QualificationCategoryList;
            mainForm.RegistrationTypeList = m_RegistrationTypeList;
            mainForm.SertificateSpecialityList = m_SertificateSpecialityList;
            mainForm.СitizenshipList = m_СitizenshipList;
            mainForm.SpecialityList = m_SpecialityList;
            mainForm.TerritoryList = m_TerritoryList;
            mainForm.KladrClassificatorList = m_KladrClassificatorList;
            mainForm.SubjectRfList = m_SubjectRf;
        }

        /// <summary>
        /// Fills the static lists from XML sources named by dotted paths and reports progress
        /// through worker in steps of 10. The worker needs WorkerReportsProgress enabled, or
        /// ReportProgress throws InvalidOperationException.
        /// </summary>
        static bool LoadDictionaries(BackgroundWorker worker)
        {
            // Results are combined with & rather than &&, so every load runs even after one fails,
            // and the result is false if any single load returned false.
            bool passed = true;
            worker.ReportProgress(10);
            KladrDictionariesHelper.Load(ref m_KladrClassificatorList, "KladrSupport.Dictionaries.kladrclassificator.xml");
            KladrDictionariesHelper.Load(ref m_SubjectRf, "KladrSupport.Dictionaries.kladrterritory.xml");

            passed &= UserResources.Dictionaries.Load<AcademicDegree>(out m_AcademicDegreeList, @"MedStaff.Dictionaries.academicdegree.xml");
            passed &= UserResources.Dictionaries.Load<DocumentType>(out m_DocumentTypeList, @"MedStaff.Dictionaries.documtypes.xml");
            worker.ReportProgress(20);
            
            passed &= UserResources.Dictionaries.Load<EducationInstitution>(out m_EducationInstitutionList, @"MedStaff.Dictionaries.educationinstitution.xml");
            passed &= UserResources.Dictionaries.Load<EducationType>(out m_EducationTypeList, @"MedStaff.Dictionaries.educationtype.xml");
            worker.ReportProgress(30);
            
            passed &= UserResources.Dictionaries.Load<Marriage>(out m_MarriageList, @"MedStaff.Dictionaries.marriage.xml");
            passed &= UserResources.Dictionaries.Load<PostGraduationEducationType>(out m_PostGraduationEducationTypeList, @"MedStaff.Dictionaries.posteducation.xml");
            passed &= UserResources.Dictionaries.Load<QualificationCategory>(out m_QualificationCategoryList, @"MedStaff.Dictionaries.qualificationcategory.xml");
            passed &= UserResources.Dictionaries.Load<RegistrationType>(out m_RegistrationTypeList, @"MedStaff.Dictionaries.registration.xml");
            worker.ReportProgress(40);
            
            passed &= UserResources.Dictionaries.Load<Сitizenship>(out m_СitizenshipList, @"MedStaff.Dictionaries.citizenship.xml");
            passed &= UserResources.Dictionaries.Load<SertificateSpeciality>(out m_SertificateSpecialityList, @"MedStaff.Dictionaries.sertificatespeciality.xml");
            worker.ReportProgress(50);
            
            passed &= UserResources.Dictionaries.Load<Speciality>(out m_SpecialityList, @"MedStaff.Dictionaries.specialities.xml");
            passed &= UserResources.Dictionaries.Load<Territory>(out m_TerritoryList, @"MedStaff.Dictionaries.territories.xml");
            passed &= UserResources.Dictionaries.Load<Military>(out m_MilitaryList, @"MedStaff.Dictionaries.military.xml");
            worker.ReportProgress(60);
            
            passed &= UserResources.Dictionaries.Load<Position>(out m_PositionList, @"MedStaff.Dictionaries.position.xml");
            passed &= UserResources.Dictionaries.Load<PositionType>(out m_PositionTypeList, @"MedStaff.Dictionaries.positiontype.xml");
            passed &= UserResources.Dictionaries.Load<Post>(out m_PostList, @"MedStaff.Dictionaries.post.xml");
            worker.ReportProgress(70);
            
            passed &= UserResources.Dictionaries.Load<Regime>(out m_RegimeList, @"MedStaff.Dictionaries.regime.xml");
            passed &= UserResources.Dictionaries.Load<RecordTypeIn>(out m_RecordTypeInList, @"MedStaff.Dictionaries.recordtypein.xml");
            worker.ReportProgress(80);
            
            passed &= UserResources.Dictionaries.Load<RecordTypeOut>(out m_RecordTypeOutList, @"MedStaff.Dictionaries.recordtypeout.xml");
            passed &= UserResources.Dictionaries.Load<Subdivision>(out m_SubdivisionList, @"MedStaff.Dictionaries.subdivision.xml");
            worker.ReportProgress(90);
            
            passed &= UserResources.Dictionaries.Load<Level>(out m_LevelList, @"MedStaff.Dictionaries.level.xml");
            passed &= UserResources.Dictionaries.Load<Nomenclature>(out m_NomenclatureList, @"MedStaff.Dictionaries.nomenclature.xml");
            // Progress reaches 100 here, while the last three lists are still to be loaded.
            worker.ReportProgress(100);
            
            passed &= UserResources.Dictionaries.Load<MedicalCare>(out m_MedicalCareList, @"MedStaff.Dictionaries.medicalcare.xml");
            passed &= UserResources.Dictionaries.Load<MedicalCondition>(out m_MedicalConditionList, @"MedStaff.Dictionaries.medicalcondition.xml");
            passed &= UserResources.Dictionaries.Load<SkipPaymentReason>(out m_SkipPaymentReasonList, @"MedStaff.Dictionaries.skippaymentreason.xml");
            
            return passed;
        }

        /// <summary>
        /// Creates the application folder and the dictionaries folder only when they are missing,
        /// and logs each one it creates; the Kladr subfolder is not created here. CreateDirectory
        /// also creates any missing parent folders.
        /// </summary>
        private static void CreateDirectories()
        {
            if (!System.IO.Directory.Exists(SystemPath))
            {
                System.IO.Directory.CreateDirectory(SystemPath);
                SystemLoggin.Write(SystemPath + @" ... created");
            }

            if (!System.IO.Directory.Exists(DictionariesFilePath))
            {
                System.IO.Directory.CreateDirectory(DictionariesFilePath);
                SystemLoggin.Write(DictionariesFilePath + @" ... created");
            }

        }

    }
}
