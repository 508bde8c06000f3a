using System;
using System.Collections;
using System.Text;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Коллекция параметров SQL-запроса.
	/// </summary>
	public class DBParameterCollection : MarshalByRefObject
	{
		/// <summary>
		/// This may be null; only the overloads that look up a field type require it.
		/// </summary>
		private DBDatabaseDescription description = null;
		private ArrayList parameters = new ArrayList();

		public DBParameterCollection(DBDatabaseDescription aDescription)
		{
			description = aDescription;
		}

		private void CheckDatabaseDescriptionAvailable()
		{
			if (description == null)
				throw new InvalidOperationException("Database description is not asssigned for this connection");
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр.
		/// </summary>
		/// <param name="aParameter">Параметр запроса.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public int Add(DBParameter aParameter)
		{
			return parameters.Add(aParameter);
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aDBType">Явное указание типа данных.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, DBTypes aDBType, object aValue)
		{
			DBParameter prm = new DBParameter(aParameterName, aDBType, DBParameterDirection.Input, aValue);
			parameters.Add(prm);
			return prm;
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aDBType">Явное указание типа данных.</param>
		/// <param name="aDirection">Направление параметра.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, DBTypes aDBType, DBParameterDirection aDirection, object aValue)
		{
			DBParameter prm = new DBParameter(aParameterName, aDBType, aDirection, aValue);
			parameters.Add(prm);
			return prm;
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aDBType">Явное указание типа данных.</param>
		/// <param name="aDirection">Направление параметра.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <param name="aSize">Размер данных.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, DBTypes aDBType, DBParameterDirection aDirection, object aValue, int aSize)
		{
			DBParameter prm = new DBParameter(aParameterName, aDBType, aDirection, aValue, aSize);
			parameters.Add(prm);
			return prm;
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aFieldName">Название поля-прототипа, тип данных, размер и точность которого будут скопированы.</param>
		/// <param name="aDirection">Направление параметра.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, string aFieldName, DBParameterDirection aDirection, object aValue)
		{
			CheckDatabaseDescriptionAvailable();
			// The field's type and size are copied from the database description; the lookup is by
			// field name.
			DBFieldStructure FieldDescription = description[aFieldName];
			DBParameter prm = new DBParameter(aParameterName, FieldDescription.FieldType, aDirection, aValue, FieldDescription.FieldSize);
			parameters.Add(prm);
			return prm;
		}


		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр, тип которого определяется по имени параметра.
		/// Предварительно для коллекции должна быть установлена структура таблицы БД.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aDirection">Направление параметра.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, DBParameterDirection aDirection, object aValue)
		{
			// The parameter name is also used as the field name for the type lookup.
			return Add(aParameterName, aParameterName, aDirection, aValue);
		}

		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр, тип которого определяется по имени параметра.
		/// Предварительно для коллекции должна быть установлена структура таблицы БД.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, object aValue)
		{
			return Add(aParameterName, aParameterName, DBParameterDirection.Input, aValue);
		}


		/// <summary>
		/// Добавить в коллекцию вновь созданный параметр, тип которого определяется по имени поля.
		/// </summary>
		/// <param name="aParameterName">Имя параметра.</param>
		/// <param name="aFieldName">Название поля-прототипа, тип данных, размер и точность которого будут скопированы.</param>
		/// <param name="aValue">Значение параметра.</param>
		/// <returns>Index параметра в коллекции.</returns>
		public DBParameter Add(string aParameterName, string aFieldName, object aValue)
		{
			return Add(aParameterName, aFieldName, DBParameterDirection.Input, aValue);
		}

		/// <summary>
		/// Сбросить состояние коллекции.
		/// </summary>
		public void Clear()
		{
			parameters.Clear();
		}

		/// <summary>
		/// Количество параметров в коллекции.
		/// </summary>
		public int Count
		{
			get { return parameters.Count; }
		}

		/// <summary>
		/// Доступ к параметру по имени параметра.
		/// </summary>
		/// <param name="name">Имя параметра.</param>
		/// <returns>Параметр запроса.</returns>
		public DBParameter this[string name]
		{
			get
			{
				// A linear search; when names repeat, the first match wins and null is returned if
				// there is none.
				foreach (DBParameter prm in parameters)
					if (prm.ParameterName == name)
						return prm;
				return null;
			}
		}

		/// <summary>
		/// Доступ к параметру по его индексу в коллекции.
		/// </summary>
		/// <param name="index">Индекс параметра в коллекции.</param>
		/// <returns>Параметр запроса.</returns>
		public DBParameter this[int index]
		{
			get { return (DBParameter)parameters[index]; }
		}

		/// <summary>
		/// Получить текст со список параметров и их значений (для лога).
		/// </summary>
		/// <returns></returns>
		public string ParametersListAsText()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DBParameter prm in parameters)
			{
				// A null value is shown as "<NULL>"; DBNull prints its own ToString text.
				sb.AppendFormat("{0}: {1}\r\n", prm.ParameterName, prm.Value == null ? "<NULL>" : prm.Value.ToString()); 
			}
			return sb.ToString();
		}

		public string StringFIELDS()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DBParameter prm in parameters)
			{
				if (sb.Length > 0)
					sb.Append(",");
				sb.Append(prm.ParameterName);
			}
			return sb.ToString();
		}

		public string StringSET()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DBParameter prm in parameters)
			{
				if (sb.Length > 0)
					sb.Append(",");
				// Builds "A=:A,B=:B"; the colons are later turned into platform tags.
				sb.AppendFormat("{0}={1}{0}", prm.ParameterName, ':');
			}
			return sb.ToString();
		}

		public string StringVALUES()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DBParameter prm in parameters)
			{
				if (sb.Length > 0)
					sb.Append(",");
				// Builds ":A,:B" in parameter order, to pair with StringFIELDS.
				sb.Append(':'+prm.ParameterName);
			}
			return sb.ToString();
		}
	}
}
