/*
 * Reports facts about the local Windows machine so callers can test prerequisites: the system
 * mshtml.dll version, which .NET Framework setup registry keys exist and at what service-pack
 * level, whether the process and OS are 64-bit, and whether UAC is on. The methods are static and
 * independent; each registry check opens a key under HKEY_LOCAL_MACHINE read-only, evaluates it,
 * and closes it in a finally block so the handle is released even if conversion throws.
 */
using System;
using System.Management;
using System.Security.Principal;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;

namespace Zendavio.Common
{
	/// <summary>
	/// This is class brings various Windows checks of the easyway
	/// </summary>
	public class WindowsChecks
	{
		/// <summary>
		/// Returns false only when mshtml.dll exists in the system folder and its product version
		/// string equals exactly the one below; a missing file or any other version gives true.
		/// </summary>
		public static bool CheckIE8Beta2()
		{
			string MSHTMLPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "mshtml.dll");
			if (File.Exists(MSHTMLPath))
			{
				FileVersionInfo MSHTMLVersion = FileVersionInfo.GetVersionInfo(MSHTMLPath);
				if (MSHTMLVersion.ProductVersion == "8.00.6001.18241")
				{
					return false;
				}
			}

			return true;
		}

		public static bool CheckDotNet40Client()
		{
			RegistryKey Regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v4\Client");
			try
			{
				// Servicing defaults to 0 when absent, so an existing key passes unless the stored
				// number is negative.
				return Regkey != null && Convert.ToInt32(Regkey.GetValue("Servicing", 0)) >= 0;
			}
			finally
			{
				if (Regkey != null)
				{
					Regkey.Close();
				}
			}
		}

		public static bool CheckDotNet40Full()
		{
			RegistryKey Regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v4\Full");
			try
			{
				return Regkey != null && Convert.ToInt32(Regkey.GetValue("Servicing", 0)) >= 0;
			}
			finally
			{
				if (Regkey != null)
				{
					Regkey.Close();
				}
			}
		}

		public static bool CheckDotNet35SP1()
		{
			RegistryKey Regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v3.5");
			try
			{
				// A missing SP value reads as 0 and fails; SP of 1 or more passes.
				return Regkey != null && Convert.ToInt32(Regkey.GetValue("SP", 0)) >= 1;
			}
			finally
			{
				if (Regkey != null)
				{
					Regkey.Close();
				}
			}
		}

		public static bool CheckDotNet20SP2()
		{
			RegistryKey Regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v2.0.50727");
			try
			{
				return Regkey != null && Convert.ToInt32(Regkey.GetValue("SP", 0)) >= 2;
			}
			finally
			{
				if (Regkey != null)
				{
					Regkey.Close();
				}
			}
		}

		public static bool Is64BitOS()
		{
			// A 64-bit process implies a 64-bit OS; failing that, a 32-bit process reported as
			// running under WOW64 implies one too.
			if (Is64BitProcess())
			{
				return true;
			}

			if (Is32BitProcessOn64BitProcessor())
			{
				return true;
			}

			return false;
		}

		public static bool Is64BitProcess()
		{
			return IntPtr.Size == 8;
		}

		public static bool Is32BitProcessOn64BitProcessor()
		{
			Boolean retVal;
			Win32.IsWow64Process(Process.GetCurrentProcess().Handle, out retVal);
			return retVal;
		}

		public static bool CheckIsVista()
		{
			return Environment.OSVersion.Version.Major >= 6;
		}

		public static bool CheckUACEnabled()
		{
			if (!CheckIsVista())
			{
				return false;
			}

			RegistryKey Regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System");
			try
			{
				return Regkey != null && Convert.ToInt32(Regkey.GetValue("EnableLUA", 0)) == 1;
			}
			finally
			{
				if (Regkey != null)
				{
					Regkey.Close();
				}
			}
		}
	}
}
