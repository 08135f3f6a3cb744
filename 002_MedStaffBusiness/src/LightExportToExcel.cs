namespace MedStaffBusiness
{
    using System;
    using System.Collections.Generic;
    using MedStaffBusiness.Excel;

    /// <summary>
    /// Простой экспорт данных в файл Excel
    /// </summary>
    public class LightExportToExcel : IExportContext
    {
        private readonly string _path;

        public LightExportToExcel(string path)
        {
            _path = path;
        }

        public string ExportList { get; private set; }

        /// <summary>
        /// Экспортирует список
        /// </summary>
        /// <param name="data">Экспортируемый список</param>
        /// <returns></returns>
        public int Export<T>(IList<T> data)
        {
            // Only null is rejected; an empty list produces a file with just the header row.
            if (data == null)
            {
                throw new ArgumentException("Список экспорта пуст");
            }

            int counter = 0;
            ExcelData xls = new ExcelData();

            try
            {
                Workbook m_book = xls.GetExcelSheet();
                counter = xls.LightExcelExport(data, m_book, _path);
                // The workbook is closed before Quit so that the application does not stay open
                // holding the file.
                m_book.Close();
                xls.ExcelApplication.Quit();
            }
            catch (Exception ex)
            {
                // Quit also runs on failure, so no hidden application instance is left behind.
                xls.ExcelApplication.Quit();
                throw new ApplicationException("Ошибка экспорта в Excel", ex);
            }

            return counter;
        }
    }
}
