/*
 * Declares two attributes: one for classes and enums, with an optional resource prefix that is
 * null when omitted, and one for fields, with a required flag and an optional settable macro name.
 */
using global::System;

namespace Zendavio.Common.Data
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum)]
	public sealed class ModuleTypeAttribute : Attribute
	{
		public readonly string ResourcePrefix;

		public ModuleTypeAttribute()
		{
			this.ResourcePrefix = null;
		}

		public ModuleTypeAttribute(string aResourcePrefix)
		{
			this.ResourcePrefix = aResourcePrefix;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ModuleTypeDBMacroAttribute : Attribute
	{
		public readonly bool GenerateMacro;
		public string MacroName;

		public ModuleTypeDBMacroAttribute(bool aGenerateMacro)
		{
			this.GenerateMacro = aGenerateMacro;
		}
	}
}
