using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// The types of the application domain (or of the given assembly) that carry an attribute;
	/// each type found is handed to AddType once.
	/// </summary>
	public class DomainAttributeTypesList : List<Type>
	{
		private readonly Type fAttributeType;
		private readonly bool fInherit;
		private readonly List<Assembly> fScanned = new List<Assembly>();

		public DomainAttributeTypesList(Type aAttributeType, bool aInherit)
		{
			fAttributeType = aAttributeType;
			fInherit = aInherit;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				if (!asm.IsDynamic)
					ScanTypes(asm, true);
		}

		public DomainAttributeTypesList(Type aAttributeType, bool aInherit, Assembly aAssembly)
		{
			fAttributeType = aAttributeType;
			fInherit = aInherit;
			ScanTypes(aAssembly, true);
		}

		/// <summary>
		/// Adds the types of aAssembly that carry the attribute; with aSkipScanned an assembly
		/// already scanned is left alone.
		/// </summary>
		protected void ScanTypes(Assembly aAssembly, bool aSkipScanned)
		{
			if (aSkipScanned && fScanned.Contains(aAssembly))
				return;
			fScanned.Add(aAssembly);
			Type[] types;
			try
			{
				types = aAssembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			foreach (Type type in types)
				if (type != null && type.IsDefined(fAttributeType, fInherit) && !Contains(type))
					AddType(type);
		}

		protected virtual void AddType(Type aNewType)
		{
			Add(aNewType);
		}
	}
}
