/*
 * Checks how Authenticator treats its user file. With no file, it reports a first run whose
 * current user has an empty login and the hash of an empty password. With a serialized user list,
 * it loads that user and accepts only a matching password hash.
 */
using System.Collections.Generic;
using System.IO;
using MedStaff.Domain;
using MedStaff.Serialization;
using MedStaffBusiness;
using Xunit;

namespace Business.Tests
{
    public class AuthenticatorTests
    {
        [Fact]
        public void FirstRunWithoutDataFileSignsInWithEmptyLoginAndPassword()
        {
            // A fresh temporary folder guarantees that the file does not exist yet.
            string file = Path.Combine(TestData.TempDir(), "Data.dat");
            var auth = new Authenticator(file, new SystemAdapter(), "1.0.0.0");

            Assert.True(auth.IsFirstTime());
            // Проверка, которую делает Form_Auth при локальном входе
            Assert.Equal(string.Empty, auth.CurrentUser.Login);
            Assert.Equal(Crypto.getMd5Hash(string.Empty), auth.CurrentUser.Password);
        }

        [Fact]
        public void StoredUserAcceptsRightPasswordOnly()
        {
            string file = Path.Combine(TestData.TempDir(), "Data.dat");
            var stored = new User();
            stored.Login = "admin";
            stored.Password = Crypto.getMd5Hash("секрет");
            // Writes the user list in the binary form that the Authenticator reads when it is
            // constructed.
            new SystemAdapter().ListBinarySerialize(new List<User> { stored }, file);
            var auth = new Authenticator(file, new SystemAdapter(), "1.0.0.0");

            Assert.False(auth.IsFirstTime());
            Assert.Equal("admin", auth.CurrentUser.Login);
            // Authenticate is checked by swapping in a current user with the right password hash
            // and then one with a wrong hash.
            auth.CurrentUser = new User { Login = "admin", Password = Crypto.getMd5Hash("секрет") };
            Assert.True(auth.Authenticate());
            auth.CurrentUser = new User { Login = "admin", Password = Crypto.getMd5Hash("неверный") };
            Assert.False(auth.Authenticate());
        }
    }
}
