/*
 * Declares a storage contract for employee records and staff entries, with two settable file-name
 * properties. Employees are saved, deleted, blocked and unblocked one at a time or deleted as a
 * list, while staff entries load and save as one sequence.
 */
using System.Collections.Generic;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Database
{
    public interface IConnector
    {
        string EmployeeFileName { get; set; }
        string StaffFileName    { get; set; }
        bool CanBlock           { get; }

        IEnumerable<Employee>   LoadEmployees();
        /// <summary>
        /// Takes no items, unlike SaveStaff, which is given the whole sequence to write.
        /// </summary>
        void                    SaveEmployees();
        void                    SaveEmployee(Employee item);
        void                    DeleteEmployee(Employee item);
        void                    DeleteEmployees(IList<Employee> items);
        void                    BlockEmployee(Employee item);
        void                    UnblockEmployee(Employee item);

        IEnumerable<StaffEntry> LoadStaff();
        void                    SaveStaff(IEnumerable<StaffEntry> items);
        void                    BlockStaff();
        void                    UnblockStaff();
    }
}
