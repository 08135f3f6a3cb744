// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.IO;
using System.Windows;
using ARMCore.Accounts;

namespace ARMCore
{
    /// <summary>
    /// Ядро приложения: папка данных, учетные записи, журнал.
    /// </summary>
    public abstract class BaseCore
    {
        private readonly object _logLock = new object();
        private AccountManager _accountManager;

        protected BaseCore()
        {
            Instance = this;
        }

        /// <summary>
        /// Последнее созданное ядро приложения.
        /// </summary>
        public static BaseCore Instance { get; private set; }

        /// <summary>
        /// Имя папки данных приложения внутри папки данных приложений пользователя.
        /// </summary>
        protected abstract string AppDataFolder { get; }

        /// <summary>
        /// Папка данных приложения; создается при первом обращении.
        /// </summary>
        public string DataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataFolder);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Менеджер учетных записей (файл учетных записей в папке данных).
        /// </summary>
        public AccountManager AccountManager
        {
            get
            {
                if (_accountManager == null)
                    _accountManager = new AccountManager(Path.Combine(DataPath, "Accounts.xml"), Path.Combine(DataPath, "Users"));
                return _accountManager;
            }
        }

        /// <summary>
        /// Учетная запись, под которой выполнен вход.
        /// </summary>
        public Account CurrentAccount { get { return AccountManager.CurrentAccount; } }

        public Application Application { get; set; }

        /// <summary>
        /// Файл журнала работы.
        /// </summary>
        private string LogFileName { get { return Path.Combine(DataPath, "Log.txt"); } }

        /// <summary>
        /// Записывает строку в журнал. Без аргументов строка пишется как есть.
        /// </summary>
        public void Log(string format, params object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            lock (_logLock)
            {
                File.AppendAllText(LogFileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }

        public void Log(Exception e)
        {
            Log("{0}", e);
        }
    }

    /// <summary>
    /// Ядро приложения со справочниками и настройками пользователя.
    /// </summary>
    public abstract class BaseCore<TDictionaries, TUserSettings> : BaseCore
        where TDictionaries : struct
        where TUserSettings : class
    {
        public TUserSettings UserSettings { get; set; }

        public BaseDictionaryManager<TDictionaries> DictionaryManager { get; private set; }

        /// <summary>
        /// Папка справочников пользователя.
        /// </summary>
        private string DictionaryPath { get { return Path.Combine(DataPath, "Dictionaries"); } }

        protected abstract BaseDictionaryManager<TDictionaries> CreateDictionaryManager();

        protected abstract Window CreateAuthWindow();

        /// <summary>
        /// Создает (или дополняет) настройки пользователя; null - отказ.
        /// </summary>
        protected abstract TUserSettings SetupSettings();

        /// <summary>
        /// Ставит в очередь задачи загрузки данных приложения.
        /// </summary>
        protected abstract void LoaderEnqueue(LoaderManager loader);

        public void LoadAccounts()
        {
            AccountManager.LoadAccounts();
        }

        /// <summary>
        /// Загружает справочники и выполняет задачи загрузки.
        /// </summary>
        public void Load()
        {
            DictionaryManager = CreateDictionaryManager();
            DictionaryManager.Load(DictionaryPath, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionaries"));
            LoaderManager loader = new LoaderManager(this);
            LoaderEnqueue(loader);
            loader.Run();
        }

        /// <summary>
        /// Вход пользователя и загрузка его настроек.
        /// </summary>
        public bool Auth()
        {
            Window window = CreateAuthWindow();
            if (window.ShowDialog() != true || CurrentAccount == null)
                return false;
            Log("Вход пользователя '{0}'", CurrentAccount.Login);

            UserSettings = AccountManager.LoadUserData<TUserSettings>(CurrentAccount);
            if (UserSettings == null)
            {
                UserSettings = SetupSettings();
                if (UserSettings == null)
                    return false;
                AccountManager.SaveUserSettings(CurrentAccount, UserSettings);
            }
            return true;
        }

        /// <summary>
        /// Сохраняет настройки пользователя.
        /// </summary>
        public void Save()
        {
            if (CurrentAccount != null && UserSettings != null)
                AccountManager.SaveUserSettings(CurrentAccount, UserSettings);
        }
    }
}
