/*
 * Writes timestamped lines to a log file under the common application data folder through
 * System.Diagnostics.Trace. Initialize must run first: it creates the folder and file, recreates
 * the file once it has grown past maxLogFileSize, opens an append stream and adds a trace listener
 * on it. Write then goes to every registered listener. CloseSession closes that stream, and the
 * exception helpers walk InnerException chains.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace MedStaff.Logging
{
    public static class SystemLoggin
    {

        #region Fields
        private static string logfilename = "Log.log";
        private static string PathDic;
        /// <summary>
        /// In bytes: a 40001-byte file is recreated empty at the next Initialize, and one of
        /// exactly 40000 bytes is kept.
        /// </summary>
        private static int maxLogFileSize = 40000;
        private static FileStream MyFileStream = null;
        #endregion

        #region Methods

        public static bool Initialize()
        {
            PathDic = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MedStaff\";
            try
            {
                if (!File.Exists(PathDic + logfilename))
                {
                    if (!Directory.Exists(PathDic))
                    {
                        Directory.CreateDirectory(PathDic);
                    }
                    File.Create(PathDic + logfilename).Close();
                }
                else
                {
                    if (File.ReadAllBytes(PathDic + logfilename).Length > maxLogFileSize)
                    {
                        File.Delete(PathDic + logfilename);
                        File.Create(PathDic + logfilename).Close();
                    }
                }
                MyFileStream = new FileStream((PathDic + logfilename), FileMode.Append, FileAccess.Write);
                TextWriterTraceListener MyListener = new TextWriterTraceListener(MyFileStream);
                // Each successful call adds one more listener; CloseSession does not remove it.
                Trace.Listeners.Add(MyListener);
                Write("Start new session...");
                return true;
            }
            catch (Exception)
            {
                // If the failure comes before the listener is added, later Write calls reach only
                // the listeners Trace already had.
                return false;                
            }
        }

        public static void Write(string Message)
        {
            try
            {
                Trace.WriteLine(DateTime.Now + " - " + Message);
                // Flushing after each line passes it to the file at once instead of when the
                // stream closes.
                Trace.Flush();
            }
            catch
            {
            }
        }

        public static void WriteException(Exception ex)
        {
            Write(ex.Message);
            if (ex.InnerException != null)
            {
                WriteException(ex.InnerException);
            }
        }

        public static void ShowExceptionMessages(ref StringBuilder sb, Exception ex)
        {
            sb.Append(ex.Message + "\r\n");
            if (ex.InnerException != null)
            {
                ShowExceptionMessages(ref sb,ex.InnerException);
            }
        }

        public static void CloseSession()
        {
            if (MyFileStream != null)
            {
                // The listener stays registered, so later Write calls still reach it, and Write
                // swallows whatever that throws.
                MyFileStream.Close();
            }
        }

        public static void DeleteLogFile()
        {
            // PathDic is set only in Initialize; before that it is null, and the path becomes
            // plain Log.log in the current directory.
            if (File.Exists(PathDic + logfilename))
            {
                File.Delete(PathDic + logfilename);
            }
        }

        #endregion

    }
}
