/*
 * Declares one member that returns macro data as a Hashtable.
 */
using System.Collections;

namespace Zendavio.Common.Data
{
	public interface IMacrosData
	{
		Hashtable MacrosData();
	}
}
