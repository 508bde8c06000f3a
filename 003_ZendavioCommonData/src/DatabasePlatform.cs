/*
 * Holds two small platform types: an attribute that tags a class, enum, property or field with a
 * DBPlatform, and an exception whose message names a database platform that is not supported.
 */
using System;

#region IMPORT PUBLIC ATTRIBUTES INFO

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Атрибут соединения с сервером БД.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Enum | System.AttributeTargets.Property | System.AttributeTargets.Field)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DatabasePlatformAttribute : System.Attribute
	{
		public readonly DBPlatform Platform;

		public DatabasePlatformAttribute(DBPlatform aPlatform)
		{
			Platform = aPlatform;
		}
	}
}
#endregion region IMPORT PUBLIC ATTRIBUTES INFO

namespace Zendavio.Common.Data
{
	/// <summary>
	/// Неподдерживаемая платформа БД.
	/// </summary>
	public class DBPlatformNotSupportedException : Exception
	{
		/// <summary>
		/// The message includes the platform's enum name, so an FB value is reported as "Database
		/// platform FB not supported."
		/// </summary>
		public DBPlatformNotSupportedException(DBPlatform aPlatform) : base(string.Format("Database platform {0} not supported.", aPlatform))
		{
		}
	}
}
