/*
 * Describes one provider-independent query parameter: its name, DBTypes type, direction, value and
 * size. DBQuery turns it into a SQL Server or Firebird parameter before execution and writes
 * output values back into Value afterwards.
 */
using System;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Представляет объект параметра запроса к БД.
	/// </summary>
	public class DBParameter : MarshalByRefObject, ICloneable
	{
		private DBTypes dbType;
		private DBParameterDirection direction;
		private string parameterName;
		private int size;
		private object value_;

		public DBParameter(string aParameterName, DBTypes aDBType, DBParameterDirection aDirection, object aValue)
		{
			ParameterName = aParameterName;
			DBType = aDBType;
			Direction = aDirection;
			Value = aValue;
		}

		/// <summary>
		/// Use this overload for sized text or binary data; the four-argument constructor leaves
		/// Size at 0, which DBQuery treats as no limit when it truncates text.
		/// </summary>
		public DBParameter(string aParameterName, DBTypes aDBType, DBParameterDirection aDirection, object aValue, int aSize)
		{
			ParameterName = aParameterName;
			DBType = aDBType;
			Direction = aDirection;
			Value = aValue;
			Size = aSize;
		}

		/// <summary>
		/// Record-независимое описание типа данных.
		/// </summary>
		public DBTypes DBType
		{
			get { return dbType; }
			set { dbType = value; }
		}

		/// <summary>
		/// Направление передачи.
		/// </summary>
		public DBParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		/// <summary>
		/// Название параметра.
		/// </summary>
		public string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value; }
		}

		/// <summary>
		/// Размер данных.
		/// </summary>
		public int Size
		{
			get { return size; }
			// Negative sizes are stored as 0, so Size = -5 reads back as 0 and switches off text
			// truncation.
			set { size = value < 0 ? 0 : value; }
		}

		/// <summary>
		/// Значение параметра.
		/// </summary>
		public object Value
		{
			get { return value_; }
			set { value_ = value; }
		}

		public object Clone()
		{
			// Builds a new parameter from the same five settings; Value is shared by reference,
			// not copied.
			return new DBParameter(ParameterName, DBType, Direction, Value, Size);
		}
	}
}
