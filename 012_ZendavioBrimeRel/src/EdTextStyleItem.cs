/*
 * Collection item holding a text style ID and a row count, read from and written back to the
 * editor XML as simple properties, with any other property name handed to the base item.
 */
using System;
using System.Xml.Serialization;

namespace Zendavio.BrimeRel
{
	// Text style item
	public class EdTextStyleItem : EdCollectionItem
	{	 
		public int TextStyleID;
		public int RowCount;
		/// <summary>
		/// Parses the defaultvalue attribute as an integer, so a missing or non-numeric value
		/// throws; for unknown names the kind returned by the base class is passed on.
		/// </summary>
		public override EdComponent.PropertyKind ReadPropertyFromXML(System.Xml.XmlTextReader aXMLRdr, string aName)
		{
			String lDefaultValue = aXMLRdr.GetAttribute("defaultvalue");
			EdComponent.PropertyKind lPropertyKind = EdComponent.PropertyKind.Simple;
			switch (aName)
	   		{
					case "TextStyleID":	   	
					{
						TextStyleID = Int32.Parse(lDefaultValue);
					}
					break;
					case "RowCount":
					{
						RowCount = Int32.Parse(lDefaultValue);
					}
					break;
					default:
					{
						lPropertyKind = base.ReadPropertyFromXML(aXMLRdr, aName);
					}
					break;
			}
			return lPropertyKind;
		}

		/// <summary>
		/// Writes both values every time, under the names ReadPropertyFromXML matches, so a round
		/// trip restores them.
		/// </summary>
		protected override void WritePropertiesToXML(EdXMLWriter aWriter)
		{
		 	aWriter.WriteSimpleProperty("TextStyleID", TextStyleID.ToString());
		 	aWriter.WriteSimpleProperty("RowCount", RowCount.ToString());
		}	   
	}   
}
