using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Zendavio.BrimeRel
{
	class EdXMLUpdateVersion
	{
		delegate void TransformNode(XmlNode aNode);


		/// <summary>
		/// Renames version 9 component classes to their current names; other types are left as they
		/// are.
		/// </summary>
		private static void TransformVersion9(XmlNode aNode)
		{
		  if(aNode.NodeType == XmlNodeType.Element && aNode.Name == "component")
		  {
				string lComponentClass = aNode.Attributes["type"].Value;

				switch(lComponentClass)
				{
				  case "TEdImageBox":
	   				aNode.Attributes["type"].Value = "TEdPhoboImage";
				    break;
				  case "TEdFixedImage":
	   				aNode.Attributes["type"].Value = "TEdPhoboFixedImage";
					break;
				  case "TEdTextBox":
	   				aNode.Attributes["type"].Value = "TEdPhoboText";
					break;
				}
			}
		}


		// For bar-codes support in Phobo text
		// - remove specific Phobo text attributes versions and create new convert its value to new bar-code attribute version
		private static void TransformVersion10(XmlNode aNode)
	   	{				
		  	if(aNode.NodeType == XmlNodeType.Element && aNode.Name == "component")
		  	{
		  		string lComponentClass = aNode.Attributes["type"].Value;
				if(lComponentClass == "TEdPhoboText")
				{	
					// Find and remove alternate text property	
					string lHtmlText = "";
					for(int i =0; i < aNode.ChildNodes.Count; i++)
					{
						XmlNode lPropertyNode = aNode.ChildNodes[i];
						// Assumes every "property" element has a "name" attribute; a missing one
						// throws NullReferenceException.
						if(lPropertyNode.NodeType == XmlNodeType.Element && lPropertyNode.Name == "property" && lPropertyNode.Attributes["name"].Value == "AlternateText" )
						{
						   lHtmlText = lPropertyNode.Attributes["defaultvalue"].Value;
						   aNode.RemoveChild(lPropertyNode);
						   break;
						}
				   	}

					// Find and remove input control property and create new text type containing value				
					bool lBarCodeType = false;
					for(int i =0; i < aNode.ChildNodes.Count; i++)
					{
						XmlNode lPropertyNode = aNode.ChildNodes[i];
						if(lPropertyNode.NodeType == XmlNodeType.Element && lPropertyNode.Name == "property" && lPropertyNode.Attributes["name"].Value == "InputControl" )
						{
						      lBarCodeType = lPropertyNode.Attributes["defaultvalue"].Value == "True";
						      aNode.RemoveChild(lPropertyNode);
						      break;
						}
					}
					
				   // Brimerel in version 4.0 builtin bar-codes with no input control enabled with %[BarCode]% formula		   
				   lBarCodeType = !lHtmlText.ToUpper().Contains("BAR");
					// Text with "BAR" in its alternate text gets an added TextType property of
					// "ttyBarCode".
					if(!lBarCodeType)
				   	{
						// Create bar-code attribute
				    	XmlNode lPropertyNode = aNode.OwnerDocument.CreateElement("property");
				    	aNode.AppendChild(lPropertyNode);
			    	
				    	XmlAttribute lAttribute = aNode.OwnerDocument.CreateAttribute("name");
				    	lAttribute.Value = "TextType";
				    	lPropertyNode.Attributes.Append(lAttribute);


						// Property propety of text property
				   		lAttribute = aNode.OwnerDocument.CreateAttribute("defaultvalue");
			   			lAttribute.Value = "ttyBarCode";
				   		lPropertyNode.Attributes.Append(lAttribute);
				   	}

					// Fix text property
					for(int i =0; i < aNode.ChildNodes.Count; i++)
					{
						XmlNode lPropertyNode = aNode.ChildNodes[i];
						if(lPropertyNode.NodeType == XmlNodeType.Element && lPropertyNode.Name == "property" && lPropertyNode.Attributes["name"].Value == "Text" )
						{
						   XmlAttribute lDataSource = lPropertyNode.Attributes["datasource"];
						   // Text bound to the "LocText" data source is unbound by clearing its
						   // data attributes.
						   if(lDataSource != null && lDataSource.Value == "LocText")
						   {
								lDataSource.Value = "";
								if(lPropertyNode.Attributes["databindfieldname"] != null)
								   lPropertyNode.Attributes["databindfieldname"].Value = "";
								if(lPropertyNode.Attributes["dataid"] != null)
								   lPropertyNode.Attributes["dataid"].Value = "";
							}

							if(!lBarCodeType) // set to marco %[Page.BarCode]%
							   	lPropertyNode.Attributes["defaultvalue"].Value = "%[Page.BarCode]%";
							else if (lHtmlText ==  lPropertyNode.Attributes["defaultvalue"].Value)
							{
								lPropertyNode.Attributes["defaultvalue"].Value = "";
							}
					   		break;
						}
				   }
				}
		   }
		}

		// Recursivly transform values in XML to new version
		private static void EnumNodes(XmlNodeList aList, TransformNode aTransform)
		{
			// Transforms the parent before its children, so children see already renamed types.
			foreach(XmlNode lNode in aList)
			{
				aTransform(lNode);

				EnumNodes(lNode.ChildNodes, aTransform);
			}
		}

		public static byte[] UpdateXMLVersion(Stream aStream)
		{							
			// The stream was already partly read by the failed first pass, so it is rewound before
			// loading.
			aStream.Seek(0, SeekOrigin.Begin);
			// Load stream to memory as text file
			XmlDocument lXMLReader = new XmlDocument();
			lXMLReader.XmlResolver = null;
			lXMLReader.Load(aStream);

			// Save old version and update to actual
			XmlNode lNode = lXMLReader.SelectSingleNode("stream");
			int lVersion = int.Parse(lNode.Attributes["version"].Value);
			// Steps are applied in order one version at a time, e.g. a version 9 stream gets
			// TransformVersion9 then TransformVersion10; versions below 9 throw.
			while(lVersion < 11)
			{	
				switch(lVersion)
			   	{
					// Verson nine change images to new class
			   		case 9:
						EnumNodes(lXMLReader.ChildNodes, new TransformNode(TransformVersion9));
					break;
					case 10:
						EnumNodes(lXMLReader.ChildNodes, new TransformNode(TransformVersion10));
					break;
					default: throw new ApplicationException(string.Format("Unknown XML version {0}", lVersion));
				}
				lVersion++;
			}
			lNode.Attributes["version"].Value = 11.ToString();	
			
			// Return updated XML
			if(lXMLReader.FirstChild is XmlDeclaration)
				((XmlDeclaration)lXMLReader.FirstChild).Encoding = "utf-8";
			return Encoding.UTF8.GetBytes(lXMLReader.OuterXml);
		}  
	}
}
