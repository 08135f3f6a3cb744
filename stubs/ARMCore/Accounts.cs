// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace ARMCore.Accounts
{
    /// <summary>
    /// Учетная запись пользователя.
    /// </summary>
    public class Account
    {
        public Guid ID { get; set; }
        public string Login { get; set; }
        public string PasswordHash { get; set; }

        /// <summary>
        /// Проверяет пароль учетной записи.
        /// </summary>
        public bool CheckPassword(string password)
        {
            return PasswordHash == HashPassword(password);
        }

        /// <summary>
        /// Задает пароль учетной записи (хранится только хеш).
        /// </summary>
        public void SetPassword(string password)
        {
            PasswordHash = HashPassword(password);
        }

        private string HashPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(ID.ToString("N") + (password ?? ""))));
            }
        }

        public override string ToString()
        {
            return Login;
        }
    }

    /// <summary>
    /// Учетные записи (файл FileName) и данные пользователей (по файлу на тип в папке пользователя).
    /// </summary>
    public class AccountManager
    {
        /// <summary>
        /// Имя учетной записи по умолчанию (пароль пустой).
        /// </summary>
        public const string DEFAULT_LOGIN = "Администратор";

        private readonly string _usersPath;

        public AccountManager(string fileName, string usersPath)
        {
            FileName = fileName;
            _usersPath = usersPath;
            Accounts = new List<Account>();
        }

        /// <summary>
        /// Файл учетных записей.
        /// </summary>
        public string FileName { get; private set; }

        public List<Account> Accounts { get; private set; }

        /// <summary>
        /// Учетная запись, под которой выполнен вход.
        /// </summary>
        public Account CurrentAccount { get; private set; }

        /// <summary>
        /// Загружает учетные записи; если файла нет, создает запись по умолчанию.
        /// </summary>
        public void LoadAccounts()
        {
            if (File.Exists(FileName))
            {
                using (Stream stream = File.OpenRead(FileName))
                {
                    Accounts = (List<Account>)new XmlSerializer(typeof(List<Account>)).Deserialize(stream);
                }
            }
            else
            {
                Accounts = new List<Account>();
                CreateDefaultAccount();
                SaveAccounts();
            }
        }

        public void SaveAccounts()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (Stream stream = File.Create(FileName))
            {
                new XmlSerializer(typeof(List<Account>)).Serialize(stream, Accounts);
            }
        }

        /// <summary>
        /// Возвращает учетную запись по умолчанию, создавая ее при отсутствии.
        /// </summary>
        public Account CreateDefaultAccount()
        {
            Account account = Accounts.FirstOrDefault(e => e.Login == DEFAULT_LOGIN);
            if (account == null)
            {
                account = new Account { ID = Guid.NewGuid(), Login = DEFAULT_LOGIN };
                account.SetPassword(string.Empty);
                Accounts.Add(account);
            }
            return account;
        }

        /// <summary>
        /// Вход: при верных имени и пароле запись становится текущей.
        /// </summary>
        public Account SignIn(string login, string password)
        {
            Account account = Accounts.FirstOrDefault(e => string.Equals(e.Login, login, StringComparison.CurrentCultureIgnoreCase));
            if (account == null || !account.CheckPassword(password))
                return null;
            CurrentAccount = account;
            return account;
        }

        private string GetUserDataFile(Account account, Type type)
        {
            return Path.Combine(Path.Combine(_usersPath, account.ID.ToString("N")), type.Name + ".xml");
        }

        /// <summary>
        /// Загружает данные пользователя типа T (null, если они не сохранялись).
        /// </summary>
        public T LoadUserData<T>(Account account) where T : class
        {
            if (account == null)
                return null;
            string fileName = GetUserDataFile(account, typeof(T));
            if (!File.Exists(fileName))
                return null;
            using (Stream stream = File.OpenRead(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Сохраняет данные пользователя (по файлу на тип данных).
        /// </summary>
        public void SaveUserSettings(Account account, object settings)
        {
            string fileName = GetUserDataFile(account, settings.GetType());
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (Stream stream = File.Create(fileName))
            {
                new XmlSerializer(settings.GetType()).Serialize(stream, settings);
            }
        }
    }
}
