namespace Zendavio.Common.Data
{
	/// <summary>
	/// Types of parameter usually used in stored procedures
	/// </summary>
	public enum DBParameterDirection
	{
		Input,
		Output,
		InputOutput,
		ReturnValue
	}

	/// <summary>
	/// Database platform used in particular database
	/// </summary>
	public enum DBPlatform
	{
		/// <summary>
		/// FindScript and the hotfix classes switch on these values. A new platform needs its own
		/// script table and branches there.
		/// </summary>
		MSSQL,
		Oracle,
		FB
	}

	/// <summary>
	/// Kinds of error that DBConnection.CheckException recognises; callers pass the number.
	/// </summary>
	public enum DBErrorType
	{
		UpdateConflict = 1,
		Timeout = 2,
		UserException = 3
	}

	/// <summary>
	/// Query command type
	/// </summary>
	public enum DBQueryCommandType
	{
		Text,
		StoredProcedure
	}

	/// <summary>
	/// Comparision types used for seach queries
	/// </summary>
	public enum DBSearchSensitivity
	{
		Default,
		CaseSensitiveAccentSensitive,
		CaseInsensitiveAccentSensitive,
		CaseInsensitiveAccentInsensitive
	}

	/// <summary>
	/// Standard types used in Robo
	/// </summary>
	public enum DBTypes
	{ 
		FK,
		Guid, 
		Percent, 
		Number, 
		Quant, 
		Number4, 
		Number3, 
		ExchangeRate, 
		BigInt, 
		Int, 
		SmallInt, 
		TinyInt, 
		Bit, 
		Numeric, 
		Date, 
		DateTime, 
		Time, 
		Float, 
		Char, 
		VarChar, 
		Binary, 
		VarBinary, 
		Text, 
		Image,
		NText,
		NVarchar,
		TimeStamp,
		LargeInt = BigInt,
		dbtInt = Int
	}

	/// <summary>
	/// Раширенные варианты операций фильтрации
	/// </summary>
	public enum enFilterOperators 
	{
		NotSet,
		Equals,

		GreaterThan,
		GreaterOrEquals,
		LessThan,
		LessOrEquals,

		Between,
		/// <summary>
		/// Под этой операцией полагается комбо-фильтрация, когда в зависимости от типа поля фильтруется со списком или между числами 
		/// </summary>
		In, 

		/// <summary>
		/// Используется для текстовых полей: звездочки с двух сторон
		/// </summary>
		Contains, 
		/// <summary>
		/// Используется для текстовых полей: звездочка справа
		/// </summary>
		BeginsWith, 
		/// <summary>
		/// Используется для текстовых полей: звездочка слева
		/// </summary>
		EndsWith,
		/// <summary>
		/// Поиск пустой строки или null
		/// </summary>
		IsNull
	}
}
