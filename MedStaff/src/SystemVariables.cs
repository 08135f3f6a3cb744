/*
 * Holds application-wide settings: the registry key under which values are stored, the data folder
 * read from that key, the open main form, and an export file name built from the date and the
 * current user's UZ.INN.
 */
namespace MedStaff
{
	using System;
	using System.Globalization;
	using System.Threading;
	using System.Windows.Forms;

	public static class SystemVariables
	{
		public static string CommonApplicationDataFolder
		{
			get
			{
                MedStaff.MyRegistry.Handler a = new MedStaff.MyRegistry.Handler(RegistryFolder);
			    string folder = a.GetValue("repository");
			    // An empty repository value falls back to a MedStaff folder under the common
			    // application data folder, with a trailing backslash.
			    if (folder.Length == 0)
			    {
			        return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MedStaff\";
			    }
                else 
                {
                    return folder;
                }

			}
		}

		public static MedStaff.Main MainForm
		{
			get
			{
				return (MedStaff.Main) Application.OpenForms["Main"];
			}
		}

		public static string RegistryFolder
		{
			get
			{
				return @"Software\MedStaff\";
			}
		}
		public static string GetFileNameForExport()
		{
			CultureInfo MyCultureInfo = Thread.CurrentThread.CurrentCulture;
			// With en-US the short date reads M/d/yyyy; dots, slashes and backslashes then become
			// underscores, giving a name like M_d_yyyy_INN, after which the caller's culture is
			// restored.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			string ret = DateTime.Now.ToShortDateString().Replace('.','_').Replace('\\','_').Replace('/','_') + "_" + MainForm.CurrentUser.UZ.INN;
			Thread.CurrentThread.CurrentCulture =MyCultureInfo;
			return ret;
		}
	}
}
