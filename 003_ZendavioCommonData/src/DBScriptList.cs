using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Contains list of SQL scripts with fixed names
	/// </summary>
	public abstract class DBScriptListResource : MarshalByRefObject, IDBScriptListData
	{
		protected const string cFileNameCommon = "Common.sql";
		protected const string cFileNameMSSQL = "MSSQL.sql";
		protected const string cFileNameOracle = "Oracle.sql";
		protected const string cFileNameFB = "FB.sql";

		protected Hashtable common = new Hashtable();
		protected Hashtable mssql = new Hashtable();
		protected Hashtable oracle = new Hashtable();
		protected Hashtable fb = new Hashtable();

		private static string FixScriptContent(string aContent)
		{
			// Trailing CR/LF are collapsed to exactly one "\r\n", so a script ends with one line
			// break however many blank lines followed it in the source. An empty body becomes just
			// "\r\n".
			return aContent.TrimEnd('\r', '\n') + "\r\n";
		}

		/// <summary>
		/// Splits a script file into named entries. A line that starts with "#" opens a new script
		/// named by the rest of that line, and the following lines belong to it until the next "#".
		/// Lines before the first "#" are dropped.
		/// </summary>
		protected void ParseScript(Hashtable aTable, string aData)
		{
			StringReader reader = new StringReader(aData);
			string currentName = null;
			string currentText = "";
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				// Find comment
				int slash = line.IndexOf("//");
				// Everything from the first "//" to the end of the line is removed, even when the
				// "//" sits inside a SQL string literal.
				if (slash >= 0)
				{
					line = line.Substring(0, slash);
				}
				line = line.TrimEnd();

				// Find new script
				int scriptBegin = line.IndexOf("#");
				// Only a "#" in column 0 starts a script, so a "#" further along the line stays in
				// the script text.
				if (scriptBegin == 0)
				{
					// Save previous script if any
					if (currentName != null)
					{
						// Hashtable.Add throws on a duplicate key, but the ContainsKey check below
						// catches duplicates earlier with a clearer message.
						aTable.Add(currentName, FixScriptContent(currentText));
					}

					// Start new script
					currentText = "";
					currentName = line.Substring(scriptBegin + 1);
					if (currentName.Length == 0)
					{
						throw new ArgumentException("Invalid script name");
					}
					// Script names must be unique within one platform file. The same name may
					// still appear in the common table and in a platform table.
					if (aTable.ContainsKey(currentName))
					{
						throw new ArgumentException(string.Format("Script \"{0}\" already exists", currentName), currentName);
					}
				}
				else if (currentName != null)
				{
					// Add line to current script
					if (currentText.Length != 0 || line.Length != 0)
					{
						// Blank lines are skipped until the first non-blank line, so leading empty
						// lines never reach the script text. Blank lines after that are kept.
						currentText += line + "\r\n";
					}
				}
			}

			// Save last script if any
			if (currentName != null)
			{
				aTable.Add(currentName, FixScriptContent(currentText));
			}
		}

		/// <summary>
		/// Get scripts common for all databases
		/// </summary>
		public Hashtable CommonScripts()
		{
			return common;
		}

		/// <summary>
		/// Get scripts for Microsoft SQL Server database
		/// </summary>
		public Hashtable MSSQLScripts()
		{
			return mssql;
		}

		/// <summary>
		/// Get scripts for Oracle database
		/// </summary>
		public Hashtable OracleScripts()
		{
			return oracle;
		}

		/// <summary>
		/// Get scripts for Firebird database
		/// </summary>
		public Hashtable FBScripts()
		{
			return fb;
		}
	}

	/// <summary>
	/// Script table object loaded from resources
	/// </summary>
	public class DBScriptListResourceData: DBScriptListResource
	{
		public DBScriptListResourceData(string aResourceFolder, string aResourcePrefix, Assembly aAssembly)
		{
			InitScripts(aResourceFolder, aResourcePrefix, aAssembly);
		}

		public DBScriptListResourceData(string aResourceFolder, string aResourcePrefix)
		{
			InitScripts(aResourceFolder, aResourcePrefix, Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Every platform file is parsed even when it is absent, because LoadScript returns an
		/// empty string and an empty table results.
		/// </summary>
		void InitScripts(string aResourceFolder, string aResourcePrefix, Assembly aAssembly)
		{
			// Parse all scripts
			ParseScript(common, LoadScript(aResourceFolder, aResourcePrefix+cFileNameCommon, aAssembly));
			ParseScript(mssql, LoadScript(aResourceFolder, aResourcePrefix+cFileNameMSSQL, aAssembly));
			ParseScript(oracle, LoadScript(aResourceFolder, aResourcePrefix+cFileNameOracle, aAssembly));
			ParseScript(fb, LoadScript(aResourceFolder, aResourcePrefix+cFileNameFB, aAssembly));
		}

		string LoadScript(string aResourceFolder, string aName, Assembly aAssembly)
		{
			string fullName;
			// An empty folder means the resource name is just the prefix plus the file name.
			// Otherwise it becomes "folder.prefixCommon.sql", for example.
			if (aResourceFolder.Length == 0)
			{
				fullName = aName;				
			}
			else
			{
				fullName = string.Format("{0}.{1}", aResourceFolder, aName);				
			}

			try
			{
				return Utils.LoadStringFromResource(fullName, aAssembly);				
			}
			catch (ResourceNotFoundException)
			{
				// A missing resource is treated as an empty script file, so a platform without
				// scripts gives an empty table instead of an error.
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Script table object loaded from file
	/// </summary>
	public class DBScriptListFileData: DBScriptListResource
	{
		public DBScriptListFileData(string aPackagePathAndPrefix)
		{
			// Parse all scripts
			ParseScript(common, LoadScript(aPackagePathAndPrefix + cFileNameCommon));
			ParseScript(mssql, LoadScript(aPackagePathAndPrefix + cFileNameMSSQL));
			ParseScript(oracle, LoadScript(aPackagePathAndPrefix + cFileNameOracle));
			ParseScript(fb, LoadScript(aPackagePathAndPrefix + cFileNameFB));
		}

		string LoadScript(string aFileName)
		{
            // A missing file, or an empty name, yields an empty table, just as a missing resource
            // does.
            if (aFileName.Length == 0 || !File.Exists(aFileName))
                return "";
            using (Stream stream = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string content = reader.ReadToEnd();
                reader.Close();
                return content;
            }
		}
	}

	/// <summary>
	/// Contains list of SQL scripts with fixed names
	/// </summary>
	public class DBScriptList : MarshalByRefObject
	{
		IDBScriptListData scriptData;
		DBPlatform platform;
		GetFormattedProcessor formattedProcessor;
		static IDBScriptListData globalData;

		class GetFormattedProcessor: DBCommandTextProcessor
		{
			DBScriptList scriptList;
			public object[] Params;

			public GetFormattedProcessor(DBScriptList aScriptList)
			{
				scriptList = aScriptList;
			}

			protected override void ProcessChar(char aCurrentChar)
			{
				// "%%" is consumed as a keyword and passed through unchanged, so it is never taken
				// for a format parameter.
				if (IsSequence("%%", true))
				{
					// Copy double % characters
					string keywordName = null;
					GetKeyword(0, true, ref keywordName);
				}
				else if (IsSequence('%', false))
				{
					// A parameter has the form "%<index>:<type>", for example "%0:s". The whole
					// token is replaced by Convert.ToString of Params[index]. The type letter is
					// required but never affects the output.
					int start = CurrentPosition;

					// Get format index
					int formatIndex = -1;
					if (!GetNumber(1, true, ref formatIndex))
					{
						throw new ArgumentException(string.Format("Missing format index number at {0}", TextPosition()));
					}

					// Get format type
					if (!IsSequence(':', true))
					{
						throw new ArgumentException(string.Format("Missing format specifier at {0}", TextPosition()));
					}
					char formatType = ' ';
					if (!GetChar(0, true, ref formatType))
					{
						throw new ArgumentException(string.Format("Missing format type at {0}", TextPosition()));
					}

					// Calculate token length without format type
					int length = CurrentPosition - start;

					// Convert format index part to value
					CurrentPosition = start;

					// Only the upper bound is checked. A null Params array fails here with a
					// NullReferenceException.
					if (formatIndex >= Params.Length)
					{
						throw new ArgumentOutOfRangeException("Format index", string.Format("Format index {0} is out of range", formatIndex));
					}
					// A null parameter becomes an empty string, because Convert.ToString returns
					// "" for null.
					string formatValue = Convert.ToString(Params[formatIndex]);
					ReplaceText(length, formatValue, true);
				}
				else
				{
					NextChar();
				}
			}
		}

		/// <summary>
		/// Default constructor using global script data object
		/// </summary>
		public DBScriptList()
		{
			// Set default script list data object
			scriptData = GlobalData;

			if (scriptData == null)
			{
				throw new ArgumentNullException("GlobalData", "Global data haven't been created");
			}
		}

		/// <summary>
		/// Constructor for custom script data object
		/// </summary>
		public DBScriptList(IDBScriptListData aScriptData)
		{
			// Set custom script table
			scriptData = aScriptData;
		}

		/// <summary>
		/// The common table takes priority, so a common script hides any platform script with the
		/// same name. A platform not listed in the switch can only find common scripts.
		/// </summary>
		protected string FindScript(string aScriptName)
		{
			// Try to find common first
			object script = scriptData.CommonScripts()[aScriptName];
			if (script == null)
			{
				// Not found. Try to find database-specific
				switch (platform)
				{
				case DBPlatform.MSSQL:
					script = scriptData.MSSQLScripts()[aScriptName];
					break;

				case DBPlatform.Oracle:
					script = scriptData.OracleScripts()[aScriptName];
					break;

				case DBPlatform.FB:
					script = scriptData.FBScripts()[aScriptName];
					break;
				}
			}

			if (script == null)
			{
				throw new ArgumentException(string.Format("Script \"{0}\" does not exist", aScriptName));
			}
			// A script stored as a value other than a string is converted to text.
			return (string)Convert.ToString(script);
		}

		/// <summary>
		/// Get command text by its name
		/// </summary>
		public string GetScript(string aScriptName)
		{
			return FindScript(aScriptName);
		}

		/// <summary>
		/// Get command text by its name with format parameters applied
		/// </summary>
		public string GetFormatted(string aScriptName, params object[] aParams)
		{
			string scriptText = FindScript(aScriptName);

			// One processor is reused per list, and Params is overwritten on each call. Concurrent
			// GetFormatted calls on the same instance therefore share the same state.
			if (formattedProcessor == null)
			{
				formattedProcessor = new GetFormattedProcessor(this);
			}
			formattedProcessor.Params = aParams;
			return formattedProcessor.ProcessCommand(scriptText);
		}

		/// <summary>
		/// Main database platform
		/// </summary>
		public DBPlatform Platform
		{
			get
			{
				return platform;
			}
			set
			{
				platform = value;
			}
		}

		/// <summary>
		/// Get/set global script list data object applied per each non-initialized script list object
		/// </summary>
		static public IDBScriptListData GlobalData
		{
			get
			{
				return globalData;
			}
			// Only DBScriptList instances built after this is set pick up the new value. The
			// default constructor copies it once.
			set
			{
				globalData = value;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class DBScriptListSourceAttribute: Attribute
	{
		string resourceFolder;
		string resourcePrefix;

		public DBScriptListSourceAttribute(string aResourceFolder, string aResourcePrefix)
		{
			resourceFolder = aResourceFolder;
			resourcePrefix = aResourcePrefix;
		}

		public string ResourceFolder { get { return resourceFolder; } }
		public string ResourcePrefix { get { return resourcePrefix; } }
	}

	/// <summary>
	/// Base class for DB command text providers
	/// </summary>
	public abstract class DBScriptListDataProvider
	{
		IDBScriptListData scriptListData;

		// Caching sources
		static Hashtable scriptSources = new Hashtable();

		/// <summary>
		/// Results are cached per folder plus prefix across all providers. The lock makes the check
		/// and the add a single atomic step. A type without exactly one attribute gets null, and
		/// nothing is cached for it.
		/// </summary>
		IDBScriptListData CreateScriptListData()
		{
			lock (scriptSources.SyncRoot)
			{
				IDBScriptListData cache;
				cache = null;
				DBScriptListSourceAttribute[] sourceAttributes =
					(DBScriptListSourceAttribute[])GetType().GetCustomAttributes(typeof(DBScriptListSourceAttribute), false);
				if (sourceAttributes.Length == 1)
				{
					// [DBScriptListSource] attribute found
					string cacheKey = sourceAttributes[0].ResourceFolder + sourceAttributes[0].ResourcePrefix;
					if (scriptSources.ContainsKey(cacheKey))
					{
						cache = (IDBScriptListData)scriptSources[cacheKey];
					}
					else
					{
						// Resources are looked up in the assembly of the derived provider type,
						// not in this library.
						cache = new DBScriptListResourceData(sourceAttributes[0].ResourceFolder, sourceAttributes[0].ResourcePrefix, GetType().Assembly);
						scriptSources.Add(cacheKey, cache);
					}
				}
				return cache;
			}
		}

		public IDBScriptListData ScriptListData()
		{
			// A null result is not remembered, so a type without the attribute repeats the lookup
			// on every call.
			if (scriptListData == null)
			{
				scriptListData = CreateScriptListData();
			}
			return scriptListData;
		}
	}
}
