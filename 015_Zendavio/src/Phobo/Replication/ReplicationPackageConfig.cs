using System;
using System.Xml.Serialization;

namespace Zendavio.Phobo.Replication
{
	/// <summary>
	/// ReplicationPackage.xml of a data package: the database version it was made from and its
	/// tables, each dumped by a named script into DataTables/FileName.
	/// </summary>
	[XmlRoot("ReplicationPackageConfig")]
	public class ReplicationPackageConfig
	{
		[XmlAttribute]
		public int Version;

		[XmlIgnore]
		public bool VersionSpecified;

		[XmlArrayItem("DataTable")]
		public ReplicationPackageConfigDataTable[] DataTables;
	}

	public class ReplicationPackageConfigDataTable
	{
		[XmlAttribute]
		public string Name;

		[XmlAttribute]
		public string PrimaryKey;

		[XmlAttribute]
		public string FileName;

		[XmlAttribute]
		public string ScriptName;

		[XmlAttribute]
		public string FakeIdentity;

		[XmlAttribute]
		public bool WithDelete;

		[XmlAttribute]
		public string DeleteCondition;
	}
}
