/*
 * Holds named SQL text substitutions in a hashtable, filled by Add, by the indexer, or by
 * name=value lines merged from a stream, a file or an embedded resource. Lookups can fall back
 * from local macros to connection macros to these, and a shared Global instance exists.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace Zendavio.Common.Data
{
	public class DBMacros : IMacrosData
	{
		private const char cValueSeparator = '=';

		private Hashtable macros = new Hashtable();
		private static DBMacros global = new DBMacros();

		public DBMacros()
		{
		}

		/// <summary>
		/// Stores the value as text; Hashtable.Add throws ArgumentException for a name already
		/// present, whereas the indexer overwrites it.
		/// </summary>
		public void Add(string aName, object aValue)
		{
			try
			{
				macros.Add(aName, Convert.ToString(aValue));
			}
			catch (ArgumentException)
			{
				throw;
			}
		}

		public void Clear()
		{
			macros.Clear();
		}

		/// <summary>
		/// Looks the name up in the local macros, then the connection macros, then this instance,
		/// and returns the first non-null hit.
		/// </summary>
		public string GetMacroWithLocal(string aName, IMacrosData aLocalMacros, IMacrosData aConnectionMacros)
		{
			if(aLocalMacros != null)
			{
				Object o = aLocalMacros.MacrosData()[aName];
				if(o != null)
				{
					return (string) o;
				}
			}

			if(aConnectionMacros != null)
			{
				Object o = aConnectionMacros.MacrosData()[aName];
				if(o != null)
				{
					return (string) o;
				}
			}

			return this[aName]; // zpusobi exception, pokud macro neexistuje
		}

		public void MergeMacros(Stream aStream)
		{
			StreamReader sr = new StreamReader(aStream, System.Text.Encoding.UTF8);
			try
			{
				string line;
				while((line = sr.ReadLine()) != null)
				{
					int i = line.IndexOf(cValueSeparator);
					// A line is taken only when its separator is at position 2 or later, so a
					// one-character name such as A=1 or a line without = is skipped; later lines
					// overwrite earlier ones.
					if (i>1)
					{
						string name = line.Substring(0, i);
						string value = line.Substring(i + 1);
						macros[name] = value;
					}
				}
			}
			finally
			{
				// Closing the reader also closes the stream passed in.
				sr.Close();
			}	
		}

		public void MergeMacros(string aFileName)
		{
			MergeMacros(new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read));
		}

		public void MergeMacros(string aResourceName, Assembly aAssembly)
		{
			MergeMacros(Utils.GetResourceStream(aResourceName, aAssembly));
		}
	
		public string this[string aName]
		{
			get
			{
				Object o = macros[aName];
				if(o == null)
				{
					throw new ArgumentException(string.Format("Macro {0} does not exist", aName));
				}
				return (string) o;
			}
			set
			{
				macros[aName] = value.ToString();
			}
		}

		public Hashtable MacrosData()
		{
			return this.macros;
		}

		public static DBMacros Global
		{
			get { return DBMacros.global; }
		}

	}
}
