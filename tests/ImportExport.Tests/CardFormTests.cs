/*
 * Drives the card windows through the main table as a user would. Each test seeds cards, hooks
 * app.Dialogs to answer the form that opens, triggers a cell click on the first row, then builds a
 * second Main to check what was saved. Edit calls the table's private cell-click handler through
 * reflection, with the column found by its DataPropertyName, so the same form opens as for a link
 * click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Tests;
using Xunit;

namespace MedStaff.ImportExport.Tests
{
    /// <summary>
    /// Окна карточки, открытые из главной таблицы
    /// </summary>
    public class CardFormTests
    {
        [Fact]
        public void RecordWithoutPositionTypeIsRefusedAndTheListStillLoads()
        {
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "112-233-445-95") }, app =>
            {
                Dictionaries.Subdivision subdivision = app.Main.SubdivisionList[0];
                bool refused = false;
                // The first OK click happens while the new record has no position type, so the
                // form is expected to stay open with DialogResult None; the second click, after
                // the type with ID 1 is set, lets it close and save.
                app.Dialogs = f =>
                {
                    Form_Card card = f as Form_Card;
                    if (card == null)
                    {
                        return false;
                    }
                    CardRecord record = (CardRecord)((BindingSource)App.Find<DataGridView>(card, "grid_Records").DataSource).AddNew();
                    record.DateBegin = new DateTime(2010, 1, 11);
                    record.RecordSubdivision = subdivision;
                    record.RecordPost = app.Main.PostList[0];
                    App.Find<Button>(card, "btn_OK").PerformClick();
                    refused = card.DialogResult == DialogResult.None;
                    record.RecordPositionType = app.Main.PositionTypeList.Single(t => t.ID == 1);
                    App.Find<Button>(card, "btn_OK").PerformClick();
                    return true;
                };

                Edit(app.Main, "EditJob");

                Assert.True(refused);
                Assert.Contains("В одной из трудовых записей не указан тип занятия должности", app.Messages);
                app.Main.Close();
                // A new Main reads the saved data again; one row and the same subdivision ID show
                // the refused attempt did not spoil the file and the corrected record was kept.
                Main again = new Main(null);
                Assert.True(again.Initialize);
                again.Show();
                App.Pump();
                Assert.Equal(1, App.Find<DataGridView>(again, "grid_main").Rows.Count);
                Assert.Equal(subdivision.ID, again.EmployeeList[0].SubdivisionID);
            });
        }

        [Fact]
        public void ReopenedCardShowsItsWholeAddress()
        {
            App.Run(() =>
            {
                Employee card = App.Card("Кузнецова", "112-233-445-95");
                // The address is set to the dictionary entry with ID 50020001000000100, found
                // among the children of 5002000100000; pressing OK in the card form saves it
                // before the second Main opens.
                card.Addresses[0].KladrExport = new KladrSupport.KladrData(App.KladrPath).GetTerritory(5002000100000).Single(k => k.ID == 50020001000000100);
                return new List<Employee> { card };
            }, app =>
            {
                app.Dialogs = f =>
                {
                    if (!(f is Form_Employee))
                    {
                        return false;
                    }
                    App.Find<Button>(f, "btn_OK").PerformClick();
                    return true;
                };
                Edit(app.Main, "EditCard");
                app.Main.Close();

                Main again = new Main(null);
                again.Show();
                App.Pump();
                string address = null;
                app.Dialogs = f =>
                {
                    if (!(f is Form_Employee))
                    {
                        return false;
                    }
                    // FormattedValue gives the text the grid shows in the TextAddress column,
                    // which the three asserts below check.
                    address = (string)App.Find<DataGridView>(f, "grid_Addresses").Rows[0].Cells["TextAddress"].FormattedValue;
                    f.Close();
                    return true;
                };
                Edit(again, "EditCard");

                Assert.StartsWith("Московская", address);
                Assert.Contains("Одинцово", address);
                Assert.Contains("Маршала Жукова", address);
            });
        }

        /// <summary>
        /// Щелчок по ссылке первой строки главной таблицы
        /// </summary>
        private static void Edit(Main main, string column)
        {
            DataGridView grid = App.Find<DataGridView>(main, "grid_main");
            // Single throws if no column, or more than one, is bound to that property, so a
            // renamed column fails the test at once.
            int index = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == column).Index;
            // Row index 0 is the first grid row; the private handler is invoked by name with the
            // grid as sender, as the event would pass it.
            typeof(Main).GetMethod("EmployeeDataSelect_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { grid, new DataGridViewCellEventArgs(index, 0) });
        }
    }
}
