namespace MedStaffBusiness
{
    using System;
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
            int counter = 0;
            ExcelData xls = new ExcelData();

            try
            {
                Workbook m_book = xls.GetExcelSheet();
                counter = xls.DataGridToExcel(grid, m_book, _path);
                m_book.Close();
                xls.ExcelApplication.Quit();
            }
            catch (Exception ex)
            {
                xls.ExcelApplication.Quit();
                throw new ApplicationException("Ошибка экспорта в Excel", ex);
            }

            return counter;
        }
    }
}
