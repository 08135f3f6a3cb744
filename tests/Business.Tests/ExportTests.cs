/*
 * Runs the export paths end to end and reads back the files they write. Employee exports go
 * through ExportManager with an XML or Excel writer, the KLADR data and the subject list. Grid and
 * report exports use their own writers, and dictionaries are written from embedded resources and
 * KLADR files. The spreadsheet checks parse the output as XML in the Office spreadsheet namespace,
 * either through ReadValues or through a cell query that also reads row and column indexes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using KladrSupport;
using MedStaff.Domain;
using MedStaff.Serialization;
using MedStaffBusiness;
using Xunit;

namespace Business.Tests
{
    public class ExportTests
    {
        [Fact]
        public void XmlExportAnonymizesACopyAndSplitsLargeRegister()
        {
            string dir = TestData.TempDir();
            string file = Path.Combine(dir, "export.xml");
            // Три карточки по ~3 Мб: больше 7 Мб, так что реестр делится на части
            var employees = new List<Employee>();
            for (int i = 0; i < 3; i++)
            {
                Employee e = TestData.Employee("Петров" + i);
                // Padding INN to 3,145,728 characters is what makes each card large; the value
                // itself is never checked.
                e.INN = new string('7', 3 * 1024 * 1024);
                employees.Add(e);
            }
            var kladr = new KladrData(TestData.KladrPath);

            // Export returns the number of cards exported.
            int count = new ExportManager(new ExportEmployeesXml(file, true, true), TestData.SubjectRf(), kladr, employees).Export();

            Assert.Equal(3, count);
            // When the register is split, only numbered export_*.xml parts are written and the
            // named file does not exist.
            Assert.False(File.Exists(file));
            var exported = new List<Employee>();
            foreach (string part in Directory.GetFiles(dir, "export_*.xml"))
            {
                List<Employee> list = null;
                SystemAdapter.ListXmlDeserialize(ref list, "Employee", part);
                exported.AddRange(list);
            }
            Assert.True(Directory.GetFiles(dir, "export_*.xml").Length > 1);
            Assert.Equal(employees.Select(e => e.ID).OrderBy(g => g), exported.Select(e => e.ID).OrderBy(g => g));
            foreach (Employee e in exported)
            {
                Employee source = employees.Single(s => s.ID == e.ID);
                // Surnames are exported as their MD5 hash, while SNILS is kept as it is.
                Assert.Equal(Crypto.getMd5Hash(source.Surname), e.Surname);
                Assert.Equal(source.SNILS, e.SNILS);
            }
            // The source cards keep their real surnames, so anonymizing works on copies.
            Assert.Equal("Петров0", employees[0].Surname);
            // Removes the parts, which are several megabytes each.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExcelExportWritesEmployeeWithKladrAddressToSpreadsheet()
        {
            string file = Path.Combine(TestData.TempDir(), "export.xls");
            var kladr = new KladrData(TestData.KladrPath);
            Employee employee = TestData.Employee("Петров");
            var address = new AddressEntity();
            address.KladrExport = TestData.Find(kladr, 5002000100000, 50020001000000100);
            employee.Addresses.Add(address);

            int rows = new ExportManager(new ExportExcel(file), TestData.SubjectRf(), kladr, new List<Employee> { employee }).Export();

            Assert.Equal(1, rows);
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            // The explicit int conversions throw if a data cell or its row lacks an ss:Index
            // attribute, so the test also requires every filled cell and its row to carry one.
            var cells = XDocument.Load(file).Descendants(ss + "Cell")
                .Where(c => c.Element(ss + "Data") != null)
                .Select(c => new
                {
                    Row = (int)c.Parent.Attribute(ss + "Index"),
                    Column = (int)c.Attribute(ss + "Index"),
                    Text = c.Element(ss + "Data").Value
                }).ToList();
            var header = cells.Single(c => c.Row == 1 && c.Text == "Фамилия");
            // Row 1 holds the headers, and the first card's data is expected on row 3 in the same
            // column as the surname header.
            Assert.Equal("Петров", cells.Single(c => c.Row == 3 && c.Column == header.Column).Text);
            Assert.Contains(cells, c => c.Row == 3 && c.Text == "Московская Одинцовский Одинцово  Маршала Жукова");

            // Карточка без элементов списков занимает свою строку, и следующая ее не затирает
            string two = Path.Combine(TestData.TempDir(), "two.xls");
            // Сидоров has only empty lists, and both names must appear exactly once, in input
            // order.
            Assert.Equal(2, new ExportManager(new ExportExcel(two), TestData.SubjectRf(), kladr, new List<Employee> { TestData.Employee("Сидоров"), employee }).Export());
            Assert.Equal(new[] { "Сидоров", "Петров" }, ReadValues(two).Where(v => v == "Сидоров" || v == "Петров"));
        }

        [Fact]
        public void GridExportWritesVisibleColumnsOnly()
        {
            string file = Path.Combine(TestData.TempDir(), "grid.xls");
            var grid = new DataGridView();
            // Without this setting, the grid holds an extra row for new entries besides the two
            // added below.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("FIO", "ФИО");
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "EditCard", DataPropertyName = "EditCard", HeaderText = "Карточка" });
            grid.Columns.Add("Age", "Возраст");
            grid.Rows.Add("Петров", "...", 33);
            grid.Rows.Add("Сидоров", "...", 41);

            int rows = new ExportDataGridToExcel(file).Export(grid);

            Assert.Equal(2, rows);
            // The EditCard column's header and cells are left out, and the number 33 is written as
            // the text "33".
            Assert.Equal(new[] { "ФИО", "Возраст", "Петров", "33", "Сидоров", "41" }, ReadValues(file));
        }

        [Fact]
        public void LightExportWritesReportRows()
        {
            string file = Path.Combine(TestData.TempDir(), "report.xls");
            var report = new List<EmployeeForReport> { new EmployeeForReport { FIO = "Петров Иван Петрович", Age = 33 } };

            int rows = new LightExportToExcel(file).Export(report);

            Assert.Equal(1, rows);
            List<string> values = ReadValues(file);
            // The header is written before the data row.
            Assert.Equal("ФИО", values[0]);
            Assert.Contains("Петров Иван Петрович", values);
            Assert.Contains("33", values);
        }

        /// <summary>
        /// Collects the text of every ss:Data element in document order, headers and values alike.
        /// </summary>
        private static List<string> ReadValues(string file)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            return XDocument.Load(file).Descendants(ss + "Data").Select(d => d.Value).ToList();
        }

        [Fact]
        public void DictionariesAreExportedWithoutOverwritingAndKladrInOneFile()
        {
            string dir = TestData.TempDir();
            var assembly = typeof(MedStaff.Dictionaries.Territory).Assembly;
            var export = new ExportDictionaries(dir, assembly, TestData.KladrPath, new KladrData(TestData.KladrPath));

            // The first call fills the empty folder, and the second call meets files that already
            // exist.
            export.Export();
            string report = export.Export();

            string[] names = assembly.GetManifestResourceNames().Where(n => n.StartsWith("MedStaff.Dictionaries")).ToArray();
            Assert.NotEmpty(names);
            foreach (string name in names)
            {
                // For a resource named MedStaff.Dictionaries.post.xml, splitting on dots gives
                // "post" at index 2.
                string dict = name.Split('.')[2];
                string text = new StreamReader(assembly.GetManifestResourceStream(name)).ReadToEnd();
                // The second run left the first file intact and wrote a numbered copy beside it.
                Assert.Equal(text, File.ReadAllText(Path.Combine(dir, dict + ".xml")));
                Assert.True(File.Exists(Path.Combine(dir, dict + "1.xml")));
            }
            // Each non-empty line of the KLADR .dat files is one entry, and all of them must land
            // in the single kladr.xml.
            int rows = Directory.GetFiles(TestData.KladrPath, "*.dat").Sum(f => File.ReadAllLines(f).Count(l => l.Length > 0));
            List<Kladr> kladr = null;
            SystemAdapter.ListXmlDeserialize(ref kladr, "Kladr", Path.Combine(dir, "kladr.xml"));
            Assert.Equal(rows, kladr.Count);
            // The text returned by Export ends with the kladr.xml line and its entry count.
            Assert.EndsWith("kladr.xml (содержит: " + rows + " записей)", report);
        }
    }
}
