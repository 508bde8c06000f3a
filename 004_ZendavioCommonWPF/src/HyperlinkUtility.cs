/*
 * Lets a container open hyperlinks found inside it in an external browser. Setting the attached
 * boolean to true on a UIElement adds a handler for the Hyperlink.RequestNavigate routed event
 * that bubbles up from its hyperlinks, and setting it to false removes that handler. The handler
 * passes the link's absolute URI to OpenUrl. OpenUrl first tries the executable named in the
 * registry's HTTP open command and, if that cannot be used, starts the URL string itself. The
 * AppStarting cursor is shown while it does this.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Input;
using Microsoft.Win32;
using System.ComponentModel;
using System.IO;
using System.Windows.Documents;

namespace Zendavio.Common.WPF
{
    public static class HyperlinkUtility
    {
        /// <summary>
        /// Default is false, so no handler is attached until the property is set to true.
        /// </summary>
        public static readonly DependencyProperty LaunchDefaultBrowserProperty =
            DependencyProperty.RegisterAttached(
                "LaunchDefaultBrowser",
                typeof(bool),
                typeof(HyperlinkUtility),
                new PropertyMetadata(false, new PropertyChangedCallback(HyperlinkUtility_LaunchDefaultBrowserChanged)));


        public static bool GetLaunchDefaultBrowser(DependencyObject d)
        {
            return ((bool)(d.GetValue(LaunchDefaultBrowserProperty)));
        }


        public static void SetLaunchDefaultBrowser(DependencyObject d, bool value)
        {
            d.SetValue(LaunchDefaultBrowserProperty, value);
        }


        /// <summary>
        /// Only UIElement targets get a handler; setting the property on any other DependencyObject
        /// stores the value and does nothing else. RemoveHandler with a new delegate still matches
        /// the added one, because delegates to the same static method compare equal.
        /// </summary>
        private static void HyperlinkUtility_LaunchDefaultBrowserChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DependencyObject d = (DependencyObject)sender;

            if (d is UIElement)
            {
                if ((bool)e.NewValue)
                {
                    // Start handling the event
                    (d as UIElement).AddHandler(Hyperlink.RequestNavigateEvent, new RequestNavigateEventHandler(Hyperlink_RequestNavigateEvent));
                }
                else
                {
                    // Stop handling the event
                    (d as UIElement).RemoveHandler(Hyperlink.RequestNavigateEvent, new RequestNavigateEventHandler(Hyperlink_RequestNavigateEvent));
                }
            }
        }


        /// <summary>
        /// The event is marked handled even when OpenUrl returns false, since its result is ignored
        /// here.
        /// </summary>
        private static void Hyperlink_RequestNavigateEvent(object sender, RequestNavigateEventArgs e)
        {
            OpenUrl(e.Uri.AbsoluteUri);
            e.Handled = true;
        }


        /// <summary>
        /// Returns true once a process start succeeds. If the registry browser starts but
        /// Process.Start returns null, it returns false without trying the fallback. Only a
        /// Win32Exception from that first start leads on to the fallback; other exception types
        /// leave the method uncaught.
        /// </summary>
        private static bool OpenUrl(string aUrl)
        {
            // The override is cleared in the finally block, so the cursor is reset on every return
            // and on every exception.
            Mouse.OverrideCursor = Cursors.AppStarting;

            try
            {
                string browserExecutable = GetDefaultBrowserExecutable();

                // An empty result from GetDefaultBrowserExecutable, or a path that is not an
                // existing file, skips straight to the fallback.
                if (!String.IsNullOrEmpty(browserExecutable) && File.Exists(browserExecutable))
                {
                    // The URL is passed as the whole argument string for the browser executable.
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(browserExecutable, aUrl);

                    try
                    {
                        Process process = Process.Start(processStartInfo);

                        return ((process != null) ? true : false);
                    }
                    catch (Win32Exception _Win32Exception)
                    {
                        ApplicationLog.LogException(_Win32Exception);
                    }
                }

                try
                {
                    // Fallback: the URL itself is given as the file name to start; any failure is
                    // logged and reported as false.
                    Process.Start(aUrl);
                    return true;
                }
                catch (Exception _Exception)
                {
                    ApplicationLog.LogException(_Exception);
                    return false;
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\HTTP\shell\open\command and cuts it down to
        /// an executable path. It returns an empty string when the key or the value is missing or
        /// when any step throws.
        /// </summary>
        private static string GetDefaultBrowserExecutable()
        {
            string browserExecutable = String.Empty;

            try
            {
                RegistryKey registryKey = null;

                try
                {
                    registryKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                    if (null == registryKey)
                    {
                        return browserExecutable;
                    }

                    object value = registryKey.GetValue(null);

                    if (null == value)
                    {
                        return browserExecutable;
                    }

                    // The value is lowercased and its quotes are removed. For example,
                    // "c:\apps\web.exe" -url "%1" becomes c:\apps\web.exe -url %1.
                    browserExecutable = value.ToString().ToLower().Replace("\"", "");

                    // In that example the text does not end in "exe", so it is cut just after the
                    // last ".exe", giving c:\apps\web.exe. If no ".exe" occurs, LastIndexOf gives
                    // -1 and only the first three characters are kept. OpenUrl's File.Exists check
                    // decides whether the result is used.
                    if (!browserExecutable.EndsWith("exe"))
                    {
                        browserExecutable = browserExecutable.Substring(0, browserExecutable.LastIndexOf(".exe") + 4);
                    }
                }
                finally
                {
                    // The key is closed on every path out of the inner try, including the early
                    // returns.
                    if (null != registryKey)
                    {
                        registryKey.Close();
                    }
                }
            }
            catch
            {
                // Any exception, including a Substring out of range on very short text, yields the
                // empty string.
                browserExecutable = String.Empty;
            }

            return browserExecutable;
        }
    }
}
