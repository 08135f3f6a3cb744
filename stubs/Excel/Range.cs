// Plain stand-in for the spreadsheet program (COM ProgId "Excel.Application"): a range of cells on a
// sheet with the members MedStaffBusiness's late-bound wrapper reaches by name (Range, Value, Text, Formula,
// NumberFormat, Merge, Interior). Values are kept in the sheet's cells.
namespace Excel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class Range
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        private readonly Worksheet sheet;
        private readonly int top;
        private readonly int left;
        private readonly int bottom;
        private readonly int right;

        internal Range(Worksheet sheet, int top, int left, int bottom, int right)
        {
            this.sheet = sheet;
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
        }

        /// <summary>
        /// Область по адресу вида "A1", "A1:C3", "A:A" или "1:1" относительно левой верхней ячейки
        /// </summary>
        [IndexerName("Range")]
        public Range this[string address]
        {
            get
            {
                string[] parts = address.Replace("$", string.Empty).ToUpperInvariant().Split(':');
                int r1, c1, r2, c2;
                ParseCell(parts[0], out r1, out c1);
                ParseCell(parts[parts.Length - 1], out r2, out c2);
                if (r1 == 0)
                {
                    r1 = 1;
                    r2 = MaxRows;
                }
                if (c1 == 0)
                {
                    c1 = 1;
                    c2 = MaxColumns;
                }
                return new Range(sheet, top + r1 - 1, left + c1 - 1, top + r2 - 1, left + c2 - 1);
            }
        }

        public object Value
        {
            get
            {
                // For a range of more than one cell this stub returns only the top-left value,
                // unlike Excel, which returns a two-dimensional array of all the values.
                Cell cell = sheet.GetCell(top, left, false);
                return cell == null ? null : cell.Value;
            }
            set
            {
                foreach (Cell cell in GetCells())
                {
                    cell.Value = value;
                    cell.Formula = null;
                }
            }
        }

        public string Text
        {
            get
            {
                object value = Value;
                // Text here ignores NumberFormat and just converts the stored value, unlike Excel,
                // which returns the value as formatted for display.
                return value == null ? string.Empty : Convert.ToString(value);
            }
        }

        public object Formula
        {
            get
            {
                Cell cell = sheet.GetCell(top, left, false);
                if (cell == null)
                {
                    return string.Empty;
                }
                return cell.Formula ?? Convert.ToString(cell.Value);
            }
            set
            {
                string text = Convert.ToString(value);
                foreach (Cell cell in GetCells())
                {
                    // Text that is not a formula stays a string in this stub, whereas Excel turns
                    // numbers and dates into typed values. Formulas are stored but never
                    // calculated, so Value reads null afterwards, unlike Excel, which returns the
                    // result.
                    if (text.StartsWith("="))
                    {
                        cell.Formula = text;
                        cell.Value = null;
                    }
                    else
                    {
                        cell.Formula = null;
                        cell.Value = text;
                    }
                }
            }
        }

        public object NumberFormat
        {
            get
            {
                Cell cell = sheet.GetCell(top, left, false);
                return cell == null || cell.NumberFormat == null ? "General" : cell.NumberFormat;
            }
            set
            {
                foreach (Cell cell in GetCells())
                {
                    cell.NumberFormat = value;
                }
            }
        }

        public Interior Interior
        {
            get { return new Interior(this); }
        }

        /// <summary>
        /// Объединяет область: значение остается в левой верхней ячейке
        /// </summary>
        public void Merge()
        {
            // Merge here only records the span on the top-left cell, and the other cells keep
            // their values, unlike Excel, which keeps only the top-left value.
            Cell cell = sheet.GetCell(top, left, true);
            cell.MergeAcross = right - left;
            cell.MergeDown = bottom - top;
        }

        /// <summary>
        /// Ячейки области; для целых строк и колонок только уже заполненные
        /// </summary>
        internal IEnumerable<Cell> GetCells()
        {
            bool whole = bottom == MaxRows || right == MaxColumns;
            List<Cell> result = new List<Cell>();
            if (whole)
            {
                foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in sheet.Rows)
                {
                    if (row.Key < top || row.Key > bottom)
                    {
                        continue;
                    }
                    foreach (KeyValuePair<int, Cell> cell in row.Value)
                    {
                        if (cell.Key >= left && cell.Key <= right)
                        {
                            result.Add(cell.Value);
                        }
                    }
                }
                return result;
            }
            for (int r = top; r <= bottom; r++)
            {
                for (int c = left; c <= right; c++)
                {
                    result.Add(sheet.GetCell(r, c, true));
                }
            }
            return result;
        }

        /// <summary>
        /// "AB5" дает строку 5 и колонку 28; недостающая часть дает 0
        /// </summary>
        private static void ParseCell(string text, out int row, out int column)
        {
            row = 0;
            column = 0;
            foreach (char ch in text)
            {
                if (ch >= 'A' && ch <= 'Z')
                {
                    column = column * 26 + (ch - 'A' + 1);
                }
                else
                {
                    row = row * 10 + (ch - '0');
                }
            }
        }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public object ColorIndex
        {
            // A cell that was never coloured reads 0 here, unlike Excel, which reports its no-fill
            // constant.
            get { return First().ColorIndex; }
            set
            {
                foreach (Cell cell in range.GetCells())
                {
                    cell.ColorIndex = Convert.ToInt32(value);
                }
            }
        }

        public object Pattern
        {
            get { return First().Pattern; }
            set
            {
                foreach (Cell cell in range.GetCells())
                {
                    cell.Pattern = Convert.ToInt32(value);
                }
            }
        }

        private Cell First()
        {
            foreach (Cell cell in range.GetCells())
            {
                return cell;
            }
            return new Cell();
        }
    }

    internal class Cell
    {
        public object Value;
        public string Formula;
        public object NumberFormat;
        public int ColorIndex;
        public int Pattern;
        public int MergeAcross;
        public int MergeDown;
    }
}
