/*
 * Holds the text-box properties shared by its subclasses (font, frame, inset spacing, alignment,
 * first baseline and databound text) and fills them from XML one property name at a time.
 * ReadPropertyFromXML writes into members of Font and InsetSpacing, so those objects, which
 * Initialize creates, must exist before any reading. Names this class does not recognize go to the
 * base component. Scale extends the base scaling to the frame width, the inset spacing and the
 * vertical offset. The stored vertical offset only takes effect through GetVerticalOffsetMM, and
 * only when the first baseline is the ascent mode.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace Zendavio.BrimeRel
{
    public abstract class EdAbstractTextBox : EdComponent
    {
        public Zendavio.SQL.Module.enEdFirstBaseLine FirstBaseLine;
        public bool FitFrameToContent;
        public int FrameWidth;
        public EdComponent.EdFontStruc Font;
        public EdComponent.EdRect InsetSpacing;
        public Zendavio.SQL.Module.enEdTextBoxAlign TextAlignment;
        public string Text;
        public int? TextDataID;
        public string TextDatabindFieldName;
        public string TextDatasource;
        public int VerticalOffsetMM;
        /// <summary>
        /// Returns the stored offset only when FirstBaseLine is fbAscent and 0 for any other
        /// baseline; e.g. VerticalOffsetMM 3 gives 3 with fbAscent and 0 otherwise.
        /// </summary>
        public int GetVerticalOffsetMM()
        {
            if (FirstBaseLine == Zendavio.SQL.Module.enEdFirstBaseLine.fbAscent)
            {
                return VerticalOffsetMM;
            }
            return 0;
        }
        /// <summary>
        /// Frame colour starts at -1, with a meta ID of -1 and empty variant and direct strings,
        /// until the matching FrameColor properties are read from XML.
        /// </summary>
        public int FrameColor = -1;
        public int? FrameColor_ColorMetaID = -1;
        public string FrameColor_ColorStyleVariants = "";
        public string FrameColor_Direct = "";
        protected EdAbstractTextBox()
                : base()
        {
        }
        protected EdAbstractTextBox(EdContainer aContainer)
        : base(aContainer)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Fresh Font and InsetSpacing objects are created here because ReadPropertyFromXML
            // assigns their members, such as Font.Size or InsetSpacing.Top, rather than the
            // objects themselves.
            this.Font = new EdComponent.EdFontStruc(null);
            this.InsetSpacing = new EdComponent.EdRect();
        }

        public override void AfterCreation()
        {
            base.AfterCreation();
            EdCommon.CreateComponentID("", "");
            EdCommon.CreateComponentID("", "");
        }

        public override PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, String aName)
        {
            // Every property's value comes from the defaultvalue attribute of the current element,
            // which is null when that attribute is absent.
            String lDefaultValue = aXMLRdr.GetAttribute("defaultvalue");
            // Each recognized name reports Simple except Text, which reports Databinded.
            PropertyKind result = PropertyKind.Simple;
            switch (aName)
            {
                case "FirstBaseLine":
                    // Enum.Parse needs a member name of the enumeration or a numeric string; any
                    // other text throws.
                    this.FirstBaseLine = (Zendavio.SQL.Module.enEdFirstBaseLine)Enum.Parse(typeof(Zendavio.SQL.Module.enEdFirstBaseLine), lDefaultValue);
                    break;
                case "FitFrameToContent":
                    this.FitFrameToContent = bool.Parse(lDefaultValue);
                    break;
                case "Font.Size":
                    this.Font.Size = Int32.Parse(lDefaultValue);
                    break;
                case "Font.Color":
                    this.Font.ColorID = Int32.Parse(lDefaultValue);
                    break;
                case "Font.Color.ColorMetaID":
                    // Null or empty text leaves the meta ID null instead of failing to parse; any
                    // other text must be an integer.
                    this.Font.Color_ColorMetaID = lDefaultValue != "" && lDefaultValue != null ? Int32.Parse(lDefaultValue) : new Int32?();
                    break;
                case "Font.Color.ColorStyleVariants":
                    this.Font.Color_ColorStyleVariants = lDefaultValue;
                    break;
                case "Font.Color.Direct":
                    this.Font.Color_Direct = lDefaultValue;
                    break;
                case "Font.FontID":
                    // Only the empty string maps to null here, so "" gives null and "5" gives 5.
                    this.Font.ID = lDefaultValue != "" ? Int32.Parse(lDefaultValue) : new Int32?();
                    break;
                case "Font.FontStyleID":
                    this.Font.StyleID = lDefaultValue != "" ? Int32.Parse(lDefaultValue) : new Int32?();
                    break;
                case "FrameColor":
                    this.FrameColor = Int32.Parse(lDefaultValue);
                    break;
                case "FrameColor.ColorMetaID":
                    this.FrameColor_ColorMetaID = lDefaultValue != "" && lDefaultValue != null ? Int32.Parse(lDefaultValue) : new Int32?();
                    break;
                case "FrameColor.ColorStyleVariants":
                    this.FrameColor_ColorStyleVariants = lDefaultValue;
                    break;
                case "FrameColor.Direct":
                    this.FrameColor_Direct = lDefaultValue;
                    break;
                case "FrameWidth":
                    this.FrameWidth = Int32.Parse(lDefaultValue);
                    break;
                case "InsetSpacing.Top":
                    this.InsetSpacing.Top = Int32.Parse(lDefaultValue);
                    break;
                case "InsetSpacing.Bottom":
                    this.InsetSpacing.Bottom = Int32.Parse(lDefaultValue);
                    break;
                case "InsetSpacing.Left":
                    this.InsetSpacing.Left = Int32.Parse(lDefaultValue);
                    break;
                case "InsetSpacing.Right":
                    this.InsetSpacing.Right = Int32.Parse(lDefaultValue);
                    break;
                case "Text":
                    this.Text = lDefaultValue;
                    // Text carries its binding details in separate attributes of the same element.
                    // lDefaultValue is then reused for the dataid attribute, so after this point
                    // it no longer holds the text.
                    this.TextDatabindFieldName = aXMLRdr.GetAttribute("databindfieldname");
                    this.TextDatasource = aXMLRdr.GetAttribute("datasource");
                    lDefaultValue = aXMLRdr.GetAttribute("dataid");
                    this.TextDataID = lDefaultValue != "" && lDefaultValue != null ? Int32.Parse(lDefaultValue) : new Int32?();
                    result = PropertyKind.Databinded;
                    break;
                case "TextAlignment":
                    this.TextAlignment = (Zendavio.SQL.Module.enEdTextBoxAlign)Enum.Parse(typeof(Zendavio.SQL.Module.enEdTextBoxAlign), lDefaultValue);
                    break;
                case "VerticalOffsetMM":
                    // A missing or empty offset becomes 0 rather than null, because the field is a
                    // plain int.
                    this.VerticalOffsetMM = lDefaultValue != "" && lDefaultValue != null ? Int32.Parse(lDefaultValue) : 0;
                    break;
                default:
                    // Unrecognized names are passed to the base component, which decides their
                    // kind or rejects them.
                    result = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }
            return result;
        }

        public override void Scale(double aScaleFactorX, double aScaleFactorY)
        {
            base.Scale(aScaleFactorX, aScaleFactorY);

            // Frame width and vertical offset use the smaller of the two factors. With X 2.0 and Y
            // 0.5, both are scaled by 0.5, while the inset spacing receives each factor for its
            // own axis.
            ScaleIntValue(ref FrameWidth, Math.Min(aScaleFactorX, aScaleFactorY));
            ScaleEdRectValue(ref InsetSpacing, aScaleFactorX, aScaleFactorY);
            ScaleIntValue(ref VerticalOffsetMM, Math.Min(aScaleFactorX, aScaleFactorY));
        }
    }
}
