/*
 * Serves localized strings for enums marked with ModuleTypeAttribute and generates global DB
 * macros from their members. Resource managers are cached per resource name in a static table, and
 * the same lock guards that table and the one-time creation of the enum list. CreateDBMacros
 * creates that list once, either without an assembly or for a given one, and later calls add more
 * assemblies.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;


namespace Zendavio.Common.Data
{
	public sealed class ModuleResources
	{
		private static Hashtable resourceManagers = new Hashtable();
		private static ModuleResourceEnums enumsList;

		public ModuleResources()
		{
		}

		/// <summary>
		/// Throws ArgumentException if the enum type has no ModuleTypeAttribute.
		/// </summary>
		private static ResourceManager FindResourceManager(object aEnum)
		{
			Type enumType = aEnum.GetType();
			object[] enumAttributes = enumType.GetCustomAttributes(typeof(ModuleTypeAttribute), false);
			if (enumAttributes.Length == 0)
				throw new ArgumentException(string.Format("Enum {0} does not have module resource", enumType.FullName));
			ModuleTypeAttribute moduleTypeAttribute = (ModuleTypeAttribute)enumAttributes[0];
			// The resource base name is the assembly name, then "include", then the attribute
			// prefix followed by "Strings".
			string resName = string.Format("{0}.include.{1}Strings", enumType.Assembly.GetName().Name, moduleTypeAttribute.ResourcePrefix);
			object result;
			// Creation is done under the lock so that two threads cannot add the same name twice.
			lock (resourceManagers)
			{
				result = resourceManagers[resName];
				if (result == null)
				{
					result = new ResourceManager(resName, enumType.Assembly);
					resourceManagers.Add(resName, result);
				}
			}
			return (ResourceManager)result;
		}

		public static void CreateDBMacros()
		{
			lock (resourceManagers)
				if (enumsList == null)
					enumsList = new ModuleResourceEnums();
		}

		public static void CreateDBMacros(Assembly aAssembly)
		{
			lock (resourceManagers)
				if (enumsList == null)
					enumsList = new ModuleResourceEnums(aAssembly);
				else
					enumsList.AddAssembly(aAssembly);
		}

		private class ModuleResourceEnums : DomainAttributeTypesList
		{
			public ModuleResourceEnums() : base(typeof(ModuleTypeAttribute), false)
			{
			}

			public ModuleResourceEnums(Assembly aAssembly) : base(typeof(ModuleTypeAttribute), false, aAssembly)
			{
			}

			private void AddEnumMacros(Type aNewType)
			{
				// Accepts enums and sealed classes; any other type carrying ModuleTypeAttribute
				// raises InvalidOperationException.
				if (!aNewType.IsEnum && (!aNewType.IsSealed || !aNewType.IsSubclassOf(typeof(object))))
					throw new InvalidOperationException(string.Format("Invalid usage of ModuleTypeAttribute for type {0}", aNewType.FullName));
				FieldInfo[] fields = aNewType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
				foreach (var enumMemberInfo in fields)
				{
					string enumName = enumMemberInfo.Name;
					object[] enumAttribs = enumMemberInfo.GetCustomAttributes(typeof(ModuleTypeDBMacroAttribute), false);
					// A ModuleTypeDBMacroAttribute can suppress a member with GenerateMacro false
					// or rename it through MacroName.
					if (enumAttribs.Length == 1)
					{
						ModuleTypeDBMacroAttribute enumAttrib = (ModuleTypeDBMacroAttribute)enumAttribs[0];
						if (!enumAttrib.GenerateMacro)
							continue;
						if (enumAttrib.MacroName != null)
							enumName = enumAttrib.MacroName;
					}
					object enumValue;
					// Enum members are stored as their number in decimal text, so a member with
					// value 3 gives "3"; class fields keep their raw value.
					if (aNewType.IsEnum)
						enumValue = ((Enum)enumMemberInfo.GetValue(aNewType)).ToString("d");
					else
						enumValue = enumMemberInfo.GetValue(aNewType);
					// Each macro name is the member name with a '_' prefix, so member Active
					// becomes macro "_Active".
					DBMacros.Global.Add('_'+enumName, enumValue);
				}
			}

			public void AddAssembly(Assembly aAssembly)
			{
				ScanTypes(aAssembly, true);
			}

			protected override void AddType(Type aNewType)
			{
				AddEnumMacros(aNewType);
			}
		}

		public static string ResourceString(Enum aEnum)
		{
			ResourceManager rm = FindResourceManager(aEnum);
			// The key drops the first two characters of the enum type name; for type XyState and
			// member Open the key is "State.Open". If the key is missing, ResourceManager returns
			// null.
			string resName = string.Format("{0}.{1}", aEnum.GetType().Name.Remove(0, 2), aEnum.ToString());
			string result = rm.GetString(resName);
			return result;
		}
	}
}
