/*
 * Keeps one application-wide log: Log and Debug format a line and pass it to Write, which appends
 * it with a timestamp and thread id to Application.log under LogFolder. LogException builds a
 * report from the exception chain, the system context entries and the recent SQL statements. It
 * writes that report to the log and to a timestamped XML file, then wraps it all in a
 * ZendavioException. The SQL history, the context dictionary and the file appends share one lock,
 * so calls from several threads do not interleave. InitializeSystemContextInfo clears the context,
 * so entries added before it are lost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Zendavio.Common
{
    /// <summary>
    /// The application's log: lines and exceptions go to Application.log in LogFolder; the last
    /// SQL statements and the system context are kept for the exception report.
    /// </summary>
    public static class ApplicationLog
    {
        /// <summary>
        /// At most this many statements are kept; older ones leave from the front of the queue.
        /// </summary>
        private const int cSqlHistoryLength = 10;
        private static readonly object fLock = new object();
        private static readonly Queue<string> fSqlHistory = new Queue<string>();
        private static readonly Dictionary<string, string> fSystemContext = new Dictionary<string, string>();
        private static string fLogFolder;

        /// <summary>
        /// The folder of the log, by default Log in the user's application data of this program.
        /// </summary>
        public static string LogFolder
        {
            get
            {
                // Computed on first read only when no folder was set; e.g. an executable named
                // Foo.exe gives Foo\Log under the user's ApplicationData folder.
                if (fLogFolder == null)
                    fLogFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        Path.GetFileNameWithoutExtension(Application.ExecutablePath)), "Log");
                return fLogFolder;
            }
            set { fLogFolder = value; }
        }

        public static bool DebugEnabled { get; set; }

        public static void Log(string aFormat, params object[] aArgs)
        {
            // Without arguments the text is written as it is, so braces in a plain message are not
            // taken as format items.
            Write(aArgs == null || aArgs.Length == 0 ? aFormat : string.Format(aFormat, aArgs));
        }

        public static void Debug(string aFormat, params object[] aArgs)
        {
            if (DebugEnabled)
                Log(aFormat, aArgs);
        }

        /// <summary>
        /// Writes the exception to the log and its report to an XML file beside it (shown with
        /// the folder's exception.xsl).
        /// </summary>
        public static ZendavioException LogException(Exception aException)
        {
            string report = GetReport(aException);
            Write(report);
            // Write above has already created LogFolder, so the report file can be created there;
            // the millisecond stamp keeps reports written in different milliseconds apart.
            string reportFile = Path.Combine(LogFolder, string.Format("exception_{0:yyyyMMdd_HHmmss_fff}.xml", DateTime.Now));
            try
            {
                using (XmlWriter writer = XmlWriter.Create(reportFile))
                {
                    writer.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"exception.xsl\"");
                    writer.WriteElementString("Exception", report);
                }
            }
            catch (IOException)
            {
                // The returned exception then carries no file name, and only the log holds the
                // report.
                reportFile = null;
            }
            return new ZendavioException(aException, reportFile, "exception", null, report);
        }

        /// <summary>
        /// Logs what was being done, then the exception.
        /// </summary>
        public static ZendavioException LogException(Exception aException, string aContext)
        {
            Write(aContext);
            return LogException(aException);
        }

        public static void LogAndShowException(Exception aException)
        {
            Zendavio.Controls.WinFormsUtils.LogAndShowException(aException);
        }

        public static DialogResult ShowExceptionDialog(Exception aException)
        {
            return Zendavio.Controls.FormShowException.ShowExceptionDialog(GetReport(aException));
        }

        public static string GetExceptionStack(Exception aException)
        {
            StringBuilder result = new StringBuilder();
            // Walks from the outer exception through each InnerException, so the innermost comes
            // last.
            for (Exception e = aException; e != null; e = e.InnerException)
                result.AppendLine(e.GetType().FullName + ": " + e.Message).AppendLine(e.StackTrace);
            return result.ToString();
        }

        public static void AddSqlHistory(string aSql)
        {
            lock (fLock)
            {
                fSqlHistory.Enqueue(aSql);
                // E.g. the eleventh statement pushes out the first.
                while (fSqlHistory.Count > cSqlHistoryLength)
                    fSqlHistory.Dequeue();
            }
        }

        public static void InitializeSystemContextInfo()
        {
            lock (fLock)
            {
                // Also drops entries added by AddSystemContextInfo before this call.
                fSystemContext.Clear();
                fSystemContext["OS"] = Environment.OSVersion.ToString();
                fSystemContext["CLR"] = Environment.Version.ToString();
                fSystemContext["Application"] = Application.ProductVersion;
            }
        }

        public static void AddSystemContextInfo(string aName, string aValue)
        {
            lock (fLock)
                fSystemContext[aName] = aValue;
        }

        private static string GetReport(Exception aException)
        {
            StringBuilder result = new StringBuilder(GetExceptionStack(aException));
            lock (fLock)
            {
                // The report runs stack first, then context entries, then SQL statements oldest
                // first.
                foreach (KeyValuePair<string, string> info in fSystemContext)
                    result.AppendFormat("{0}: {1}", info.Key, info.Value).AppendLine();
                foreach (string sql in fSqlHistory)
                    result.AppendLine(sql);
            }
            return result.ToString();
        }

        private static void Write(string aText)
        {
            lock (fLock)
            {
                // An IOException while writing is dropped, so a failing log write does not reach
                // the caller.
                try
                {
                    // Created on each write, so a deleted folder comes back with the next line
                    // logged.
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(Path.Combine(LogFolder, "Application.log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now,
                        System.Threading.Thread.CurrentThread.ManagedThreadId, aText, Environment.NewLine));
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
