using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace Zendavio.BrimeRel
{
	public class EdXMLReader
	{
       	// Exception for old xml format
		private class EPhoboOldXMLFormat : ApplicationException
		{	    	 
		    public EPhoboOldXMLFormat() :
				base() {}
	   	}
	   
		enum ParsingContext
		{
			ComponentProperty,
			CollectionProperty,
			StringsProperty,
			StringsPropertyItem,
			CDataProperty
		}
	   	 
		/// <summary>
		/// Never set to true in this class, so the read loop always advances with Read.
		/// </summary>
		bool fSkip = false;
		ParsingContext fParsingContext;			// Parsing context
	   	EdComponent fRootComponent;				// First created component
		EdComponent fCurrentComponent;			// Active parent component
	   	Stack<EdComponent> fComponentStack;
		EdCollectionItem fCurrentCollectionItem;// Current XML collection item
		Stack<EdCollectionItem> fCollectionItemStack;
		Stack<string> fPropertyNameStack;
		string fCurrentPropertyName;			// Currently processed property name
		String fCharactersData;
		 
	  	public EdXMLReader()
		{
			fComponentStack = new Stack<EdComponent>();
			// Each stack starts with a null sentinel so that Peek after popping the outermost
			// entry yields null instead of throwing.
			fComponentStack.Push(null);
			fPropertyNameStack = new Stack<string>();
			fPropertyNameStack.Push(null);
			fCollectionItemStack = new Stack<EdCollectionItem>();
			fCollectionItemStack.Push(null);
			fParsingContext = ParsingContext.ComponentProperty;
		}
		 
		private void CheckXMLProperty(XmlTextReader aXMLRdr,EdComponent.PropertyKind  aPropertyKind)
		{
			while(aXMLRdr.MoveToNextAttribute())
			{		
				switch (aXMLRdr.Name)
				{
					case "databindfieldname":
						if((aXMLRdr.Value != "" && aPropertyKind != EdComponent.PropertyKind.Databinded))   	
					   		throw new ApplicationException(string.Format("Unexpected value of attribute databindfieldname {0}", aXMLRdr.Value));				
					break;
					case "dataid":
						if((aXMLRdr.Value != "" && aPropertyKind != EdComponent.PropertyKind.Databinded))   	
					   		throw new ApplicationException(string.Format("Unexpected value of attribute dataid {0}", aXMLRdr.Value));				
					break;
					case "datasource":
						if((aXMLRdr.Value != "" && aPropertyKind != EdComponent.PropertyKind.Databinded))   	
					   		throw new ApplicationException(string.Format("Unexpected value of attribute datasource {0}", aXMLRdr.Value));				
					break;
					case "name":		// Nothing to do, obvious attribute
					break;
					case "defaultvalue": 	// Nothing to do, default value of property	
					break;
					case "scripteddataversion":
					if((aXMLRdr.Value != "-1"))   	
					   throw new ApplicationException(string.Format("Unexpected value of attribute scripteddataversion {0}", aXMLRdr.Value));				
					break;
					default: throw new ApplicationException(string.Format("Unexpected property attribute {0}",aXMLRdr.Name)); 	
				}
			}


		}

		// Process chanracters data
		private void OnTextElement(XmlTextReader aXMLRdr)
		{
			fCharactersData += aXMLRdr.Value;
		}

		// Start XML element processing
		private void OnStartElement(XmlTextReader aXMLRdr)
		{
			switch(aXMLRdr.Name)
			{
				// Process root node
				case "stream" :
				{					
					// Check mandatory stream version attribute
					// Version 10 - define collection item index bases from 0 instead 1
					// Version 11 - xml has a special node containing embedded JPGs 
					string lStreamVersion = aXMLRdr.GetAttribute("version");
				  	// Versions 10 and below raise EPhoboOldXMLFormat, which ReadXML catches to
				  	// upgrade and reread; only 11 is read directly, and a non-numeric version
				  	// throws FormatException.
				  	if(lStreamVersion == null)
				   		throw new ApplicationException(string.Format("Missing version attribute of node {0}", aXMLRdr.Name));

					// Exception for correcting older version
					if(int.Parse(lStreamVersion) <= 10)	  	
					   throw new EPhoboOldXMLFormat();

					// Don't support newer version
					if(int.Parse(lStreamVersion) != 11)				   	
						throw new ApplicationException(string.Format("Obsolete application version {0}", lStreamVersion));

					// Dont process node
				}
				break;
				// Process component class node
				case "component":
				{			
					// Component type attribure					
				  	string lComponentClass = aXMLRdr.GetAttribute("type");

					// Component classes mapping 
					switch (lComponentClass)
					{
						// Both old and current type names are mapped where they differ, so
						// "TEdTextBox" still loads as EdPhoboText.
						case "TEdClipboardContainer":
							fCurrentComponent = new EdClipboardContainer();
						break;
						case "TEdContainerMultiPage":
							fCurrentComponent = new EdContainerMultiPage();
						break;
						case "TEdPhoboImage":
							fCurrentComponent = new EdPhoboImage();
						break;
						case "TEdPhoboFixedImage":
							fCurrentComponent = new EdPhoboFixedImage();
						break;
						case "TEdPhoboOverlayImage":
							fCurrentComponent = new EdPhoboOverlayImage();
						break;
						case "TEdLine":
							fCurrentComponent = new EdLine();
						break;
						case "TEdRectangle":
							fCurrentComponent = new EdRectangle();
						break;
						case "TEdTextBox":
						case "TEdPhoboText":
							fCurrentComponent = new EdPhoboText();
						break;
						case "TEdCatalogItem":
						case "TEdZendavioBox":
							fCurrentComponent = new EdZendavioBox();
						break;
						case "TEdBarCode":
							fCurrentComponent = new EdBarCode();
						break;
						default: throw new ApplicationException(string.Format("Unknown ComponentClass {0}", lComponentClass)); 
					}

					// Mark components as in-loading state
					fCurrentComponent.ComponentState = EdComponent.enComponentState.Loading;		    	
					// Take ID of first added component for result of ReadXML method
					if(fRootComponent == null)
				   		fRootComponent = fCurrentComponent;
					// Append to parent component and push current component to stack
					if(fComponentStack.Count > 1)		
					    ((EdContainer)fComponentStack.Peek()).AddComponent(fCurrentComponent);
					fComponentStack.Push(fCurrentComponent);
					// Tell component to process his XML attributes
					fCurrentComponent.ReadAttributesFromXML(aXMLRdr);
				} 
			  	break;

			    // Process property node
				case "property":
				{
					// Push (current property) name
		   			fCurrentPropertyName = aXMLRdr.GetAttribute("name");

					// Simple properties
					EdComponent.PropertyKind lParentComponentPropertyKind;
					// Properties inside a collection item go to that item, otherwise to the
					// current component.
					if(fCurrentCollectionItem == null)
			  			lParentComponentPropertyKind = fCurrentComponent.ReadPropertyFromXML(aXMLRdr, fCurrentPropertyName);
					// Collection item properties
					else
					   	lParentComponentPropertyKind = fCurrentCollectionItem.ReadPropertyFromXML(aXMLRdr, fCurrentPropertyName);

					// Verify XML property by attributes
					CheckXMLProperty(aXMLRdr,lParentComponentPropertyKind);	

					// Pushed after CheckXMLProperty, so a rejected attribute throws before the
					// name stack changes.
					fPropertyNameStack.Push(fCurrentPropertyName);
					switch(lParentComponentPropertyKind)
					{  
						case EdComponent.PropertyKind.Collection:
						   	fParsingContext = ParsingContext.CollectionProperty; 
						break;
						case EdComponent.PropertyKind.Strings:
					   		fParsingContext = ParsingContext.StringsProperty; 
						break;
						default:break;
				  	}
				}
				break;
	
				// Process item of collection
				case "item":
				{
				   	switch(fParsingContext)
					{
						// Strings property is in fact list of items 
						case ParsingContext.StringsProperty:
						{
						   // Text is reset per item so each string value collects only its own
						   // character data.
						   fCharactersData = null;
						   fParsingContext = ParsingContext.StringsPropertyItem; 
					   	}
					  	break;
						// Collection property have own special item 
						case ParsingContext.CollectionProperty:
					   	{
					   		// The item is created by the component that owns the collection
					   		// property, using the property name currently on top.
					   		fCurrentCollectionItem = (EdCollectionItem)fCurrentComponent.AddCollectionPropertyItem(aXMLRdr, fCurrentPropertyName);
							// Process attributes of added collection item
							fCurrentCollectionItem.ReadAttributesFromXML(aXMLRdr);
							fCollectionItemStack.Push(fCurrentCollectionItem);
					  	}
				   		break;
						default: throw new ApplicationException(string.Format("\'item\' subelement in incorrect parsing context {0}", fCurrentPropertyName));
				   	}
				}
				break;
			 	default: throw new ApplicationException(string.Format("Unknown XML Start Element {0}", aXMLRdr.Name));
			}
		}					
	

		// Process closing of element
		private void OnEndElement(string aElementName)
		{
			switch(aElementName)
			{
				// Pop component from stack
				case "component" :
				{
			   		fComponentStack.Pop();
				   	// Restore current parent component
				   	fCurrentComponent = fComponentStack.Peek();
				}
				break;
				// Pop property name from stack
				case "property":
				{
			  		fPropertyNameStack.Pop();
			   		fCurrentPropertyName = fPropertyNameStack.Peek();
			   		// Closing a property returns to the collection context while still inside an
			   		// item, since further item properties can follow.
			   		if(fCurrentCollectionItem == null)  	
				    	fParsingContext = ParsingContext.ComponentProperty; 
			   	 	else
				    	fParsingContext = ParsingContext.CollectionProperty; 
			   	}
				break;
				// Pop item from stack
				case "item":
				{
				   	// Strings items only hand their text to the component; collection items pop
				   	// their own stack instead.
				   	if(fParsingContext == ParsingContext.StringsPropertyItem)
					{
				   		fCurrentComponent.AddStringsPropertyValue(fCurrentPropertyName, fCharactersData);
						fParsingContext = ParsingContext.StringsProperty; 
				   	}
				   	else
				   	{
					   	// Pop & Peek current item
					   	fCollectionItemStack.Pop();
					   	fCurrentCollectionItem = fCollectionItemStack.Peek();
				   	}
				}
				break;
			}

		}	
		
		// Read XML stream in memory and construct loaded components
		public EdComponent ReadXML(byte[] aXML)
		{
			MemoryStream lMemoryStream  = new MemoryStream(aXML);
			XmlTextReader lXMLReader = new XmlTextReader(lMemoryStream);

			try
			{ 
				// No resolver, so external entities and DTDs referenced by the input are not
				// fetched.
				lXMLReader.XmlResolver = null;
				try
				{ 
					while(fSkip || lXMLReader.Read())
					{
					   fSkip = false;
					   switch(lXMLReader.NodeType)
					   {
						  	case XmlNodeType.Element:
						   	{
								// Empty elements produce no EndElement node, so the end handler is
								// called here; the name is taken first because OnStartElement
								// moves the reader across attributes.
								if (lXMLReader.IsEmptyElement)
								{
									string elementName = lXMLReader.Name;
									OnStartElement(lXMLReader);
									OnEndElement(elementName);
								}
								else
							        OnStartElement(lXMLReader);
							 }
							 break;
						  	case XmlNodeType.EndElement:
						    	OnEndElement(lXMLReader.Name);
						    break;
						  	case XmlNodeType.Text:
						    	OnTextElement(lXMLReader);
						    break;
						  	default:
						    break;
						}
		    		}
		  		} catch (EPhoboOldXMLFormat)
		  		{
			  		// Transform old xml format (version 9 etc) to new one by this method
			  		byte[] lUpdatedXML = EdXMLUpdateVersion.UpdateXMLVersion(lMemoryStream);
			  		// Read new transformed XML
			  	 	ReadXML(lUpdatedXML);
		   		}
			}
			finally
			{
		  		lXMLReader.Close();
			}
	
	   		// Enum all components and set state to normal
			if(fRootComponent is EdContainer)
			   	(fRootComponent as EdContainer).EnumComponents(delegate(EdComponent aComponent) { aComponent.ComponentState = EdComponent.enComponentState.Normal; });
			else
				 fRootComponent.ComponentState = EdComponent.enComponentState.Normal;

			return fRootComponent;
	  	}						
	}  
}
