/*
 * Wraps one SQL Server or Firebird connection behind a platform switch. It keeps the driver
 * objects in two context structs, and Open, Close, Commit and Rollback go through their common
 * member. A constructor builds the driver connection from the stored connection string and
 * database name but does not open it. Connect opens it, then AfterConnect rebuilds the
 * per-connection SQL macros. Version data from I_Version is read lazily and cached per instance,
 * and UpgradeDatabase uses those caches and the database description to find and apply missing
 * hotfixes and the trigger script, then writes the new version info back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

namespace Zendavio.Common.Data
{
	public class DBConnection : System.MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// Description version value that marks a development build: for it IsApplicationObsolete
		/// is always false, and the trigger script is compared by hash instead of by version.
		/// </summary>
		private const int DevelopVersion = 1000;

		/// <summary>
		/// Starts at 30; on MSSQL, CreateConnection replaces it with the Command Timeout value from
		/// the connection string when one is present.
		/// </summary>
		public int DefaultCommandTimeout = 30;
		private string databaseName;
		private string connectionString;
		private DBPlatform platform;
		private DBMacrosCollection connectionMacros = new DBMacrosCollection();
		private DBConnectionContext connectionContext;
		private DBTransactionContext transactionContext;
		private DBDatabaseDescription databaseDescription;
		/// <summary>
		/// These nullable caches stay null until first read from I_Version; UpgradeDatabase
		/// overwrites them with the new values so later reads skip the query.
		/// </summary>
		private int? databaseVersion = null;
		private int? triggerVersion = null;
		/// <summary>
		/// Cached result of GetMissingHotfixes, shared by NeedsUpgrade and UpgradeDatabase; the
		/// upgrade applies it and then clears it.
		/// </summary>
		private HotfixList fMissingHotfixes = null;
		private string triggerHash = null;
		private string databaseGUID = null;
		/// <summary>
		/// Built once, on first access to ApplicationHotfixes, from the assemblies loaded at that
		/// moment.
		/// </summary>
		private HotfixList applicationHotfixes = null;
		private GetExtraHotfixesEvent getExtraHotfixes;
		/// <summary>
		/// Set by UpgradeDatabase and read by LoadSqlHotfixScript and RunTrigger, so those two only
		/// work after it is assigned.
		/// </summary>
		private string hotfixDirectory;

		/// <summary>
		/// Every constructor stores the settings and calls CreateConnection, which builds the
		/// driver connection without opening it; callers still need Connect or ConnectSafe.
		/// </summary>
		public DBConnection(string aConnectionString, DBPlatform aPlatform, string aDatabaseName)
		{
			connectionString = aConnectionString;
			databaseName = aDatabaseName;
			platform = aPlatform;
			databaseDescription = null;
			CreateConnection();
		}

		/// <summary>
		/// Same as the first constructor, except that the platform comes from its text name via
		/// DBConsts.PlatformFromText.
		/// </summary>
		public DBConnection(string aConnectionString, string aPlatform, string aDatabaseName)
		{
			this.connectionString = aConnectionString;
			databaseName = aDatabaseName;
			platform = DBConsts.PlatformFromText(aPlatform);
			databaseDescription = null;
			CreateConnection();
		}

		public DBConnection(string aConnectionString, DBPlatform aPlatform, string aDatabaseName, DBDatabaseDescription aDatabaseDescription)
		{
			connectionString = aConnectionString;
			databaseName = aDatabaseName;
			platform = aPlatform;
			databaseDescription = aDatabaseDescription;
			CreateConnection();
		}

		public DBConnection(string aConnectionString, string aPlatform, string aDatabaseName, DBDatabaseDescription aDatabaseDescription)
		{
			connectionString = aConnectionString;
			databaseName = aDatabaseName;
			platform = DBConsts.PlatformFromText(aPlatform);
			databaseDescription = aDatabaseDescription;
			CreateConnection();
		}

		/// <summary>
		/// Copies only the connection string, database name, platform and description, and creates
		/// a new driver connection; macros, transaction and version caches start empty.
		/// </summary>
		public DBConnection(DBConnection aDBConnection)
		{
			connectionString = aDBConnection.connectionString;
			databaseName = aDBConnection.databaseName;
			platform = aDBConnection.platform;
			databaseDescription = aDBConnection.databaseDescription;
			CreateConnection();
		}

		/// <summary>
		/// Error numbers for CheckException: on Firebird a deadlock is an update conflict.
		/// </summary>
		public static class DBQueryErrorCodes
		{
			public const int Deadlock = (int)DBErrorType.UpdateConflict;
		}

		/// <summary>
		/// Classifies an exception by its message text. For a Firebird exception only
		/// UpdateConflict and UserException can match, so asking it for Timeout returns false. For
		/// any other exception only Timeout can match, by exact comparison with known network and
		/// closed-connection messages in English and Czech. Every other combination returns false.
		/// </summary>
		public bool CheckException(Exception e, int aExceptionType)
		{
			if (e is FbException)
			{
				switch (aExceptionType)
				{
					case (int)DBErrorType.UpdateConflict:
						// Substring match, so the phrase may appear anywhere in the message.
						return e.Message.IndexOf("update conflicts with concurrent update") != -1;
					case (int)DBErrorType.UserException:
						// A user exception counts only when the message starts with this marker
						// (Firebird on Linux ends the line with \n alone).
						return e.Message.IndexOf("ERROR\r\n") == 0 || e.Message.IndexOf("ERROR\n") == 0;
					default:
						return false;
				}
			}

			if (aExceptionType == (int)DBErrorType.Timeout)
			{
				return e.Message == "General network error.  Check your network documentation."
					|| e.Message == "Obecná chyba sítě. Informace naleznete v dokumentaci k síti."
					|| e.Message == "ExecuteReader requires an open and available Connection. The connection's current state is Closed."
					|| e.Message == "ExecuteReader vyžaduje otevřené a dostupné připojení. Současný stav připojení: Closed"
					|| e.Message == "Invalid operation. The connection is closed.";
			}
			return false;
		}

		#region Private Methods

		/// <summary>
		/// Firebird receives the database name as the Database parameter, which ConnectSafe treats
		/// as a file path, and the Initial catalog key is dropped.
		/// </summary>
		private string GetFBConnectionString()
		{
			string result = DBConnectionStringParser.ChangeParameterValue(connectionString, "Database", databaseName);
			result = DBConnectionStringParser.RemoveParameter(result, "Initial catalog");
			return result;
		}

		/// <summary>
		/// Writes straight into the connectionContext field; going through the ConnectionContext
		/// property would change only a returned copy of the struct. The common member points at
		/// the same object as the platform member, so Connect and Disconnect need no platform
		/// switch. Any platform other than MSSQL and FB throws here, so such a connection cannot be
		/// constructed.
		/// </summary>
		private void CreateConnection()
		{
			switch (Platform)
			{
				case DBPlatform.MSSQL:
					DBConnectionStringParser parser = new DBConnectionStringParser(connectionString);
					string commandTimeOutText = parser["Command Timeout"];
					if (!String.IsNullOrEmpty(commandTimeOutText))
					{
						// Convert.ToInt32 throws on a non-numeric value, which aborts
						// construction.
						DefaultCommandTimeout = Convert.ToInt32(commandTimeOutText);
					}

					string connStr = DBConnectionStringParser.ChangeParameterValue(connectionString, "Initial catalog", databaseName);
					// The key is removed before the string reaches SqlConnection; its value
					// survives only in DefaultCommandTimeout.
					connStr = DBConnectionStringParser.RemoveParameter(connStr, "Command Timeout");
					connectionContext.mssql = new SqlConnection(connStr);
					connectionContext.common = connectionContext.mssql;
					break;
				case DBPlatform.FB:
					connectionContext.fb = new FbConnection(GetFBConnectionString());
					connectionContext.common = connectionContext.fb;
					break;
				default:
					throw new DBPlatformNotSupportedException(this.Platform);
			}
		}

		/// <summary>
		/// Drops the references only; it does not commit, roll back or dispose the transaction.
		/// </summary>
		private void ClearTransactionContext()
		{
			transactionContext.common = null;
			transactionContext.mssql = null;
			transactionContext.fb = null;
		}

		#endregion

		/// <summary>
		/// Open comes first so the macros are rebuilt after every successful open; a failed Open
		/// throws and leaves the macros as they were.
		/// </summary>
		public void Connect()
		{
			connectionContext.common.Open();
			AfterConnect();
		}

		/// <summary>
		/// Returns false instead of throwing for Firebird errors, while exceptions of any other
		/// type still propagate. The Firebird connection string is reset first because an earlier
		/// call may have replaced it with the short path.
		/// </summary>
		public bool ConnectSafe()
		{
			bool result = false;
			try
			{
				if (Platform == DBPlatform.FB)
					connectionContext.fb.ConnectionString = GetFBConnectionString();
				Connect();
				result = true;
			}
			catch (FbException ex)
			{
				// When the first and fourth error numbers match these two codes, the connection is
				// retried with the Windows short (8.3) form of the database file path.
				if ((ex.Errors.Count >= 4) && (ex.Errors.ElementAt(0).Number == 335544344) && (ex.Errors.ElementAt(3).Number == 335544734))
				{
					string longFileName = DatabaseName;
					StringBuilder shortFileName = new StringBuilder(300);
					uint nResult = Win32.GetShortPathName(longFileName, shortFileName, 300u);
					// A result of 0 or one larger than the 300-character buffer means no usable
					// short name, so false is returned.
					if ((nResult == 0) || (nResult > 300u))
					{
						return result;
					}
					if (!File.Exists(shortFileName.ToString()))
					{
						return result;
					}
					string connStr = DBConnectionStringParser.ChangeParameterValue(GetFBConnectionString(), "Database", shortFileName.ToString());
					connectionContext.fb.ConnectionString = connStr;
					try
					{
						Connect();
						result = true;
					}
					catch (FbException ex2)
					{
						// A retry that fails with the same two codes again is not logged; any
						// other error from the retry is.
						if ((ex2.Errors.Count < 4) || (ex2.Errors.ElementAt(0).Number != 335544344) || (ex2.Errors.ElementAt(3).Number != 335544734))
						{
							ApplicationLog.LogException(ex2);
						}
					}
				}
				else
				{
					ApplicationLog.LogException(ex);
				}
			}
			return result;
		}

		/// <summary>
		/// Tells whether an exception counts as a connection problem. On MSSQL that is any
		/// InvalidOperationException or a SqlException of severity class 11 through 25, so class 10
		/// gives false and class 16 gives true. Oracle and Firebird always give false, and other
		/// platforms throw.
		/// </summary>
		public bool HandleConnectionException(Exception e)
		{
			switch (Platform)
			{
				case DBPlatform.MSSQL:
					if (e is InvalidOperationException)
					{
						return true;
					}
					SqlException sqlException = e as SqlException;
					if ((sqlException != null) && (11 <= sqlException.Class) && (sqlException.Class <= 25))
					{
						return true;
					}
					break;
				case DBPlatform.Oracle:
				case DBPlatform.FB:
					return false;
				default:
					throw new DBPlatformNotSupportedException(this.Platform);
			}
			return false;
		}

		/// <summary>
		/// Acts only on Oracle, where it sets the session comparison mode and Czech sort order for
		/// the chosen case and accent sensitivity. On other platforms, or for a value outside the
		/// three cases, nothing runs.
		/// </summary>
		public void SetDBSearchSensitivity(DBSearchSensitivity aDBSearchSensitivity)
		{
			if (Platform == DBPlatform.Oracle)
			{
				using (DBQuery query = new DBQuery(this))
				{
					switch (aDBSearchSensitivity)
					{
						case DBSearchSensitivity.CaseSensitiveAccentSensitive:
							query.CommandText = "ALTER SESSION SET NLS_COMP = BINARY";
							query.Execute();
							query.CommandText = "ALTER SESSION SET NLS_SORT = CZECH";
							query.Execute();
							break;
						case DBSearchSensitivity.CaseInsensitiveAccentSensitive:
							query.CommandText = "ALTER SESSION SET NLS_COMP=LINGUISTIC";
							query.Execute();
							query.CommandText = "ALTER SESSION SET NLS_SORT = CZECH_CI";
							query.Execute();
							break;
						case DBSearchSensitivity.CaseInsensitiveAccentInsensitive:
							query.CommandText = "ALTER SESSION SET NLS_COMP=LINGUISTIC";
							query.Execute();
							query.CommandText = "ALTER SESSION SET NLS_SORT = CZECH_AI";
							query.Execute();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Runs after every successful Connect and clears the macros first, so values from an
		/// earlier open do not linger. Only MSSQL defines DateAddDay, and on Firebird the dbo.
		/// prefix maps to an empty string. An override can add macros after calling this.
		/// </summary>
		protected virtual void AfterConnect()
		{
			switch (Platform)
			{
				case DBPlatform.MSSQL:
					ConnectionMacros.Clear();
					connectionMacros["dbo."] = "dbo.";
					connectionMacros["GETDATE"] = "GETDATE()";
					connectionMacros["DateAddDay"] = "day";
					connectionMacros["SUBSTR"] = "SUBSTRING";
					break;
				case DBPlatform.FB:
					ConnectionMacros.Clear();
					connectionMacros["dbo."] = "";
					connectionMacros["GETDATE"] = "CURRENT_TIMESTAMP";
					connectionMacros["SUBSTR"] = "SUBSTRING";
					break;
			}
		}

		/// <summary>
		/// The transaction context is cleared after Close, so no later Commit or Rollback reaches a
		/// transaction of the closed connection.
		/// </summary>
		public void Disconnect()
		{
			connectionContext.common.Close();
			ClearTransactionContext();
		}

		public bool IsOpen()
		{
			return connectionContext.common.State == ConnectionState.Open;
		}

		#region Transaction Methods

		/// <summary>
		/// Stores the new transaction both in the platform slot and in common, which
		/// CommitTransaction and RollbackTransaction use. A transaction already held is replaced
		/// without being finished.
		/// </summary>
		public void BeginTransation()
		{
			switch (Platform)
			{
				case DBPlatform.MSSQL:
					transactionContext.mssql = connectionContext.mssql.BeginTransaction();
					transactionContext.common = transactionContext.mssql;
					break;
				case DBPlatform.FB:
					transactionContext.fb = connectionContext.fb.BeginTransaction();
					transactionContext.common = transactionContext.fb;
					break;
				default:
					throw new DBPlatformNotSupportedException(this.Platform);
			}
		}

		public void BeginTransation(System.Data.IsolationLevel aLevel)
		{
			switch (Platform)
			{
				case DBPlatform.MSSQL:
					transactionContext.mssql = connectionContext.mssql.BeginTransaction(aLevel);
					transactionContext.common = transactionContext.mssql;
					break;
				case DBPlatform.FB:
					transactionContext.fb = connectionContext.fb.BeginTransaction(aLevel);
					transactionContext.common = transactionContext.fb;
					break;
				default:
					throw new DBPlatformNotSupportedException(this.Platform);
			}
		}

		/// <summary>
		/// Throws if no transaction was begun. The context is cleared in finally, so after a failed
		/// Commit the same transaction cannot be committed again through this object.
		/// </summary>
		public void CommitTransaction()
		{
			try
			{
				if (transactionContext.common == null)
				{
					throw new InvalidOperationException("No transaction started");
				}

				transactionContext.common.Commit();
			}
			finally
			{
				ClearTransactionContext();
			}
		}

		/// <summary>
		/// Never throws because of a rollback failure. Every exception, including the one for a
		/// missing transaction, is logged unless CheckException classes it as Timeout, and the
		/// context is always cleared.
		/// </summary>
		public void RollbackTransaction()
		{
			try
			{
				try
				{
					if (transactionContext.common == null)
					{
						throw new InvalidOperationException("No transaction started");
					}

					transactionContext.common.Rollback();
				}
				catch (Exception e)
				{
					if (!CheckException(e, (int)DBErrorType.Timeout))
					{
						ApplicationLog.LogException(e);
					}
				}
			}
			finally
			{
				try
				{
					ClearTransactionContext();
				}
				catch (Exception f)
				{
					ApplicationLog.LogException(f);
				}
			}
		}

		#endregion
		/// <summary>
		/// Gets the next key for a table. MSSQL and Oracle call stored procedure GI_&lt;table&gt;
		/// and read its OUT_Number output, while Firebird reads the next value of sequence
		/// ISEQ_&lt;TABLE&gt;; for table Order that is GI_Order or ISEQ_ORDER. Other platforms
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		public int GetIdentity(string aTableName)
		{
			int result;
			switch (Platform)
			{
				case DBPlatform.MSSQL:
				case DBPlatform.Oracle:
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandType = DBQueryCommandType.StoredProcedure;
						query.CommandText = string.Format("GI_{0}", aTableName);
						DBParameter param = query.Parameters.Add("OUT_Number", DBTypes.Int, DBParameterDirection.Output);
						query.Execute();
						result = Convert.ToInt32(param.Value);
					}
					break;
				}
				case DBPlatform.FB:
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandType = DBQueryCommandType.Text;
						query.CommandText = string.Format("SELECT NEXT VALUE FOR ISEQ_{0} FROM RDB$DATABASE;", aTableName.ToUpper());
						result = Convert.ToInt32(query.ExecuteScalar());
					}
					break;
				}
				default:
					throw new ArgumentOutOfRangeException(Platform.ToString());
			}
			return result;
		}

		/// <summary>
		/// Runs a Firebird services backup with the Firebird connection string whatever Platform
		/// is, ignoring limbo transactions; true means the service ended in the Closed state after
		/// Execute.
		/// </summary>
		public bool BackupDatabase(string aBackupPath)
		{
			FbBackup fbBackup = new FbBackup();
			fbBackup.ConnectionString = GetFBConnectionString();
			fbBackup.BackupFiles.Add(new FbBackupFile(aBackupPath, 2048));
			fbBackup.Verbose = true;
			fbBackup.Options = FbBackupFlags.IgnoreLimbo;
			fbBackup.Execute();
			return fbBackup.State == FbServiceState.Closed;
		}

		/// <summary>
		/// Calls stored procedure GetServerDateTime and returns its DateTime output parameter.
		/// </summary>
		public DateTime GetServerDateTime()
		{
			DBQuery query = new DBQuery(this);
			query.CommandType = DBQueryCommandType.StoredProcedure;
			query.CommandText = "GetServerDateTime";
			DBParameter param = query.Parameters.Add("DateTime", DBTypes.DateTime, DBParameterDirection.Output);
			query.Execute();

			return (DateTime)param.Value;
		}

		#region Public Properties
		public string ConnectionString
		{
			get { return connectionString; }
		}

		public DBMacrosCollection ConnectionMacros
		{
			get { return connectionMacros; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
		}

		public DBPlatform Platform
		{
			get { return platform; }
		}

		/// <summary>
		/// Returns a copy of the struct: the connection objects inside are shared, but assigning
		/// its fields does not change this connection.
		/// </summary>
		public DBConnectionContext ConnectionContext
		{
			get { return connectionContext; }
		}

		public DBTransactionContext TransactionContext
		{
			get { return transactionContext; }
		}

		public DBDatabaseDescription DatabaseDescription
		{
			get { return databaseDescription; }
		}

		/// <summary>
		/// Read from I_Version on first access and cached; the unboxing cast expects an int column
		/// value.
		/// </summary>
		public int DatabaseVersion
		{
			get
			{
				if (databaseVersion == null)
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandText = "SELECT verVersion FROM I_Version";
						databaseVersion = (int)query.ExecuteScalar();
					}
				}
				return (int)databaseVersion;
			}
		}

		public int TriggerVersion
		{
			get
			{
				if (triggerVersion == null)
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandText = "SELECT verTriggerVersion FROM I_Version";
						triggerVersion = (int)query.ExecuteScalar();
					}
				}
				return (int)triggerVersion;
			}
		}

		/// <summary>
		/// A NULL column becomes an empty string, which also stops the null check from querying
		/// again.
		/// </summary>
		public string TriggerHash
		{
			get
			{
				if (triggerHash == null)
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandText = "SELECT verTriggerMD5 FROM I_Version";
						object value = query.ExecuteScalar();
						triggerHash = value == System.DBNull.Value ? string.Empty : (string)value;
					}
				}
				return triggerHash;
			}
		}

		/// <summary>
		/// When no value is stored, a new GUID in 32-digit form without hyphens is generated and
		/// written to every I_Version row, so later instances read the same value.
		/// </summary>
		public string DatabaseGUID
		{
			get
			{
				if (databaseGUID == null)
				{
					using (DBQuery query = new DBQuery(this))
					{
						query.CommandText = "SELECT verDBGUID FROM I_Version";
						databaseGUID = ConvertUtils.DBObjectToString(query.ExecuteScalar());
						if (databaseGUID == null)
						{
							databaseGUID = Guid.NewGuid().ToString("N");
							query.CommandText = "UPDATE I_Version SET verDBGUID=:verDBGUID";
							query.Parameters.Add("verDBGUID", databaseGUID);
							query.Execute();
						}
					}
				}
				return databaseGUID;
			}
		}

		/// <summary>
		/// True when the database version is higher than the application's description, for example
		/// description 5 against database 6; a description at DevelopVersion is never obsolete.
		/// </summary>
		public bool IsApplicationObsolete
		{
			get { return ((databaseDescription.DatabaseVersion < DatabaseVersion) && (databaseDescription.DatabaseVersion != DevelopVersion)); }
		}

		/// <summary>
		/// An upgrade is needed when any hotfix is missing, when the trigger version is below the
		/// description version, or, for a development description, when the stored trigger hash
		/// differs. The missing list is computed once and cached, so this instance does not see
		/// hotfix rows added to the database later.
		/// </summary>
		public bool NeedsUpgrade
		{
			get
			{
				if (fMissingHotfixes == null)
				{
					fMissingHotfixes = GetMissingHotfixes();
				}
				if (fMissingHotfixes.Count > 0)
				{
					return true;
				}
				if (TriggerVersion < databaseDescription.DatabaseVersion)
				{
					return true;
				}
				if ((databaseDescription.DatabaseVersion == DevelopVersion) && (TriggerHash != databaseDescription.TriggerScriptHash))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Scans the assemblies loaded at first access that carry the assembly marker attribute. It
		/// creates one instance of every class marked with DatabaseHotfixAttribute through its
		/// parameterless constructor, keyed by the attribute's Name.
		/// </summary>
		public HotfixList ApplicationHotfixes
		{
			get
			{
				if (applicationHotfixes == null)
				{
					applicationHotfixes = new HotfixList();

					foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
						if (asm.IsDefined(typeof(ZendavioAssemblyAttribute), false))
						{
					foreach (Type type in asm.GetTypes())
						{
							if (type.IsClass)
							{
								DatabaseHotfixAttribute hotfixAttribute = (DatabaseHotfixAttribute)Attribute.GetCustomAttribute(type, typeof(DatabaseHotfixAttribute));
									if (hotfixAttribute != null)
									{
										Hotfix hotfix = (Hotfix)Activator.CreateInstance(type);
											applicationHotfixes.Add(hotfixAttribute.Name, hotfix);
									}
								}
							}
						}
				}
				return applicationHotfixes;
			}
		}

		#endregion Public Properties

		#region Database Upgrade functions

		/// <summary>
		/// Prefers an application hotfix registered under the same name; otherwise returns a
		/// SqlHotfix without a script, which RunHotfixes fills from the hotfix directory before
		/// applying it.
		/// </summary>
		public Hotfix CreateHotfix(int aID, string aName)
		{
			if (ApplicationHotfixes.ContainsKey(aName))
			{
				return ApplicationHotfixes[aName];
			}
			else
			{
				return new SqlHotfix(aID, aName, null);
			}
		}

		/// <summary>
		/// Collects every file under hotfixDirectory whose name is the ID plus at most one
		/// character, for example 2005a.sql and 2005b.sql for ID 2005. It sorts the paths and joins
		/// their contents, adding a line break after each. Files are read as windows-1250, and
		/// finding no file throws.
		/// </summary>
		private void LoadSqlHotfixScript(SqlHotfix aHotfix)
		{
			List<string> files = new List<string>(Directory.GetFiles(hotfixDirectory, aHotfix.ID.ToString() + "?.*", SearchOption.AllDirectories));
			files.Sort();

			if (files.Count == 0)
			{
				throw new ApplicationException(string.Format("Missing hotfix {0}, {1}.", aHotfix.Name, aHotfix.ID));
			}

			StringBuilder sb = new StringBuilder();
			foreach (string filename in files)
			{
				TextReader reader = new StreamReader(filename, Encoding.GetEncoding("windows-1250"));
				try
				{
					sb.Append(reader.ReadToEnd());
					sb.AppendLine();
				}
				finally
				{
					reader.Close();
				}
			}
			aHotfix.SqlScript = sb.ToString();
		}

		/// <summary>
		/// Subscribers get the connection, the rows read from the Hotfix table and the missing
		/// list, and can add entries to that list. They must subscribe before the list is first
		/// computed, because it is cached.
		/// </summary>
		public delegate void GetExtraHotfixesEvent(DBConnection aDBConnection, DataTable aHotTable, HotfixList aHotfixList);

		public event GetExtraHotfixesEvent GetExtraHotfixes
		{
			add { getExtraHotfixes = (GetExtraHotfixesEvent)Delegate.Combine(getExtraHotfixes, value); }
			remove { getExtraHotfixes = (GetExtraHotfixesEvent)Delegate.Remove(getExtraHotfixes, value); }
		}

		/// <summary>
		/// Reads the applied hotfix IDs, then treats every public field of the enHotFixes type in
		/// the description's namespace and assembly as a hotfix. The field value is its ID, and its
		/// name is the field name without the first three characters. Type.GetType is called with
		/// throwOnError true, so a missing type throws.
		/// </summary>
		private HotfixList GetMissingHotfixes()
		{
			fMissingHotfixes = new HotfixList();

			using (DataTable table = new DataTable("Hotfix"))
			{
				using (DBQuery query = new DBQuery(this))
				{
					query.CommandText = "SELECT hotID, hotBase FROM %%dbo.Hotfix";
					query.ExecuteDataTable(table);
				}

				Type descriptionType = this.databaseDescription.GetType();
				Type hotfixType = System.Type.GetType(string.Format("{0}.enHotFixes,{1}", descriptionType.Namespace, descriptionType.Assembly.GetName()), true);

				FieldInfo[] hotfixes = hotfixType.GetFields(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				foreach (FieldInfo hotfix in hotfixes)
					if (!hotfix.IsSpecialName)
					{
						int hotfixId = (int)hotfix.GetValue(hotfix);
						string hotfixName = hotfix.Name.Substring(3);

						bool hotfixApplied = false;
						foreach (DataRow row in table.Rows)
						{
							if (hotfixId == (int)row["hotID"])
							{
								hotfixApplied = true;
								break;
							}
						}

						// A hotfix with no row of its own still counts as applied when a base row
						// has an ID at least as large in the same thousand. For example, ID 2005
						// is covered by base row 2010 but not by base row 3001 or 2003.
						if (!hotfixApplied)
						{
							foreach (DataRow row in table.Rows)
							{
								if (Convert.ToBoolean(row["hotBase"])
									&& (hotfixId <= (int)row["hotID"])
									&& ((int)row["hotID"] / 1000 == hotfixId / 1000))
								{
									hotfixApplied = true;
									break;
								}
							}

							if (!hotfixApplied)
							{
								fMissingHotfixes.Add(hotfixName, CreateHotfix(hotfixId, hotfixName));
							}
						}
					}
				// Runs after the built-in check, so extra hotfixes land in the same list that
				// NeedsUpgrade counts and RunHotfixes applies.
				if (getExtraHotfixes != null)
				{
					getExtraHotfixes(this, table, fMissingHotfixes);
				}
			}
			return fMissingHotfixes;
		}

		/// <summary>
		/// The directory is set first because loading both the hotfix scripts and the trigger
		/// script reads it. Hotfix.CurrentCount counts every step, including the trigger, for
		/// progress reporting. A failing hotfix throws before I_Version is updated, while hotfixes
		/// already applied stay in place.
		/// </summary>
		public void UpgradeDatabase(string aHotfixDirectory)
		{
			hotfixDirectory = aHotfixDirectory;

			if (fMissingHotfixes == null)
			{
				fMissingHotfixes = GetMissingHotfixes();
			}

			bool triggerChanged = (TriggerVersion < databaseDescription.DatabaseVersion)
				|| ((databaseDescription.DatabaseVersion == DevelopVersion) && (!TriggerHash.Equals(databaseDescription.TriggerScriptHash)));

			Hotfix.CurrentCount = fMissingHotfixes.Count + (triggerChanged ? 1 : 0);

			ApplicationLog.Debug("Upgrading database structure.");
			RunHotfixes();

			if (triggerChanged)
			{
				RunTrigger();
			}

			ApplicationLog.Debug("Updating version info with verVersion {0}, verTriggerMD5 {1}.", databaseDescription.DatabaseVersion, databaseDescription.TriggerScriptHash);

			using (DBQuery query = new DBQuery(this))
			{
				// Both the version and the trigger version are set to the description version;
				// parameters are named with the colon prefix.
				query.CommandText = "UPDATE I_Version SET verVersion=:verVersion,verTriggerVersion=:verTriggerVersion,verTriggerMD5=:verTriggerMD5";
				query.Parameters.Add("verVersion", databaseDescription.DatabaseVersion);
				query.Parameters.Add("verTriggerVersion", databaseDescription.DatabaseVersion);
				query.Parameters.Add("verTriggerMD5", databaseDescription.TriggerScriptHash);
				query.Execute();
			}

			// Refreshing the caches and clearing the missing list makes NeedsUpgrade return false
			// afterwards without another query.
			databaseVersion = databaseDescription.DatabaseVersion;
			triggerVersion = databaseDescription.DatabaseVersion;
			triggerHash = DatabaseDescription.TriggerScriptHash;
			fMissingHotfixes.Clear();
		}

		/// <summary>
		/// All SQL scripts are loaded before any hotfix is applied, so a missing script file throws
		/// before the database changes. Hotfixes with NeedDelay false run first, then the delayed
		/// ones, and CurrentIndex numbers them 1-based across both groups: with 3 immediate and 2
		/// delayed, the delayed ones are 4 and 5. A failure stops the run and is wrapped with the
		/// hotfix name and ID.
		/// </summary>
		private void RunHotfixes()
		{
			foreach (Hotfix hf in fMissingHotfixes.Values)
			{
				if (hf as SqlHotfix != null)
				{
					LoadSqlHotfixScript(hf as SqlHotfix);
				}
			}
			//firstly process hotfixes that are not delayed
			List<Hotfix> delayed = new List<Hotfix>();
			List<Hotfix> notDelayed = new List<Hotfix>();
			foreach (KeyValuePair<string, Hotfix> pair in fMissingHotfixes)
			{
				if (pair.Value.NeedDelay)
				{
					delayed.Add(pair.Value);
				}
				else
				{
					notDelayed.Add(pair.Value);
				}
			}

			for (int i = 0; i<notDelayed.Count; i++)
			{
				Hotfix hf = notDelayed[i];
				try
				{
					Hotfix.CurrentIndex = i + 1;
					ApplicationLog.Debug("Applying hotfix {0} {1}.", hf.Name, hf.ID);
					hf.OnReportProgress(-1);
					hf.Apply(this);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(string.Format("Hotfix processing failed ({0}, {1}).", hf.Name, hf.ID), ex);
				}
			}

			for (int i = 0; i < delayed.Count; i++)
			{
				Hotfix hf = delayed[i];
				try
				{
					Hotfix.CurrentIndex = i + 1 + notDelayed.Count;
					ApplicationLog.Debug("Applying hotfix {0} {1}.", hf.Name, hf.ID);
					hf.OnReportProgress(-1);
					hf.Apply(this);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(string.Format("Hotfix processing failed ({0}, {1}).", hf.Name, hf.ID), ex);
				}
			}
		}

		/// <summary>
		/// Uses the first file matching *_Trigger.* directly in hotfixDirectory, read with the
		/// reader's default encoding rather than windows-1250, and applies it as a SqlHotfix named
		/// Trigger. CurrentIndex is set to CurrentCount, so the trigger reports as the last step.
		/// </summary>
		private void RunTrigger()
		{
			Hotfix.CurrentIndex = Hotfix.CurrentCount;

			string[] filenames = Directory.GetFiles(hotfixDirectory, "*_Trigger.*", SearchOption.TopDirectoryOnly);

			if (filenames.Length == 0)
			{
				throw new ApplicationException("Missing trigger script.");
			}

			string fullFilename = filenames[0];
			string script;
			using (TextReader reader = new StreamReader(fullFilename))
			{
				script = reader.ReadToEnd();
			}

			try
			{
				ApplicationLog.Debug("Applying trigger script.");

				Hotfix trigger = new SqlHotfix(9999, "Trigger", script.ToString());
				trigger.OnReportProgress(-1);
				trigger.Apply(this);
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Trigger script processing failed.", ex);
			}
		}

		#endregion

		/// <summary>
		/// Returns a new, unopened connection to the same database, built by the copy constructor.
		/// </summary>
		public object Clone()
		{
			return new DBConnection(this);
		}

		#region Datatypes
		/// <summary>
		/// CreateConnection sets exactly one platform field, and common refers to that same object.
		/// </summary>
		public struct DBConnectionContext
		{
			public SqlConnection mssql;
			public FbConnection fb;
			public IDbConnection common;
		}

		/// <summary>
		/// After BeginTransation, common refers to the same object as the platform field; all three
		/// are null when no transaction is held.
		/// </summary>
		public struct DBTransactionContext
		{
			public SqlTransaction mssql;
			public FbTransaction fb;
			public IDbTransaction common;
		}
		#endregion
	}
}
