using System;
using System.Collections;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Коллекция макросов SQL-запроса.
	/// </summary>
	public class DBMacrosCollection : MarshalByRefObject, IMacrosData
	{
		/// <summary>
		/// Хранилище макросов.
		/// </summary>
		private Hashtable macros = new Hashtable();


		/// <summary>
		/// Сбросить состояние коллекции.
		/// </summary>
		public void Clear()
		{
			macros.Clear();
		}

		/// <summary>
		/// Вернуть коллекцию макросов.
		/// </summary>
		/// <returns>Коллекция.</returns>
		public Hashtable MacrosData()
		{
			return macros;
		}

		/// <summary>
		/// Доступ к макросу по его названию.
		/// </summary>
		/// <param name="aName">Название макроса.</param>
		/// <returns>Текст подстановки.</returns>
		public string this[string aName]
		{
			get { return (string)macros[aName]; }
			// A null value throws here, so a macro cannot be set to null.
			set { macros[aName] = value.ToString(); }
		}
	}
}
