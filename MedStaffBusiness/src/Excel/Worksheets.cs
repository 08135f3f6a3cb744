namespace MedStaffBusiness.Excel
{
    using System.Reflection;

    /// <summary>
    /// Листы рабочей книги
    /// </summary>
    public class Worksheets
    {
        /// <summary>
        /// Late-bound Excel Sheets object.
        /// </summary>
        private object worksheets = null;

        public Worksheets(object _worksheets)
        {
            worksheets = _worksheets;
        }

        /// <summary>
        /// Лист по номеру, с 1
        /// </summary>
        public Worksheet get_Worksheet(int index)
        {
            return new Worksheet(worksheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, worksheets, new object[] { index }));
        }
    }
}
