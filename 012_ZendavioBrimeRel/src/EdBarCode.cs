/*
 * Represents a bar code component that draws nothing and builds no WPF control of its own.
 * Instead, static helpers place a fixed bar code image and a fixed digit string inside given
 * bounds, either on a GDI+ surface or as WPF elements. Both helpers start from AdoptFakeBounds,
 * which fits a fixed-size strip toward the right side of those bounds. The image is loaded once
 * for the type and reused by every painting call. Writing to XML emits the inherited text-box and
 * component properties by name, with Text written together with its binding details.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Markup;

namespace Zendavio.BrimeRel
{
    public class EdBarCode : EdAbstractTextBox
    {
        public const int cBarcodeImageID = 4041;

        /// <summary>
        /// These fixed layout values are in the units of the bounds. PaintBarCodeFake scales those
        /// units by 0.001 with millimetre page units, so there a width of 85000 is 85 mm.
        /// </summary>
        private const int cFakeOffsetY = 28500;
        private const int cFakeWidth = 85000;
        private const int cFakeHeight = 10000;
        private const int cFakeFontSize = 9000;
        private const int cFakeFontID = 2;

        private static Image fBarCodeImage;
        public static Image BarCodeImage
        {
            get
            {
                return fBarCodeImage;
            }
        }

        /// <summary>
        /// The image is loaded once for the type; Image.FromStream keeps reading from its stream,
        /// so the loaded image is copied into a bitmap that does not depend on the stream.
        /// </summary>
        static EdBarCode()
        {
            using (var lStream = new System.IO.MemoryStream(Zendavio.BrimeRel.Properties.Resources.BarCode))
            using (var lImage = Image.FromStream(lStream))
            {
                fBarCodeImage = new Bitmap(lImage);
            }
        }

        public EdBarCode()
            : base()
        { }

        public EdBarCode(EdContainer aContainer)
            : base(aContainer)
        {
        }

        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
            this.Align.WritePropertiesToXML(aWriter);
            aWriter.WriteSimpleProperty("Color", this.Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", this.Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", this.Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", this.Color_Direct.ToString());
            aWriter.WriteSimpleProperty("FirstBaseLine", this.FirstBaseLine.ToString());
            this.Font.WritePropertiesToXML(aWriter);
            aWriter.WriteSimpleProperty("FrameColor", this.FrameColor.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", this.FrameColor_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", this.FrameColor_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("FrameColor.Direct", this.FrameColor_Direct.ToString());
            aWriter.WriteSimpleProperty("FrameWidth", this.FrameWidth.ToString());
            aWriter.WriteSimpleProperty("FreeRotation", FreeRotation.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            this.InsetSpacing.WritePropertiesToXML(aWriter, "InsetSpacing");
            // Left alone goes through WriteOffsetedSimpleProperty, unlike Top and the other simple
            // values.
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            aWriter.WriteSimpleProperty("Rotation", this.Rotation.ToString());
            // Text is written with the same field name, data ID and data source that
            // ReadPropertyFromXML reads from the Text element's attributes.
            aWriter.WriteDatabindedProperty("Text", Text, this.TextDatabindFieldName, this.TextDataID, this.TextDatasource);
            aWriter.WriteSimpleProperty("TextAlignment", this.TextAlignment.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Visible", Visible.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
        }

        public override void Paint(
            EdCoordinateConvertor aConvertor,
            EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            // No action.
        }

        /// <summary>
        /// Keeps the caller's top edge shifted down by 28500 and right-aligns an 85000-wide,
        /// 10000-high strip with 2500 left free on the right; the input height is not used. For X
        /// 0, Y 0 and width 100000, this gives X 12500 (100000 - 85000 - 2500), Y 28500, width
        /// 85000 and height 10000. Bounds narrower than 87500 put the strip's left edge before the
        /// bounds' own.
        /// </summary>
        public static Rectangle AdoptFakeBounds(Rectangle aBounds)
        {
            Rectangle lBounds = aBounds;
            lBounds.Y += cFakeOffsetY;
            lBounds.X = lBounds.Right - cFakeWidth - 2500;
            lBounds.Width = cFakeWidth;
            lBounds.Height = cFakeHeight;
            return lBounds;
        }

        public static void PaintBarCodeFake(
            EdCoordinateConvertor aConvertor,
            Rectangle aBounds)
        {
            // The strip is derived from the component's own bounds first, and the convertor then
            // offsets the result.
            Rectangle lBounds = aConvertor.OffsetBounds(AdoptFakeBounds(aBounds));
            var lGraphics = aConvertor.Graphics;
            // The graphics state is saved so that the page scale, unit and transform set below are
            // undone in finally, even when drawing throws.
            var lSaveState = lGraphics.Save();
            try
            {
                // Zoom is a percentage: 100 gives page scale 1, and 200 draws twice as large.
                lGraphics.PageScale = (float)aConvertor.Zoom / 100f;
                lGraphics.PageUnit = GraphicsUnit.Millimeter;

                Matrix lMatrix = new Matrix();
                // Both steps are appended, so a point is first moved by the strip's top-left and
                // then multiplied by 0.001, turning bound units into millimetres; e.g. a strip
                // corner at 12500 lands at 12.5 mm.
                lMatrix.Translate(lBounds.Left, lBounds.Top, MatrixOrder.Append);
                lMatrix.Scale(0.001f, 0.001f, MatrixOrder.Append);
                lGraphics.MultiplyTransform(lMatrix);

                // The image is drawn at the origin because the transform already holds the strip's
                // position.
                lGraphics.DrawImage(BarCodeImage, 0, 0, lBounds.Width, lBounds.Height);

                String lText = "901234501012010012";

                var lFont = EdFont.GetFont(cFakeFontID);
                // The drawing font is disposed after use, and its size comes from the convertor
                // for the fixed size constant.
                using (var lDrawingFont = lFont.GetFont(aConvertor.GetFontSize(cFakeFontSize)))
                {
                    // The text starts at a y equal to the strip height, which is directly below
                    // the image in the same transformed space.
                    lGraphics.DrawString(lText, lDrawingFont, Brushes.Black, new PointF(0, lBounds.Height));
                }
            }
            finally
            {
                lGraphics.Restore(lSaveState);
            }
        }

        public override void GenerateWPFControl(IAddChild aContainer, IMultipageContext aMultipageHelper)
        {
            // No action.
        }

        public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
        {
            // No action.
        }

        public static void GenerateBarCodeFake(
            IAddChild aContainer,
            Rectangle aBounds)
        {
            Rectangle lBounds = AdoptFakeBounds(aBounds);
            // A copy of the shared dictionary instance is modified and added, so each call adds
            // its own element.
            FrameworkElement lBarCodeTemplate = XamlReader.Parse(XamlWriter.Save(DesignerWPFUtils.ResourceDictionary["BarCode"])) as FrameworkElement;
            lBarCodeTemplate.Name = "BarCodeFake";
            lBarCodeTemplate.HorizontalAlignment = HorizontalAlignment.Left;
            lBarCodeTemplate.VerticalAlignment = VerticalAlignment.Top;
            // Position is set through Canvas attached properties, which only take effect when the
            // container is a Canvas.
            System.Windows.Controls.Canvas.SetLeft(lBarCodeTemplate, lBounds.Left);
            System.Windows.Controls.Canvas.SetTop(lBarCodeTemplate, lBounds.Top);
            lBarCodeTemplate.Width = lBounds.Width;
            lBarCodeTemplate.Height = lBounds.Height;
            aContainer.AddChild(lBarCodeTemplate);

            System.Windows.Controls.TextBlock lBarCodeText = new System.Windows.Controls.TextBlock();
            lBarCodeText.Name = "BarCodeTextFake";
            System.Windows.Controls.Canvas.SetLeft(lBarCodeText, lBounds.Left);
            // The text block starts at the strip's bottom with the strip's width and height,
            // matching the painted version, where the digits follow directly below the image.
            System.Windows.Controls.Canvas.SetTop(lBarCodeText, lBounds.Bottom);
            lBarCodeText.Width = lBounds.Width;
            lBarCodeText.Height = lBounds.Height;

            var lFont = EdFont.GetFont(cFakeFontID);
            lBarCodeText.FontFamily = lFont.WPFFamily;
            lBarCodeText.FontStyle = lFont.WPFStyle;
            lBarCodeText.FontWeight = lFont.WPFWeight;
            lBarCodeText.FontStretch = lFont.WPFStretch;

            // The WPF size comes from a static conversion with no zoom factor, whereas the GDI+
            // path asks the convertor instance.
            lBarCodeText.FontSize = EdCoordinateConvertor.GetFontSizeWPF(cFakeFontSize);

            String lText = "901234501012010012";
            lBarCodeText.Text = lText;
            aContainer.AddChild(lBarCodeText);
        }
    }
}
