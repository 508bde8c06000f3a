/*
 * Serializes components into the version 11 stream XML that EdXMLReader parses. WriteXML creates
 * the XmlTextWriter, writes the stream root and asks the component to write itself, and components
 * call back into the property methods here to emit property and item elements. The page filter and
 * left offset fixed in the constructor let one page be written with its horizontal positions
 * shifted. WriteDefaults adds the empty databinding attributes and a scripteddataversion of -1,
 * the values the reader's attribute check accepts for properties that are not databound.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;

namespace Zendavio.BrimeRel
{
	public class EdXMLWriter
	{
		int fPageID;				// Written page, 0 for all pages
		int fLeftOffset;			// Horizontal offset added to offseted properties

		public XmlTextWriter XMLWriter;
		/// <summary>
		/// When true, simple properties also carry empty databindfieldname, dataid and datasource
		/// attributes, and simple and databound properties carry scripteddataversion -1.
		/// </summary>
		public bool WriteDefaults;

		public int PageID
		{
			get { return fPageID; }
		}

		public int LeftOffset
		{
			get { return fLeftOffset; }
		}

		public EdXMLWriter(int aPageID, int aLeftOffset)
		{
			fPageID = aPageID;
			fLeftOffset = aLeftOffset;
		}

		// Write components of collection, limited to the written page if any
		public void WriteComponentCollection(ICollection aCollection)
		{
			foreach(EdComponent lComponent in aCollection)
			{
				// Page 0 writes every component; otherwise only matching ones, e.g. with PageID 3
				// a component on page 2 is skipped.
				if(PageID == 0 || PageID == lComponent.PageID)
					lComponent.WriteToXML(this);
			}
		}

		// Write all items of collection property
		public void WriteCollectionProperty(ICollection aCollection, string aPropertyName)
		{
			XMLWriter.WriteStartElement("property");
			XMLWriter.WriteAttributeString("name", aPropertyName);
			foreach(EdCollectionItem lItem in aCollection)
				lItem.WriteToXML(this);
			XMLWriter.WriteEndElement();
		}

		// Write single item of collection property
		public void WriteCollectionProperty(ICollection aCollection, string aPropertyName, int aIndex)
		{
			XMLWriter.WriteStartElement("property");
			XMLWriter.WriteAttributeString("name", aPropertyName);
			// The index is zero-based over enumeration order; an index past the end leaves an
			// empty property element.
			int lIndex = 0;
			foreach(EdCollectionItem lItem in aCollection)
			{
				if(lIndex == aIndex)
				{
					lItem.WriteToXML(this);
					break;
				}
				lIndex++;
			}
			XMLWriter.WriteEndElement();
		}

		public void WriteSimpleProperty(string aPropertyName, string aPropertyValue)
		{
			XMLWriter.WriteStartElement("property");
			XMLWriter.WriteAttributeString("name", aPropertyName);
			if(WriteDefaults)
			{
				XMLWriter.WriteAttributeString("databindfieldname", "");
				XMLWriter.WriteAttributeString("dataid", "");
				XMLWriter.WriteAttributeString("datasource", "");
			}
			XMLWriter.WriteAttributeString("defaultvalue", aPropertyValue);
			if(WriteDefaults)
				XMLWriter.WriteAttributeString("scripteddataversion", "-1");
			XMLWriter.WriteEndElement();
		}

		// Simple property shifted by left offset
		public void WriteOffsetedSimpleProperty(string aPropertyName, string aPropertyValue)
		{
			// With a nonzero offset the value must parse as an integer, e.g. "120" with offset 30
			// becomes "150"; with zero offset it is written unparsed.
			if(LeftOffset != 0)
				aPropertyValue = (int.Parse(aPropertyValue) + LeftOffset).ToString();
			WriteSimpleProperty(aPropertyName, aPropertyValue);
		}

		public void WriteDatabindedProperty(string aPropertyName, string aPropertyValue, string aDatabindFieldname, int? aDataID, string aDatasource)
		{
			XMLWriter.WriteStartElement("property");
			XMLWriter.WriteAttributeString("name", aPropertyName);
			XMLWriter.WriteAttributeString("databindfieldname", aDatabindFieldname);
			// A null aDataID writes an empty dataid attribute.
			XMLWriter.WriteAttributeString("dataid", aDataID.ToString());
			XMLWriter.WriteAttributeString("datasource", aDatasource);
			XMLWriter.WriteAttributeString("defaultvalue", aPropertyValue);
			if(WriteDefaults)
				XMLWriter.WriteAttributeString("scripteddataversion", "-1");
			XMLWriter.WriteEndElement();
		}

		public void WriteXML(EdComponent aComponent, Stream aStream)
		{
			WriteXML(aComponent, aStream, "");
		}

		// Write component to stream in actual XML version
		public void WriteXML(EdComponent aComponent, Stream aStream, string aID)
		{
			// The property methods use this field, so they only work while this call runs; closing
			// it in finally also closes aStream.
			XMLWriter = new XmlTextWriter(aStream, Encoding.UTF8);
			try
			{
				XMLWriter.WriteStartDocument();
				XMLWriter.WriteStartElement("stream");
				XMLWriter.WriteAttributeString("version", 11.ToString());
				// An empty ID leaves out the id attribute.
				if(aID != "")
					XMLWriter.WriteAttributeString("id", aID);
				aComponent.WriteToXML(this);
				XMLWriter.WriteEndElement();
				XMLWriter.WriteEndDocument();
				XMLWriter.Flush();
			}
			finally
			{
				XMLWriter.Close();
			}
		}
	}
}
