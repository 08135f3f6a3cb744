namespace MedStaffBusiness
{
    using System.Windows.Forms;
    using MedStaffBusiness.Excel;

    /// <summary>
    /// Экспорт видимых колонок таблицы в файл Excel
    /// </summary>
    public class ExportDataGridToExcel
    {
        private readonly string _path;

        public ExportDataGridToExcel(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Возвращает число выгруженных строк
        /// </summary>
        public int Export(DataGridView grid)
        {
            return ExcelData.Export(delegate(ExcelData xls, Workbook m_book) { return xls.DataGridToExcel(grid, m_book, _path); });
        }
    }
}
