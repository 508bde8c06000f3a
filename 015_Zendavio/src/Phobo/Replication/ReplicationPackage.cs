/*
 * Creates and installs table-data replication packages. Create reads a config script, runs each
 * table's SQL, and writes each result as XML with its schema, moving blob values out to separate
 * files. It then saves the updated config, zips the folder and writes a hash file beside the zip.
 * Install unzips such a package, reads ReplicationPackage.xml and passes each listed table to
 * MergeDataTable.Merge with a DataFix, optionally inside one ReadCommitted transaction, reporting
 * progress to a delegate that can cancel. Both work in a GUID-named temp folder that is deleted
 * afterwards, with deletion errors ignored.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Data;
using System.Collections;
using Zendavio.Common;
using Zendavio.Common.Data;
using ICSharpCode.SharpZipLib.Zip;
using Zendavio.ZenleNor;


namespace Zendavio.Phobo.Replication
{
	public class ReplicationPackage
	{
		/// <summary>
		/// Returning false cancels Install: it rolls back when in a transaction and returns without
		/// throwing.
		/// </summary>
		public delegate Boolean ReplicationProgressDelegate(Int32 aProgress);

		/// <summary>
		/// The shorter overloads all reach the five-argument Install; the defaults are a
		/// transaction, CommonZendavioDataFix and no progress callback.
		/// </summary>
		public static void Install(String aPackageFileName, DBConnection aDBConnection)
		{
			Install(aPackageFileName, aDBConnection, true);
		}

		public static void Install(String aPackageFileName, DBConnection aDBConnection, ReplicationProgressDelegate aProgressDelegate)
		{
			Install(aPackageFileName, aDBConnection, true, aProgressDelegate);
		}

		public static void Install(String aPackageFileName, DBConnection aDBConnection, Boolean aInTransaction)
		{
			Install(aPackageFileName, aDBConnection, aInTransaction, new CommonZendavioDataFix());
		}

		public static void Install(String aPackageFileName, DBConnection aDBConnection, Boolean aInTransaction, ReplicationProgressDelegate aProgressDelegate)
		{
			Install(aPackageFileName, aDBConnection, aInTransaction, new CommonZendavioDataFix(), aProgressDelegate);
		}
		
		public static void Install(String aPackageFileName, DBConnection aDBConnection, Boolean aInTransaction, DataFix aDataFix)
		{
			Install(aPackageFileName, aDBConnection, aInTransaction, aDataFix, null);
		}

		public static void Install(String aPackageFileName, DBConnection aDBConnection, Boolean aInTransaction, DataFix aDataFix, ReplicationProgressDelegate aProgressDelegate)
		{
			// The trailing separator lets the paths below be built by plain concatenation.
			String tTempDir = String.Format("{0}{1}{2}{1}", Path.GetTempPath(), Path.DirectorySeparatorChar, Guid.NewGuid());
			Directory.CreateDirectory(tTempDir);
			try
			{
				String tLocalPath = tTempDir + "ReplicationData" + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(tLocalPath);

				FastZip tFastZip = new FastZip();
				tFastZip.ExtractZip(aPackageFileName, tLocalPath, "");

				// The layout matches what Create zips: ReplicationPackage.xml at the archive root
				// and table files under DataTables.
				String tConfigPath = tLocalPath;
				String tDataPath = tConfigPath + "DataTables" + Path.DirectorySeparatorChar;

				// True only when Install opened the connection itself, so that only then does the
				// finally block disconnect it; a connection the caller opened stays open.
				bool tConnectionWasConnected = false;

				if (!aDBConnection.IsOpen())
				{
					tConnectionWasConnected = true;
					aDBConnection.Connect();
				}

				try
				{
					if (aInTransaction)
						aDBConnection.BeginTransation(IsolationLevel.ReadCommitted);

					try
					{
						ReplicationPackageConfig tConfig;

						using (FileStream tFileStream = new FileStream(tConfigPath + "ReplicationPackage.xml", FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							XmlSerializer tXmlSerializer = new XmlSerializer(typeof(ReplicationPackageConfig));
							tConfig = (ReplicationPackageConfig)tXmlSerializer.Deserialize(tFileStream);
							int tDataTableCount = tConfig.DataTables.Length;

							// Progress 0 is reported before any table is merged, so cancelling
							// here changes nothing.
							if ((aProgressDelegate != null) && (!aProgressDelegate(0)))
							{
								if (aInTransaction)
									aDBConnection.RollbackTransaction();

								return;
							}

							int tMergeCounter = 0;
							// One Hashtable is passed to every Merge call in this install, so
							// anything Merge stores in it persists from table to table, in config
							// order.
							Hashtable tFakeIdentities = new Hashtable();
							foreach (ReplicationPackageConfigDataTable tDataTable in tConfig.DataTables)
							{
								// The primary key list is split on commas without trimming.
								MergeDataTable.Merge(
									aDBConnection,
									tDataTable.Name,
									tDataTable.PrimaryKey.Split(','),
									tDataPath + tDataTable.FileName,
									aDataFix,
									tDataTable.WithDelete,
									tDataTable.DeleteCondition,
									tFakeIdentities);

								if (aProgressDelegate != null)
									if (!aProgressDelegate((int)(tMergeCounter++ / (float)(tDataTableCount * 0.01))))
									{
										if (aInTransaction)
											aDBConnection.RollbackTransaction();

										return; // Abort
									}
							}
						}

						// Committing only after all tables makes the install all-or-nothing when
						// in a transaction.
						if (aInTransaction)
							aDBConnection.CommitTransaction();
					}
					catch
					{
						// A failed merge is rolled back and rethrown; the outer catch then wraps
						// it.
						if (aInTransaction)
							aDBConnection.RollbackTransaction();

						throw;
					}

				}
				finally
				{
					if (tConnectionWasConnected)
						aDBConnection.Disconnect();
				}
			}
			catch (Exception e)
			{
				// Any failure, including a bad zip or a missing ReplicationPackage.xml, surfaces
				// as this exception with the original as inner exception.
				throw new ReplicationPackageInstallationException("Database replication failed.", e);
			}
			finally
			{
				try
				{
					// Cleanup errors are swallowed so they cannot replace the result or the
					// wrapped exception.
					Directory.Delete(tTempDir, true);
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// These overloads pass null for the common parameters and/or the resource assembly.
		/// </summary>
		public static int Create(String aPackageName, String aConfigPath, String aPackageFileName, DBConnection aDBConnection)
		{
			return Create(aPackageName, aConfigPath, aPackageFileName, aDBConnection, null, null);
		}

		public static int Create(String aPackageName, String aConfigPath, String aPackageFileName, DBConnection aDBConnection, DBParameterCollection aCommonParameters)
		{
			return Create(aPackageName, aConfigPath, aPackageFileName, aDBConnection, aCommonParameters, null);
		}

		public static int Create(String aPackageName, String aConfigPath, String aPackageFileName, DBConnection aDBConnection, Assembly aLoadFromAssembly)
		{
			return Create(aPackageName, aConfigPath, aPackageFileName, aDBConnection, null, aLoadFromAssembly);
		}

		public static int Create(String aPackageName, String aConfigPath, String aPackageFileName, DBConnection aDBConnection, DBParameterCollection aCommonParameters, Assembly aLoadFromAssembly)
		{
			IDBScriptListData tScriptListData;
			// Scripts come from assembly resources when an assembly is given, otherwise from files
			// under aConfigPath\aPackageName.
			if (aLoadFromAssembly != null)
				tScriptListData = new DBScriptListResourceData(aConfigPath, aPackageName, aLoadFromAssembly);
			else
				tScriptListData = new DBScriptListFileData(Path.Combine(aConfigPath, aPackageName));

			DBScriptList tDBScriptList = new DBScriptList(tScriptListData);

			XmlSerializer tXmlSerializer = new XmlSerializer(typeof(ReplicationPackageConfig));
			// The config itself is one of the scripts, named "ReplicationPackageConfig".
			ReplicationPackageConfig tConfig = (ReplicationPackageConfig)tXmlSerializer.Deserialize(new StringReader(tDBScriptList.GetScript("ReplicationPackageConfig")));
			// The package is stamped with the source database version; setting VersionSpecified
			// makes XmlSerializer write it.
			tConfig.VersionSpecified = true;
			tConfig.Version = aDBConnection.DatabaseDescription.DatabaseVersion;

			Directory.CreateDirectory(Path.GetDirectoryName(aPackageFileName));

			String tTempDir = String.Format("{0}{1}{2}{1}", Path.GetTempPath(), Path.DirectorySeparatorChar, Guid.NewGuid());
			Directory.CreateDirectory(tTempDir);
			try
			{
				String tConfigPath = tTempDir + "ReplicationData" + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(tConfigPath);

				String tDataPath = tConfigPath + "DataTables" + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(tDataPath);

				int tRecords = 0;
				foreach (ReplicationPackageConfigDataTable t in tConfig.DataTables)
				{
					String tSQLScript = tDBScriptList.GetScript(t.ScriptName);
					// A table without a file name defaults to its script name, e.g. "Customers"
					// becomes "Customers.xml".
					if (t.FileName == null)
						t.FileName = t.ScriptName + ".xml";

					tRecords += DumpDataTable(aDBConnection, t.Name, tSQLScript, t.FakeIdentity, tDataPath + Path.DirectorySeparatorChar + t.FileName, aCommonParameters);

					// Cleared once used; Install reads only Name, PrimaryKey, FileName, WithDelete
					// and DeleteCondition.
					t.ScriptName = null;
					t.FakeIdentity = null;

					// Each "%%Name" placeholder is replaced by the parameter's value text, with
					// null becoming NULL and strings left unquoted. Parameters are handled in
					// collection order, so one whose name is a prefix of a later one replaces
					// first.
					if (t.WithDelete && !String.IsNullOrEmpty(t.DeleteCondition) && (aCommonParameters != null))
						for (int i = 0; i < aCommonParameters.Count; i++)
						{
							DBParameter tParameter = aCommonParameters[i];
							t.DeleteCondition = t.DeleteCondition.Replace("%%" + tParameter.ParameterName, tParameter.Value == null ? "NULL" : ((object)tParameter.Value).ToString());
						}
				}

				// The old package is removed only after every table has dumped, so a failed dump
				// leaves it in place.
				if (File.Exists(aPackageFileName))
					File.Delete(aPackageFileName);

				// The config is written after the loop so it records the defaulted file names and
				// substituted delete conditions.
				using (FileStream tFileStream = new FileStream(tConfigPath + Path.DirectorySeparatorChar + "ReplicationPackage.xml", FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					XmlSerializer tXmlSerializer2 = new XmlSerializer(typeof(ReplicationPackageConfig));
					tXmlSerializer2.Serialize(tFileStream, tConfig);
				}

				// The folder contents are zipped recursively, putting ReplicationPackage.xml at
				// the archive root as Install expects.
				CreateZipArchive(tConfigPath, aPackageFileName, true, true);

				return tRecords;
			}
			catch (Exception e)
			{
				// Unlike Install, Create rethrows the original exception unchanged.
				ApplicationLog.LogException(e); // Loggar med all information, to be handled later...
				throw;
			}
			finally
			{
				try
				{
					Directory.Delete(tTempDir, true);
				}
				catch
				{
				}
			}

		}

		private static int DumpDataTable(DBConnection aDBConnection, String aTableName, String aSQLScript, String aFakeIdentityFields, String aFileName)
		{
			return DumpDataTable(aDBConnection, aTableName, aSQLScript, aFakeIdentityFields, aFileName, null);
		}

		/// <summary>
		/// Runs the script, applies column overrides and identity marks, drops helper and timestamp
		/// columns, and moves blobs to files. It writes the table as XML with its schema and
		/// returns the row count.
		/// </summary>
		private static int DumpDataTable(DBConnection aDBConnection, String aTableName, String aSQLScript, String aFakeIdentityFields, String aFileName, DBParameterCollection aDBParameters)
		{
			if (aFakeIdentityFields == null)
				aFakeIdentityFields = String.Empty;

			// Entries are either "Column" or "X:Column". For "Id, Seq:OrderId", Id gets
			// __MergeIdentity null and OrderId gets __MergeIdentity "Seq". A null or empty list
			// yields one empty entry, which is skipped.
			String[] tFakeIdentities = aFakeIdentityFields.Split(',');
			for (int i = 0; i < tFakeIdentities.Length; i++)
				tFakeIdentities[i] = tFakeIdentities[i].Trim();

			DataTable tDataTable = new System.Data.DataTable(aTableName);
			using (DBQuery tDBQuery = new DBQuery(aDBConnection))
			{
				// The same common parameter objects are added to each table's query.
				tDBQuery.Parameters.Clear();
				if (aDBParameters != null)
					for (int i = 0; i < aDBParameters.Count; i++)
						tDBQuery.Parameters.Add(aDBParameters[i]);

				tDBQuery.CommandText = aSQLScript;
				tDBQuery.ExecuteDataTable(tDataTable);
			}

			foreach (DataColumn tDataColumn in tDataTable.Columns)
			{
				// A column "_Name" overrides "Name": the original is renamed "*Name" so the
				// removal loop below drops it, and "_Name" takes its place.
				if (tDataColumn.ColumnName[0] == '_')
				{
					String tTragetColName = tDataColumn.ColumnName.Substring(1, tDataColumn.ColumnName.Length - 1);

					DataColumn tDataColumn2 = tDataTable.Columns[tTragetColName];
					if (tDataColumn2 == null)
						throw new ApplicationException(String.Format("Unable to replace value of column {0}.{1}. Column does not exist. Script {2}.", aTableName, tTragetColName, aSQLScript));

					tDataColumn2.ColumnName = "*" + tTragetColName;
					tDataColumn.ColumnName = tTragetColName;
				}

				// This runs after any rename, so entries match the final column name; break stops
				// at the first matching entry.
				for (int i = 0; i < tFakeIdentities.Length; i++)
					if (!String.IsNullOrEmpty(tFakeIdentities[i]))
					{
						String[] tNames = tFakeIdentities[i].Split(':');
						if (tNames.Length == 1)
						{
							if (tNames[0] == tDataColumn.ColumnName)
							{
								tDataColumn.ExtendedProperties.Add("__MergeIdentity", null);
								break;
							}
						}
						else
						{
							if (tNames[1] == tDataColumn.ColumnName)
							{
								tDataColumn.ExtendedProperties.Add("__MergeIdentity", tNames[0]);
								break;
							}
						}
					}
			}

			// The index advances only when nothing was removed, because RemoveAt shifts the later
			// columns down.
			for (int i = 0; i < tDataTable.Columns.Count; )
			{
				if (tDataTable.Columns[i].ColumnName[0] == '*')
					tDataTable.Columns.RemoveAt(i);
				else if (tDataTable.Columns[i].ColumnName.ToLower() == "timestamp")
					tDataTable.Columns.RemoveAt(i);
				else
					i++;
			}

			// Handle blob columns
			foreach (DataColumn tDataColumn in tDataTable.Columns)
				if (tDataColumn.DataType == typeof(Byte[]))
				{
					// The folder is <table file folder>/blobs/<table file name>/<column>/. For
					// Orders.xml with column Picture it is blobs/Orders/Picture/ beside the XML.
					String tBlobDir = String.Format("{0}{1}blobs{1}{2}{1}{3}{1}", Path.GetDirectoryName(aFileName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(aFileName), tDataColumn.ColumnName);
					Directory.CreateDirectory(tBlobDir);
					// Each non-null blob goes to its own GUID-named .blob file, and the cell then
					// holds that file name as Encoding.Default bytes; null cells stay null.
					foreach (DataRow tDataRow in tDataTable.Rows)
						if (tDataRow[tDataColumn] != DBNull.Value)
						{
							String tFilename = Guid.NewGuid().ToString() + ".blob";
							using (FileStream tFileStream = new FileStream(tBlobDir + tFilename, FileMode.Create, FileAccess.Write, FileShare.Read))
								if (tDataRow[tDataColumn] != DBNull.Value)
									tFileStream.Write((Byte[])tDataRow[tDataColumn], 0, ((Byte[])tDataRow[tDataColumn]).Length);

							tDataRow[tDataColumn] = System.Text.Encoding.Default.GetBytes(tFilename);
						}
				}
			// Writing the schema keeps the column types, so the XML can be read back into a typed
			// DataTable.
			tDataTable.WriteXml(aFileName, XmlWriteMode.WriteSchema);

			return tDataTable.Rows.Count;
		}

		private static void CreateZipArchive(String aSourceDir, String aArchiveFileName, Boolean aRecursive, Boolean aCreateHashFile)
		{
			FastZip tFileZipper = new FastZip();
			tFileZipper.CreateZip(aArchiveFileName, aSourceDir, aRecursive, "");
			if (aCreateHashFile)
				CreateHashFile(aArchiveFileName);
		}

		/// <summary>
		/// The hash is written as ASCII to "&lt;archive&gt;.md5", replacing any earlier file.
		/// </summary>
		private static void CreateHashFile(String aFileName)
		{
			String tHash = FileUtils.CalculateFileHash(aFileName);
			using (StreamWriter tStreamWriter = new StreamWriter(aFileName + ".md5", false, System.Text.Encoding.ASCII))
			{
				tStreamWriter.Write(tHash);
			}
		}

		public static void BackupReplicationPackage(String aTargetPath, String aPackageName, int aLastStamp, int aCurentStamp)
		{
			// Every dot gets the stamps, so "Data.zip" with stamps 3 and 5 becomes "Data-3-5.zip".
			String tStampPackage = aPackageName.Replace(".", "-" + aLastStamp.ToString() + "-" + aCurentStamp.ToString() + ".");

			String tStampDir = Path.Combine(aTargetPath, "StampPackages");
			Directory.CreateDirectory(tStampDir);

			// File.Copy does not overwrite, so copying to an existing stamped name throws.
			File.Copy(Path.Combine(aTargetPath, aPackageName), Path.Combine(tStampDir, tStampPackage));
		}
	}
}
