namespace MedStaffBusiness.Excel
{
    using System.Reflection;

    /// <summary>
    /// Лист рабочей книги
    /// </summary>
    public class Worksheet
    {
        /// <summary>
        /// Late-bound Excel Worksheet object.
        /// </summary>
        private object worksheet = null;

        public Worksheet(object _worksheet)
        {
            worksheet = _worksheet;
        }

        /// <summary>
        /// Все ячейки листа
        /// </summary>
        public Range get_Cells()
        {
            return new Range(worksheet.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, worksheet, null));
        }
    }
}
