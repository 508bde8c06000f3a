/*
 * Runs one SQL command on either SQL Server or Firebird through a platform-neutral API. Callers
 * set CommandText, CommandType, Parameters and Macros, then call an Execute method. Each execution
 * rebuilds the provider parameters from Parameters, rewrites ':' parameter markers and then '%%'
 * macros in the text, logs the final text and binds the connection's current transaction. Output
 * values are then copied back into the DBParameter objects by position. Execute methods open the
 * connection only if it was closed and close it again afterwards, so calls nested inside a
 * delegate share one connection.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Исполняемый DB-запрос.
	/// </summary>
	public class DBQuery : MarshalByRefObject, IDisposable
	{
		/// <summary>
		/// Описание контекста выполнения SQL-запроса.
		/// </summary>
		public struct DBCommandContext
		{
			/// <summary>
			/// Команда к БД Microsoft SQL.
			/// </summary>
			public SqlCommand mssql;
			/// <summary>
			/// Команда к БД Firebird.
			/// </summary>
			public FbCommand fb;
			/// <summary>
			/// Интерфейс команды, общий для всех поддерживаемых платформ.
			/// </summary>
			public IDbCommand common;
		}

		/// <summary>
		/// Unit of work run by Execute(DBQueryExecute) and ExecuteInTransaction; it runs while the
		/// connection is open, and inside a transaction for the transaction overloads.
		/// </summary>
		public delegate void DBQueryExecute();

		#region PRIVATE PROPERTIES

		private DBConnection connection;

		private string commandText;
		private DBQueryCommandType commandType;

		/// <summary>
		/// Only the typed field for the connection's platform is set, and common refers to that
		/// same command object, so code that needs no provider-specific members goes through
		/// common.
		/// </summary>
		private DBCommandContext commandContext;

		private DBParameterCollection parameters;

		private DBMacrosCollection macros = new DBMacrosCollection();

		#endregion PRIVATE PROPERTIES

		/// <summary>
		/// Конструктор запроса.
		/// </summary>
		/// <param name="aConnection">Соединение с БД.</param>
		public DBQuery(DBConnection aConnection)
		{
			connection = aConnection;
			// The collection receives the connection's database description so parameters can take
			// their type and size from a field name.
			parameters = new DBParameterCollection(aConnection.DatabaseDescription);
			// The command is created once and reused by every execution; PrepareCommandAndParams
			// refreshes only its text, parameters, transaction and command type.
			CreateCommand();
		}

		private void CreateCommand()
		{
			switch (Connection.Platform)
			{
				case DBPlatform.MSSQL:
					commandContext.mssql = new SqlCommand("", (SqlConnection)Connection.ConnectionContext.mssql);
					commandContext.common = commandContext.mssql;
					break;
				case DBPlatform.FB:
					commandContext.fb = new FbCommand("", (FbConnection)Connection.ConnectionContext.fb);
					commandContext.common = commandContext.fb;
					break;
			}
			// Starts from the connection's default timeout; the Timeout property can override it
			// per query.
			commandContext.common.CommandTimeout = Connection.DefaultCommandTimeout;
		}

		/// <summary>
		/// Produces the value sent to the provider. An empty VarChar becomes DBNull, and VarChar or
		/// Text longer than a positive Size is cut to Size characters.
		/// </summary>
		private object FixParameterValueSize(DBParameter aParameter)
		{
			object paramValue = DBUtils.DBValue(aParameter.Value);
			// Convert.ToString of DBNull is an empty string, so a VarChar that is already null
			// also ends as DBNull here; an empty Text value is sent unchanged.
			if (aParameter.DBType == DBTypes.VarChar && Convert.ToString(paramValue) == string.Empty)
				paramValue = DBNull.Value;
			if (aParameter.DBType == DBTypes.VarChar || aParameter.DBType == DBTypes.Text)
			{
				// With Size 5, "abcdefgh" is sent as "abcde"; with Size 0 the string is sent
				// whole.
				if (paramValue != DBNull.Value && aParameter.Size > 0)
				{
					string s = Convert.ToString(paramValue);
					if (s.Length > aParameter.Size)
						paramValue = s.Substring(0, aParameter.Size);
				}
			}
			return paramValue;
		}


		#region PARAMETERS

		/// <summary>
		/// Добавить в текущий запрос параметр с типом данных для SQL Server.
		/// </summary>
		/// <param name="aParameter">Описание параметра.</param>
		/// <returns>Объект типа SqlParameter, соответствующий переданному параметру.</returns>
		private SqlParameter CreateParameterMSSQL(DBParameter aParameter)
		{
			SqlParameter res = new SqlParameter();
			// The provider parameter is always named with '@', whatever marker replaces ':' in the
			// command text.
			res.ParameterName = '@' + aParameter.ParameterName;
			// Size is 0 unless the DBParameter was given one.
			res.Size = aParameter.Size;
			switch (aParameter.Direction)
			{
				case DBParameterDirection.Input:
					res.Direction = ParameterDirection.Input;
					break;
				case DBParameterDirection.InputOutput:
					res.Direction = ParameterDirection.InputOutput;
					break;
				case DBParameterDirection.Output:
					res.Direction = ParameterDirection.Output;
					break;
				case DBParameterDirection.ReturnValue:
					res.Direction = ParameterDirection.ReturnValue;
					break;
			}
			// Date, Time and DateTime all become DateTime on SQL Server. Decimal types get a fixed
			// precision and scale; for example Number is decimal(12,2), which allows 10 digits
			// before the point. Types not listed keep the SqlParameter default.
			switch (aParameter.DBType)
			{
				case DBTypes.BigInt:
					res.SqlDbType = SqlDbType.BigInt;
					break;
				case DBTypes.Binary:
					res.SqlDbType = SqlDbType.Binary;
					break;
				case DBTypes.Bit:
					res.SqlDbType = SqlDbType.Bit;
					break;
				case DBTypes.Char:
					res.SqlDbType = SqlDbType.Char;
					break;
				case DBTypes.Date:
					res.SqlDbType = SqlDbType.DateTime;
					break;
				case DBTypes.DateTime:
					res.SqlDbType = SqlDbType.DateTime;
					break;
				case DBTypes.ExchangeRate:
					res.SqlDbType = SqlDbType.Decimal;
					res.Precision = 10;
					res.Scale = 3;
					break;
				case DBTypes.FK:
					res.SqlDbType = SqlDbType.Int;
					break;
				case DBTypes.Float:
					res.SqlDbType = SqlDbType.Float;
					break;
				case DBTypes.Guid:
					res.SqlDbType = SqlDbType.UniqueIdentifier;
					break;
				case DBTypes.Image:
					res.SqlDbType = SqlDbType.Image;
					break;
				case DBTypes.Int:
					res.SqlDbType = SqlDbType.Int;
					break;
				case DBTypes.Number:
					res.SqlDbType = SqlDbType.Decimal;
					res.Precision = 12;
					res.Scale = 2;
					break;
				case DBTypes.Number4:
					res.SqlDbType = SqlDbType.Decimal;
					res.Precision = 10;
					res.Scale = 4;
					break;
				// Numeric is sent as Float here, while the Firebird mapping keeps it Numeric with
				// no precision set.
				case DBTypes.Numeric:
					res.SqlDbType = SqlDbType.Float;
					break;
				case DBTypes.Percent:
					res.SqlDbType = SqlDbType.Decimal;
					res.Precision = 7;
					res.Scale = 2;
					break;
				case DBTypes.Quant:
					res.SqlDbType = SqlDbType.Decimal;
					res.Precision = 8;
					res.Scale = 2;
					break;
				case DBTypes.SmallInt:
					res.SqlDbType = SqlDbType.SmallInt;
					break;
				case DBTypes.Text:
					res.SqlDbType = SqlDbType.Text;
					break;
				case DBTypes.Time:
					res.SqlDbType = SqlDbType.DateTime;
					break;
				case DBTypes.TimeStamp:
					res.SqlDbType = SqlDbType.Timestamp;
					break;
				case DBTypes.TinyInt:
					res.SqlDbType = SqlDbType.TinyInt;
					break;
				case DBTypes.VarBinary:
					res.SqlDbType = SqlDbType.VarBinary;
					break;
				case DBTypes.VarChar:
					res.SqlDbType = SqlDbType.VarChar;
					break;
			}
			// The value is assigned after the type and precision are set, and it passes through
			// the empty-string and length rules first.
			res.Value = FixParameterValueSize(aParameter);
			return res;
		}

		/// <summary>
		/// Добавить в текущий запрос параметр с типом данных для Firebird DB.
		/// </summary>
		/// <param name="aParameter">Описание параметра.</param>
		/// <returns>Объект типа FbParameter, соответствующий аргументу.</returns>
		private FbParameter CreateParameterFB(DBParameter aParameter)
		{
			FbParameter res = new FbParameter();
			res.ParameterName = '@' + aParameter.ParameterName;
			res.Size = aParameter.Size;
			// The Firebird parameter gets its value before its type; the value has already passed
			// the same empty-string and length rules as on SQL Server.
			res.Value = FixParameterValueSize(aParameter);
			switch (aParameter.Direction)
			{
				case DBParameterDirection.Input:
					res.Direction = ParameterDirection.Input;
					break;
				case DBParameterDirection.InputOutput:
					res.Direction = ParameterDirection.InputOutput;
					break;
				case DBParameterDirection.Output:
					res.Direction = ParameterDirection.Output;
					break;
				case DBParameterDirection.ReturnValue:
					res.Direction = ParameterDirection.ReturnValue;
					break;
			}
			// Unlike SQL Server, Firebird keeps Date and Time separate, maps Bit to Boolean,
			// TinyInt to SmallInt, and Image and VarBinary to Binary.
			switch (aParameter.DBType)
			{
				case DBTypes.BigInt:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.BigInt;
					break;
				case DBTypes.Binary:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Binary;
					break;
				case DBTypes.Bit:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Boolean;
					break;
				case DBTypes.Char:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Char;
					break;
				case DBTypes.Date:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Date;
					break;
				case DBTypes.DateTime:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.TimeStamp;
					break;
				case DBTypes.ExchangeRate:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					res.Precision = 10;
					res.Scale = 3;
					break;
				case DBTypes.FK:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Integer;
					break;
				case DBTypes.Float:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Float;
					break;
				case DBTypes.Guid:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Guid;
					break;
				case DBTypes.Image:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Binary;
					break;
				case DBTypes.Int:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Integer;
					break;
				case DBTypes.Number:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					res.Precision = 12;
					res.Scale = 2;
					break;
				case DBTypes.Number4:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					res.Precision = 10;
					res.Scale = 4;
					break;
				case DBTypes.Numeric:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					break;
				case DBTypes.Percent:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					res.Precision = 7;
					res.Scale = 2;
					break;
				case DBTypes.Quant:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Numeric;
					res.Precision = 8;
					res.Scale = 2;
					break;
				case DBTypes.SmallInt:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.SmallInt;
					break;
				case DBTypes.Text:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Text;
					break;
				case DBTypes.Time:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Time;
					break;
				case DBTypes.TimeStamp:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.TimeStamp;
					break;
				case DBTypes.TinyInt:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.SmallInt;
					break;
				case DBTypes.VarBinary:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.Binary;
					break;
				case DBTypes.VarChar:
					res.FbDbType = global::FirebirdSql.Data.FirebirdClient.FbDbType.VarChar;
					break;
			}
			return res;
		}

		/// <summary>
		/// Provider parameters are cleared first so repeated executions do not add duplicates. They
		/// are then added in collection order, so provider index i matches Parameters[i], which
		/// ProcessOutputParams relies on.
		/// </summary>
		private void CreateParameters()
		{
			// Создать параметры запроса
			switch (Connection.Platform)
			{
				case DBPlatform.MSSQL:
					commandContext.mssql.Parameters.Clear();
					break;
				case DBPlatform.FB:
					commandContext.fb.Parameters.Clear();
					break;
			}
			for (int i = 0; i < Parameters.Count; i++)
			{
				DBParameter prm = Parameters[i];
				switch (Connection.Platform)
				{
					case DBPlatform.MSSQL:
						commandContext.mssql.Parameters.Add(CreateParameterMSSQL(prm));
						break;
					case DBPlatform.FB:
						commandContext.fb.Parameters.Add(CreateParameterFB(prm));
						break;
				}
			}
		}


		/// <summary>
		/// Rewrites parameter markers in the command text: "::" becomes a literal ':' and any other
		/// ':' becomes the platform's parameter tag. "::" is tested first so the first colon of a
		/// pair is not taken as a marker; "a::b" yields "a:b".
		/// </summary>
		private class CommandParamTagsProcessor : DBCommandTextProcessor
		{
			private DBQuery query;

			public CommandParamTagsProcessor(DBQuery aQuery)
			{
				query = aQuery;
			}

			protected override void ProcessChar(char aCurrentChar)
			{
				if (IsSequence("::", false))
				{
					ReplaceText("::", ":", true);
					return;
				}
				if (IsSequence(':', false))
				{
					ReplaceText(':', DBConsts.ParameterTagByPlatform(query.Connection.Platform), true);
					return;
				}
				NextChar();
			}
		}

		/// <summary>
		/// Replaces each "%%name" with the macro's text, looked up through DBMacros.Global together
		/// with the query's and the connection's macro collections. A name that cannot be read
		/// raises ArgumentException with the text position.
		/// </summary>
		private class CommandMacrosProcessor : DBCommandTextProcessor
		{
			private DBQuery query;

			public CommandMacrosProcessor(DBQuery aQuery)
			{
				query = aQuery;
			}

			protected override void ProcessChar(char aCurrentChar)
			{
				if (IsSequence("%%", false))
				{
					string macroName = null;
					if (!GetKeyword("%%".Length, false, ref macroName))
						throw new ArgumentException(string.Format("Invalid macro name at {0}", TextPosition()));
					// Any name beginning "dbo." is looked up as "dbo.", and the replaced length is
					// computed from that shortened name, so for "%%dbo.Orders" only the six
					// characters "%%dbo." are replaced and "Orders" stays.
					if (macroName.StartsWith("dbo."))
						macroName = "dbo.";
					string macroText = DBMacros.Global.GetMacroWithLocal(macroName, query.Macros, query.Connection.ConnectionMacros);
					// The last ReplaceText argument is cleared exactly when the substituted text
					// itself contains "%%", as with a macro whose text refers to another macro.
					bool recursive = macroText.IndexOf("%%") >= 0;
					ReplaceText("%%".Length+macroName.Length, macroText, !recursive);
					return;
				}
				NextChar();
			}
		}


		/// <summary>
		/// Builds the provider parameters, then the final text, logs it and binds the transaction.
		/// Each Execute method calls this immediately before running the command.
		/// </summary>
		private void PrepareCommandAndParams()
		{
			CreateParameters();

			DBCommandTextProcessor commandProcesser = new CommandParamTagsProcessor(this);
			string resStr = commandProcesser.ProcessCommand(CommandText);

			// Macros are expanded after the parameter markers, so colons inside macro text are
			// never turned into parameter tags.
			commandProcesser = new CommandMacrosProcessor(this);
			resStr = commandProcesser.ProcessCommand(resStr);

			// сохранить запрос в истории
			ReportHistory(resStr, Parameters.ParametersListAsText());
			
			// The logged text and the executed text are the same string.
			commandContext.common.CommandText = resStr;
			// Binds whatever transaction the connection holds at this moment, so queries run
			// inside an ExecuteInTransaction delegate join that transaction.
			commandContext.common.Transaction = Connection.TransactionContext.common;
			// Any other command type leaves the command's previous setting unchanged.
			switch (CommandType)
			{
				case DBQueryCommandType.Text:
					commandContext.common.CommandType = System.Data.CommandType.Text;
					break;
				case DBQueryCommandType.StoredProcedure:
					commandContext.common.CommandType = System.Data.CommandType.StoredProcedure;
					break;
			}
		}

		/// <summary>
		/// Обработать выходные параметры
		/// </summary>
		private void ProcessOutputParams()
		{
			// Relies on Parameters being unchanged since PrepareCommandAndParams, because values
			// are matched by index, not name; Input parameters are never overwritten.
			for (int i = 0; i < Parameters.Count; i++)
			{
				DBParameter prmNet = Parameters[i];
				if (prmNet.Direction == DBParameterDirection.InputOutput || 
					prmNet.Direction == DBParameterDirection.Output ||
					prmNet.Direction == DBParameterDirection.ReturnValue)
				{
					switch (Connection.Platform)
					{
						case DBPlatform.MSSQL:
							prmNet.Value = commandContext.mssql.Parameters[i].Value;
							break;
						case DBPlatform.FB:
							prmNet.Value = commandContext.fb.Parameters[i].Value;
							break;
					}
				}
			}
		}

		#endregion PARAMETERS


		/// <summary>
		/// Trims trailing line breaks from both parts and joins them with one blank line. For
		/// example, "SELECT 1\r\n" and "id: 5\r\n" are logged as "SELECT 1", a blank line, then
		/// "id: 5".
		/// </summary>
		protected virtual void ReportHistory(string aCommandText, string aParametersText)
		{
			ApplicationLog.AddSqlHistory(string.Format("{0}\r\n\r\n{1}", aCommandText.TrimEnd('\r', '\n'), aParametersText.TrimEnd('\r', '\n')));
		}

		/// <summary>
		/// Сбросить состояние запроса.
		/// </summary>
		public virtual void Clear()
		{
			// Resets the query to an empty Text command with no macros or parameters, both in this
			// object and in the underlying provider command.
			CommandText = "";
			CommandType = DBQueryCommandType.Text;
			Macros.Clear();
			Parameters.Clear();
			commandContext.common.CommandText = "";
			commandContext.common.Parameters.Clear();
		}

		/// <summary>
		/// Выполнить запрос.
		/// </summary>
		public void Execute()
		{
			// The connection is closed in finally only if this call opened it, even when execution
			// throws.
			bool connectedOnStart = connection.IsOpen();
			if (!connectedOnStart)
				connection.Connect(); 
			try
			{
				PrepareCommandAndParams();
				commandContext.common.ExecuteNonQuery();
				ProcessOutputParams();
			}
			finally
			{
				if (!connectedOnStart)
					connection.Disconnect();
			}
		}


		/// <summary>
		/// Выполнить запрос с записью результата во внешнюю DataTable.
		/// </summary>
		/// <param name="aDataTable">Таблица с результатом запроса.</param>
		/// <returns>Количество записей в результате запроса.</returns>
		public int ExecuteDataTable(DataTable aDataTable)
		{
			// By default the existing columns are kept and the existing rows are cleared.
			return ExecuteDataTable(aDataTable, true, false);
		}


		/// <summary>
		/// Выполнить запрос с записью результата во внешнюю DataTable.
		/// </summary>
		/// <param name="aDataTable">Таблица с результатом запроса.</param>
		/// <param name="aKeepColumns">Признак сохранения существующих колонок aDataTable при получении результата запроса.</param>
		/// <param name="aKeepData">Признак сохранения данных aDataTable при получении результата запроса.</param>
		/// <returns>Количество записей в результате запроса.</returns>
		public int ExecuteDataTable(DataTable aDataTable, bool aKeepColumns, bool aKeepData)
		{
			bool connectedOnStart = connection.IsOpen();
			if (!connectedOnStart)
				connection.Connect(); 
			try
			{
				using (IDataReader dr = ExecuteReader())
				{
					try
					{
						if (!aKeepData)
							aDataTable.Clear();
						if (!aKeepColumns)
						{
							// The primary key is reset before the columns are removed, because
							// columns that belong to the key constraint cannot be removed while it
							// exists.
							aDataTable.PrimaryKey = null;
							aDataTable.Columns.Clear();
						}
						DBUtils.FillDataTable(dr, aDataTable, true);
						// Counts every row in the table, so with aKeepData true rows kept from
						// before are included; for example, 3 kept rows and 5 read give 8.
						return aDataTable.Rows.Count;
					}
					finally
					{
						// The reader is closed before ProcessOutputParams runs again, even if
						// filling the table fails.
						dr.Close();
						// Output parameters are read again once the reader is closed, when SQL Server sets them.
						ProcessOutputParams();
					}
				}
			}
			finally
			{
				if (!connectedOnStart)
					connection.Disconnect();
			}
		}


		/// <summary>
		/// Выполнить запрос, возвращающий набор данных.
		/// </summary>
		/// <returns>Набор данных результата запроса.</returns>
		public IDataReader ExecuteReader()
		{
			// Opens no connection itself, so the connection must already be open; ExecuteDataTable
			// opens it around this call. The returned reader must be closed by the caller.
			PrepareCommandAndParams();
			IDataReader result = commandContext.common.ExecuteReader();
			ProcessOutputParams();
			return result;
		}


		/// <summary>
		/// Выполнить запрос, возвращающий результат в виде скалярного значения.
		/// </summary>
		/// <returns>Результат запроса, приведённый в server-independent типу данных .Net.</returns>
		public object ExecuteScalar()
		{
			// Same open-and-close rule as Execute; output parameters are copied back before the
			// result is returned.
			bool connectedOnStart = connection.IsOpen();
			if (!connectedOnStart)
				connection.Connect(); 
			try
			{
				PrepareCommandAndParams();
				object result = commandContext.common.ExecuteScalar();
				ProcessOutputParams();
				return result;
			}
			finally
			{
				if (!connectedOnStart)
					connection.Disconnect();
			}
		}


		public void ExecuteInTransaction(DBQueryExecute aExecute)
		{
			// Uses the default isolation level and one attempt, so a deadlock is rethrown without
			// a retry.
			ExecuteInTransaction(IsolationLevel.Unspecified, 1, aExecute);
		}

		public void ExecuteInTransaction(IsolationLevel aIsolationLevel, DBQueryExecute aExecute)
		{
			ExecuteInTransaction(aIsolationLevel, 1, aExecute);
		}


		/// <summary>
		/// Выполнить действия последовательности выполнения в транзакции.
		/// </summary>
		/// <param name="aIsolationLevel">Уровень изоляции транзакции.</param>
		/// <param name="aAttemptRepeatCount">Количество повторений транзакции при возникновении ошибки блокировки.</param>
		/// <param name="aExecute">Последовательность выполнения.</param>
		public void ExecuteInTransaction(IsolationLevel aIsolationLevel, int aAttemptRepeatCount, DBQueryExecute aExecute)
		{
			// The delegate is checked before any connection is opened.
			if (aExecute == null)
				throw new ArgumentNullException("aExecuteDelegate", "ExecuteInTransaction");

			bool connectedOnStart = connection.IsOpen();
			if (!connectedOnStart)
				connection.Connect(); 
			try
			{
				bool repeat = false;
				int attempt = 1;
				// Транзакция
				do
				{
					// Unspecified selects the BeginTransation overload without a level, leaving
					// the isolation choice to the connection.
					if (aIsolationLevel == IsolationLevel.Unspecified)
						connection.BeginTransation();
					else
						connection.BeginTransation(aIsolationLevel);
					try
					{
						aExecute();
						connection.CommitTransaction();
						break;
					}
					catch (Exception e)
					{
						// Every failure rolls back first, so a retry always starts with a fresh
						// transaction.
						connection.RollbackTransaction();

						// Only a deadlock is retried. With aAttemptRepeatCount 3, the first two
						// deadlocks log attempts 2 and 3 and wait 100 ms each; a third deadlock
						// makes attempt 4, which exceeds 3, so it is rethrown. Other exceptions
						// are rethrown at once.
						if (connection.CheckException(e, DBConnection.DBQueryErrorCodes.Deadlock))
						{
							repeat = true;
							attempt++;
							if (attempt <= aAttemptRepeatCount)
							{
								ApplicationLog.Log(string.Format("Repeating transaction, attempt {0}", attempt));
								Thread.Sleep(100);
								continue;
							}
						}
						throw;
					}
				}
				while (repeat);
			}
			finally
			{
				if (!connectedOnStart)
					connection.Disconnect();
			}
		}


		/// <summary>
		/// Выполнить действия последовательности выполнения на основе установленного соединения.
		/// </summary>
		/// <param name="aExecute">Последовательность выполнения.</param>
		public void Execute(DBQueryExecute aExecute)
		{
			// Runs the delegate on an open connection without a transaction, using the same
			// open-and-close rule as the other Execute methods.
			if (aExecute == null)
				throw new ArgumentNullException("Execute");
			bool connectedOnStart = connection.IsOpen();
			if (!connectedOnStart)
				connection.Connect();
			try
			{
				aExecute();
			}
			finally
			{
				if (!connectedOnStart)
					connection.Disconnect();
			}
		}


		#region SQL

		/// <summary>
		/// Текст SQL-запроса.
		/// </summary>
		public string CommandText
		{
			get { return commandText; }
			// Stored as written, with ':' markers and '%%' macros; rewriting happens only at
			// execution, so the property keeps the raw text.
			set { commandText = value; }
		}

		/// <summary>
		/// Тип запроса (текст или вызов хранимой процедуры).
		/// </summary>
		public DBQueryCommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		/// <summary>
		/// Fixed at construction; the platform here decides which command and parameter types are
		/// used.
		/// </summary>
		public DBConnection Connection
		{
			get { return connection; }
		}

		/// <summary>
		/// Query-level macros, passed to the macro lookup on every execution; Clear empties them.
		/// </summary>
		public DBMacrosCollection Macros
		{
			get { return macros; }
		}

		/// <summary>
		/// Read at every execution to rebuild provider parameters; output values are written back
		/// into these objects.
		/// </summary>
		public DBParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int Timeout
		{
			// Reads and writes the provider command directly, so a change applies to every later
			// execution of this query.
			get { return commandContext.common.CommandTimeout; }
			set { commandContext.common.CommandTimeout = value; }
		}
		#endregion
		#region MISC

		/// <summary>
		/// Освобождение выделяемых в процессе работы ресурсов.
		/// </summary>
		public void Dispose()
		{
			// Clear runs first because it still uses the command; afterwards all references are
			// set to null.
			Clear();

			if (commandContext.common != null)
				if (commandContext.common != null)
					commandContext.common.Dispose();
			commandContext.common = null;
			commandContext.mssql = null;
			commandContext.fb = null;
			parameters = null;
			macros = null;
			connection = null;
		}

		#endregion
	}
}
