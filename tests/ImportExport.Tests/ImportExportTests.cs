/*
 * End-to-end checks of import, export, deletion and backup restore through the main window. Each
 * test seeds cards with App.Run, sets app.Dialogs to answer every form it expects and return false
 * for the rest, presses a main-window control by its field name, then compares app.Messages, the
 * main table and employee.xml reread by app.Saved(). Import tests first write a source file with
 * SystemAdapter.ListXmlSerialize and answer Form_Source with its path; export tests answer the
 * file dialog through the owning form's SaveFileDialog field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MedStaff.Domain;
using MedStaff.Serialization;
using MedStaff.Tests;
using Xunit;

namespace MedStaff.ImportExport.Tests
{
    public class ImportExportTests
    {
        [Fact]
        public void XmlSourceTransfersOnlyTheValidCard()
        {
            App.Run(() => new List<Employee>(), app =>
            {
                string file = app.Folder + "staff.xml";
                Employee valid = App.Card("Кузнецова", "112-233-445-95");
                valid.Addresses[0].KladrExport = new KladrSupport.KladrData(App.KladrPath).GetTerritory(5002000100000).Single(k => k.ID == 50020001000000100);
                Employee invalid = App.Card("Сидорова", "123-456-789-01");
                // Clearing TabelNumber breaks one of the checks App.Card is built to pass, so this
                // card is read from the source but must not be transferred.
                invalid.TabelNumber = null;
                SystemAdapter.ListXmlSerialize(new List<Employee> { valid, invalid }, "Employee", file);
                app.Dialogs = f =>
                {
                    if (f is Form_Import)
                    {
                        // btn_newSource opens Form_Source, answered below with the file path,
                        // before btn_transferAll moves the loaded cards into the main list.
                        App.Find<Button>(f, "btn_newSource").PerformClick();
                        App.Find<Button>(f, "btn_transferAll").PerformClick();
                        f.Close();
                        return true;
                    }
                    if (f is Form_Source)
                    {
                        App.AnswerSourceForm(f, file);
                        return true;
                    }
                    return false;
                };

                App.Find<Button>(app.Main, "button7").PerformClick();

                // Both records are read from the source ("Загружено записей: 2"), yet only
                // Кузнецова reaches employee.xml and the main list.
                Assert.Contains("Загружено записей: 2", app.Messages);
                Assert.Equal(new[] { "Кузнецова" }, app.Saved().Select(e => e.Surname));
                Assert.Equal(new[] { "Кузнецова" }, app.Main.EmployeeList.Select(e => e.Surname));
                // Уровни адреса заполнены по КЛАДР при переносе
                AddressEntity a = app.Main.EmployeeList[0].Addresses[0];
                // Only KladrExport was set on the source card, so both IDs must come from the
                // chain above that code.
                Assert.Equal(5000000000000, a.SubRf.ID);
                Assert.Equal(5002000100000, a.level3.ID);
            });
        }

        /// <summary>
        /// Меню дерева источника "Образование" и "Личное дело": без выбранной карточки окно импорта остается открытым, с выбранной открывается форма карточки
        /// </summary>
        [Fact]
        public void SourceTreeMenuOpensFormsOnlyForSelectedCard()
        {
            App.Run(() => new List<Employee>(), app =>
            {
                string file = app.Folder + "staff.xml";
                SystemAdapter.ListXmlSerialize(new List<Employee> { App.Card("Кузнецова", "112-233-445-95") }, "Employee", file);
                List<string> opened = new List<string>();
                bool open = false;
                app.Dialogs = f =>
                {
                    if (f is Form_Import)
                    {
                        App.Find<Button>(f, "btn_newSource").PerformClick();
                        TreeView tree = App.Find<TreeView>(f, "tree_outer");
                        // The menu items are private fields, so App.Field reads them by name; both
                        // are clicked first with no tree node selected.
                        ToolStripItem[] items = { App.Field<ToolStripItem>(f, "образованиеToolStripMenuItem"), App.Field<ToolStripItem>(f, "личноеДелоToolStripMenuItem") };
                        try
                        {
                            foreach (ToolStripItem item in items)
                            {
                                tree.SelectedNode = null;
                                item.PerformClick();
                            }
                            // The import window must still be visible and not disposed after both
                            // clicks without a selection; a NullReferenceException from a handler
                            // leaves open false and the test fails on it.
                            open = f.Visible && !f.IsDisposed;
                        }
                        catch (System.NullReferenceException)
                        {
                            // Исключение в обработчике меню закрыло бы программу
                        }
                        foreach (ToolStripItem item in items)
                        {
                            // With the first source node selected, each item opens its form; the
                            // Form_Education and Form_Card branch below records the type names in
                            // click order.
                            tree.SelectedNode = tree.Nodes[0];
                            item.PerformClick();
                        }
                        f.Close();
                        return true;
                    }
                    if (f is Form_Source)
                    {
                        App.AnswerSourceForm(f, file);
                        return true;
                    }
                    if (f is Form_Education || f is Form_Card)
                    {
                        opened.Add(f.GetType().Name);
                        f.Close();
                        return true;
                    }
                    return false;
                };

                App.Find<Button>(app.Main, "button7").PerformClick();

                Assert.True(open);
                Assert.Equal(new[] { "Form_Education", "Form_Card" }, opened);
            });
        }

        /// <summary>
        /// Карточки без СНИЛС (документ с ID 9) не считаются одной и той же: импорт добавляет новую, не спрашивая о замене
        /// </summary>
        [Fact]
        public void CardsWithoutSnilsAreNotTakenForDuplicates()
        {
            // "   -   -   -" is the SNILS mask with no digits; both Кузнецова and the imported
            // Сидорова carry it together with document type 9, which must not be taken as a match.
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "   -   -   -"), App.Card("Петрова", "112-233-445-95") }, app =>
            {
                Dictionaries.DocumentType type = app.Main.DocumentTypeList.Single(t => t.ID == 9);
                app.Main.EmployeeList[0].Document.Type = type;
                Employee card = App.Card("Сидорова", "   -   -   -");
                card.Document.Type = type;
                // A number other than the "123456" App.Card sets keeps the two documents from
                // coinciding.
                card.Document.Number = "654321";
                string file = app.Folder + "staff.xml";
                SystemAdapter.ListXmlSerialize(new List<Employee> { card }, "Employee", file);
                bool asked = false;
                app.Dialogs = f =>
                {
                    if (f is Form_Import)
                    {
                        App.Find<Button>(f, "btn_newSource").PerformClick();
                        App.Find<Button>(f, "btn_transferAll").PerformClick();
                        f.Close();
                        return true;
                    }
                    if (f is Form_Source)
                    {
                        App.AnswerSourceForm(f, file);
                        return true;
                    }
                    // Form_Alert would be the replacement question; seeing it sets asked and fails
                    // the test.
                    if (f is Form_Alert)
                    {
                        asked = true;
                        f.Close();
                        return true;
                    }
                    return false;
                };

                App.Find<Button>(app.Main, "button7").PerformClick();

                Assert.False(asked);
                // Sorted because the test fixes which cards are kept, not their order in the file.
                Assert.Equal(new[] { "Кузнецова", "Петрова", "Сидорова" }, app.Saved().Select(e => e.Surname).OrderBy(x => x));
            });
        }

        [Fact]
        public void XmlAndSpreadsheetExportsHoldBothCards()
        {
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "112-233-445-95"), App.Card("Петрова", "123-456-789-01") }, app =>
            {
                // Период "сегодня - сегодня" берет карточки, измененные сегодня в любое время
                app.Main.EmployeeList.ForEach(e => e.ChangeTime = System.DateTime.Today);
                // "period" is an XML export limited to a custom date range and is written to
                // export.period, which is not read back; only its message covers it.
                foreach (string format in new[] { "xml", "xls", "period" })
                {
                    string file = app.Folder + "export." + format;
                    Form export = null;
                    app.Dialogs = f =>
                    {
                        if (f is Form_Export)
                        {
                            export = f;
                            // Every format first picks a radio button; "period" then switches back
                            // to XML and turns on the parameter and custom-period options.
                            App.Find<RadioButton>(f, format == "xml" ? "radioXmlFormat" : "radioExcellFormat").Checked = true;
                            if (format == "period")
                            {
                                App.Find<RadioButton>(f, "radioXmlFormat").Checked = true;
                                App.Find<RadioButton>(f, "radioExportWithParams").Checked = true;
                                App.Find<RadioButton>(f, "radioParamCustomPeriod").Checked = true;
                            }
                            App.Find<Button>(f, "btn_Export").PerformClick();
                            return true;
                        }
                        if (f.GetType().Name == "DialogForm")
                        {
                            // The file dialog belongs to the export form, so its SaveFileDialog
                            // field is taken from the form stored above.
                            App.AnswerFileDialog(App.Field<SaveFileDialog>(export, "saveFileDialog1"), file);
                            return true;
                        }
                        return false;
                    };

                    App.Find<Button>(app.Main, "button5").PerformClick();
                }

                // One message per format run, each counting both seeded cards.
                Assert.Equal(new[] { "Экспортировано 2 записей", "Экспортировано 2 записей", "Экспортировано 2 записей" }, app.Messages);
                List<Employee> xml = new List<Employee>();
                SystemAdapter.ListXmlDeserialize(ref xml, "Employee", app.Folder + "export.xml");
                // IDs are compared in sequence, so the XML export must keep the order of the main
                // list.
                Assert.Equal(app.Main.EmployeeList.Select(e => e.ID), xml.Select(e => e.ID));
                XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                // The .xls file is SpreadsheetML XML: every cell value is a Data element in the
                // spreadsheet namespace, so LINQ to XML reads it without Excel.
                List<string> cells = XDocument.Load(app.Folder + "export.xls").Descendants(ss + "Data").Select(d => d.Value).ToList();
                Assert.Contains("Кузнецова", cells);
                Assert.Contains("Петрова", cells);
            });
        }

        [Fact]
        public void XlsLabelExportsTheGridRows()
        {
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "112-233-445-95"), App.Card("Петрова", "123-456-789-01") }, app =>
            {
                string file = app.Folder + "grid.xls";
                app.Dialogs = f =>
                {
                    if (f.GetType().Name == "DialogForm")
                    {
                        App.AnswerFileDialog(App.Field<SaveFileDialog>(app.Main, "saveFileDialog1"), file);
                        return true;
                    }
                    return false;
                };

                // The status label exports the rows in the main grid, with the file name supplied
                // through the main window's own SaveFileDialog.
                App.Field<ToolStripStatusLabel>(app.Main, "ExportSerchResultsInToExcel").PerformClick();

                Assert.Equal(new[] { "Экспортировано 2 строк" }, app.Messages);
                XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                List<string> cells = XDocument.Load(file).Descendants(ss + "Data").Select(d => d.Value).ToList();
                // Cells hold the full name built from surname, name and patronymic, not the
                // surname alone as in the card export.
                Assert.Contains("Кузнецова Анна Викторовна", cells);
                Assert.Contains("Петрова Анна Викторовна", cells);
            });
        }

        [Fact]
        public void DeleteRemovesSelectedCardsFromEmployeeXml()
        {
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "112-233-445-95"), App.Card("Петрова", "123-456-789-01"), App.Card("Смирнова", "123-456-789-02") }, app =>
            {
                // Select marks rows by surname; Петрова stays unselected, so the delete must touch
                // only the other two.
                app.Select("Кузнецова", "Смирнова");

                App.Find<Button>(app.Main, "button2").PerformClick();

                Assert.Equal(new[] { "Петрова" }, app.Saved().Select(e => e.Surname));
                Assert.Equal(1, App.Find<DataGridView>(app.Main, "grid_main").Rows.Count);
            });
        }

        [Fact]
        public void RestoreFromAutomaticBackupBringsBackDeletedCard()
        {
            App.Run(() => new List<Employee> { App.Card("Кузнецова", "112-233-445-95"), App.Card("Петрова", "123-456-789-01") }, app =>
            {
                // Exactly one automatic backup file is expected right after start, before any
                // change.
                Assert.Single(Directory.GetFiles(app.Folder + "Backup", "auto_*.dat"));
                app.Select("Петрова");
                App.Find<Button>(app.Main, "button2").PerformClick();
                Assert.Single(app.Saved());
                app.Dialogs = f =>
                {
                    if (f is Form_Backup)
                    {
                        App.Find<ListBox>(f, "lst_Backups").SelectedIndex = 0;
                        App.Find<Button>(f, "btn_Restore").PerformClick();
                        return true;
                    }
                    return false;
                };

                // toolStripStatusLabel10 opens Form_Backup; index 0 picks the only backup, taken
                // while both cards still existed.
                App.Field<ToolStripStatusLabel>(app.Main, "toolStripStatusLabel10").PerformClick();

                // Both the file and the grid must show the deleted card again.
                Assert.Equal(new[] { "Кузнецова", "Петрова" }, app.Saved().Select(e => e.Surname).OrderBy(s => s));
                Assert.Equal(2, App.Find<DataGridView>(app.Main, "grid_main").Rows.Count);
            });
        }
    }
}
