// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace ServiceCore.Excel.Spreadsheet
{
    /// <summary>
    /// Книга Excel 2003 XML (SpreadsheetML): стили и листы. Save пишет файл, который открывают
    /// Excel и другие табличные программы.
    /// </summary>
    public class XmlExcelBook
    {
        private const string SS = "urn:schemas-microsoft-com:office:spreadsheet";

        private readonly List<XmlExcelStyle> _styles = new List<XmlExcelStyle>();
        private readonly List<XmlExcelSheet> _sheets = new List<XmlExcelSheet>();

        public List<XmlExcelStyle> Styles
        {
            get { return _styles; }
        }

        /// <summary>
        /// Добавляет в конец книги новый лист и возвращает его.
        /// </summary>
        public XmlExcelSheet AddSheet(string name)
        {
            var sheet = new XmlExcelSheet(name);
            _sheets.Add(sheet);
            return sheet;
        }

        public void Save(string fileName)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("", "Workbook", SS);
                writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
                writer.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
                writer.WriteAttributeString("xmlns", "ss", null, SS);
                writer.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");

                writer.WriteStartElement("", "Styles", SS);
                foreach (var style in _styles)
                    WriteStyle(writer, style);
                writer.WriteEndElement();

                foreach (var sheet in _sheets)
                    WriteSheet(writer, sheet);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private static void WriteStyle(XmlWriter writer, XmlExcelStyle style)
        {
            writer.WriteStartElement("", "Style", SS);
            writer.WriteAttributeString("ss", "ID", SS, style.ID);
            if (style.Name != null)
                writer.WriteAttributeString("ss", "Name", SS, style.Name);

            if (style.Alignment != null)
            {
                writer.WriteStartElement("", "Alignment", SS);
                writer.WriteAttributeString("ss", "Horizontal", SS, style.Alignment.Horizontal.ToString());
                writer.WriteAttributeString("ss", "Vertical", SS, style.Alignment.Vertical.ToString());
                if (style.Alignment.WrapText)
                    writer.WriteAttributeString("ss", "WrapText", SS, "1");
                writer.WriteEndElement();
            }

            if (style.Borders != null)
            {
                writer.WriteStartElement("", "Borders", SS);
                foreach (var border in style.Borders)
                {
                    writer.WriteStartElement("", "Border", SS);
                    writer.WriteAttributeString("ss", "Position", SS, border.Position);
                    writer.WriteAttributeString("ss", "LineStyle", SS, "Continuous");
                    writer.WriteAttributeString("ss", "Weight", SS, border.Weight.ToString(CultureInfo.InvariantCulture));
                    if (border.Color != null)
                        writer.WriteAttributeString("ss", "Color", SS, border.Color.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (style.Font != null)
            {
                writer.WriteStartElement("", "Font", SS);
                if (style.Font.Color != null)
                    writer.WriteAttributeString("ss", "Color", SS, style.Font.Color.ToString());
                if (style.Font.Bold)
                    writer.WriteAttributeString("ss", "Bold", SS, "1");
                writer.WriteEndElement();
            }

            if (style.Interior != null)
            {
                writer.WriteStartElement("", "Interior", SS);
                writer.WriteAttributeString("ss", "Color", SS, style.Interior.ToString());
                writer.WriteAttributeString("ss", "Pattern", SS, "Solid");
                writer.WriteEndElement();
            }

            if (style.NumberFormat != null)
            {
                writer.WriteStartElement("", "NumberFormat", SS);
                writer.WriteAttributeString("ss", "Format", SS, style.NumberFormat);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private static void WriteSheet(XmlWriter writer, XmlExcelSheet sheet)
        {
            writer.WriteStartElement("", "Worksheet", SS);
            writer.WriteAttributeString("ss", "Name", SS, sheet.Name);
            writer.WriteStartElement("", "Table", SS);
            foreach (var row in sheet.Rows)
            {
                writer.WriteStartElement("", "Row", SS);
                if (row.StyleID != null)
                    writer.WriteAttributeString("ss", "StyleID", SS, row.StyleID);
                foreach (var cell in row.Cells)
                    WriteCell(writer, cell, cell.StyleID ?? row.StyleID);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteCell(XmlWriter writer, XmlExcelCell cell, string styleID)
        {
            writer.WriteStartElement("", "Cell", SS);
            if (cell.Index > 0)
                writer.WriteAttributeString("ss", "Index", SS, cell.Index.ToString(CultureInfo.InvariantCulture));
            if (cell.MergeAcross > 0)
                writer.WriteAttributeString("ss", "MergeAcross", SS, cell.MergeAcross.ToString(CultureInfo.InvariantCulture));
            if (cell.MergeDown > 0)
                writer.WriteAttributeString("ss", "MergeDown", SS, cell.MergeDown.ToString(CultureInfo.InvariantCulture));
            if (styleID != null)
                writer.WriteAttributeString("ss", "StyleID", SS, styleID);

            if (cell.Data != null)
            {
                string type = GetDataType(cell.Type);
                string data = cell.Data;
                DateTime date;
                // Excel читает дату в виде yyyy-MM-ddTHH:mm:ss.fff
                if (type == "DateTime" && DateTime.TryParse(data, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    data = date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
                writer.WriteStartElement("", "Data", SS);
                writer.WriteAttributeString("ss", "Type", SS, type);
                writer.WriteString(data);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Тип данных ячейки: числа - Number, дата - DateTime, логическое - Boolean, прочее - String.
        /// </summary>
        private static string GetDataType(Type type)
        {
            if (type == null)
                return "String";
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return type.IsEnum ? "String" : "Number";
                case TypeCode.DateTime:
                    return "DateTime";
                case TypeCode.Boolean:
                    return "Boolean";
                default:
                    return "String";
            }
        }
    }
}
