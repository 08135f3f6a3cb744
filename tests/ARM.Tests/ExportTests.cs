/*
 * Exports employees and staff entries with XmlExcelExporter.Instance to a temporary file in the
 * spreadsheet XML format. ReadSheet lays out its single Table into a grid of cells the way a
 * spreadsheet places them, and Value finds a column by its group header in row 1 and its caption
 * in row 2. The tests pin down which row each employee, record or entry lands on, and how dates
 * and numbers are written as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MedStaff.ARM;
using MedStaff.ARM.Domain;
using Xunit;

namespace ARM.Tests
{
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// The Table, Row, Cell and Data elements, and the Index, MergeAcross and MergeDown
        /// attributes, are all read in this namespace.
        /// </summary>
        private static readonly XNamespace SS = "urn:schemas-microsoft-com:office:spreadsheet";
        private readonly string _file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Лист книги, прочитанный так, как его раскладывает Excel: ячейка без ss:Index идет за
        /// предыдущей, объединенная занимает все свои клетки. Ключ - (строка, столбец) с 1.
        /// </summary>
        private Dictionary<Tuple<int, int>, string> ReadSheet()
        {
            var grid = new Dictionary<Tuple<int, int>, string>();
            // Single throws unless the file holds exactly one Table element.
            XElement table = XDocument.Load(_file).Descendants(SS + "Table").Single();
            int r = 0;
            foreach (XElement row in table.Elements(SS + "Row"))
            {
                r++;
                int next = 1;
                foreach (XElement cell in row.Elements(SS + "Cell"))
                {
                    // ss:Index is an absolute 1-based column. Without it, the cell goes to the
                    // first column after the previous cell and its merge. A cell at column 2 with
                    // MergeAcross 3 covers columns 2..5 and sets next to 6.
                    int c = (int?)cell.Attribute(SS + "Index") ?? next;
                    // An Index that points back into columns already covered in this row fails
                    // here.
                    Assert.True(c >= next, string.Format("строка {0}: ячейка в столбце {1} после столбца {2}", r, c, next - 1));
                    int across = (int?)cell.Attribute(SS + "MergeAcross") ?? 0;
                    int down = (int?)cell.Attribute(SS + "MergeDown") ?? 0;
                    // MergeDown claims cells in the following rows now. Since next restarts at 1
                    // on each row and does not skip claimed cells, the exporter has to give the
                    // next row's cells an ss:Index past them, or the double-claim assertion fires.
                    for (int i = r; i <= r + down; i++)
                        for (int j = c; j <= c + across; j++)
                        {
                            var key = Tuple.Create(i, j);
                            Assert.False(grid.ContainsKey(key), string.Format("клетка {0}:{1} занята дважды", i, j));
                            // Every covered cell gets the same Data text. A cell without Data
                            // stores null, which Value returns just like a missing cell.
                            grid[key] = (string)cell.Element(SS + "Data");
                        }
                    next = c + across + 1;
                }
            }
            return grid;
        }

        /// <summary>
        /// Значение в строке row под заголовком группы и подзаголовком (у одиночных заголовков они совпадают)
        /// </summary>
        private static string Value(Dictionary<Tuple<int, int>, string> grid, int row, string group, string caption)
        {
            // A column matches when row 1 holds the group and row 2 holds the caption; a single
            // header merged down fills both rows with the same text. Single demands exactly one
            // match. The row-2 lookup throws if a row-1 key has no cell below it.
            int column = grid.Keys.Where(k => k.Item1 == 1 && grid[k] == group && grid[Tuple.Create(2, k.Item2)] == caption)
                .Select(k => k.Item2).Single();
            string value;
            // A missing cell returns null. The Assert.Null checks on absent SNILS, an absent post
            // and the row after the last employee all rely on this.
            return grid.TryGetValue(Tuple.Create(row, column), out value) ? value : null;
        }

        [Fact]
        public void EmployeesAreExportedUnderTheirCaptions()
        {
            Employee first = Cards.Valid();
            // With two records, the first employee spans rows 4 and 5, and the FIO repeats on row
            // 5. The second employee therefore starts on row 6.
            first.CardRecordList.Add(new CardRecord { Organization = first.Organization, Post = new Post { ID = 15, Name = "Врач-терапевт" }, DateBegin = new DateTime(2010, 9, 1), Wage = 0.75 });
            first.CardRecordList.Add(new CardRecord { Organization = first.Organization, Post = new Post { ID = 16, Name = "Медицинская сестра" }, DateBegin = new DateTime(2003, 9, 1), DateEnd = new DateTime(2010, 8, 31), Wage = 1 });
            first.VocationList.Add(new Vocation { AbsenceReason = new AbsenceType { ID = 1, Name = "Командировка" }, DateBegin = new DateTime(2020, 2, 3), DateEnd = new DateTime(2020, 2, 7) });
            first.TimeFactList.Add(new TimeFact { DateBegin = new DateTime(2020, 1, 1), DateEnd = new DateTime(2020, 1, 31), Hours = 7.5 });
            Employee second = Cards.Valid();
            second.General.Surname = "Петров";
            second.General.Sex = SexEnum.Male;
            // A null SNILS must leave that cell absent or without Data; the assertion on row 6
            // checks this.
            second.Document.SNILS = null;

            XmlExcelExporter.Instance.Export(new List<Employee> { first, second }, _file);
            var grid = ReadSheet();

            Assert.Equal("Иванова Мария Петровна", Value(grid, 4, "ФИО", "ФИО"));
            Assert.Equal("Иванова Мария Петровна", Value(grid, 5, "ФИО", "ФИО"));
            Assert.Equal("Женский", Value(grid, 4, "Основные сведения", "Пол"));
            // Dates are written as ISO text with milliseconds. Wage and hours below are written
            // with a decimal point.
            Assert.Equal("1980-03-15T00:00:00.000", Value(grid, 4, "Основные сведения", "Дата рождения"));
            Assert.Equal("112-233-445 95", Value(grid, 4, "Данные документа", "СНИЛС"));
            Assert.Equal("ГБУЗ Городская больница №1", Value(grid, 4, "Организация", "Наименование организации"));
            Assert.Equal("12", Value(grid, 4, "Адрес", "Квартира"));
            Assert.Equal("125009", Value(grid, 4, "Адрес", "Почтовый индекс"));
            Assert.Equal("Врач-терапевт", Value(grid, 4, "Личное дело", "Должность"));
            Assert.Equal("0.75", Value(grid, 4, "Личное дело", "Ставка"));
            Assert.Equal("Медицинская сестра", Value(grid, 5, "Личное дело", "Должность"));
            // The record with a DateEnd is marked "Нет" in the current-record column.
            Assert.Equal("Нет", Value(grid, 5, "Личное дело", "Признак актуальной записи"));
            // These texts are the names of the dictionary entries that Cards.Valid takes from the
            // shipped files.
            Assert.Equal("Лечебное дело", Value(grid, 4, "Специальность по диплому", "Специальность"));
            Assert.Equal("Первая", Value(grid, 4, "Квалификационная категория", "Категория"));
            Assert.Equal("Актуальные вопросы терапии", Value(grid, 4, "Повышение квалификации", "Цикл"));
            Assert.Equal("7.5", Value(grid, 4, "Фактически отработанное время", "Количество часов"));
            Assert.Equal("Командировка", Value(grid, 4, "Отпуска и командировки", "Тип"));

            Assert.Equal("Петров Мария Петровна", Value(grid, 6, "ФИО", "ФИО"));
            Assert.Equal("Мужской", Value(grid, 6, "Основные сведения", "Пол"));
            Assert.Null(Value(grid, 6, "Данные документа", "СНИЛС"));
            // Row 7 must be empty: the second employee, with no records, takes only one row.
            Assert.Null(Value(grid, 7, "ФИО", "ФИО"));
        }

        [Fact]
        public void StaffListIsExportedUnderItsCaptions()
        {
            var staff = new List<StaffEntry>
            {
                new StaffEntry
                {
                    Organization = new OrganizationInfo("ГБУЗ Городская больница №1", "1.2.643.5.1.13.3.25.77.123"),
                    Post = new Post { ID = 15, Name = "Врач-терапевт" },
                    SubdivisionName = "Терапевтическое отделение №2",
                    SubdivisionType = new Subdivision { ID = 40, Name = "Терапевтическое отделение" },
                    TotalWage = 1.5,
                    Comment = "вакансия"
                },
                new StaffEntry { Organization = new OrganizationInfo("ГБУЗ Городская больница №1", null), TotalWage = 2 }
            };

            XmlExcelExporter.Instance.Export(staff, _file);
            var grid = ReadSheet();

            Assert.Equal("вакансия", Value(grid, 3, "Комментарий", "Комментарий"));
            Assert.Equal("ГБУЗ Городская больница №1", Value(grid, 3, "Организация", "Наименование организации"));
            Assert.Equal("1.2.643.5.1.13.3.25.77.123", Value(grid, 3, "Организация", "Уникальный идентификатор организации"));
            Assert.Equal("Врач-терапевт", Value(grid, 3, "Должность", "Должность"));
            Assert.Equal("Терапевтическое отделение №2", Value(grid, 3, "Название подразделения", "Название подразделения"));
            Assert.Equal("Терапевтическое отделение", Value(grid, 3, "Тип подразделения", "Тип подразделения"));
            // Staff wages are written with two decimals, so 1.5 becomes "1.50", unlike the
            // employee wage "0.75".
            Assert.Equal("1.50", Value(grid, 3, "Количество штатных единиц", "Количество штатных единиц"));
            Assert.Equal("Терапевтическое отделение", Value(grid, 3, "Полное название типа подразделения", "Полное название типа подразделения"));
            Assert.Null(Value(grid, 4, "Должность", "Должность"));
            Assert.Equal("2.00", Value(grid, 4, "Количество штатных единиц", "Количество штатных единиц"));
        }
    }
}
