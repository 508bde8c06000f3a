/*
 * Declares two fixed identifier strings and an Initialize method that hands this assembly to
 * ModuleResources.CreateDBMacros.
 */
using System.Reflection;

using Zendavio.Common.Data;

namespace Zendavio.SQL.Calroren
{
	[ModuleType("CalrorenCommons")]
	public sealed class PhoboCommons
	{
		public const string 		cs_sqlVersion = "Calroren";
		public const string 		cs_hdbHeliosDB = "Helios001";

		public static void Initialize()
		{
			// GetExecutingAssembly returns the assembly holding this code.
			ModuleResources.CreateDBMacros(Assembly.GetExecutingAssembly());
		}

	}
}
