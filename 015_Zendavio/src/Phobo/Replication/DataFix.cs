/*
 * Base for per-table adjustments applied before a merge: subclasses change the table's columns and
 * merge options once, then each row.
 */
using System.Data;

namespace Zendavio.Phobo.Replication
{
	public abstract class DataFix
	{
		/// <summary>
		/// ProcessTable runs first so that every row is handled after the column changes and the
		/// ref merge options are settled.
		/// </summary>
		public void Apply(DataTable aDataTable, ref string[] aPrimaryKey, ref bool aWithDelete, ref string aDeleteCondition)
		{
			ProcessTable(aDataTable, ref aPrimaryKey, ref aWithDelete, ref aDeleteCondition);
			foreach (DataRow tDataRow in aDataTable.Rows)
				ProcessDataRow(tDataRow);
		}

		public abstract void ProcessDataRow(DataRow aDataRow);
		public abstract void ProcessTable(DataTable aDataTable, ref string[] aPrimaryKey, ref bool aWithDelete, ref string aDeleteCondition);
	}
}
