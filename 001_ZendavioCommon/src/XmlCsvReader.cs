using System;
using System.Collections.Specialized;
using System.Xml;
using System.IO;

namespace Zendavio.Common
{
	/// <summary>
	/// implementation of Comma Separated Value format using XML vocabulary defined as:
	/// csv_document := line*
	/// line := item*
	/// item := string
	/// a line may instead carry its values as attributes named item0, item1, ...
	/// where the number is the index of the value in the record
	///
	/// Example of sample file
	/// &lt;?xml version="1.0" encoding="utf-8" ?&gt;
	/// &lt;CSV&gt;
	///  &lt;line&gt;
	///    &lt;item&gt;First value&lt;/item&gt;
	///    &lt;item&gt;Second value&lt;/item&gt;
	///  &lt;/line&gt;
	///  &lt;line item1="Value1" item4="Fourth value" /&gt;
	/// &lt;/CSV&gt;
	///
	/// </summary>
	public class XmlCsvReader
	{
		private const string cLineElementName = "line";
		private const string cItemElementName = "item";

		private XmlReader reader;
		private StringCollection values = new StringCollection();

		public XmlCsvReader(StreamReader aReader)
		{
			XmlTextReader textReader = new XmlTextReader(aReader);
			// No resolver, so external DTDs and entities are not fetched while reading.
			textReader.XmlResolver = null;
			reader = textReader;
		}

		public XmlCsvReader(XmlReader aReader)
		{
			reader = aReader;
		}

		public void Close()
		{
			reader.Close();
		}

		public bool EmptyRecord()
		{
			return (values.Count == 0);
		}

		public int ItemCount()
		{
			return values.Count;
		}

		/// <summary>
		/// Reads the next record into values; true when a line ends, false at end of input.
		/// </summary>
		public bool ReadValues()
		{
			bool positioned = false;
			while (positioned || reader.Read())
			{
				positioned = false;
				XmlNodeType nType = reader.NodeType;
				switch (nType)
				{
					case XmlNodeType.Element:
						{
							switch (reader.Name)
							{
								case cItemElementName:
									// ReadElementString leaves the reader on the node after the
									// item, so the next pass must skip Read() or that node would
									// be lost.
									values.Add(reader.ReadElementString());
									positioned = true;
									break;

								case cLineElementName:
									values.Clear();
									if (reader.HasAttributes)
									{
										while (reader.MoveToNextAttribute())
										{
											string itemIndex = reader.Name;
											if (itemIndex.IndexOf(cItemElementName) != 0)
											{
												throw new ArgumentException(String.Format("Invalid attribute name {0}", itemIndex));
											}

											// The suffix after "item" is the index; a bare "item"
											// or a non-numeric suffix makes int.Parse throw.
											int index = int.Parse(itemIndex.Remove(0, cItemElementName.Length));

											// Gaps are padded with empty strings: item1 and item4
											// give five values, "", "Value1", "", "", "Fourth
											// value".
											while (values.Count <= index)
											{
												values.Add(String.Empty);
											}
											values[index] = reader.Value;
										}
										// In the attribute form the record ends here, so any child
										// item elements of that line are not read.
										return true;
									}

									if (reader.IsEmptyElement)
									{
										// An empty line with no attributes yields a record with
										// zero values.
										return true;
									}
									break;
							}
							break;
						}
					case XmlNodeType.EndElement:
						{
							switch (reader.Name)
							{
								case cLineElementName:
									return true;
							}
							break;
						}
				} // end switch
			}
			return false;
		}

		public string this[int aIndex]
		{
			get { return values[aIndex]; }
		}
	}
}
