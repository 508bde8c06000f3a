using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zendavio.Common.BusLa
{
	public static class SerializableObjectCloner
	{
		/// <summary>Clones an existing object by creating an exact value copy.</summary>
		/// <param name="aExistingObject">The object to create a clone of.</param>
		/// <returns>The exact value copy of the object passed in.</returns>
		public static Object Clone(Object aExistingObject)
		{
			using (MemoryStream lMemoryStream = new MemoryStream())
			{
				BinaryFormatter lFormatter = new BinaryFormatter();
				lFormatter.Serialize(lMemoryStream, aExistingObject);
				// The stream is rewound so deserialization reads from the start of what was just
				// written.
				lMemoryStream.Seek(0, SeekOrigin.Begin);
				return lFormatter.Deserialize(lMemoryStream);
			}
		}
	}
}
