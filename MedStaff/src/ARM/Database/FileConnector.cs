/*
 * Reads and writes employee and staff lists as serialized files on local disk for the IConnector
 * contract. Employee edits change the in-memory list held by the shared Core and then rewrite the
 * whole employee file, while staff saves take the list passed in. Both writes serialize to a
 * temporary file that is copied over the target and then deleted. A missing file loads as an empty
 * list, and blocking is not supported. EmployeeFileName and StaffFileName must be set before any
 * load or save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ARMCore;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions;
using System.IO;
using ServiceCore.Helpers;
using System.Windows;

namespace MedStaff.ARM.Database
{
    /// <summary>
    /// Позволяет получить доступ к данным сотрудников из локальных баз данных
    /// </summary>
    public sealed class FileConnector : IConnector
    {
        /// <summary>
        /// Shared core from Core.Instance; it supplies logging, the employee list that the save
        /// methods write and the user settings used to stamp staff entries.
        /// </summary>
        Core _core;

        public bool CanBlock
        {
            get
            {
                // Matches the block and unblock methods below, which all throw
                // NotSupportedException.
                return false;
            }
        }

        public string EmployeeFileName { get; set; }
        public string StaffFileName { get; set; }

        public FileConnector()
        {
            _core = Core.Instance;
        }

        /// <summary>
        /// Deserialization errors are logged and rethrown to the caller; on success each employee
        /// goes through Helper.PrepareEmployee before the list is returned.
        /// </summary>
        public IEnumerable<Employee> LoadEmployees()
        {
            List<Employee> items;
            if(File.Exists(EmployeeFileName))
            {
                try
                {
                    items = DCSerializerHelper.Deserialize<List<Employee>>(EmployeeFileName);

                    _core.Log("Загрузка сотрудников прошла успешно");
                }
                catch(Exception e)
                {
                    _core.Log("Загрузка сотрудников прошла с ошибкой:");
                    _core.Log(e);
                    throw;
                }

                // Обновляем список сотрудников
                foreach(Employee item in items)
                    Helper.PrepareEmployee(item);
            }
            else
            {
                items = new List<Employee>();
                _core.Log("Файл с данными сотрудников не найден");
            }

            return items;
        }

        public void SaveEmployees()
        {
            try
            {
                // Core.Employees is written with the assembly version and format tags to
                // EmployeeFileName.temp first, so if serialization throws, the existing employee
                // file is left untouched. Errors are logged and rethrown.
                string fileNameTemp = EmployeeFileName + ".temp";
                DCSerializerHelper.SerializeWithVersion(fileNameTemp, _core.Employees, AssemblyInfo.Version, "2.0", "ARM");
                File.Copy(fileNameTemp, EmployeeFileName, true);
                File.Delete(fileNameTemp);

                _core.Log("Сохранение сотрудников прошло успешно");
            }
            catch(Exception e)
            {
                _core.Log("Сохранение сотрудников прошло с ошибкой:");
                _core.Log(e);
                throw;
            }
        }

        /// <summary>
        /// Сохраняет карточку о сотруднике в источник данных
        /// </summary>
        /// <param name="item">Карточка о сотруднике</param>
        public void SaveEmployee(Employee item)
        {
            // Сохраняем список сотрудников
            List<Employee> list = _core.Employees;
            // Matching is by EmployeeID, not by reference: an existing card is replaced at the
            // same index so list order is kept, and an unknown ID is appended to the end.
            Employee oldItem = list.FirstOrDefault(e => e.EmployeeID == item.EmployeeID);
            if(oldItem == null)
                list.Add(item);
            else
            {
                int index = list.IndexOf(oldItem);
                list.RemoveAt(index);
                list.Insert(index, item);
            }

            SaveEmployees();
        }

        /// <summary>
        /// Удаляет карточку о сотруднике из источника данных
        /// </summary>
        /// <param name="item">Карточка о сотруднике</param>
        public void DeleteEmployee(Employee item)
        {
            // Сохраняем список сотрудников
            List<Employee> list = _core.Employees;
            Employee oldItem = list.FirstOrDefault(e => e.EmployeeID == item.EmployeeID);
            // A card whose ID is not in the list is skipped, but the deletion is still logged and
            // the file rewritten.
            if(oldItem != null)
                list.Remove(oldItem);

            _core.Log("Удалена карточка сотрудника");
            SaveEmployees();
        }

        /// <summary>
        /// Удаляет карточки о сотрудниках из источника данных
        /// </summary>
        /// <param name="items">Карточки о сотрудниках</param>
        public void DeleteEmployees(IList<Employee> items)
        {
            // An empty list returns before any logging or file write.
            if(items.Count == 0)
                return;

            // Сохраняем список сотрудников
            List<Employee> list = _core.Employees;
            foreach(Employee item in items)
            {
                Employee oldItem = list.FirstOrDefault(e => e.EmployeeID == item.EmployeeID);
                if(oldItem != null)
                    list.Remove(oldItem);
            }

            // For more than one card, the verb and noun forms come from Helper.WordForm using
            // items.Count. That count includes cards that were not found in the list.
            if(items.Count == 1)
                _core.Log("Удалена карточка сотрудника");
            else
                _core.Log("{0} {1} {2}", Helper.WordForm(items.Count, "Удалено", "Удалена", "Удалены"), items.Count, Helper.WordForm(items.Count, "карточек сотрудников", "карточка сотрудника", "карточки сотрудников"));
            SaveEmployees();
        }

        public void BlockEmployee(Employee item)
        {
            throw new NotSupportedException();
        }

        public void UnblockEmployee(Employee item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Follows the same pattern as LoadEmployees, but the entries are returned without a
        /// preparation step.
        /// </summary>
        public IEnumerable<StaffEntry> LoadStaff()
        {
            List<StaffEntry> items;
            if(File.Exists(StaffFileName))
            {
                try
                {
                    items = DCSerializerHelper.Deserialize<List<StaffEntry>>(StaffFileName);

                    _core.Log("Загрузка штатного расписания прошла успешно");
                }
                catch(Exception e)
                {
                    _core.Log("Загрузка штатного расписания прошла с ошибкой:");
                    _core.Log(e);
                    throw;
                }
            }
            else
            {
                items = new List<StaffEntry>();
                _core.Log("Файл с данными штатного расписания не найден");
            }

            return items;
        }

        public void SaveStaff(IEnumerable<StaffEntry> items)
        {
            // The sequence is materialized once, so the organization stamping and the
            // serialization work on the same entry objects.
            var list = items.ToList();
            // Все штатные должности в списке принадлежат только текущей организации - устанавливаем ее
            OrganizationInfo organization = _core.UserSettings.GetOrganizationInfo();
            foreach(StaffEntry item in list)
                item.Organization = organization;

            string fileNameTemp = StaffFileName + ".temp";
            try
            {
                DCSerializerHelper.SerializeWithVersion(fileNameTemp, list, AssemblyInfo.Version, "2.0", "ARM");
                File.Copy(fileNameTemp, StaffFileName, true);
                File.Delete(fileNameTemp);

                _core.Log("Сохранение штатного расписания прошло успешно");
            }
            catch(Exception e)
            {
                // Unlike SaveEmployees, a failure here is not rethrown. The error is logged and
                // shown in a message box, and then the method returns normally.
                string message = string.Format("Ошибка сохранения штатного расписания в файл '{0}': {1}", StaffFileName, e.Message);
                _core.Log(message);
                _core.Log(e);
                MessageBoxHelper.ShowError(message, null, MessageBoxButton.OK);
            }
        }

        public void BlockStaff()
        {
            throw new NotSupportedException();
        }

        public void UnblockStaff()
        {
            throw new NotSupportedException();
        }
    }
}
