/*
 * Merges rows from a DataTable, or from an XML file with blob side files, into a database table,
 * inserting absent rows and updating present ones by primary key. The public Merge builds one
 * null-aware WHERE clause from the key and hands each row to MergeRow, which reuses that clause
 * for its lookup and its UPDATE. Identity columns are renumbered on the way, and each source ID is
 * recorded in the caller's aFakeIdentities table so that later merges can translate foreign keys.
 * DeleteOld can then remove target rows whose keys are not in the data.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Text;
using Zendavio.Common;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.Replication
{
	public class MergeDataTable
	{
		/// <summary>
		/// The table read from the file is disposed once the merge returns.
		/// </summary>
		public static void Merge(DBConnection aDBConnection, String aTableName, String[] aPrimaryKey, String aDataTableXmlFile, DataFix aDataFix, Boolean aWithDelete, String aDeleteCondition, Hashtable aFakeIdentities)
		{
			using (DataTable tDataTable = ReadXmlFile(aDataTableXmlFile))
			{
				Merge(aDBConnection, aTableName, aPrimaryKey, tDataTable, aDataFix, aWithDelete, aDeleteCondition, aFakeIdentities);
			}
		}


		/// <summary>
		/// Needs at least one key column; with none, Substring(5) below throws.
		/// </summary>
		public static void Merge(DBConnection aDBConnection, String aTableName, String[] aPrimaryKey, DataTable aDataTable, DataFix aDataFix, Boolean aWithDelete, String aDeleteCondition, Hashtable aFakeIdentities)
		{
			// These three names are wrapped in double quotes before they are used in any SQL text.
			switch (aTableName.ToLower())
			{
				case "release": aTableName = "\"RELEASE\""; break;
				case "domain": aTableName = "\"DOMAIN\""; break;
				case "filter": aTableName = "\"FILTER\""; break;
			}
			
			// Runs before the WHERE clause is built, so a DataFix can change the key columns, the
			// delete flag and the delete condition.
			if (aDataFix != null)
				aDataFix.Apply(aDataTable, ref aPrimaryKey, ref aWithDelete, ref aDeleteCondition);

			String tWhereClause = String.Empty;

			// Add filter
			if (aDBConnection.Platform == DBPlatform.FB)
			{
				for (int i = 0; i < aPrimaryKey.Length; i++)
				{
					aPrimaryKey[i] = aPrimaryKey[i].Trim();
					// Same null-or-equal test as the other branch, but in the null check the
					// parameter is cast to INTEGER.
					tWhereClause += String.Format(" AND (CAST(:{0} AS INTEGER) IS NULL AND {0} IS NULL OR {0} = :{0})", aPrimaryKey[i]);
				}
			}
			else
			{
				for (int i = 0; i < aPrimaryKey.Length; i++)
				{
					aPrimaryKey[i] = aPrimaryKey[i].Trim();
					// For key {A, B} this builds " AND ((A IS NULL AND :A IS NULL) OR (A = :A))
					// AND ((B IS NULL AND :B IS NULL) OR (B = :B))".
					tWhereClause += String.Format(" AND (({0} IS NULL AND :{0} IS NULL) OR ({0} = :{0}))", aPrimaryKey[i]);
				}
			}

			// Strips the leading " AND " of the first term.
			tWhereClause = tWhereClause.Substring(5);

			foreach (DataRow tDataRow in aDataTable.Rows)
				MergeRow(aDBConnection, aTableName, aPrimaryKey, tWhereClause, tDataRow, aFakeIdentities);

			// Runs only after every row is merged, so its key set holds the final, renumbered IDs.
			if (aWithDelete)
				DeleteOld(aDBConnection, aTableName, aPrimaryKey, aDeleteCondition, aDataTable);
		}


		private static DataTable ReadXmlFile(String aFileName)
		{
			DataTable tDataTable = new DataTable();

			tDataTable.ReadXml(aFileName);

			// Handle blob columns
			foreach (DataColumn tDataColumn in tDataTable.Columns)
				if (tDataColumn.DataType == typeof(Byte[]))
				{
					// For file C:\d\t.xml and column Img, this yields C:\d\blobs\t\Img\.
					String tBlobDir = String.Format("{0}{1}blobs{1}{2}{1}{3}{1}", Path.GetDirectoryName(aFileName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(aFileName), tDataColumn.ColumnName);
					foreach (DataRow tDataRow in tDataTable.Rows)
						if (tDataRow[tDataColumn] != DBNull.Value)
						{
							// The stored bytes hold a file name, decoded with the default
							// encoding; they are replaced by that file's content.
							String tFilename = System.Text.Encoding.Default.GetString((Byte[])tDataRow[tDataColumn]);
							using (FileStream tFileStream = new FileStream(tBlobDir + tFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
							{
								int tLen = (int)tFileStream.Length;
								Byte[] tBlob = new byte[tLen];
								tFileStream.Read(tBlob, 0, (int)tFileStream.Length);
								tDataRow[tDataColumn] = tBlob;
							}
						}
				}

			return tDataTable;
		}

		/// <summary>
		/// Decides between insert and update, renumbers identity columns, then runs one INSERT or
		/// UPDATE.
		/// </summary>
		private static void MergeRow(DBConnection aDBConnection, String aTableName, String[] aPrimaryKey, String aWhereClause, DataRow aDataRow, Hashtable aFakeIdentities)
		{

			using (DBQuery tDBQuery = new DBQuery(aDBConnection))
			{
				// First pass: a column whose identity symbol is set and is not "-" is a foreign
				// ID, looked up as "symbol=sourceID". If no earlier merge recorded that key, the
				// lookup gives null and the int cast throws.
				foreach (DataColumn tDataColumn in aDataRow.Table.Columns)
					if (!tDataColumn.ExtendedProperties.Contains("__MergeSkip"))
						if (tDataColumn.ExtendedProperties.Contains("__MergeIdentity"))
						{
							int tIdentity = Convert.ToInt32(aDataRow[tDataColumn]);
							String tFakeIdentitySymbol = (String)tDataColumn.ExtendedProperties["__MergeIdentity"];
							if (!String.IsNullOrEmpty(tFakeIdentitySymbol) && (tFakeIdentitySymbol != "-"))
							{
								int tLocalIdentity = (int)aFakeIdentities[tFakeIdentitySymbol + "=" + tIdentity.ToString()];
								aDataRow[tDataColumn] = tLocalIdentity;
							}
						}

				// True here means the row will be inserted, not that it exists.
				Boolean tFound = false;
				tDBQuery.Parameters.Clear();
				foreach (String tColumn in aPrimaryKey)
				{
					if (aDataRow.Table.Columns[tColumn].ExtendedProperties.Contains("__MergeIdentity"))
					{
						String tIdentity = (String)aDataRow.Table.Columns[tColumn].ExtendedProperties["__MergeIdentity"];
						// A key column that is the table's own identity always gets a new ID, so
						// the row is inserted without a lookup and the key parameters stay
						// unfilled.
						if (String.IsNullOrEmpty(tIdentity) || (tIdentity == "-"))
						{
							tFound = true;
							break;
						}
					}

					tDBQuery.Parameters.Add(tColumn, aDataRow[tColumn]);
				}

				if (!tFound)
				{
					tDBQuery.CommandText = String.Format("SELECT COUNT(*) FROM %%dbo.{0} WHERE {1}", aTableName, aWhereClause);
					// A count of zero means no matching row exists, so the row is inserted.
					tFound = (Convert.ToInt32(tDBQuery.ExecuteScalar()) == 0);
				}

				// Second pass: own identity columns (symbol empty or "-") get a local ID.
				foreach (DataColumn tDataColumn in aDataRow.Table.Columns)
					if (!tDataColumn.ExtendedProperties.Contains("__MergeSkip"))
						if (tDataColumn.ExtendedProperties.Contains("__MergeIdentity"))
						{
							int tForeignKey = Convert.ToInt32(aDataRow[tDataColumn]);

							String tFakeIdentitySymbol = (String)tDataColumn.ExtendedProperties["__MergeIdentity"];
							if (String.IsNullOrEmpty(tFakeIdentitySymbol) || (tFakeIdentitySymbol == "-"))
							{
								Boolean tIsPrimaryKeyID = false;
								foreach (String tColumn in aPrimaryKey)
									if (tColumn == tDataColumn.ColumnName)
										tIsPrimaryKeyID = true;

								int tLocalID;
								// A new ID is taken for an insert and also for any own identity
								// column in the key.
								if (tFound || tIsPrimaryKeyID) // tFound = Create, tIsPrimaryKeyID = Create or OverWrite.
								{
									// The ID comes from the connection's GetIdentity. With symbol
									// "-" the branch below negates it.
									tLocalID = aDBConnection.GetIdentity(aTableName);

									// If negative ID, then use all the negative identities in a FakeTable
									if (tFakeIdentitySymbol != null && tFakeIdentitySymbol.StartsWith("-"))
										tLocalID = -tLocalID;
								}
								else
								{
									// Updated row that keeps its ID: the current value is read
									// with the key parameters set above.
									tDBQuery.CommandText = string.Format("SELECT {2} FROM %%dbo.{0} WHERE {1}", aTableName, aWhereClause, tDataColumn.ColumnName);
									tLocalID = Convert.ToInt32(tDBQuery.ExecuteScalar());
								}

								// Hashtable.Add throws if the same source ID is recorded twice.
								aFakeIdentities.Add(tDataColumn + "=" + tForeignKey.ToString(), tLocalID);
								aDataRow[tDataColumn] = tLocalID;
							}
						}

				if (tFound)
				{
					tDBQuery.Parameters.Clear();
					String tInsertCols = String.Empty;
					String tInsertValues = String.Empty;
					foreach (DataColumn tDataColumn in aDataRow.Table.Columns)
						if (!tDataColumn.ExtendedProperties.Contains("__MergeSkip"))
						{
							tInsertCols += tDataColumn.ColumnName + ',';
							// Constant SQL text goes in as written; every other column is bound as
							// a parameter.
							if (tDataColumn.ExtendedProperties.Contains("__MergeConstant"))
								tInsertValues += (String)tDataColumn.ExtendedProperties["__MergeConstant"] + ",";
							else
							{
								tInsertValues += ":" + tDataColumn.ColumnName + ",";
								tDBQuery.Parameters.Add(tDataColumn.ColumnName, aDataRow[tDataColumn]);
							}
						}

					tInsertCols = tInsertCols.Trim(',');
					tInsertValues = tInsertValues.Trim(',');

					// With columns Id, Name and a constant on Ts this gives "INSERT INTO T
					// (Id,Name,Ts) VALUES (:Id,:Name,<constant>)".
					tDBQuery.CommandText = String.Format("INSERT INTO {0} ({1}) VALUES ({2})", aTableName, tInsertCols, tInsertValues);
				}
				else
				{
					tDBQuery.Parameters.Clear();
					String tSetClauses = String.Empty;
					foreach (DataColumn tDataColumn in aDataRow.Table.Columns)
						if (!tDataColumn.ExtendedProperties.Contains("__MergeSkip"))
						{
							if (tDataColumn.ExtendedProperties.Contains("__MergeConstant"))
								tSetClauses += tDataColumn.ColumnName + '=' + (String)tDataColumn.ExtendedProperties["__MergeConstant"] + ",";
							else
							{
								tSetClauses += tDataColumn.ColumnName + '=' + ':' + tDataColumn.ColumnName + ",";
								tDBQuery.Parameters.Add(tDataColumn.ColumnName, aDataRow[tDataColumn]);
							}
						}

					tSetClauses = tSetClauses.Trim(',');
					// The :key parameters in the WHERE clause are bound by the column parameters
					// of the same names added above.
					tDBQuery.CommandText = String.Format("UPDATE {0} SET {1} WHERE {2}", aTableName, tSetClauses, aWhereClause);
				}

				try
				{
					tDBQuery.Execute();
				}
				catch (Exception e)
				{
					// The error is logged, then rethrown unchanged.
					ApplicationLog.LogException(e); // Loggar med all information, to be handled later...
					throw;
				}
			}
		}

		/// <summary>
		/// Removes target rows whose keys do not appear in aDataTable, limited by aDeleteCondition
		/// if given.
		/// </summary>
		private static void DeleteOld(DBConnection aDBConnection, String aTableName, String[] aPrimaryKey, String aDeleteCondition, DataTable aDataTable)
		{
			// One key table per key count, for example QueryKeys2 for two key columns.
			String tTempTableName = "QueryKeys" + aPrimaryKey.Length.ToString();
			String tJoinClause = String.Empty;
			String tInsertCols = String.Empty;
			String tInsertPars = String.Empty;
			String tTableDefs = String.Empty;

			using (DBQuery tDBQuery = new DBQuery(aDBConnection))
			{
				// This value of the condition calls a per-table stored procedure for each row,
				// with the key values passed as "A"-prefixed parameters.
				if (aDeleteCondition == "ZENDAVIO SP")
				{
					foreach (DataRow tDataRow in aDataTable.Rows)
					{
						tDBQuery.Parameters.Clear();
						tDBQuery.CommandText = "esp_Delete" + aTableName;
						tDBQuery.CommandType = DBQueryCommandType.StoredProcedure;
						for (int i = 0; i < aPrimaryKey.Length; i++)
							tDBQuery.Parameters.Add("A" + aPrimaryKey[i], DBTypes.FK, tDataRow[aPrimaryKey[i]]);
						tDBQuery.Execute();
					}
				}
				else
				{
					for (int i = 0; i < aPrimaryKey.Length; i++)
					{
						String tColumnName = aPrimaryKey[i];
						String tParName = String.Format("keyID{0}", i + 1);
						tInsertCols += ',' + tParName;
						tInsertPars += String.Format(", :{0}", tParName);
						tJoinClause += String.Format(" AND {0} = {1}", tColumnName, tParName);
						// For two keys this gives ", keyID1 INT NOT NULL, keyID2 INT NULL".
						tTableDefs += String.Format(", {0} INT {1}", tParName, i == 0 ? "NOT NULL" : "NULL");
						// Placeholder values. Parameter i is overwritten per row below, so the
						// adding order must match aPrimaryKey.
						tDBQuery.Parameters.Add(tParName, 0);
					}

					tJoinClause = tJoinClause.Substring(5);

					using (DBQuery tDBQuery2 = new DBQuery(aDBConnection))
					{
						switch (aDBConnection.Platform)
						{
							case DBPlatform.MSSQL:
								tTempTableName = '#' + tTempTableName;

								StringBuilder tScript = new StringBuilder();
								// Empties the session temp table if it already exists, otherwise
								// creates it.
								tScript.AppendLine("IF EXISTS (SELECT * FROM tempdb..sysobjects WHERE id = OBJECT_ID('tempdb..{0}'))");
								tScript.AppendLine("DELETE FROM {0}");
								tScript.AppendLine("ELSE");
								tScript.AppendLine("CREATE TABLE {0} (qryID SMALLINT NOT NULL, qryOrder INT NOT NULL{1})");

								tDBQuery2.CommandText = String.Format(tScript.ToString(), tTempTableName, tTableDefs);
								tDBQuery2.Execute();
								break;

							case DBPlatform.FB:
								// Local table defined in database script
								tDBQuery2.CommandText = string.Format("DELETE FROM {0}", tTempTableName);
								tDBQuery2.Execute();
								break;
						}

						// Fill the new table with delete aFilter
						tDBQuery.CommandText = String.Format("INSERT INTO {0} (qryID, qryOrder{1}) VALUES (0, 0{2})", tTempTableName, tInsertCols, tInsertPars);
						// One INSERT per data row, with qryID and qryOrder always 0.
						foreach (DataRow tDataRow in aDataTable.Rows)
						{
							for (int i = 0; i < aPrimaryKey.Length; i++)
								tDBQuery.Parameters[i].Value = tDataRow[aPrimaryKey[i]];
							tDBQuery.Execute();
						}

						// Delete all records with different id:s
						tDBQuery2.Parameters.Clear();
						// Deletes every target row with no matching key row, with any extra
						// condition ANDed on.
						tDBQuery2.CommandText = String.Format("DELETE FROM {0} WHERE (NOT EXISTS (SELECT * FROM {1} WHERE {2}))", aTableName, tTempTableName, tJoinClause);
						if (!String.IsNullOrEmpty(aDeleteCondition))
							tDBQuery2.CommandText += String.Format("AND ({0})", aDeleteCondition);
						tDBQuery2.Execute();
					}
				}
			}	
		}

	}
}
