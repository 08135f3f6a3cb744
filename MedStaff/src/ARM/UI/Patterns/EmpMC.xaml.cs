/*
 * Shows 1-based row numbers in a data grid's row headers: as each row loads, its index plus one
 * becomes the header.
 */
using System.Windows;
using System.Windows.Controls;

namespace MedStaff.ARM.UI.Patterns
{
    /// <summary>
    /// Заполняет заголовки строк таблицы номерами
    /// </summary>
    public partial class EmpMCPattern : ResourceDictionary
    {
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            string indexStr = (e.Row.GetIndex() + 1).ToString();
            e.Row.Header = indexStr;
        }
    }
}
