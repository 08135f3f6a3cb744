// Plain stand-in for the spreadsheet program (COM ProgId "Excel.Application"). It replaces the real
// program only where it cannot be had (Mono/Linux): MedStaffBusiness's wrapper (MedStaffBusiness.Excel) creates it
// through Interaction.CreateObject and reaches these members by name. It keeps the cells it is given and
// writes them on SaveAs as a SpreadsheetML 2003 XML file.
namespace Excel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(true)]
    [ProgId("Excel.Application")]
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        /// <summary>
        /// Setting this only stores the flag in this stub, while in Excel it shows or hides the
        /// application window.
        /// </summary>
        public bool Visible { get; set; }

        public bool UserControl { get; set; }

        public string Version
        {
            // Gives this assembly's version as major.minor, not the version of an installed Excel.
            get { return typeof(Application).Assembly.GetName().Version.ToString(2); }
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public void Quit()
        {
            // This only drops the workbooks from the list, with no save prompt, while Excel's Quit
            // ends the application itself.
            workbooks.Books.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Books = new List<Workbook>();

        public Workbook Add()
        {
            Workbook book = new Workbook(this);
            Books.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly Sheets worksheets = new Sheets();

        internal Workbook(Workbooks owner)
        {
            this.owner = owner;
            // A new workbook here always starts with one sheet named Лист1, while in Excel the
            // sheet count follows the user's settings and the names follow the installed language.
            worksheets.Items.Add(new Worksheet("Лист1"));
        }

        public Sheets Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>
        /// Пишет все листы книги в файл SpreadsheetML 2003 (значения ячеек и объединения)
        /// </summary>
        public void SaveAs(string fileName)
        {
            // This always writes SpreadsheetML 2003 XML whatever the file extension, while Excel's
            // SaveAs also takes a file format and otherwise saves in the workbook's default
            // format.
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement(string.Empty, "Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                foreach (Worksheet sheet in worksheets.Items)
                {
                    w.WriteStartElement(string.Empty, "Worksheet", ss);
                    w.WriteAttributeString("ss", "Name", ss, sheet.Name);
                    w.WriteStartElement(string.Empty, "Table", ss);
                    int row = 0;
                    foreach (KeyValuePair<int, SortedDictionary<int, Cell>> r in sheet.Rows)
                    {
                        if (row != 0)
                        {
                            w.WriteEndElement();
                        }
                        row = r.Key;
                        w.WriteStartElement(string.Empty, "Row", ss);
                        w.WriteAttributeString("ss", "Index", ss, row.ToString(CultureInfo.InvariantCulture));
                        foreach (KeyValuePair<int, Cell> c in r.Value)
                        {
                            WriteCell(w, ss, c.Key, c.Value);
                        }
                    }
                    if (row != 0)
                    {
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        public void Close()
        {
            // This only removes the workbook from the list, without saving or prompting.
            owner.Books.Remove(this);
        }

        private static void WriteCell(XmlWriter w, string ss, int column, Cell cell)
        {
            w.WriteStartElement(string.Empty, "Cell", ss);
            w.WriteAttributeString("ss", "Index", ss, column.ToString(CultureInfo.InvariantCulture));
            if (cell.MergeAcross > 0)
            {
                w.WriteAttributeString("ss", "MergeAcross", ss, cell.MergeAcross.ToString(CultureInfo.InvariantCulture));
            }
            if (cell.MergeDown > 0)
            {
                w.WriteAttributeString("ss", "MergeDown", ss, cell.MergeDown.ToString(CultureInfo.InvariantCulture));
            }
            if (cell.Formula != null)
            {
                w.WriteAttributeString("ss", "Formula", ss, cell.Formula);
            }
            if (cell.Value != null)
            {
                string type = "String";
                string text;
                object v = cell.Value;
                if (v is bool)
                {
                    type = "Boolean";
                    text = (bool)v ? "1" : "0";
                }
                else if (v is DateTime)
                {
                    type = "DateTime";
                    text = ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
                }
                else if (v is byte || v is short || v is int || v is long || v is float || v is double || v is decimal)
                {
                    type = "Number";
                    text = Convert.ToString(v, CultureInfo.InvariantCulture);
                }
                else
                {
                    text = v.ToString();
                }
                w.WriteStartElement(string.Empty, "Data", ss);
                w.WriteAttributeString("ss", "Type", ss, type);
                w.WriteString(text);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        /// <summary>
        /// Лист по номеру (с 1) или по имени
        /// </summary>
        [IndexerName("Item")]
        public Worksheet this[object index]
        {
            get
            {
                string name = index as string;
                if (name != null)
                {
                    // A sheet name that is not present gives null in this stub, unlike Excel,
                    // which raises an error.
                    return Items.Find(s => s.Name == name);
                }
                return Items[Convert.ToInt32(index) - 1];
            }
        }
    }

    public class Worksheet
    {
        /// <summary>
        /// Ячейки по строке, затем по колонке (номера с 1)
        /// </summary>
        internal readonly SortedDictionary<int, SortedDictionary<int, Cell>> Rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();

        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Range Cells
        {
            get { return new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns); }
        }

        internal Cell GetCell(int row, int column, bool create)
        {
            SortedDictionary<int, Cell> cells;
            if (!Rows.TryGetValue(row, out cells))
            {
                if (!create)
                {
                    return null;
                }
                cells = new SortedDictionary<int, Cell>();
                Rows.Add(row, cells);
            }
            Cell cell;
            if (!cells.TryGetValue(column, out cell) && create)
            {
                cell = new Cell();
                cells.Add(column, cell);
            }
            return cell;
        }
    }
}
