namespace MedStaffBusiness.Excel
{
    using System.Reflection;

    /// <summary>
    /// Коллекция рабочих книг приложения
    /// </summary>
    public class Workbooks
    {
        /// <summary>
        /// Late-bound Excel Workbooks object.
        /// </summary>
        private object workbooks = null;

        public Workbooks(object _workbooks)
        {
            workbooks = _workbooks;
        }

        public Workbook Add()
        {
            return new Workbook(workbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, workbooks, null));
        }
    }
}
