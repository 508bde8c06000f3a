/*
 * Defines a rectangle component with a fill and a frame (stroke colour and width). It is loaded
 * from XML one property at a time, saved back to XML, scaled, and shown in WPF as a Polygon rather
 * than drawn by Paint. For loading, ReadPropertyFromXML handles the frame properties and passes
 * every other name to the base class. For display, GenerateWPFControl creates the polygon and adds
 * it to the container, then calls UpdateWPFControl. UpdateWPFControl sets the polygon's size,
 * brushes, canvas position and rotation from the current field values, and can be called again
 * later with the same polygon to refresh it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using Zendavio.SQL;

using Zendavio.Phobo;

namespace Zendavio.BrimeRel
{
    /// <summary>
    /// Reprezentuje zakladni stavebnii jednotku - ctverec s definovanou sirkou a barvou ramecku / tahu pera a vyplni.
    /// </summary>
    public class EdRectangle : EdComponent
    {
        /// <summary>
        /// A value of -1 combined with an empty FrameColor_Direct gives a transparent stroke in
        /// UpdateWPFControl; any other value is turned into a colour by EdColor.
        /// </summary>
        public int FrameColor = -2;      // Ramecek okolo ohraniceni.
        public int? FrameColor_ColorMetaID = -2;
        public string FrameColor_ColorStyleVariants = "";
        public string FrameColor_Direct = "";
        /// <summary>
        /// Converted to WPF stroke thickness by EdCoordinateConvertor.GetStrokeWidthWPF and changed
        /// by Scale.
        /// </summary>
        public int FrameWidth = 1000;


        /// <summary>
        /// Konstruktor bez parametru.
        /// </summary>
        public EdRectangle() { }

        /// <summary>
        /// Konstruktor s nadrazenym containerem.
        /// </summary>
        /// <param name="aContainer"></param>
        public EdRectangle(EdContainer aContainer)
            : base(aContainer)
        { }

        /// <summary>
        /// Zpracovava atributy elementu, ktere byly nacteny z XML souboru - atributy vlastni tride.
        /// </summary>
        /// <param name="aXMLRdr"></param>
        /// <param name="aName"></param>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            // Every property takes its value from the "defaultvalue" attribute; for FrameColor and
            // FrameWidth, Int32.Parse throws if that attribute is missing or not a whole number.
            string defaultValue = aXMLRdr.GetAttribute("defaultvalue");
            EdComponent.PropertyKind result = EdComponent.PropertyKind.Simple;
            switch (aName)
            {
                case "FrameColor": FrameColor = Int32.Parse(defaultValue); break;
                // A missing or empty value becomes null rather than failing, which matches the
                // empty string that a null ID produces when it is written back out.
                case "FrameColor.ColorMetaID": FrameColor_ColorMetaID = (string.IsNullOrEmpty(defaultValue) ? null : (int?)Int32.Parse(defaultValue)); break;
                case "FrameColor.ColorStyleVariants": FrameColor_ColorStyleVariants = defaultValue; break;
                case "FrameColor.Direct": FrameColor_Direct = defaultValue; break;
                case "FrameWidth": FrameWidth = Int32.Parse(defaultValue); break;
                // Names not handled here fall to the base class, which also decides the returned
                // PropertyKind.
                default:
                    result = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Zapise aktualni hodnoty atributu tridy do XML.
        /// </summary>
        /// <param name="aWriter"></param>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            // Writes the inherited properties directly instead of calling the base writer, in
            // alphabetical name order; any property added to the base class has to be added here
            // too or it will not be saved.
            aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
            Align.WritePropertiesToXML(aWriter);
            aWriter.WriteSimpleProperty("Color", Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
            // The four duplicator properties are written only when defaults are requested, and
            // always with fixed constant values rather than any field.
            if (aWriter.WriteDefaults)
                aWriter.WriteSimpleProperty("DuplicateControl", "False");
            if (aWriter.WriteDefaults)
                aWriter.WriteSimpleProperty("DuplicateMode", "dmCascade");
            if (aWriter.WriteDefaults)
                aWriter.WriteSimpleProperty("DuplicateModeOffset", "15");
            if (aWriter.WriteDefaults)
                aWriter.WriteSimpleProperty("DuplicatorName", "");
            aWriter.WriteSimpleProperty("FrameColor", FrameColor.ToString());
            // A null FrameColor_ColorMetaID is written as an empty string, which
            // ReadPropertyFromXML reads back as null.
            aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", FrameColor_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", FrameColor_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("FrameColor.Direct", FrameColor_Direct.ToString());
            aWriter.WriteSimpleProperty("FrameWidth", FrameWidth.ToString());
            aWriter.WriteSimpleProperty("FreeRotation", FreeRotation.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            // Left is the only coordinate written through the offset-aware writer method; Top,
            // Width and Height use the plain one.
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Visible", Visible.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
            aWriter.WriteSimpleProperty("ZZoneType", ZZoneType.ToString());
        }

        /// <summary>
        /// Zvetsi nebo zmensi atributy podle zadanych koeficientu.
        /// </summary>
        /// <param name="aScaleFactorX"></param>
        /// <param name="aScaleFactorY"></param>
        public override void Scale(double aScaleFactorX, double aScaleFactorY)
        {
            base.Scale(aScaleFactorX, aScaleFactorY);
            // The frame width is scaled by the smaller of the two factors, so a scale of 2 by 0.5
            // passes 0.5 and the stroke follows the shrinking axis.
            ScaleIntValue(ref FrameWidth, Math.Min(aScaleFactorX, aScaleFactorY));
        }

        /// <summary>
        /// Nekresli nic - komponenta se zobrazuje pomoci WPF.
        /// </summary>
        /// <param name="aConvertor"></param>
        /// <param name="aDrawingMode"></param>
        public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            //zbytecne, kreslime pomoci WPF
        }

        /// <summary>
        /// Vytvori WPF shape pro aktualni komponenty, prida ho jako dite (ve smyslu UI prvku) do zadaneho rodice.
        /// </summary>
        /// <param name="aContainer"></param>
        /// <param name="aMultipageHelper"></param>
        public override void GenerateWPFControl(IAddChild aContainer, IMultipageContext aMultipageHelper)
        {
            // The points are relative to the polygon's own origin; its position on the canvas is
            // set later by Canvas.SetLeft and SetTop in UpdateWPFControl.
            Polygon p = new Polygon();
            p.Name = "Rectangle" + ID;
            p.Tag = new EdObjectInfo(this.GetType(), ID);
            p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            p.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // The four corners are added clockwise starting at the origin; UpdateWPFControl
            // overwrites indices 1 to 3 in place, so this order and count must stay the same.
            p.Points.Add(new Point(0, 0));
            p.Points.Add(new Point(Width, 0));
            p.Points.Add(new Point(Width, Height));
            p.Points.Add(new Point(0, Height));

            // The polygon is added to the container first, and then UpdateWPFControl applies the
            // brushes, position and rotation.
            aContainer.AddChild(p);
            UpdateWPFControl(aMultipageHelper, p);
        }

        /// <summary>
        /// Updates the UIElement which was formerly created for this instance by method GenerateWPFControl() - using the same designer helper object (aMultipageHelper).
        /// </summary>
        /// <param name="aMultipageHelper"></param>
        /// <param name="aParent"></param>
        public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
        {
            // Any element that is not a Polygon is ignored without an error.
            if (aParent == null || !(aParent is Polygon))
                return;
            Polygon p = (Polygon)aParent;

            p.Points[1] = new Point(Width, 0);
            p.Points[2] = new Point(Width, Height);
            p.Points[3] = new Point(0, Height);
            // The fill follows the same rule as the frame: Color -1 with an empty Color_Direct
            // gives a transparent brush, and anything else is resolved through EdColor.
            if (Color != -1 || !string.IsNullOrEmpty(Color_Direct))
            {
                Color c = EdColor.GetWPFColor(Color, Color_Direct);
                p.Fill = new SolidColorBrush(c);
            }
            else
            {
                p.Fill = Brushes.Transparent;
            }
            if (FrameColor != -1 || !string.IsNullOrEmpty(FrameColor_Direct))
            {
                Color c = EdColor.GetWPFColor(FrameColor, FrameColor_Direct);
                p.Stroke = new SolidColorBrush(c);
            }
            else
            {
                p.Stroke = Brushes.Transparent;
            }
            p.StrokeThickness = EdCoordinateConvertor.GetStrokeWidthWPF(FrameWidth);
            // Bounds gives both the canvas offset and the size used for the rotation centre.
            System.Drawing.Rectangle r = Bounds;
            Canvas.SetLeft(p, r.Left);
            Canvas.SetTop(p, r.Top);
            // FreeRotation is stored in thousandths of a degree, so 90000 becomes a 90° rotation
            // about the centre of the bounds.
            if (FreeRotation != 0 || p.RenderTransform != null)
                p.RenderTransform = new RotateTransform(FreeRotation / 1000.0, r.Width / 2.0, r.Height / 2.0);
        }
    }
}
