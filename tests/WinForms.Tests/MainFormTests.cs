/*
 * Tests of the main window over local files in App's temporary folder. The first-run test starts
 * Program.Main with no Data.dat and answers the sign-in, options and main forms through
 * ui.Dialogs. The other tests call WriteUser first, so Main(null) opens without first setup, and
 * they seed employee.xml or the page registry values directly. Results are read back through
 * SystemAdapter from the same folder or from Main's public fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Serialization;
using MedStaffBusiness;
using Xunit;
using Ui = MedStaff.Tests.App;

namespace MedStaff.WinForms.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void FirstRunSignsInCreatesUserAndShowsMainWindow()
        {
            Ui.Run(ui =>
            {
                // These locals are set inside the Dialogs callback. The start value -1 makes the
                // row assertion fail if Main was never handled.
                bool passed = false;
                int rows = -1;
                ui.Dialogs = f =>
                {
                    if (f is Form_Auth)
                    {
                        // The login fields are left empty. In a folder without Data.dat the form
                        // is expected to pass anyway, which the test asserts.
                        Ui.Find<Button>(f, "button1").PerformClick();
                        passed = ((Form_Auth)f).Passed;
                        return true;
                    }
                    if (f is Form_Options)
                    {
                        Ui.Find<TextBox>(f, "txt_FIO").Text = "Иванов Иван Иванович";
                        // The territory is put in Tag, where a value picked from a list is kept.
                        Ui.Find<TextBox>(f, "txt_Territory").Tag = Ui.First<Dictionaries.Territory>("m_TerritoryList");
                        Ui.Find<TextBox>(f, "txt_Organisation").Text = "ГБУЗ Областная больница";
                        Ui.Find<TextBox>(f, "txt_Login").Text = "ivanov";
                        Ui.Find<TextBox>(f, "txt_Password").Text = "secret";
                        Ui.Find<TextBox>(f, "txt_Password2").Text = "secret";
                        Ui.Find<Button>(f, "btn_OK").PerformClick();
                        return true;
                    }
                    if (f is Main)
                    {
                        rows = Ui.Find<DataGridView>(f, "grid_main").Rows.Count;
                        // Closing Main makes Program.Main return, so the assertions below run.
                        f.Close();
                        return true;
                    }
                    // Returning false leaves the form to be offered again on a later timer tick.
                    return false;
                };

                Ui.Program.GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);

                Assert.True(passed);
                // The new folder has no employee.xml, so the grid is empty.
                Assert.Equal(0, rows);
                List<User> users;
                // The options form wrote the user to Data.dat in the test folder. The password is
                // stored as the MD5 hash from Crypto.getMd5Hash, so it is compared with the same
                // function.
                new SystemAdapter().ListBinaryDeserialize(out users, ui.Folder + "Data.dat");
                Assert.Equal("Иванов Иван Иванович", users[0].FIO);
                Assert.Equal("ГБУЗ Областная больница", users[0].UZ.Name);
                Assert.Equal("ivanov", users[0].Login);
                Assert.Equal(Crypto.getMd5Hash("secret"), users[0].Password);
            });
        }

        [Fact]
        public void NewCardIsSavedToEmployeeXmlAndFoundByFio()
        {
            Ui.Run(ui =>
            {
                // A filled user in Data.dat keeps Main(null) from opening first setup.
                ui.WriteUser();
                Main main = new Main(null);
                Assert.True(main.Initialize);
                main.Show();
                Ui.Pump();

                // Set after Main is shown, so only the card form opened by button1 is answered.
                // Every other form returns false.
                ui.Dialogs = f =>
                {
                    Form_Employee card = f as Form_Employee;
                    if (card == null)
                    {
                        return false;
                    }
                    Ui.Find<TextBox>(card, "txt_Surname").Text = "Петров";
                    Ui.Find<TextBox>(card, "txt_Name").Text = "Сергей";
                    Ui.Find<TextBox>(card, "txt_Patroname").Text = "Андреевич";
                    // Only digits are typed. The separators in the saved value come from the box's
                    // mask.
                    Ui.Find<MaskedTextBox>(card, "txt_SNILS").Text = "11223344595";
                    Ui.Find<Button>(card, "btn_OK").PerformClick();
                    return true;
                };
                Ui.Find<Button>(main, "button1").PerformClick();
                Ui.Pump();

                List<Employee> saved = null;
                SystemAdapter.ListXmlDeserialize(ref saved, "Employee", ui.Folder + "employee.xml");
                Employee employee = Assert.Single(saved);
                Assert.Equal("Петров Сергей Андреевич", employee.FIO);
                Assert.Equal("112-233-445-95", employee.SNILS);

                // The lower-case query must still find the capitalised surname, so the search is
                // expected to ignore case.
                Ui.Find<TextBox>(main, "txt_FioSearch").Text = "петров";
                Ui.Find<Button>(main, "button3").PerformClick();
                // The grid shows only the search result, one row.
                Assert.Equal(employee.ID, Assert.Single(main.SearchList).ID);
                Assert.Equal(1, Ui.Find<DataGridView>(main, "grid_main").Rows.Count);
            });
        }

        [Fact]
        public void PagingFollowsRegistryPageSizeAndPage()
        {
            Ui.Run(ui =>
            {
                ui.WriteUser();
                // 25 cards with 10 per page make 3 pages. Page 3 holds the last 5 cards, and the
                // assertions check exactly those numbers.
                WriteEmployees(ui, 25);
                ui.SetRegistry("by", "10");
                ui.SetRegistry("now", "3");
                Main main = new Main(null);
                main.Show();
                Ui.Pump();

                Assert.Equal(10M, main.p_by);
                Assert.Equal(3M, main.p_now);
                Assert.Equal(3M, main.p_total);
                Assert.Equal(5, Ui.Find<DataGridView>(main, "grid_main").Rows.Count);
            });
        }

        [Fact]
        public void SavedPageBeyondTheListIsClampedToTheLastPage()
        {
            Ui.Run(ui =>
            {
                ui.WriteUser();
                // 15 cards with 10 per page make 2 pages. The saved page 7 is clamped to 2, which
                // holds 5 rows.
                WriteEmployees(ui, 15);
                ui.SetRegistry("by", "10");
                ui.SetRegistry("now", "7");
                Main main = new Main(null);
                Assert.True(main.Initialize);
                main.Show();
                Ui.Pump();

                Assert.Equal(2M, main.p_now);
                Assert.Equal(5, Ui.Find<DataGridView>(main, "grid_main").Rows.Count);
            });
        }

        [Fact]
        public void StaffListIsSavedAndReadBack()
        {
            Ui.Run(ui =>
            {
                ui.WriteUser();
                Main main = new Main(null);
                main.Show();
                Ui.Pump();
                Dictionaries.Post post = main.PostList[0];
                ui.Dialogs = f =>
                {
                    Form_Staff staff = f as Form_Staff;
                    if (staff == null)
                    {
                        return false;
                    }
                    // btn_Add appends an entry to MyList. Its fields are then set directly on the
                    // entry rather than through the grid.
                    Ui.Find<Button>(staff, "btn_Add").PerformClick();
                    staff.MyList[0].Branch = main.SubdivisionList[0];
                    staff.MyList[0].StuffPost = post;
                    staff.MyList[0].Quantity = 2.5M;
                    Ui.Find<Button>(staff, "btn_OK").PerformClick();
                    return true;
                };
                // button11 opens the staff form answered above, and OK is expected to write the
                // list to the folder.
                Ui.Find<Button>(main, "button11").PerformClick();
                Ui.Pump();
                main.Close();

                // A fresh Main reads the staff list back from the folder, which proves the saved
                // entry persisted.
                Main again = new Main(null);
                Assert.True(again.Initialize);
                StaffEntry entry = Assert.Single(again.StaffEntryList);
                Assert.Equal(post.ID, entry.StuffPost.ID);
                Assert.Equal(2.5M, entry.Quantity);
            });
        }

        /// <summary>
        /// Writes minimal cards with an empty SNILS and no records, under the element name
        /// "Employee" that the program reads employee.xml with.
        /// </summary>
        private static void WriteEmployees(Ui ui, int count)
        {
            List<Employee> list = new List<Employee>();
            for (int i = 0; i < count; i++)
            {
                Employee e = new Employee();
                e.ID = Guid.NewGuid();
                e.Surname = "Фамилия" + i;
                e.Name = "Имя";
                e.Patroname = "Отчество";
                e.SNILS = "";
                e.EmployeeRecords = new List<CardRecord>();
                list.Add(e);
            }
            SystemAdapter.ListXmlSerialize(list, "Employee", ui.Folder + "employee.xml");
        }
    }
}
