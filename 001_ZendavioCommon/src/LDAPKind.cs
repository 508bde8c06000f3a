namespace Zendavio.Common
{
	/// <summary>
	/// Summary description for LDAPKind.
	/// </summary>
	public enum LDAPKind
	{
		/// <summary>
		/// None is 0, so an unassigned LDAPKind value means None.
		/// </summary>
		None = 0,
		Local = 1,
		Novell = 2,
		AD = 3
	}
}
