/*
 * Declares the script tables DBScriptList reads by name; CommonScripts is searched before the
 * table matching its Platform.
 */
namespace Zendavio.Common.Data
{
	#region IDBScriptList
	/// <summary>
	/// Script table interface
	/// </summary>
	public interface IDBScriptListData
	{
		System.Collections.Hashtable CommonScripts();
		System.Collections.Hashtable MSSQLScripts();
		System.Collections.Hashtable OracleScripts();
		System.Collections.Hashtable FBScripts();
	}
	#endregion
}
