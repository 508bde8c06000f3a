/*
 * Static helpers for desktop actions: opening URLs, files and folders with external programs,
 * reporting exceptions to the user, and checking drag data formats. Failures are logged through
 * ApplicationLog. Message boxes are owned by the static MainForm field, which nothing in this
 * class assigns.
 */
using System;
using System.Windows.Forms;
using Zendavio.Common;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;

namespace Zendavio.Controls
{
    public class WinFormsUtils
    {
        public const int cListViewMagic4 = 4;
        public static Form MainForm;

        /// <summary>
        /// Reads the default value of the HTTP open command from the registry, lowercases it,
        /// removes quotes and cuts off everything after the last ".exe". For example,
        /// "c:\app\b.exe" -- "%1" yields c:\app\b.exe. A missing key or value, or any exception,
        /// gives an empty string.
        /// </summary>
        private static string GetDefaultBrowserExecutable()
        {
            string result = string.Empty;
            try
            {
                Microsoft.Win32.RegistryKey key = null;
                try
                {
                    key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                    if (key == null)
                    {
                        return result;
                    }
                    var obj = key.GetValue(null);
                    if (obj == null)
                    {
                        return result;
                    }
                    result = obj.ToString().ToLower().Replace("\"", "");
                    if (!result.EndsWith("exe"))
                    {
                        result = result.Substring(0, result.LastIndexOf(".exe") + 4);
                    }
                }
                finally
                {
                    if (key != null)
                    {
                        key.Close();
                    }
                }
            }
            catch
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Wraps the argument in double quotes and replaces embedded quotes with %22, so a"b
        /// becomes "a%22b" and cannot close the quoting early. Null is returned unchanged.
        /// </summary>
        private static string QuoteArgument(string aArgument)
        {
            if (aArgument == null)
                return aArgument;
            return "\"" + aArgument.Replace("\"", "%22") + "\"";
        }

        /// <summary>
        /// First tries the registry executable with the quoted URL and returns whether
        /// Process.Start gave back a process. If that executable is absent or its launch throws
        /// Win32Exception, it falls back to starting the URL through the shell and returns false
        /// only if that also throws. The finally block restores the cursor on every path.
        /// </summary>
        public static bool OpenUrl(string aUrl)
        {
            Cursor.Current = Cursors.AppStarting;
            try
            {
                string exe = GetDefaultBrowserExecutable();
                if(!string.IsNullOrEmpty(exe) && File.Exists(exe))
                {
                    var sinfo = new ProcessStartInfo(exe, QuoteArgument(aUrl));
                    try
                    {
                        var proc = Process.Start(sinfo);
                        return proc != null;
                    }
                    catch (Win32Exception e)
                    {
                        ApplicationLog.LogException(e);
                    }
                }
                try
                {
                    Process.Start(aUrl);
                    return true;
                }
                catch (Exception e)
                {
                    ApplicationLog.LogException(e);
                    return false;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static void OpenInDefaultProg(string aFileName)
        {
            // Only existing files are handed to the shell. A launch failure is logged and shown
            // with the file name, extension and error text, and a missing file gets a warning
            // instead.
            if (File.Exists(aFileName))
            {
                try
                {
                    Process.Start(aFileName);
                }
                catch (Exception e)
                {
                    ApplicationLog.Log(e.Message);
                    MessageBox.Show(MainForm,
                        string.Format(Properties.Resources.rsErrorOpeningFile, aFileName, Path.GetExtension(aFileName), e.Message),
                        Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(MainForm,
                    string.Format(Properties.Resources.rsFileNotFound, aFileName),
                    Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void OpenPath(string aPath)
        {
            // Unlike the file case, an exception from Process.Start here is not caught.
            if (Directory.Exists(aPath))
            {
                Process.Start(aPath);
            }
            else
            {
                MessageBox.Show(MainForm,
                    string.Format(Properties.Resources.rsPathNotFound, aPath),
                    Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Logs the exception and, only in interactive sessions, shows either a plain error box or
        /// the exception report dialog, depending on whether the log produced a report file.
        /// </summary>
        public static void LogAndShowException(Exception e)
        {
            // Records it in the logger.
            ZendavioException le = ApplicationLog.LogException(e);

            // Let the users know something bad happened.
            if (SystemInformation.UserInteractive)
            {
                // A null result from the logger means nothing is shown.
                if (le == null)
                    return;

                if (string.IsNullOrEmpty(le.ExceptionReportFile))
                {
                    MessageBox.Show(MainForm,
                    e.Message,
                    Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    var res = DialogResult.Cancel;
                    try
                    {
                        res = FormShowException.ShowExceptionDialog(le.ExceptionReport);
                        if(res == DialogResult.Abort)
                        {
                            // Choosing Abort closes the forms and then ends the process with exit
                            // code 0.
                            Application.Exit();
                            Environment.Exit(0);
                        }
                    }
                    catch(Exception ex)
                    {
                        // The report dialog itself failed, so both messages are shown and the
                        // process exits. The nested finally blocks make Environment.Exit run even
                        // if the message box or Application.Exit throws.
                        try
                        {
                            MessageBox.Show(MainForm, string.Format(Properties.Resources.rsFatalError, e.Message, ex.Message), Properties.Resources.rsFatalErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            try
                            {
                                Application.Exit();
                            }
                            finally
                            {
                                Environment.Exit(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts data carrying FileDrop or FileGroupDescriptor. Null or any other data returns
        /// false.
        /// </summary>
        public static bool IsKnownClipboardFormat(IDataObject aDataObject)
        {
            if (aDataObject == null)
                return false;

            if (aDataObject.GetDataPresent(DataFormats.FileDrop))
                return true;

            if (aDataObject.GetDataPresent("FileGroupDescriptor"))
                return true;

            return false;
        }
    }
}
