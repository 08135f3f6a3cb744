/*
 * Exports any list to an Excel file at the constructor's path, serving as the IExportContext that
 * ExportManager passes its employees to.
 */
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
            // A null list throws ArgumentException, which ExportManager meets when its employee
            // list is null.
            if (data == null)
            {
                throw new ArgumentException("Список экспорта отсутствует");
            }

            return ExcelData.Export(delegate(ExcelData xls, Workbook m_book) { return xls.ListExcelSerialize(data, m_book, _path); });
        }
    }
}
