namespace MedStaffBusiness
{
    using System.Collections.Generic;
    using KladrSupport;
    using MedStaff.Domain;

    /// <summary>
    /// Экспорт сотрудников: заполняет адреса по КЛАДР и передает список контексту экспорта
    /// </summary>
    public class ExportManager
    {
        private readonly IExportContext _context;
        private readonly List<KladrTerritory> _subjectRf;
        private readonly IKladrContext _kladrData;
        private readonly List<Employee> _employees;

        public ExportManager(IExportContext context, List<KladrTerritory> subjectRf, IKladrContext kladrData, List<Employee> employees)
        {
            _context = context;
            _subjectRf = subjectRf;
            _kladrData = kladrData;
            _employees = employees;
        }

        /// <summary>
        /// Экспортирует список; возвращает результат контекста (число записей)
        /// </summary>
        public int Export()
        {
            if (_employees != null)
            {
                // Уровни адреса нужны для текста адреса в Excel
                new AddressManager(_subjectRf, null, _kladrData).FillAddress(_employees);
            }
            return _context.Export(_employees);
        }
    }
}
