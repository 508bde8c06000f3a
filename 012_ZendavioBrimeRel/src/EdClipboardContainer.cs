/*
 * Holds a group of components together with values that identify where they came from: a
 * PhoboVersion, a database GUID, PublicationID, MultipageIndex, DegID and a size.
 * ReadPropertyFromXML is called once per property name and fills these fields from the element's
 * "defaultvalue" attribute. It passes any other name on to the base container.
 * WritePropertiesToXML writes the same names back, followed by the component collection. Drawing
 * and WPF generation are empty, so this container only carries data.
 */
using System;
using System.Xml;
using System.Windows.Markup;
using System.Windows;

namespace Zendavio.BrimeRel
{
    public class EdClipboardContainer : EdContainer
    {

        // pripadne par hodnot, ktere je detekovat, zda jsme ve stejne databazi
        public int PhoboVersion;
        public string DatabaseGUID;
        public int PublicationID;
        public int MultipageIndex;
        public int DegID;

        #region Load a save properties
        /// <summary>
        /// Each numeric case uses Int32.Parse, so a missing attribute (null) or non-numeric text
        /// throws rather than keeping the previous value. The result kind stays Simple for every
        /// name handled here.
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            string vReadedValue = aXMLRdr.GetAttribute("defaultvalue");

            EdComponent.PropertyKind res = EdComponent.PropertyKind.Simple;
            switch (aName)
            {
                case "PhoboVersion":
                    PhoboVersion = Int32.Parse(vReadedValue);
                    break;
                case "DatabaseGUID":
                    DatabaseGUID = vReadedValue;
                    break;
                case "PublicationID":
                    PublicationID = Int32.Parse(vReadedValue);
                    break;
                case "MultipageIndex":
                    MultipageIndex = Int32.Parse(vReadedValue);
                    break;
                case "DegID":
                    DegID = Int32.Parse(vReadedValue);
                    break;
                case "Height":
                    Height = Int32.Parse(vReadedValue);
                    break;
                case "Width":
                    Width = Int32.Parse(vReadedValue);
                    break;



                default:
                    res = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }
            return res;
        }




        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            // DatabaseGUID must be non-null before saving, because ToString is called on it. The
            // components are written last, after all simple properties.
            aWriter.WriteSimpleProperty("DatabaseGUID",DatabaseGUID.ToString());
            aWriter.WriteSimpleProperty("PhoboVersion", PhoboVersion.ToString());
            aWriter.WriteSimpleProperty("PublicationID", PublicationID.ToString());
            aWriter.WriteSimpleProperty("MultipageIndex", MultipageIndex.ToString());
            aWriter.WriteSimpleProperty("DegID", DegID.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
            aWriter.WriteComponentCollection(Components);
        }

        #endregion

        #region Paint and GenerateWPFControl

        /// <summary>
        /// Paint and the two WPF methods below do nothing, so neither this container nor its
        /// Components are drawn or turned into controls through these calls.
        /// </summary>
        public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            
        }



        public override void GenerateWPFControl(IAddChild aCointainer, IMultipageContext aMultipageHelper)
        {
            
        }

        public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
        {
            
        }
        #endregion


    }

}
