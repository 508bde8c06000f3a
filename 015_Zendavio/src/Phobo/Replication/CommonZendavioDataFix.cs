/*
 * Marks columns of a table being replicated with merge hints, flagging any timestamp column to be
 * skipped and any column ending in "nolog" to get a constant; it leaves rows unchanged.
 */
using System;
using System.Data;

namespace Zendavio.Phobo.Replication
{
	public class CommonZendavioDataFix : DataFix
	{
		public override void ProcessDataRow(DataRow aDataRow)
		{
		}

		public override void ProcessTable(DataTable aDataTable, ref string[] aPrimaryKey, ref bool aWithDelete, ref string aDeleteCondition)
		{
			// Remove timestamp fields and mark actions that should not generate log records.
			foreach (DataColumn tDataColumn in aDataTable.Columns)
			{
				if (tDataColumn.ColumnName.ToLower() == "timestamp")
					tDataColumn.ExtendedProperties.Add("__MergeSkip", null);

				// Matches case-insensitively, so a column named "InsertNoLog" gets the constant
				// "1".
				if (tDataColumn.ColumnName.ToLower().EndsWith("nolog"))
					tDataColumn.ExtendedProperties.Add("__MergeConstant", "1");
			}
		}
	}
}
