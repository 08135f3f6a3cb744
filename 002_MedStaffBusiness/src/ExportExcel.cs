namespace MedStaffBusiness
{
    using System;
    using System.Collections.Generic;
    using MedStaffBusiness.Excel;

    /// <summary>
    /// Экспорт списка в файл Excel со всеми вложенными данными
    /// </summary>
    public class ExportExcel : IExportContext
    {
        private readonly string _path;

        public ExportExcel(string path)
        {
            _path = path;
        }

        public int Export<T>(IList<T> data)
        {
            if (data == null)
            {
                throw new ArgumentException("Список экспорта отсутствует");
            }

            int counter = 0;
            ExcelData xls = new ExcelData();

            try
            {
                Workbook m_book = xls.GetExcelSheet();
                counter = xls.ListExcelSerialize(data, m_book, _path);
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
