/*
 * Exports a list to an Excel file at the path given to the constructor, by handing
 * ExcelData.Export a writer that calls LightExcelExport.
 */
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
            // Only null is rejected here. An empty list still creates and saves a workbook that
            // holds captions only, and the method returns 0.
            if (data == null)
            {
                throw new ArgumentException("Список экспорта пуст");
            }

            return ExcelData.Export(delegate(ExcelData xls, Workbook m_book) { return xls.LightExcelExport(data, m_book, _path); });
        }
    }
}
