using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Zendavio.Common
{
    /// <summary>
    /// The Windows API names the code uses. The program runs under Mono, which has no user32,
    /// shlwapi or kernel32 to call, so each function does its work with what Mono has.
    /// </summary>
    public static class Win32
    {
        public const int WM_NOTIFY = 0x004E;
        public const int WM_NCHITTEST = 0x0084;
        /// <summary>
        /// Added by WinForms to a notification it reflects back to the control that sent it.
        /// </summary>
        public const int WM_REFLECT = 0x2000;

        public const int LVN_ITEMCHANGED = -101;
        public const uint LVIS_FOCUSED = 0x0001;

        public const int SW_SHOWNOACTIVATE = 4;

        public const uint AW_HIDE = 0x00010000;
        public const uint AW_BLEND = 0x00080000;

        [StructLayout(LayoutKind.Sequential)]
        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMLISTVIEW
        {
            public NMHDR hdr;
            public int iItem;
            public int iSubItem;
            public uint uNewState;
            public uint uOldState;
            public uint uChanged;
            public Point ptAction;
            public IntPtr lParam;
        }

        /// <summary>
        /// Shows the window. Like the API, returns true when it was visible already.
        /// </summary>
        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Control lControl = Control.FromHandle(hWnd);
            bool lWasVisible = lControl.Visible;
            lControl.Visible = true;
            return lWasVisible;
        }

        /// <summary>
        /// Mono cannot animate a window, so it goes straight to the end state: hidden with AW_HIDE,
        /// shown otherwise.
        /// </summary>
        public static bool AnimateWindow(IntPtr hWnd, uint dwTime, uint dwFlags)
        {
            Control.FromHandle(hWnd).Visible = (dwFlags & AW_HIDE) == 0;
            return true;
        }

        /// <summary>
        /// The lock only keeps a window from repainting while it changes; Mono has no such lock, so
        /// the window repaints as it changes.
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hWndLock)
        {
            return true;
        }

        /// <summary>
        /// Mono's file systems have no 8.3 names, so the short path is the path itself. Like the
        /// API, returns its length, the size needed when the buffer is too small, or 0 when the
        /// path does not exist.
        /// </summary>
        public static uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, uint cchBuffer)
        {
            if (!File.Exists(lpszLongPath) && !Directory.Exists(lpszLongPath))
                return 0;
            if (lpszLongPath.Length >= cchBuffer)
                return (uint)lpszLongPath.Length + 1;
            lpszShortPath.Length = 0;
            lpszShortPath.Append(lpszLongPath);
            return (uint)lpszLongPath.Length;
        }

        /// <summary>
        /// Tells whether the current process is a 32-bit one on a 64-bit system.
        /// </summary>
        public static bool IsWow64Process(IntPtr hProcess, out bool Wow64Process)
        {
            Wow64Process = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;
            return true;
        }

        /// <summary>
        /// Shortens a path to fewer than cchMax characters by putting "..." in place of its middle,
        /// keeping the file name; e.g. "C:\Photos\2010\Holiday\img001.jpg" with 24 gives
        /// "C:\Photos...\img001.jpg".
        /// </summary>
        public static bool PathCompactPathEx(StringBuilder pszOut, StringBuilder pszSrc, uint cchMax, int dwFlags)
        {
            string lPath = pszSrc.ToString();
            int lMax = (int)cchMax - 1;
            if (lPath.Length > lMax)
            {
                int lNameStart = lPath.LastIndexOfAny(new char[] { '\\', '/' });
                string lName = lNameStart < 0 ? lPath : lPath.Substring(lNameStart);
                if (lName.Length + 3 > lMax)
                    lPath = lName.Substring(0, Math.Max(0, lMax - 3)) + "...";
                else
                    lPath = lPath.Substring(0, lMax - 3 - lName.Length) + "..." + lName;
            }
            pszOut.Length = 0;
            pszOut.Append(lPath);
            return true;
        }
    }
}
