/*
 * Rebuilds the stored KLADR levels of employees' addresses from each address's KladrExport
 * element. FillLevels walks parents upward through _kladrData while the level is above 4. It then
 * appends the AddressKladrChain that AddressCompatibility computes from the element it stopped at,
 * and clears and reassigns SubRf and level2–level6 by KladrLevel. Progress goes to the optional
 * BackgroundWorker after each employee.
 */
namespace MedStaffBusiness
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using KladrSupport;
    using MedStaff.Domain;

    /// <summary>
    /// Заполняет уровни адресов (субъект РФ, уровни 2-6) по коду КЛАДР адреса (KladrExport)
    /// </summary>
    public class AddressManager
    {
        /// <summary>
        /// Used to map a level-1 element to its territory by ID; when it is null, SubRf stays null.
        /// </summary>
        private readonly List<KladrTerritory> _subjectRf;
        private readonly BackgroundWorker _worker;
        private readonly IKladrContext _kladrData;

        public AddressManager(List<KladrTerritory> subjectRf, BackgroundWorker worker, IKladrContext kladrData)
        {
            _subjectRf = subjectRf;
            _worker = worker;
            _kladrData = kladrData;
        }

        /// <summary>
        /// Перезагружает уровни КЛАДР у адресов переданных сотрудников
        /// </summary>
        public void FillAddress(List<Employee> employees)
        {
            int done = 0;
            foreach (Employee employee in employees)
            {
                if (employee.Addresses != null)
                {
                    foreach (AddressEntity address in employee.Addresses)
                    {
                        if (address.KladrExport != null)
                        {
                            FillLevels(address, address.KladrExport);
                        }
                    }
                }
                done++;
                if (_worker != null && _worker.WorkerReportsProgress)
                {
                    // Progress is counted per employee, including those without addresses: with 3
                    // employees the reports are 33, 66 and 100. An empty list never reaches the
                    // division.
                    _worker.ReportProgress(done * 100 / employees.Count);
                }
            }
        }

        private void FillLevels(AddressEntity address, Kladr element)
        {
            // Улицы (уровень ниже 4) берутся как есть, цепочка строится от их родителя
            List<Kladr> chain = new List<Kladr>();
            // Example: a level-6 element with a level-4 parent adds the level-6 element and then
            // stops at the parent. The loop also stops when there is no parent or the lookup finds
            // nothing, which leaves element null and skips AddressCompatibility.
            while (element != null && element.KladrLevel > 4 && element.Parent != null)
            {
                chain.Add(element);
                element = GetElement((long)element.Parent);
            }
            if (element != null)
            {
                AddressCompatibility compatibility = new AddressCompatibility(_kladrData);
                compatibility.Compute(element);
                chain.AddRange(compatibility.AddressKladrChain);
            }

            // All levels are cleared first so a level absent from the new chain does not keep an
            // old value.
            address.SubRf = null;
            address.level2 = address.level3 = address.level4 = address.level5 = address.level6 = null;
            chain.Reverse();
            foreach (Kladr item in chain)
            {
                // A null level counts as 0 and, like levels above 5, lands in level6.
                switch (item.KladrLevel ?? 0)
                {
                    case 1:
                        address.SubRf = _subjectRf == null ? null : _subjectRf.Find(t => t.ID == item.ID);
                        break;
                    case 2: address.level2 = item; break;
                    case 3: address.level3 = item; break;
                    case 4: address.level4 = item; break;
                    case 5: address.level5 = item; break;
                    default: address.level6 = item; break;
                }
            }
        }

        private Kladr GetElement(long id)
        {
            List<Kladr> list = _kladrData.GetTerritory(id);
            // Returns null when the territory list is null or has no entry with that ID.
            return list == null ? null : list.Find(k => k.ID == id);
        }
    }
}
