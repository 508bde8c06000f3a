/*
 * Describes where one component, referenced by ComponentID, sits on a container page. It holds the
 * component's position, size and margins, a data-bound background image, and colour settings, with
 * VariantIndex, Color and PagePosX starting at -1. Loading from XML arrives through two callbacks,
 * ReadAttributeFromXML for attributes of the item element and ReadPropertyFromXML for each named
 * property, with unknown names handed to the base item. The two write methods emit the same names
 * and add fixed placeholder values only when the writer asks for defaults. The extent properties
 * derive an outer size from negative margins.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Xml;

namespace Zendavio.BrimeRel
{
    public class EdContainerPageItem : EdCollectionItem
    {
        /// <summary>
        /// Null when the stored dataid attribute is missing or empty.
        /// </summary>
        public int? BackgroundImageDataID;
        public string BackgroundImageDatabindFieldName;
        public string BackgroundImageDatasource;
        public bool BackgroundImageFlip;
      
        // hlavni porperty teto polozky je odkaz na komponentu 
        public string ComponentID;
        public int PagePosX = -1; //to co se zobrazuje v summary jako poloha v kontejneru

        // u jednostranneho kontejneru je hodnota -1

        // polohy a rozmery komponenty v kontejneru        
        public int Height;
        public int Width;
        public int Top;
        public int Left;

        public int VariantIndex = -1;
        public string ColorVariants = "";
        public int Color = -1;
        public string Color_Direct = "";
        /// <summary>
        /// Null when read from an empty or missing value. It is written back with
        /// Nullable.ToString, which gives an empty string for null, so a null value survives a save
        /// and reload.
        /// </summary>
        public int? Color_ColorMetaID = -1;
        public string Color_ColorStyleVariants = "";
        public int PageID;

        /// <summary>
        /// Created in the constructor, so the extent properties can read it without a null check.
        /// </summary>
        public EdComponent.EdRect Margins;

        //vlastnosti dopocitavane
        public int ExtentWidth { get { return Width + LeftExtent + RightExtent; } }
        public int ExtentHeight { get { return Height + TopExtent + BottomExtent; } }
        /// <summary>
        /// Only a negative margin adds extent; a positive margin counts as 0. For example, Width
        /// 10000 with Margins.Left -500 and Margins.Right 200 gives LeftExtent 500, RightExtent 0
        /// and ExtentWidth 10500.
        /// </summary>
        public int LeftExtent { get { return Math.Max(0 , - Margins.Left); } }
        public int RightExtent { get { return Math.Max(0 , - Margins.Right); } }
        public int TopExtent { get { return Math.Max(0 , - Margins.Top); } }
        public int BottomExtent { get { return Math.Max(0 ,- Margins.Bottom); } }

        public EdContainerPageItem()
        {
            Margins = new EdComponent.EdRect();
        }
        #region ReadFromXML
        /// <summary>
        /// The three template attributes are accepted and discarded so they never reach the base
        /// reader. componentid and variantindex are stored, and int.Parse throws on a non-number.
        /// </summary>
        protected override void ReadAttributeFromXML(string aName, string aValue)
        {
            switch (aName)
            {                
                case "containertemplateid":
                case "scripteddataversion":
                case "templateid":
                    break;
                case "componentid":
                    ComponentID = aValue;
                    break;
                case "variantindex":
                    VariantIndex = int.Parse(aValue);
                    break;
               
                
                default:
                    base.ReadAttributeFromXML(aName, aValue);
                    break;

            }
        }


        /// <summary>
        /// Most values come from the defaultvalue attribute and are parsed as ints or a bool, so
        /// missing or malformed text throws. The result kind is Simple for every name except
        /// BackgroundImage.
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            string vReadedValue = aXMLRdr.GetAttribute("defaultvalue");


            EdComponent.PropertyKind res = EdComponent.PropertyKind.Simple;
            switch (aName)
            {
                
                case "Left":
                    Left = Int32.Parse(vReadedValue);;
                    break;
                case "Top":
                    Top = Int32.Parse(vReadedValue);
                    break;
                case "Height":
                    Height = Int32.Parse(vReadedValue);
                    break;
                case "Width":
                    Width = Int32.Parse(vReadedValue);
                    break;
                case "Margins.Top":
                    Margins.Top = Int32.Parse(vReadedValue);
                    break;
                case "Margins.Bottom":
                    Margins.Bottom = Int32.Parse(vReadedValue);
                    break;
                case "Margins.Left":
                    Margins.Left = Int32.Parse(vReadedValue);
                    break;
                case "Margins.Right":
                    Margins.Right = Int32.Parse(vReadedValue);
                    break;
                case "PagePosX":
                    PagePosX=Int32.Parse(vReadedValue);
                    break;
                // The background image keeps its binding in three other attributes of the same
                // element. An absent or empty dataid gives null, and the property is reported as
                // Databinded.
                case "BackgroundImage":
                    BackgroundImageDatabindFieldName = aXMLRdr.GetAttribute("databindfieldname");
                    BackgroundImageDatasource = aXMLRdr.GetAttribute("datasource");
                    vReadedValue = aXMLRdr.GetAttribute("dataid");
                    BackgroundImageDataID = (vReadedValue != "") && (vReadedValue != null) ? Int32.Parse(vReadedValue) : (int?)null; 
                    res = EdComponent.PropertyKind.Databinded;
                    break;
                case "BackgroundImageFlip":
                    BackgroundImageFlip = bool.Parse(vReadedValue);
                    break;
                case "Color":
                    Color = int.Parse(vReadedValue);
                    break;
                case "Color.Direct":
                    Color_Direct = vReadedValue;
                    break;
                case "Color.ColorMetaID":
                    Color_ColorMetaID = (vReadedValue != "") && (vReadedValue != null) ? Int32.Parse(vReadedValue) : (int?)null; 
                    break;
                case "Color.ColorStyleVariants":
                    Color_ColorStyleVariants = vReadedValue;
                    break;
                case "ColorVariants":
                    ColorVariants = vReadedValue;
                    break;
                // PageID is consumed without being stored, so it never reaches the base reader and
                // the PageID field keeps its previous value.
                case "PageID":
                    break;

                default:
                    res=base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
               }
                
               


            return res;
        }


        #endregion

        #region WriteChildObjectToXML

        /// <summary>
        /// componentid and variantindex are always written. The three template attributes are
        /// written with fixed empty or -1 values only when WriteDefaults is set, and reading
        /// ignores them either way.
        /// </summary>
        protected override void WriteAttributesToXML(EdXMLWriter aWriter)
        {
            aWriter.XMLWriter.WriteAttributeString("componentid", ComponentID);
            if (aWriter.WriteDefaults)
                aWriter.XMLWriter.WriteAttributeString("containertemplateid", "");
            if (aWriter.WriteDefaults)
                aWriter.XMLWriter.WriteAttributeString("scripteddataversion", "-1"); 
            if (aWriter.WriteDefaults)
                aWriter.XMLWriter.WriteAttributeString("templateid", "");
            aWriter.XMLWriter.WriteAttributeString("variantindex", VariantIndex.ToString());
        }


        /// <summary>
        /// Properties are written in alphabetical order of their names. Left alone goes through
        /// WriteOffsetedSimpleProperty, and the margins are written by EdRect under the Margins
        /// prefix. PageID is written as a fixed -1 only when WriteDefaults is set.
        /// </summary>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {

            aWriter.WriteDatabindedProperty("BackgroundImage", "", BackgroundImageDatabindFieldName, BackgroundImageDataID, BackgroundImageDatasource);
            aWriter.WriteSimpleProperty("BackgroundImageFlip", BackgroundImageFlip.ToString());
            aWriter.WriteSimpleProperty("Color", Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
            aWriter.WriteSimpleProperty("ColorVariants", ColorVariants.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            Margins.WritePropertiesToXML(aWriter, "Margins");
            if (aWriter.WriteDefaults)
                aWriter.WriteSimpleProperty("PageID", "-1"); 
            aWriter.WriteSimpleProperty("PagePosX", PagePosX.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
         }
        #endregion


    }
}
