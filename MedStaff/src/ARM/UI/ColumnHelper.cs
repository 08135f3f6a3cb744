/*
 * Attaches a string key to DataGrid columns through a dependency property with null-checked
 * accessors. It also rebuilds a grid's columns from a ColumnInfoContainer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MedStaff.ARM.UI.Columns;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Содержит прикрепляемые свойства для DataGridColumn.
    /// </summary>
    public static class ColumnHelper
    {
        /// <summary>
        /// Ключ-идентификатор колонки.
        /// </summary>
        public static readonly DependencyProperty KeyProperty = DependencyProperty.RegisterAttached("Key", typeof(String), typeof(DataGridColumn));

        /// <summary>
        /// Возвращает значение прикрепляемого ключа-идентификатора колонки.
        /// </summary>
        public static string GetKey(DataGridColumn item)
        {
            // Both accessors reject a null column with ArgumentNullException rather than calling
            // GetValue or SetValue on it.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return (String)item.GetValue(KeyProperty);
        }

        /// <summary>
        /// Устанавливает значение прикрепляемого ключа-идентификатора колонки.
        /// </summary>
        public static void SetKey(DataGridColumn item, String value)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            item.SetValue(KeyProperty, value);
        }

        public static void SetupColumns(DataGrid grid, ColumnInfoContainer container)
        {
            // Existing columns are removed first, so repeated calls replace the columns instead of
            // appending to them. The new columns keep the order in which CreateAllGridColumns
            // yields them.
            grid.Columns.Clear();

            foreach(DataGridColumn column in container.CreateAllGridColumns(grid, false))
                grid.Columns.Add(column);
        }
    }
}
