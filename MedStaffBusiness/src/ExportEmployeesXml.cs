/*
 * Serializes a list of employees to XML at a given path, optionally anonymized and optionally
 * split. Export validates the list, builds the export list from the result of
 * MedStaff.Utility.Duplicate, and anonymizes that list when asked. It then hands the list to
 * SystemAdapter, which writes it as one file or as split output.
 */
namespace MedStaffBusiness
{
    using System;
    using System.Collections.Generic;
    using MedStaff.Anonimize;
    using MedStaff.Domain;
    using MedStaff.Serialization;

    /// <summary>
    /// Экспорт сотрудников в формате XML-файла
    /// </summary>
    public class ExportEmployeesXml : IExportContext
    {
        private readonly string _pathToSave;
        private readonly bool _split;
        private readonly bool _anonymize;

        public ExportEmployeesXml(string pathToSave, bool split, bool anonymize)
        {
            _pathToSave = pathToSave;
            _split = split;
            _anonymize = anonymize;
        }

        /// <summary>
        /// Экспортирует список сотрудников
        /// </summary>
        /// <returns></returns>
        public int Export<T>(IList<T> dataGen)
        {
            // Null and empty lists are rejected before the try block, so they surface as
            // ArgumentException rather than being wrapped.
            if (dataGen == null)
            {
                throw new ArgumentException("Список экспорта отсутствует");
            }

            if (dataGen.Count == 0)
            {
                throw new ArgumentException("Список экспорта пуст");
            }

            // The cast yields null when the list is not a List<Employee>.
            List<Employee> data = dataGen as List<Employee>;

            try
            {
                List<Employee> exportList = new List<Employee>(MedStaff.Utility.Duplicate(data));

                // The count is taken before anonymizing, and it is what Export returns.
                int counter = exportList.Count;

                // анонимизация
                if (_anonymize)
                {
                    // Anonymization works on exportList, the list built from Duplicate's result,
                    // rather than on data.
                    Anonymizer.Anonimize(exportList);
                }

                if (_split)
                {
                    SystemAdapter.ListSplitXmlSerializeNoEncode(exportList, "Employee", _pathToSave);
                }
                else
                {
                    SystemAdapter.ListXmlSerializeNoEncode(exportList, "Employee", _pathToSave);
                }
                return counter;
            }
            catch (System.IO.DirectoryNotFoundException ex1)
            {
                throw new ApplicationException("Директория не найдена", ex1);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка экспорта", ex);
            }
        }
    }
}
