// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;
using System.Collections.Generic;

namespace ServiceCore.Excel.Spreadsheet
{
    /// <summary>
    /// Ячейка: тип данных .NET (определяет ss:Type), текст значения, стиль, номер столбца (Index,
    /// 0 - следующий по порядку) и объединение вправо (MergeAcross) и вниз (MergeDown).
    /// Ячейка без значения пишется пустой.
    /// </summary>
    public class XmlExcelCell
    {
        public XmlExcelCell()
        {
        }

        public XmlExcelCell(Type type, string data)
        {
            Type = type;
            Data = data;
        }

        public XmlExcelCell(Type type, string data, string styleID)
            : this(type, data)
        {
            StyleID = styleID;
        }

        public Type Type { get; set; }

        public string Data { get; set; }

        public string StyleID { get; set; }

        public int Index { get; set; }

        public int MergeAcross { get; set; }

        public int MergeDown { get; set; }
    }

    /// <summary>
    /// Строка листа. Стиль строки получают ячейки, у которых нет своего.
    /// </summary>
    public class XmlExcelRow
    {
        private readonly List<XmlExcelCell> _cells = new List<XmlExcelCell>();

        public List<XmlExcelCell> Cells
        {
            get { return _cells; }
        }

        public string StyleID { get; set; }
    }

    /// <summary>
    /// Лист книги.
    /// </summary>
    public class XmlExcelSheet
    {
        private readonly List<XmlExcelRow> _rows = new List<XmlExcelRow>();

        public XmlExcelSheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        internal List<XmlExcelRow> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// Добавляет в конец листа новую строку и возвращает ее.
        /// </summary>
        public XmlExcelRow NewRow()
        {
            var row = new XmlExcelRow();
            _rows.Add(row);
            return row;
        }
    }
}
