/*
 * Fixed image with four extra integer values: HoleLeft, HoleTop, HoleWidth and HoleHeight. Their
 * reader handles only these four names. Every other property goes to the fixed image's reader,
 * which still handles the meta ID and style variants before falling back to its own base. The
 * writer repeats the fixed image's whole property list and places the four hole properties in
 * alphabetical order. Painting, scaling, initialization and the barcode check are not overridden
 * here, so they behave exactly as in the fixed image.
 */
using System.Xml;
using static Zendavio.Common.Data.DBClient;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;

namespace Zendavio.BrimeRel
{
	public class EdPhoboOverlayImage : EdPhoboFixedImage
	{
        /// <summary>
        /// All four values stay 0 until they are read from XML.
        /// </summary>
        public int HoleLeft;
        public int HoleTop;
        public int HoleWidth;
        public int HoleHeight;

        public EdPhoboOverlayImage()
        {
        }

        public EdPhoboOverlayImage(EdContainer aContainer)
            : base(aContainer)
        {
        }

        /// <summary>
        /// Each hole value needs a whole-number "defaultvalue" attribute, because int.Parse has no
        /// fallback. The four hole properties report PropertyKind.Simple.
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            string lAttributeValue = aXMLRdr.GetAttribute("defaultvalue");
            EdComponent.PropertyKind lResult = EdComponent.PropertyKind.Simple;

            switch (aName)
            {
                case "HoleLeft":
                    HoleLeft = int.Parse (lAttributeValue);
                    break;
                case "HoleTop":
                    HoleTop = int.Parse (lAttributeValue);
                    break;
                case "HoleHeight":
                    HoleHeight = int.Parse (lAttributeValue);
                    break;
                case "HoleWidth":
                    HoleWidth = int.Parse(lAttributeValue);
                    break;
                default:
                    // Passed to the fixed image's reader, so ImageMetaID and ImageStyleVariants
                    // are still read for this type.
                    lResult = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Does not call the fixed image's writer. Any property added to the fixed image must also
        /// be added to this list, or it will not be saved for overlays.
        /// </summary>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
            Align.WritePropertiesToXML(aWriter);
            aWriter.WriteSimpleProperty("Color", Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
            if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicatorName", "");
            aWriter.WriteSimpleProperty("Fitting", Fitting.ToString());
            aWriter.WriteSimpleProperty("Flipping", Flipping.ToString());
            aWriter.WriteSimpleProperty("FrameColor", FrameColor.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", FrameColor_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", FrameColor_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("FrameColor.Direct", FrameColor_Direct.ToString());
            aWriter.WriteSimpleProperty("FrameWidth", FrameWidth.ToString());
            aWriter.WriteSimpleProperty("FreeRotation", FreeRotation.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            // The hole properties sit between Height and ImageData to keep the names in
            // alphabetical order.
            aWriter.WriteSimpleProperty("HoleHeight", HoleHeight.ToString());
            aWriter.WriteSimpleProperty("HoleLeft", HoleLeft.ToString());
            aWriter.WriteSimpleProperty("HoleTop", HoleTop.ToString());
            aWriter.WriteSimpleProperty("HoleWidth", HoleWidth.ToString());
            aWriter.WriteDatabindedProperty("ImageData", "", ImageDataDatabindFieldName, ImageDataID, ImageDataDatasource);
            aWriter.WriteSimpleProperty("ImageMetaID", ImageMetaID.ToString());
            ImageRect.WritePropertiesToXML(aWriter, "ImageRect");
            aWriter.WriteSimpleProperty("ImageStyleVariants", ImageStyleVariants.ToString());
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            aWriter.WriteSimpleProperty("MirrorContent", MirrorContent.ToString());
            aWriter.WriteSimpleProperty("Rotation", Rotation.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Visible", Visible.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
            aWriter.WriteSimpleProperty("ZZoneType", ZZoneType.ToString());
        }
    }
}
