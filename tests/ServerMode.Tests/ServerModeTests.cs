/*
 * Tests the program in server mode against the in-process data server from Server. It checks that
 * a card survives the round trip through Converter and the server, that sign-in goes to the
 * server, that a first start saves options there, and that deleting cards respects a lock held by
 * another machine. Fill builds object graphs with no default values, and AssertSame compares them
 * deeply over the same read-write properties. Server is one per process with a shared data folder,
 * so the tests select their own cards by ID rather than relying on the list being empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Serialization;
using MedStaff.Tests;
using MedStaff.Utils;
using MedStaffBusiness;
using Xunit;

namespace MedStaff.ServerMode.Tests
{
    public class ServerModeTests
    {
        [Fact]
        public void CardGoesToServerAndBackUnchanged()
        {
            // Every read-write property gets a non-default value. A property lost by MigrateBack,
            // the server or Migrate then shows up in AssertSame under its path, for example
            // "Employee.Surname".
            Employee card = (Employee)Fill(typeof(Employee), "Employee");

            // The machine name goes with each request, as in the program; the server ties the
            // machine to the last signed-in user.
            Server.Send("SetEmployee", Converter.MigrateBack(card), Environment.MachineName);
            Employee back = Converter.Migrate((MSData.Employee)Server.Send("GetEmployee", card.ID, Environment.MachineName));

            AssertSame(card, back, "Employee");
        }

        [Fact]
        public void SignInAsksServerAndKeepsOrganisation()
        {
            App.Run(app =>
            {
                // This points Form_Auth at the test server. SetRegistry restores the previous
                // value when App is disposed.
                app.SetRegistry("connection", Server.Connection);
                Form_Auth right = SignIn(Server.Password);
                Form_Auth wrong = SignIn("wrong");

                Assert.True(right.Passed);
                Assert.Equal(Server.Login, right.NetUser.Login);
                // OGRN and both municipality IDs were stored by SetUser in Server's static
                // constructor. Matching them shows the organisation comes back from the server's
                // user record.
                Assert.Equal(Server.Ogrn, right.NetUser.UZ.OGRN);
                Assert.Equal(Server.Municipality, right.NetUser.UZ.Municipality.ID);
                Assert.Equal(Server.Municipality, right.NetUser.UZ.KladrMunicipality.ID);
                Assert.False(wrong.Passed);
                // A failed sign-in leaves NetUser null rather than a partly filled user.
                Assert.Null(wrong.NetUser);
            });
        }

        [Fact]
        public void FirstStartSavesOptionsOnServerAndReloadsList()
        {
            Employee card = (Employee)Fill(typeof(Employee), "Employee");
            // These start values make the asserts fail if the Main branch of Dialogs never ran.
            int rows = -1;
            string page = null;
            bool reloadShown = false;
            App.Run(app =>
            {
                app.SetRegistry("connection", Server.Connection);
                app.SetRegistry("repository", Server.Folder);
                // App's timer calls Dialogs for each newly visible form. Returning false puts the
                // form back, so it is offered again on a later tick.
                app.Dialogs = f =>
                {
                    // Main is deferred while the sign-in or options form is still open, so the
                    // reload step only runs once first-start setup has finished.
                    if (f is Main && Application.OpenForms.Count > 1)
                    {
                        return false;
                    }
                    if (f is Form_Auth)
                    {
                        // NewLogin has no FIO on the server yet, so after this sign-in the options
                        // form is expected.
                        f.Controls.Find("textBox1", true)[0].Text = Server.NewLogin;
                        f.Controls.Find("textBox2", true)[0].Text = Server.Password;
                        ((Button)f.Controls.Find("button1", true)[0]).PerformClick();
                    }
                    else if (f is Form_Options)
                    {
                        f.Controls.Find("txt_FIO", true)[0].Text = "Петров Пётр Петрович";
                        // Territory and municipality are set through Tag, where a value picked
                        // from a list is kept, rather than through Text.
                        f.Controls.Find("txt_Territory", true)[0].Tag = App.First<Dictionaries.Territory>("m_TerritoryList");
                        f.Controls.Find("txt_Organisation", true)[0].Text = "ГБУЗ Областная больница";
                        f.Controls.Find("txt_Municipality", true)[0].Tag = new KladrSupport.Kladr { ID = Server.Municipality, Name = "Москва" };
                        f.Controls.Find("txt_Login", true)[0].Text = Server.NewLogin;
                        f.Controls.Find("txt_Password", true)[0].Text = Server.Password;
                        f.Controls.Find("txt_Password2", true)[0].Text = Server.Password;
                        ((Button)f.Controls.Find("btn_OK", true)[0]).PerformClick();
                    }
                    else if (f is Main)
                    {
                        // Карточка, внесенная на сервер помимо главного окна (как перенос при импорте), видна после обновления
                        Server.Send("SetEmployee", Converter.MigrateBack(card), Environment.MachineName);
                        ToolStripItem reload = App.Field<ToolStripItem>(f, "toolStripStatusLabel12");
                        // Records whether the reload label is visible in server mode; the test
                        // asserts it is.
                        reloadShown = reload.Visible;
                        // Третья страница прежнего, более длинного списка: после обновления показывается первая из числа страниц нового
                        ((Main)f).p_total = 3;
                        ((Main)f).p_now = 3;
                        // Clicking reload reads the list from the server again, which now contains
                        // the card sent just above.
                        reload.PerformClick();
                        // Only the card sent directly to the server belongs to NewLogin's machine
                        // view, so one row is expected.
                        rows = ((DataGridView)f.Controls.Find("grid_main", true)[0]).Rows.Count;
                        page = App.Field<ToolStripItem>(f, "toolStripStatusLabel9").Text;
                        // Closing Main lets Program.Main return, so the Invoke below completes.
                        f.Close();
                    }
                    return true;
                };
                // Program.Main is non-public and static. It runs the whole start sequence on this
                // UI thread and returns once the main window is closed.
                App.Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            });

            // Validate now returns the FIO typed into the options form, which proves the options
            // were saved on the server.
            Assert.Equal("Петров Пётр Петрович", ((MSData.User)Server.Send("Validate", Server.NewLogin, Server.Password)).FIO);
            Assert.True(reloadShown);
            Assert.Equal(1, rows);
            Assert.Equal("Страница 1 из 1", page);
        }

        [Fact]
        public void CardLockedByAnotherMachineIsNotDeleted()
        {
            // The user is fetched before App.Run so that Main can be built for it without a
            // sign-in form.
            MSData.User me = (MSData.User)Server.Send("Validate", Server.Login, Server.Password);
            Employee free = (Employee)Fill(typeof(Employee), "Employee");
            Employee locked = (Employee)Fill(typeof(Employee), "Employee");
            Server.Send("SetEmployee", Converter.MigrateBack(free), Environment.MachineName);
            Server.Send("SetEmployee", Converter.MigrateBack(locked), Environment.MachineName);
            // Locks the second card under the machine name "OTHER". The assertion expects the
            // empty string the server returns for a granted lock.
            Assert.Equal("", Server.Send("TryBlock", locked.ID, "OTHER").ToString());
            List<Employee> shown = null;

            App.Run(app =>
            {
                app.SetRegistry("connection", Server.Connection);
                app.SetRegistry("repository", Server.Folder);
                Main main = new Main(Converter.MigrateUser(me));
                Assert.True(main.Initialize);
                main.Show();
                DataGridView grid = (DataGridView)main.Controls.Find("grid_main", true)[0];
                // Only the two test cards are selected. Cards left by other tests on the shared
                // server can also be in the grid.
                foreach (DataGridViewRow row in grid.Rows)
                {
                    string id = ((DataRowView)row.DataBoundItem).Row["ID"].ToString();
                    row.Selected = id == free.ID.ToString() || id == locked.ID.ToString();
                }
                // "Удалить выбранные карточки?" - да; "заблокирована" - закрыть
                ((Button)main.Controls.Find("button2", true)[0]).PerformClick();
                shown = main.EmployeeList;
                main.Close();
            });

            // The free card is gone both from Main's list and from the server list.
            Assert.DoesNotContain(shown, x => x.ID == free.ID);
            Assert.DoesNotContain(Server.List(), x => x.ID == free.ID);
            // The locked card stays in both the list and the server, because the lock belongs to
            // another machine.
            Assert.Contains(shown, x => x.ID == locked.ID);
            Assert.Contains(Server.List(), x => x.ID == locked.ID);
        }

        /// <summary>
        /// Вход через форму входа: логин, пароль, кнопка "Войти"
        /// </summary>
        private static Form_Auth SignIn(string password)
        {
            // The Authenticator reads Data.dat from the server's data folder, alongside the
            // version string passed in.
            Form_Auth form = new Form_Auth(new Authenticator(Server.Folder + "Data.dat", new SystemAdapter(), "1.4.12.0"));
            form.Controls.Find("textBox1", true)[0].Text = Server.Login;
            form.Controls.Find("textBox2", true)[0].Text = password;
            form.Show();
            ((Button)form.Controls.Find("button1", true)[0]).PerformClick();
            // Passed and NetUser are read by the callers after Dispose, so they must still be
            // available on the disposed form.
            form.Dispose();
            return form;
        }

        /// <summary>
        /// Shared by every Fill call and never reset, so two objects filled in one test, such as
        /// the free and locked cards, get different values.
        /// </summary>
        private static int counter;

        /// <summary>
        /// Значение типа t, отличное от значения по умолчанию: у объектов заполнено каждое
        /// свойство для чтения и записи, в списках по два элемента
        /// </summary>
        private static object Fill(Type t, string path)
        {
            // Nullable types are unwrapped, so an int? property gets a plain int value rather than
            // staying null.
            Type value = Nullable.GetUnderlyingType(t) ?? t;
            counter++;
            // The path plus counter makes a unique string, for example "Employee.Surname5" when
            // counter is 5.
            if (value == typeof(string)) return path + counter;
            if (value == typeof(bool)) return true;
            if (value == typeof(Guid)) return Guid.NewGuid();
            if (value == typeof(DateTime)) return new DateTime(2020, 1, 1).AddDays(counter);
            // Takes the last value GetValues returns, which is non-zero unless zero is the enum's
            // only value.
            if (value.IsEnum) return Enum.GetValues(value).GetValue(Enum.GetValues(value).Length - 1);
            // bool is primitive but was handled above. Numbers get the counter, and decimals get
            // counter plus 0.25, so counter 7 gives 7.25m.
            if (value.IsPrimitive || value == typeof(decimal)) return Convert.ChangeType(counter + (value == typeof(decimal) ? 0.25m : 0), value);
            // Every remaining generic type is treated as a list of its first type argument and
            // gets two filled elements, at [0] and [1].
            if (value.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(value.GetGenericArguments()));
                list.Add(Fill(value.GetGenericArguments()[0], path + "[0]"));
                list.Add(Fill(value.GetGenericArguments()[0], path + "[1]"));
                return list;
            }
            // Other types need a public parameterless constructor. Each read-write property is
            // filled recursively with a path that extends the parent's.
            object o = Activator.CreateInstance(value);
            foreach (PropertyInfo p in value.GetProperties())
            {
                if (p.CanRead && p.CanWrite)
                {
                    p.SetValue(o, Fill(p.PropertyType, path + "." + p.Name), null);
                }
            }
            return o;
        }

        /// <summary>
        /// Каждое свойство для чтения и записи actual равно свойству expected, вглубь
        /// </summary>
        private static void AssertSame(object expected, object actual, string path)
        {
            // A null actual value means the property was lost, and the message names its path.
            Assert.True(actual != null, path + " потеряно");
            Type t = expected.GetType();
            // Value types and strings are compared with Equals, which covers Guid, DateTime,
            // decimal and enums.
            if (t.IsValueType || t == typeof(string))
            {
                Assert.True(expected.Equals(actual), path + ": " + expected + " стало " + actual);
            }
            else if (expected is IList)
            {
                // Lists must have the same count and are then compared element by element.
                Assert.True(((IList)expected).Count == ((IList)actual).Count, path + ": другое число элементов");
                for (int i = 0; i < ((IList)expected).Count; i++)
                {
                    AssertSame(((IList)expected)[i], ((IList)actual)[i], path + "[" + i + "]");
                }
            }
            else
            {
                // The same read-write property filter as Fill is used. expected is not null here
                // because Fill leaves no property null.
                foreach (PropertyInfo p in t.GetProperties())
                {
                    if (p.CanRead && p.CanWrite)
                    {
                        AssertSame(p.GetValue(expected, null), p.GetValue(actual, null), path + "." + p.Name);
                    }
                }
            }
        }
    }
}
