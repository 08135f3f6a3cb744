/*
 * Builds a printable FlowDocument from plain strings: a centered bold heading, then one bordered
 * table. The first table row holds the column headers in bold, and every array in rows becomes one
 * further row in normal weight, with one cell per element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace MedStaff.ARM.Reporting
{
    /// <summary>
    /// Построение печатного отчета: заголовок и таблица
    /// </summary>
    internal static class ReportDocument
    {
        /// <summary>
        /// Создает документ с таблицей; первая строка таблицы - заголовки колонок
        /// </summary>
        public static FlowDocument Create(string header, string[] columns, IEnumerable<string[]> rows)
        {
            // An infinite ColumnWidth keeps the content in one column across the page instead of
            // splitting it into several text columns.
            var doc = new FlowDocument { PagePadding = new Thickness(40), ColumnWidth = double.PositiveInfinity, FontSize = 11 };
            doc.Blocks.Add(new Paragraph(new Bold(new Run(header))) { FontSize = 16, TextAlignment = TextAlignment.Center });

            var table = new Table { CellSpacing = 0 };
            var group = new TableRowGroup();
            table.RowGroups.Add(group);
            // The header row is added before the data rows, so it is always the first row of the
            // only row group.
            group.Rows.Add(CreateRow(columns, FontWeights.Bold));
            foreach (var row in rows)
                group.Rows.Add(CreateRow(row, FontWeights.Normal));
            doc.Blocks.Add(table);
            return doc;
        }

        private static TableRow CreateRow(string[] values, FontWeight weight)
        {
            var row = new TableRow();
            // A null value becomes an empty run, so callers blank a cell by passing null; rows may
            // differ in length because cells are made per element.
            foreach (var value in values)
                row.Cells.Add(new TableCell(new Paragraph(new Run(value ?? string.Empty)) { FontWeight = weight })
                {
                    BorderBrush = System.Windows.Media.Brushes.Black,
                    BorderThickness = new Thickness(0.5),
                    Padding = new Thickness(2)
                });
            return row;
        }
    }
}
