/*
 * Image component that adds a nullable meta ID and a style-variants string to the base image and
 * turns on content mirroring when it is initialized. Both added values are read from a property
 * element's "defaultvalue" attribute, and any other property name is passed to the base reader. On
 * save a fixed, alphabetically ordered list of properties is written. When the image data ID
 * equals 4041 the component counts as a barcode: painting draws a barcode placeholder over the
 * base image, and scaling moves it without resizing it instead of scaling it normally.
 */
using System.Xml;
using static Zendavio.Common.Data.DBClient;
using System.Drawing;

namespace Zendavio.BrimeRel
{
	public class EdPhoboFixedImage : EdAbstractImage
	{
		/// <summary>
		/// Null when the XML value is empty or missing. It is written back with ToString, which
		/// gives an empty string for null, so a null value loads back as null.
		/// </summary>
		public int? ImageMetaID;
        /// <summary>
        /// Reading maps a missing attribute to an empty string, so XML loading never stores null
        /// here.
        /// </summary>
        public string ImageStyleVariants = "";

        public EdPhoboFixedImage()
        {
        }

        public EdPhoboFixedImage(EdContainer aContainer)
            : base(aContainer)
        {
        }

        /// <summary>
        /// The base runs first so that setting MirrorContent to true replaces any default the base
        /// assigns.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            MirrorContent = true;
        }

        /// <summary>
        /// Both added properties report PropertyKind.Simple. For any other name the base decides
        /// the kind, and its result is returned unchanged.
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            string lAttributeValue = aXMLRdr.GetAttribute("defaultvalue");
            EdComponent.PropertyKind lResult = EdComponent.PropertyKind.Simple;

            switch (aName)
            {
                case "ImageMetaID":
                    // A missing or empty value gives null and "12" gives 12. Any other text makes
                    // int.Parse throw.
                    ImageMetaID = lAttributeValue == "" || lAttributeValue == null ? null : (int?)int.Parse(lAttributeValue);
                    break;
                case "ImageStyleVariants":
                    this.ImageStyleVariants = lAttributeValue ?? "";
                    break;
                default:
                    lResult = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Does not call the base writer, so every property is listed here, in alphabetical order
        /// of name. Left goes through the offset-aware writer.
        /// </summary>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
            Align.WritePropertiesToXML(aWriter);
            aWriter.WriteSimpleProperty("Color", Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
            // There is no duplicator field on this type, so the property is written empty and only
            // when the writer asks for defaults.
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

        /// <summary>
        /// The base image is painted first, so the barcode placeholder lands on top of it within
        /// Bounds.
        /// </summary>
        public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            base.Paint(aConvertor, aDrawingMode);            
            if (IsBarCode())
                EdBarCode.PaintBarCodeFake(aConvertor, this.Bounds);
        }

        /// <summary>
        /// A null ImageDataID gives false. Only the exact ID 4041 gives true.
        /// </summary>
        public bool IsBarCode()
        {
            return ImageDataID != null && ImageDataID == 4041;
        }

        /// <summary>
        /// For a barcode the X factor is ignored, and Left, Width and Height stay as they are.
        /// </summary>
        public override void Scale(double aScaleFactorX, double aScaleFactorY)
        {
            // A barcode keeps its size and its distance from the sheet bottom. Example: sheet
            // 1000, Top 800, Height 100, factor 2: the sheet is scaled before its components, so it
            // is 2000 here; Top 1600, Height 200, scaled margin 200, restored margin 100, so
            // Top = 2000 - 100 - 100 = 1800.
            if (IsBarCode())
            {
                // Climbs to the topmost container, whose Height is used as the sheet height. This
                // assumes the component has a parent.
                EdContainer lSheet = this.Parent;
                while (lSheet.Parent != null)
                    lSheet = lSheet.Parent;
                // Scaled copies are computed in locals, so the component's own Top and Height are
                // not changed until the final assignment.
                int lTop = this.Top;
                int lHeight = this.Height;
                ScaleIntValue(ref lTop, aScaleFactorY);
                ScaleIntValue(ref lHeight, aScaleFactorY);
                int lBottomMargin = lSheet.Height - lTop - lHeight;
                // Scaling by the inverse factor returns the bottom margin to its unscaled size.
                ScaleIntValue(ref lBottomMargin, 1 / aScaleFactorY);
                // This uses the unscaled Height, which is what keeps the barcode at its original
                // size.
                this.Top = lSheet.Height - lBottomMargin - this.Height;
            }
            else
                base.Scale(aScaleFactorX, aScaleFactorY);
        }
    }
}
