namespace MedStaffBusiness
{
    using System.Collections.Generic;
    using System.IO;
    using MedStaff.Domain;

    /// <summary>
    /// Проверка пользователя по локальному файлу пользователей (Data.dat)
    /// </summary>
    public class Authenticator : IAuthentication
    {
        private readonly string _localFile;
        private readonly IMsDataAdapter _adapter;
        private User _currentUser;

        /// <summary>
        /// Версия программы (appVersion) для локальной проверки не нужна.
        /// </summary>
        public Authenticator(string localFile, IMsDataAdapter adapter, string appVersion)
        {
            _localFile = localFile;
            _adapter = adapter;
        }

        /// <summary>
        /// Пользователь из файла; при первом запуске — пользователь с пустыми логином и паролем
        /// </summary>
        public User CurrentUser
        {
            get
            {
                if (_currentUser == null)
                {
                    _currentUser = LoadUser();
                }
                return _currentUser;
            }
            set { _currentUser = value; }
        }

        /// <summary>
        /// Первый запуск: файла пользователей еще нет
        /// </summary>
        public bool IsFirstTime()
        {
            return !File.Exists(_localFile);
        }

        /// <summary>
        /// Логин и хэш пароля CurrentUser совпадают с сохраненными
        /// </summary>
        public bool Authenticate()
        {
            User stored = LoadUser();
            return CurrentUser.Login == stored.Login && CurrentUser.Password == stored.Password;
        }

        private User LoadUser()
        {
            if (IsFirstTime())
            {
                User user = new User();
                user.Login = string.Empty;
                user.Password = Crypto.getMd5Hash(string.Empty);
                return user;
            }
            List<User> users;
            _adapter.ListBinaryDeserialize<User>(out users, _localFile);
            return users[0];
        }
    }
}
