/*
 * Drives Excel through late binding. The constructor creates the Excel.Application COM object by
 * ProgID, and each member forwards to that object with InvokeMember, so no Excel types are needed
 * at compile time. Workbooks wraps the object Excel returns for that property.
 */
namespace MedStaffBusiness.Excel
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Приложение Excel
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Late-bound Excel Application object.
        /// </summary>
        private object application = null;

        public Application()
        {
            // Creation fails with an exception when the Excel.Application ProgID is not registered
            // on the machine.
            application = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application", string.Empty);
        }

        public bool Visible
        {
            get
            {
                return (bool)application.GetType().InvokeMember("Visible", BindingFlags.GetProperty, null, application, null);
            }
            set
            {
                application.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, application, new object[] { value });
            }
        }

        public bool UserControl
        {
            get
            {
                return (bool)application.GetType().InvokeMember("UserControl", BindingFlags.GetProperty, null, application, null);
            }
            set
            {
                application.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, application, new object[] { value });
            }
        }

        public Workbooks Workbooks
        {
            get
            {
                // Each read builds a new Workbooks wrapper around the object Excel returns.
                return new Workbooks(application.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, application, null));
            }
        }

        /// <summary>
        /// Версия Excel (строка вида "16.0")
        /// </summary>
        public Version ApplicationVersion
        {
            get
            {
                // Example: "16.0" gives Major 16 and Minor 0; the Version constructor needs at
                // least two dot-separated parts.
                return new Version((string)application.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, application, null));
            }
        }

        public void Quit()
        {
            application.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, application, null);
        }
    }
}
