/*
 * Holds a publication's default color palette for new pages, serialized with XmlSerializer and
 * stored in the database. Colors are kept as ARGBColor strings so the list serializes simply;
 * GetColors and SetColors convert between that list and nullable WPF colors, keeping each
 * position, with an empty string standing for no color. Save serializes the whole object and
 * passes the bytes with the publication ID to a named database query.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.ObjectModel;

using System.Windows.Media;

using System.Data.SqlTypes;

using Zendavio;
using Zendavio.Common;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient; 
using Zendavio.Phobo;

// Publication default properties for new pages

namespace Zendavio.BrimeRel
{
	[Serializable]
	public class PublicationDefaults
	{
		#region Properties
			/// <summary>
			/// Not serialized; Save receives the publication ID as a parameter instead.
			/// </summary>
			[XmlIgnore]
		public int PubID
		{
			get;
			set;
		}

		public string Version
		{
			get;
			set;
		}
			
		public Collection<ARGBColor> DefaultColors
		{
			get;
			set;
		}
        #endregion

		public PublicationDefaults()
		{
			DefaultColors = new Collection<ARGBColor>();
			Version = "1";	// Initial version of XML format
		}

		/// <summary>
		/// A non-empty string that ColorConverter cannot parse throws instead of being skipped.
		/// </summary>
		public Collection<Color?> GetColors()
		{
			Collection<Color?> lColors = new Collection<Color?>();

			for(int i = 0; i < DefaultColors.Count; i++)
			{
				if(string.IsNullOrEmpty(DefaultColors[i].Value))
					lColors.Add(null);
				else
				   	lColors.Add((Color)ColorConverter.ConvertFromString(DefaultColors[i].Value));	
			}			
			return lColors;
		}
		
		public void SetColors(Collection<Color?> aColors)
		{
			DefaultColors.Clear();
		
			for(int i = 0; i < aColors.Count; i++)
			{
				ARGBColor lColor = new ARGBColor();
				// A null entry becomes an empty string so its position survives the round trip
				// through GetColors.
				if(aColors[i] == null)
					lColor.Value = "";
				else
				   	lColor.Value = aColors[i].ToString();

				DefaultColors.Add(lColor);
		    }
		}	

		// Serialize publication defaults to XML and save them to database
		public void Save(int aPubID)
		{			  
		 	// An empty prefix and namespace keep xmlns declarations out of the stored XML.
		 	XmlSerializerNamespaces lNamespaces = new XmlSerializerNamespaces();
		   	lNamespaces.Add("", "");

		  	XmlSerializer x = new XmlSerializer(this.GetType());
			MemoryStream lStream = new MemoryStream();
			x.Serialize(lStream, this, lNamespaces);

			// Save to database
	                DBClient.ThreadDBClient.AssignQueryCommandText("Write Publication defaults");
	                DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID);
	                DBClient.ThreadDBClient.Query.Parameters.Add("pubDefaults", lStream.ToArray());
	                DBClient.ThreadDBClient.Query.Execute();
		}	
 	}
}
