namespace MedStaffBusiness.Excel
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This object represents the workbook where the file will be created
    /// </summary>
    [ClassInterface( ClassInterfaceType.AutoDual )]
    public class Workbook
    {
        /// <summary>
        /// Late-bound Excel Workbook object.
        /// </summary>
        private object workbook = null;

        public void Save()
        {
            workbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, workbook, null);
        }

        public void SaveAs(string fileName)
        {
            if (workbook != null)
            {
                workbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, workbook, new object[] { fileName });
            }
        }

        public void Close()
        {
            if (workbook != null)
            {
                workbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, workbook, null);
                // Releases the COM reference so the spreadsheet process can exit after Quit. The
                // forced full collection clears any wrappers still holding it. A stand-in that is
                // not a COM object has no reference to release.
                if (Marshal.IsComObject(workbook))
                    Marshal.ReleaseComObject(workbook);
                GC.GetTotalMemory(true);
            }
        }

        public Worksheets Worksheets
        {
            get
            {
                // Every call returns a new wrapper over a fresh late-bound lookup.
                return new Worksheets(workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, workbook, null));
            }  
        }

        public Workbook(object _workbook)
        {
            workbook = _workbook;
        }
    }
}
