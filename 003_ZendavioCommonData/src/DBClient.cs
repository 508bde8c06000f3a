/*
 * Wraps one database connection with a single reusable query and a script list set to the
 * connection's platform. The constructor wires the three together. Each Assign method then resets
 * the shared query and loads it with one of three things: a named script's text, a formatted
 * script, or a stored procedure name.
 */
namespace Zendavio.Common.Data
{
	public class DBClient
	{
		private readonly DBConnection connection;
        private readonly DBQuery query;
		private readonly DBScriptList scriptList;

		/// <summary>
		/// Thread-bound DBClient instance
		/// </summary>
		[System.ThreadStatic]
		public static DBClient ThreadDBClient;

		public DBClient(DBThreadDatabaseConnection aConnectionParams, DBDatabaseDescription aDBDescription)
		{
			this.connection = new DBConnection(aConnectionParams.ConnectionString, aConnectionParams.DatabasePlatform, aConnectionParams.DatabaseName, aDBDescription);
            this.query = new DBQuery(this.connection);
			this.scriptList = new DBScriptList();
			// Copies the platform that the connection took from the parameters into the script
			// list, so both objects work against the same platform.
			this.scriptList.Platform = this.connection.Platform;
		}

		public void AssignQueryCommandText(string aScriptName)
		{
			// Clear runs before the type and text are set, so each assignment starts fresh on the
			// one DBQuery this client reuses for every command.
			this.query.Clear();
			this.query.CommandType = DBQueryCommandType.Text;
			this.query.CommandText = this.scriptList.GetScript(aScriptName);
		}

		public void AssignQueryCommandText(string aScriptName, params object[] aParams)
		{
			this.query.Clear();
			this.query.CommandType = DBQueryCommandType.Text;
			this.query.CommandText = this.scriptList.GetFormatted(aScriptName, aParams);
		}

		public void AssignStoredProcName(string aStoredProcName)
		{
			this.query.Clear();
			this.query.CommandType = DBQueryCommandType.StoredProcedure;
			this.query.CommandText = aStoredProcName;
		}

		public DBConnection Connection
		{
			get{ return this.connection; }
		}

        public DBQuery Query
		{
			get{ return this.query; }
		}

		public DBScriptList ScriptList 
		{ 
			get{ return this.scriptList; }
		}
	}
}
