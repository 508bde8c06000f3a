/*
 * Defines a text frame that loads and saves its settings as XML properties and draws its content
 * as WPF elements on a Canvas. Drawing starts by building a FlowDocument. Its content comes from
 * stored XAML, from the frame's text, or from placeholder text: help text, or lorem ipsum sized to
 * each text style's row count. That document goes into a scroll or page viewer sized from the
 * frame, which is then rotated, scaled and placed on the Canvas with an optional outline and
 * overflow warning. UpdateOverflow builds the same document to decide whether the content is too
 * big for the frame and stores the answer in TextOverflow; UpdateWPFControl reads that flag in
 * preview mode, and UpdateWPFPixelGraphics sizes the warning for the current zoom. Placeholder
 * choices and text measurements are cached on each DesignTextStyle object, so redraws with the
 * same style object give the same text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Text;
using System.Xml;
using System.IO;

using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.SQL.Module;

namespace Zendavio.BrimeRel
{
  /// <summary>
  /// Text component on top of EdAbstractTextBox: the public fields below are the extra settings it
  /// persists, and the methods turn them and the inherited geometry into WPF elements.
  /// </summary>
  public class EdPhoboText : EdAbstractTextBox
  {
    /// <summary>
    /// The template's default text, kept while the page is edited: a text left equal to it (or
    /// emptied) is the default.
    /// </summary>
    public string AlternateText { get; set; }

    /// <summary>
    /// [ThreadStatic] gives each thread its own field, so every thread that draws a warning loads
    /// its own copy of the image.
    /// </summary>
    [ThreadStatic]
    private static ImageSource fWPFWarnImage_Overflow;
    /// <summary>
    /// Loads the overflow warning icon on first use in the current thread and returns the cached
    /// instance after that.
    /// </summary>
    private static ImageSource WPFWarnImage_Overflow
    {
      get
      {
        if (fWPFWarnImage_Overflow == null)
        {
          fWPFWarnImage_Overflow = WPFUtils.ResourceToImageWPF(
            "/BrimeRel;component/resources/warning_overflow.png");
        }

        return fWPFWarnImage_Overflow;
      }
    }

    public int LineStrokeColor = -1;
    /// <summary>
    /// Null when the XML attribute is empty; a null value is written back as an empty string by
    /// Nullable.ToString, so it survives a save and reload.
    /// </summary>
    public int? LineStrokeColor_ColorMetaID = -1;
    public string LineStrokeColor_ColorStyleVariants = "";
    public string LineStrokeColor_Direct = "";
    public enEdLineStrokeDirection LineStrokeDirection = enEdLineStrokeDirection.lsBottom;
    public int LineStrokeExtent = 0;
    public int LineStrokeWidth = 0;
    public int Order = 0;
    /// <summary>
    /// Chooses where GenerateFlowDocument takes its text from, and only ttyUserText saves
    /// FlowDocumentXML or can set TextOverflow; ttyBarCode frames get no canvas at all.
    /// </summary>
    public enTextType TextType = enTextType.ttyUserText;
    /// <summary>
    /// XAML of the formatted content; when non-empty it is loaded into the document and Text is not
    /// used for display.
    /// </summary>
    public string FlowDocumentXML = null;
    /// <summary>
    /// With one column and top alignment, true selects the paged viewer and false the scroll viewer
    /// that may cut the last line.
    /// </summary>
    public bool WholeLinesOnly = true;
    /// <summary>
    /// Used as the divisor in CalculateColumnWidth, so a frame is laid out as this many equal
    /// columns.
    /// </summary>
    public int ColumnCount = 1;
    /// <summary>
    /// Converted with GetSizeWPFPoint96 before use, in the same units as the frame's other sizes.
    /// </summary>
    public int ColumnGap = 3000;
    /// <summary>
    /// Set by UpdateOverflow; in preview mode UpdateWPFControl shows the red outline and warning
    /// icon while it is true.
    /// </summary>
    public bool TextOverflow = false;

    public enEdTextBoxVerticalAlign VerticalAlign
      = enEdTextBoxVerticalAlign.vaTop;

    /// <summary>
    /// Created in Initialize rather than at declaration; filled from XML through
    /// AddCollectionPropertyItem, and each item's TextStyleID and RowCount drive the placeholder
    /// text.
    /// </summary>
    public Collection<EdTextStyleItem> TextStylesCollection;

    /// <summary>
    /// Created on first need in GetLoremIpsumText and kept for the life of this object.
    /// </summary>
    private Random fRandomIndexes = null;

    public EdPhoboText() :
      base()
    {
    }

    public EdPhoboText(EdContainer aContainer)
      : base(aContainer)
    {
    }

    /// <summary>
    /// Runs the base setup first, then gives this frame an empty style list so later reads and
    /// Count checks never meet null.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      TextStylesCollection = new Collection<EdTextStyleItem>();
    }

    // children to override
    public override EdComponent.PropertyKind ReadPropertyFromXML(
      System.Xml.XmlTextReader aXMLRdr, string aName)
    {
      // Every simple property takes its value from the "defaultvalue" attribute; the Parse calls
      // throw when that attribute is missing or malformed.
      string vDefaultValue = aXMLRdr.GetAttribute("defaultvalue");
      string vName = aName;
      EdComponent.PropertyKind vRes = EdComponent.PropertyKind.Simple;

      switch (vName)
      {
        case "LineStrokeColor":
          LineStrokeColor = int.Parse(vDefaultValue);
          break;

        case "LineStrokeColor.ColorMetaID":
          // An empty or missing value maps to null instead of failing, unlike the plain int fields
          // around it.
          LineStrokeColor_ColorMetaID = String.IsNullOrEmpty(vDefaultValue) ? (int?)null : Int32.Parse(vDefaultValue);
          break;

        case "LineStrokeColor.ColorStyleVariants":
          LineStrokeColor_ColorStyleVariants = vDefaultValue;
          break;

        case "LineStrokeColor.Direct":
          LineStrokeColor_Direct = vDefaultValue;
          break;

        case "LineStrokeDirection":
          // Enum.Parse expects member names such as the ones ToString writes in
          // WritePropertiesToXML, so saved values read back unchanged.
          LineStrokeDirection =
            (enEdLineStrokeDirection)Enum.Parse(
            typeof(enEdLineStrokeDirection), vDefaultValue);
          break;

        case "LineStrokeExtent":
          LineStrokeExtent = int.Parse(vDefaultValue);
          break;

        case "LineStrokeWidth":
          LineStrokeWidth = int.Parse(vDefaultValue);
          break;

        case "Order":
          Order = int.Parse(vDefaultValue);
          break;

        case "TextType":
          TextType = 
            (enTextType)Enum.Parse(typeof(enTextType), vDefaultValue);
          break;

        case "FlowDocumentXML":
          FlowDocumentXML = vDefaultValue;
          break;
        
        case "ColumnCount":
          ColumnCount = Int32.Parse(vDefaultValue);
          break;

        case "ColumnGap":
          ColumnGap = Int32.Parse(vDefaultValue);
          break;

        case "WholeLinesOnly":
          WholeLinesOnly = Boolean.Parse(vDefaultValue);
          break;

        case "VerticalAlign":
          VerticalAlign = 
            (enEdTextBoxVerticalAlign)Enum.Parse(
            typeof(enEdTextBoxVerticalAlign), vDefaultValue);
          break;

        case "TextOverflow":
          TextOverflow = Boolean.Parse(vDefaultValue);
          break;

        // Only marks the property as a collection; its items are created one by one in
        // AddCollectionPropertyItem under the same name.
        case "TextStyles":
          vRes = EdComponent.PropertyKind.Collection;
          break;

        // These four names are taken here and dropped, so they never reach the base reader; the
        // writer only emits them as fixed defaults.
        case "DisplayFormat":
          break;

        case "DuplicateContent":
          break;

        case "GroupValuePriority":
          break;

        case "MultiValueSeparator":
          break;

        // Any name not handled here, such as Font, Color or the geometry, is passed to the base
        // class.
        default:
          vRes = base.ReadPropertyFromXML(aXMLRdr, aName); 
          break;
      }

      return vRes;
    }

    /// <summary>
    /// Creates an empty style item for each "TextStyles" entry, adds it to the collection and
    /// returns it for the caller to fill; other collection names go to the base class.
    /// </summary>
    public override object AddCollectionPropertyItem(XmlTextReader aXMLRdr, string aName)
    {
      switch (aName)
      {
        case "TextStyles":
          EdTextStyleItem vResult = new EdTextStyleItem();
          TextStylesCollection.Add(vResult);
          return vResult;
      }
      return base.AddCollectionPropertyItem(aXMLRdr, aName);
    }

    /// <summary>
    /// Writes every property in alphabetical order of its name, mixing inherited values with the
    /// fields of this class; a new property fits into that sequence.
    /// </summary>
    protected override void WritePropertiesToXML(EdXMLWriter aWriter)
    {
      aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
      this.Align.WritePropertiesToXML(aWriter);
      aWriter.WriteSimpleProperty("Color", this.Color.ToString());
      aWriter.WriteSimpleProperty("Color.ColorMetaID", this.Color_ColorMetaID.ToString());
      aWriter.WriteSimpleProperty("Color.ColorStyleVariants", this.Color_ColorStyleVariants.ToString());
      aWriter.WriteSimpleProperty("Color.Direct", this.Color_Direct.ToString());
      aWriter.WriteSimpleProperty("ColumnCount", this.ColumnCount.ToString());
      aWriter.WriteSimpleProperty("ColumnGap", this.ColumnGap.ToString());
      // Properties this class does not keep are written with fixed values, and only when the
      // writer asks for defaults.
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DisplayFormat", "");
      }
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DuplicateContent", "False");
      }
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DuplicateControl", "False");
      }
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DuplicateMode", "dmCascade");
      }
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DuplicateModeOffset", "15");
      }
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("DuplicatorName", "");
      }
      aWriter.WriteSimpleProperty("FirstBaseLine", this.FirstBaseLine.ToString());
      aWriter.WriteSimpleProperty("FitFrameToContent", this.FitFrameToContent.ToString());
      aWriter.WriteSimpleProperty("Flipping", this.Flipping.ToString());
      // Formatted XAML is saved only for user text; other text types never persist it.
      if (TextType == enTextType.ttyUserText)
      {
        aWriter.WriteSimpleProperty("FlowDocumentXML", FlowDocumentXML);
      }
      this.Font.WritePropertiesToXML(aWriter);
      aWriter.WriteSimpleProperty("FrameColor", this.FrameColor.ToString());
      aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", this.FrameColor_ColorMetaID.ToString());
      aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", this.FrameColor_ColorStyleVariants.ToString());
      aWriter.WriteSimpleProperty("FrameColor.Direct", this.FrameColor_Direct.ToString());
      aWriter.WriteSimpleProperty("FrameWidth", this.FrameWidth.ToString());
      aWriter.WriteSimpleProperty("FreeRotation", this.FreeRotation.ToString());
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("GroupValuePriority", "True");
      }
      aWriter.WriteSimpleProperty("Height", this.Height.ToString());
      this.InsetSpacing.WritePropertiesToXML(aWriter, "InsetSpacing");
      aWriter.WriteOffsetedSimpleProperty("Left", this.Left.ToString());
      aWriter.WriteSimpleProperty("LineStrokeColor", this.LineStrokeColor.ToString());
      // A null ID is written as an empty string, which ReadPropertyFromXML turns back into null.
      aWriter.WriteSimpleProperty("LineStrokeColor.ColorMetaID", this.LineStrokeColor_ColorMetaID.ToString());
      aWriter.WriteSimpleProperty("LineStrokeColor.ColorStyleVariants", this.LineStrokeColor_ColorStyleVariants.ToString());
      aWriter.WriteSimpleProperty("LineStrokeColor.Direct", this.LineStrokeColor_Direct.ToString());
      aWriter.WriteSimpleProperty("LineStrokeDirection", this.LineStrokeDirection.ToString());
      aWriter.WriteSimpleProperty("LineStrokeExtent", this.LineStrokeExtent.ToString());
      aWriter.WriteSimpleProperty("LineStrokeWidth", this.LineStrokeWidth.ToString());
      if (aWriter.WriteDefaults)
      {
        aWriter.WriteSimpleProperty("MultiValueSeparator", "\\0D\\0A");
      }
      aWriter.WriteSimpleProperty("Order", this.Order.ToString());
      aWriter.WriteSimpleProperty("Rotation", this.Rotation.ToString());
      // Text is written together with its data-binding field name, data ID and data source.
      aWriter.WriteDatabindedProperty("Text", this.Text, this.TextDatabindFieldName, this.TextDataID, this.TextDatasource);
      aWriter.WriteSimpleProperty("TextAlignment", this.TextAlignment.ToString());
      aWriter.WriteSimpleProperty("TextOverflow", TextOverflow.ToString());
      // Each EdTextStyleItem is written as an item of the TextStyles collection, matching what
      // AddCollectionPropertyItem creates on load.
      aWriter.WriteCollectionProperty(TextStylesCollection, "TextStyles");
      aWriter.WriteSimpleProperty("TextType", this.TextType.ToString());
      aWriter.WriteSimpleProperty("Top", this.Top.ToString());
      aWriter.WriteSimpleProperty("VerticalAlign", this.VerticalAlign.ToString());
      aWriter.WriteSimpleProperty("VerticalOffsetMM", this.VerticalOffsetMM.ToString());
      aWriter.WriteSimpleProperty("Visible", this.Visible.ToString());
      aWriter.WriteSimpleProperty("WholeLinesOnly", WholeLinesOnly.ToString());
      aWriter.WriteSimpleProperty("Width", this.Width.ToString());
      aWriter.WriteSimpleProperty("ZZoneType", this.ZZoneType.ToString());

    }

    /// <summary>
    /// Draws nothing; the visible output of this class is built as WPF elements in
    /// GenerateWPFControl and UpdateWPFControl.
    /// </summary>
    public override void Paint(EdCoordinateConvertor aConvertor,
      EdCoordinateConvertor.enDrawingMode aDrawingMode)
    {
    }

    /// <summary>
    /// Converts a stored line spacing to a WPF LineHeight; NaN, returned for no value or an
    /// out-of-range result, leaves WPF's automatic line height in place.
    /// </summary>
    public static double GetLineHeightWPF(int? aLineHeight)
    {
      if (!aLineHeight.HasValue)
      {
        return Double.NaN;
      }

      // Two conversions in a row: the first unit change, then a scale from 72- to 96-based points.
      double vResult = EdCoordinateConvertor.ConvertPoint72ToPoint96(
        EdCoordinateConvertor.ConvertMM1000ToMM(aLineHeight.Value));

      // Accepts only results from 0.01 to 160000; anything outside falls back to NaN rather than
      // being passed to Paragraph.LineHeight.
      if ((vResult >= 0.01) && (vResult <= 160000))
      {
        return vResult;
      }

      return Double.NaN;
    }

    /// <summary>
    /// Maps the frame's alignment to WPF; all four justify variants become plain Justify, so their
    /// differences are lost in WPF.
    /// </summary>
    public static TextAlignment GetTextAlignmentWPF(enEdTextBoxAlign aTextAlignment)
    {
      switch (aTextAlignment)
      {
        case enEdTextBoxAlign.taLeft:
          return System.Windows.TextAlignment.Left;
        case enEdTextBoxAlign.taCenter:
          return System.Windows.TextAlignment.Center;
        case enEdTextBoxAlign.taRight:
          return System.Windows.TextAlignment.Right;
        case enEdTextBoxAlign.taJustify:
        case enEdTextBoxAlign.taJustifyLeft:
        case enEdTextBoxAlign.taJustifyCenter:
        case enEdTextBoxAlign.taJustifyRight:
          return System.Windows.TextAlignment.Justify;
        default:
          // A value outside the listed members stops drawing with an exception rather than falling
          // back to a default.
          throw new ApplicationException(
            String.Format("Unsupported TextAlignment {0}", aTextAlignment.ToString()));
      }

    }

    /// <summary>
    /// Direct one-to-one mapping used for the scroll viewer's VerticalContentAlignment; unknown
    /// values throw.
    /// </summary>
    public static VerticalAlignment GetVerticalAlignmentWPF(
      enEdTextBoxVerticalAlign aVerticalAlignment)
    {
      switch (aVerticalAlignment)
      {
        case enEdTextBoxVerticalAlign.vaTop:
          return VerticalAlignment.Top;
        case enEdTextBoxVerticalAlign.vaBottom:
          return VerticalAlignment.Bottom;
        case enEdTextBoxVerticalAlign.vaCenter:
          return VerticalAlignment.Center;
        case enEdTextBoxVerticalAlign.vaStretch:
          return VerticalAlignment.Stretch;
        default:
          throw new ApplicationException(
            String.Format("Unsupported VerticalAlignment {0}", aVerticalAlignment.ToString()));
      }

    }

    /// <summary>
    /// Width of one column: the page width minus both paddings and all gaps, split evenly. Example:
    /// width 300, padding 10 and 10, 2 columns, gap 20 gives (300 - 20 - 20) / 2 = 130.
    /// </summary>
    private double CalculateColumnWidth(int aColumnCount, double aPageWidth, Thickness aPagePadding, double aColumnGap)
    {
      double vColumnWidth = Math.Truncate((aPageWidth -
        aPagePadding.Left - aPagePadding.Right -
        ((aColumnCount - 1) * aColumnGap)) / aColumnCount);

      // Keeps the result at least 1 so a frame narrower than its padding and gaps never gets a
      // zero or negative column width.
      if (vColumnWidth < 1)
      {
        vColumnWidth = 1;
      }
      return vColumnWidth;
    }

    /// <summary>
    /// Sets the document-level defaults that paragraphs inherit when they set nothing themselves,
    /// then empties the document; GenerateFlowDocument calls it before loading any content.
    /// </summary>
    public void FirstSetupFlowDocument(FlowDocument aDocument,
      TextAlignment aTextAlignment, System.Windows.Media.Color aFontColor, double aFontSize,
      FontFamily aFontFamily, FontStyle aFontStyle, FontWeight aFontWeight, FontStretch aFontStretch)
    {
      aDocument.TextAlignment = aTextAlignment;
      aDocument.Foreground = new SolidColorBrush(aFontColor);

      aDocument.FontFamily = aFontFamily;
      aDocument.FontStyle = aFontStyle;
      aDocument.FontWeight = aFontWeight;
      aDocument.FontStretch = aFontStretch;
      // The caller passes a 72-based point size; it is scaled here, so callers must not scale it
      // again.
      aDocument.FontSize = EdCoordinateConvertor.ConvertPoint72ToPoint96(aFontSize);


      // Clearing last makes the same FlowDocument reusable: older blocks never mix with the new
      // content.
      aDocument.Blocks.Clear();
    }

    /// <summary>
    /// Applies one complete paragraph format; all values must already be in WPF units.
    /// </summary>
    public void SetupParagraph(Paragraph aParagraph, Run aRun, FontFamily aFontFamily,
      FontStyle aFontStyle, FontWeight aFontWeight, FontStretch aFontStretch, 
      double aFontSize,
      Brush aForeground, Brush aBackground,
      TextAlignment aTextAlignment,
      double aLineHeight,
      double aIndent,
      Thickness aMargin)
    {
      aParagraph.FontFamily = aFontFamily;
      aParagraph.FontStyle = aFontStyle;
      aParagraph.FontWeight = aFontWeight;
      aParagraph.FontStretch = aFontStretch;
      aParagraph.FontSize = aFontSize;
      // A null foreground means no style colour, and the paragraph falls back to black instead of
      // inheriting the document colour.
      if (aForeground != null)
      {
        aParagraph.Foreground = aForeground;
      }
      else
      {
        aParagraph.Foreground = Brushes.Black;
      }

      // The background goes on the Run, so only the text itself is highlighted, not the
      // paragraph's full width; null leaves the Run unchanged.
      if (aBackground != null)
      {
        aRun.Background = aBackground;
      }

      aParagraph.TextAlignment = aTextAlignment;
      // NaN keeps automatic line height; with BlockLineHeight set in SetupFlowDocument, a number
      // here fixes the distance between lines.
      aParagraph.LineHeight = aLineHeight;

      aParagraph.TextIndent = aIndent;
      aParagraph.Margin = aMargin;
    }


    /// <summary>
    /// Resolves a design text style into WPF values and hands them to the overload above.
    /// </summary>
    public void SetupParagraph(Paragraph aParagraph, Run aRun, DesignTextStyle aDesignTextStyle, IMultipageContext aMultipageHelper)
    {
      // CurrentFonID must have a value; Nullable.Value throws otherwise.
      EdFont vEdFont = EdFont.GetFont(aDesignTextStyle.CurrentFonID.Value);

      // Style colours are looked up against the design style of this frame's page, so the same
      // colour ID can give different colours on different pages.
      int? vDesignStyleID = aMultipageHelper.GetDesignStyleID(PageID);

      SolidColorBrush vForeground = null;
      // In EditorHelper mode placeholder text is always light gray, whatever the style's own
      // colour.
      if (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.EditorHelper)
      {
        vForeground = Brushes.LightGray;
      }
      else if (aDesignTextStyle.DclID != null)
      {
        vForeground = new SolidColorBrush(
          aMultipageHelper.GetColor(aDesignTextStyle.DclID.Value, vDesignStyleID));
      }
      SolidColorBrush vBackground = null;

      // A background colour is applied only when the style names one.
      if (aDesignTextStyle.DclIDBack != null)
      {
        vBackground = new SolidColorBrush(
          aMultipageHelper.GetColor(aDesignTextStyle.DclIDBack.Value, vDesignStyleID));
      }

      // Each margin is converted on its own, so a style can have uneven margins.
      Thickness vMargin = new Thickness(
        EdCoordinateConvertor.GetSizeWPFPoint96(aDesignTextStyle.LeftMargin),
        EdCoordinateConvertor.GetSizeWPFPoint96(aDesignTextStyle.TopMargin),
        EdCoordinateConvertor.GetSizeWPFPoint96(aDesignTextStyle.RightMargin),
        EdCoordinateConvertor.GetSizeWPFPoint96(aDesignTextStyle.BottomMargin));

      // The font size gets the same two-step conversion that GenerateFlowDocument and
      // FirstSetupFlowDocument apply together.
      SetupParagraph(aParagraph, aRun, 
        vEdFont.WPFFamily, vEdFont.WPFStyle, vEdFont.WPFWeight, vEdFont.WPFStretch,
        EdCoordinateConvertor.ConvertPoint72ToPoint96(
        EdCoordinateConvertor.GetFontSizeWPFPoint(aDesignTextStyle.FontSize)),
        vForeground, vBackground, GetTextAlignmentWPF(aDesignTextStyle.Align),
        GetLineHeightWPF(aDesignTextStyle.LineSpacing),
        EdCoordinateConvertor.GetSizeWPFPoint96(aDesignTextStyle.Indent),
        vMargin);
    }

    /// <summary>
    /// Measures with the style's own font; no document is needed, so aDesignTextStyle must not be
    /// null here.
    /// </summary>
    private double[] MeasureText(string aText, DesignTextStyle aDesignTextStyle)
    {
      return MeasureText(aText, aDesignTextStyle, null);
    }

    /// <summary>
    /// Returns one x position per character plus one for the end of the text. Callers treat the
    /// last entry as the width of the whole string and entry k as the width of its first k
    /// characters.
    /// </summary>
    private double[] MeasureText(string aText, DesignTextStyle aDesignTextStyle, FlowDocument aDocument)
    {
      // Uses a separate throwaway document, so measuring never disturbs the document being drawn.
      FlowDocument vDocument = new FlowDocument();
      vDocument.PagePadding = new Thickness(0);
      Run vRun = new Run();
      Paragraph vParagraph = new Paragraph(vRun);

      // Without a style the font comes from aDocument, which must then be non-null.
      if (aDesignTextStyle == null)
      {
        SetupParagraph(vParagraph, vRun, aDocument.FontFamily, aDocument.FontStyle, aDocument.FontWeight, aDocument.FontStretch,
          aDocument.FontSize, null, null,
          System.Windows.TextAlignment.Left, Double.NaN, 0,
          new Thickness(0));

      }
      else
      {
        EdFont vEdFont = EdFont.GetFont(aDesignTextStyle.CurrentFonID.Value);

        SetupParagraph(vParagraph, vRun,
          vEdFont.WPFFamily, vEdFont.WPFStyle, vEdFont.WPFWeight, vEdFont.WPFStretch,
          EdCoordinateConvertor.ConvertPoint72ToPoint96(
          EdCoordinateConvertor.GetFontSizeWPFPoint(aDesignTextStyle.FontSize)),
          null, null,
          System.Windows.TextAlignment.Left, Double.NaN, 0,
          new Thickness(0));
      }

      // A FlowDocument only gets a layout once it is hosted in a viewer, so one is created just
      // for this measurement.
      FlowDocumentScrollViewer vViewer = new FlowDocumentScrollViewer();
      vViewer.Document = vDocument;

      vRun.Text = aText;

      vDocument.Blocks.Add(vParagraph);
      // Measuring and arranging with unlimited size lays the text out without a width limit before
      // any character rectangles are read.
      vViewer.Measure(new Size(Double.MaxValue, Double.MaxValue));
      vViewer.Arrange(new Rect(new Size(Double.MaxValue, Double.MaxValue)));

      // One slot per character and one for the end position. Example: "ab" gives the left of 'a',
      // the left of 'b', then the end of the text.
      double[] vResult = new double[aText.Length + 1];
      int vIndex = 0;
      TextPointer vPointer = vDocument.ContentStart;
      // Walks insertion positions forward and counts only those followed by text, so the element
      // boundaries around the Run are skipped without using up a slot.
      while (vIndex < vResult.Length - 1)
      {
        TextPointerContext vContext = vPointer.GetPointerContext(LogicalDirection.Forward);
        if (vContext == TextPointerContext.Text)
        {
          char[] vChar = new char[1];
          // When working with a run of text, use GetCharacterRect to obtain the bounding 
          // box of the character at the associated text position.
          vPointer.GetTextInRun(LogicalDirection.Forward, vChar, 0, 1);
          Rect vRect = vPointer.GetCharacterRect(LogicalDirection.Forward);
          vResult[vIndex] = vRect.Left;
          vIndex++;
        }

        vPointer = vPointer.GetNextInsertionPosition(LogicalDirection.Forward);
      }
      // The end position's left edge is the right end of the last character, which callers use as
      // the total width.
      Rect vRectLast = vDocument.ContentEnd.GetCharacterRect(LogicalDirection.Forward);
      vResult[vResult.Length - 1] = vRectLast.Left;
      return vResult;
    }

    /// <summary>
    /// Width to fill with placeholder text for one paragraph: one column minus the paragraph's
    /// margins and indent, then changed by the row count.
    /// </summary>
    private double GetAvailableWidth(FlowDocument aDocument, Paragraph aParagraph,
      int aRowCount, double aSingleLineReserve)
    {
      double vAvailableWidth = CalculateColumnWidth(ColumnCount, 
        aDocument.PageWidth, aDocument.PagePadding, ColumnGap);
      vAvailableWidth -= aParagraph.Margin.Left + aParagraph.Margin.Right + aParagraph.TextIndent;
      // A single row keeps only a fraction of the width (aSingleLineReserve, for example 0.9) so
      // the text ends before the edge.
      if (aRowCount == 1)
      {
        vAvailableWidth *= aSingleLineReserve;
      }
      else
      {
        // For more rows it adds (rows - 2) full lines plus half a line, so the last row is half
        // filled. Example: page 220, padding 10/10, margins 10/10, one column, 3 rows: 180 + 180 *
        // 1 + 90 = 450.
        vAvailableWidth += (aDocument.PageWidth -
          aDocument.PagePadding.Left - aDocument.PagePadding.Right -
          aParagraph.Margin.Left - aParagraph.Margin.Right) * (aRowCount - 2) +
          (aDocument.PageWidth -
          aDocument.PagePadding.Left - aDocument.PagePadding.Right -
          aParagraph.Margin.Left - aParagraph.Margin.Right) * 0.5;
      }

      return vAvailableWidth;
    }

    /// <summary>
    /// Builds lorem ipsum text that fills aAvailableWidth with whole sentences and, when needed,
    /// one cut sentence. aIndex counts the sentences used so far and is shared across paragraphs
    /// through ref, so each paragraph goes on with the next sentence.
    /// </summary>
    private string GetLoremIpsumText(double aAvailableWidth,
            DesignTextStyle aDesignTextStyle, ref int aIndex)
    {
      bool vAny = false;
      StringBuilder vResult = new StringBuilder();
      // Repeats until the width is used up; an available width of zero or less returns an empty
      // string.
      while (aAvailableWidth > 0)
      {
        if (fRandomIndexes == null)
        {
          fRandomIndexes = new Random();
        }
        // The first time a style is used it gets 15 sentence slots. Slot 0 is always the first
        // sentence of the pool; the rest are random, distinct pool indexes, and each has its own
        // empty measurement entry in the cache.
        if (aDesignTextStyle.LoremIpsumIndexes == null)
        {
          aDesignTextStyle.LoremIpsumIndexes = new List<int>(15);
          aDesignTextStyle.LoremIpsumMeasureCache = new List<double[]>(15);
          aDesignTextStyle.LoremIpsumIndexes.Add(0);
          aDesignTextStyle.LoremIpsumMeasureCache.Add(null);
          // Retries until it draws an index not already chosen; this ends only because the pool
          // has more than 15 sentences.
          for (int vIndex = 1; vIndex < 15; vIndex++)
          { 
            int vNew;
            do
            {
              vNew = fRandomIndexes.Next(1, CLoremIpsum.Length);              
            }
            while (aDesignTextStyle.LoremIpsumIndexes.Contains(vNew));
            aDesignTextStyle.LoremIpsumIndexes.Add(vNew);
            aDesignTextStyle.LoremIpsumMeasureCache.Add(null);
          }
        }
        // LoremIpsumRows maps each running sentence number to a slot. It is stored on the style,
        // so later draws of the same style repeat the same sequence.
        if (aDesignTextStyle.LoremIpsumRows == null)
        {
          aDesignTextStyle.LoremIpsumRows = new List<int>();
        }
        // Sentence numbers 0 to 14 take slots 0 to 14 in order; later numbers get a random slot,
        // chosen once and then kept.
        while (aDesignTextStyle.LoremIpsumRows.Count <= aIndex)
        {
          if (aDesignTextStyle.LoremIpsumRows.Count < aDesignTextStyle.LoremIpsumIndexes.Count)
          {
            aDesignTextStyle.LoremIpsumRows.Add(aDesignTextStyle.LoremIpsumRows.Count);
          }
          else
          {
            aDesignTextStyle.LoremIpsumRows.Add(
              fRandomIndexes.Next(aDesignTextStyle.LoremIpsumIndexes.Count));
          }
        }

        // The pool can contain the same sentence text at two indexes, so distinct slots can still
        // show the same words.
        string vWord = CLoremIpsum[aDesignTextStyle.LoremIpsumIndexes[
          aDesignTextStyle.LoremIpsumRows[aIndex]]];

        // Each slot is measured only once per style; later calls reuse the stored positions.
        if (aDesignTextStyle.LoremIpsumMeasureCache[
          aDesignTextStyle.LoremIpsumRows[aIndex]] == null)
        {
          aDesignTextStyle.LoremIpsumMeasureCache[
            aDesignTextStyle.LoremIpsumRows[aIndex]] = MeasureText(vWord, aDesignTextStyle);
        }
        double[] vWordWidths = aDesignTextStyle.LoremIpsumMeasureCache[
          aDesignTextStyle.LoremIpsumRows[aIndex]];

        // The whole sentence fits when its total width (the last position) is no larger than the
        // width left.
        if (vWordWidths[vWordWidths.Length - 1] <= aAvailableWidth)
        {
          // Every sentence after the first is preceded by a space. The space's width is measured
          // once per style and subtracted.
          if (vResult.Length > 0)
          {
            if (aDesignTextStyle.SpaceMeasureCache == null)
            {
              aDesignTextStyle.SpaceMeasureCache = MeasureText(" ", aDesignTextStyle);
            }
            // Entry 1 of the space measurement is the position after its only character, which is
            // the width of the space.
            aAvailableWidth -= aDesignTextStyle.SpaceMeasureCache[1];
            vResult.Append(" ");
          }
          vResult.Append(vWord);
          // aIndex moves past each appended sentence or fragment, so the next paragraph starts
          // with the next sentence.
          aIndex++;
          aAvailableWidth -= vWordWidths[vWordWidths.Length - 1];
          vAny = true;
        }
        else
        {
          // Finds the first prefix wider than the width left and keeps one character fewer.
          // Example: if entry 12 is the first above the limit, the first 11 characters fit and are
          // appended.
          for (int vItem = 0; vItem < vWordWidths.Length; vItem++)
          {
            if (vWordWidths[vItem] > aAvailableWidth)
            {
              // If not even one character fits, the paragraph gets the sentence's first letter,
              // and only when it is still empty, so no paragraph is left blank.
              if (vItem <= 1)
              {
                if (!vAny)
                {
                  vResult.Append(vWord.Substring(0, 1));
                  aIndex++;
                }
              }
              else
              {
                // A fragment after earlier text is preceded by a space and followed by an
                // ellipsis; a fragment that starts the paragraph gets neither.
                if (vAny)
                {
                  vResult.Append(" ");
                }
                vResult.Append(vWord.Substring(0, vItem - 1).Trim());
                aIndex++;
                if (vAny)
                {
                  vResult.Append("…");
                }
              }
              break;
            }
          }
          // After a sentence that did not fit whole, filling always stops, even if width is left
          // over.
          break;
        }
      }
      return vResult.ToString();
    }


    /// <summary>
    /// Chooses between the long and short help text for a single-style frame; only the long text is
    /// measured, once per style, and used when its width fits.
    /// </summary>
    private string GetInputHelpTextWPF(FlowDocument aDocument,
      double aAvailableWidth, DesignTextStyle aDesignTextStyle)
    {
      if (aDesignTextStyle.InputHelpTextMeasureLongCache == null)
      {
        aDesignTextStyle.InputHelpTextMeasureLongCache = MeasureText(
          Properties.Resources.EdPhoboText_InputHelpText_Long, aDesignTextStyle, aDocument);
      }

      if (aDesignTextStyle.InputHelpTextMeasureLongCache[
        aDesignTextStyle.InputHelpTextMeasureLongCache.Length - 1] <= aAvailableWidth)
      {
        return Properties.Resources.EdPhoboText_InputHelpText_Long;
      }
      else
      {
        return Properties.Resources.EdPhoboText_InputHelpText_Short;
      }

    }

    /// <summary>
    /// Fills an empty frame with placeholder content. With no styles it shows the long help text
    /// unstyled; with one single-row style it shows help text that fits; otherwise it shows lorem
    /// ipsum, one paragraph per style.
    /// </summary>
    public void SetupReplacementFlowDocument(FlowDocument aDocument,
      IMultipageContext aMultipageHelper)
    {
      if (TextStylesCollection.Count == 0)
      {
        SetupFlowDocumentSimpleText(aDocument, aMultipageHelper,
          Properties.Resources.EdPhoboText_InputHelpText_Long);
      }
      else if ((TextStylesCollection.Count == 1) &&
        (TextStylesCollection[0].RowCount <= 1))
      {
        // Help text applies only when there is exactly one style and its RowCount is 0 or 1; any
        // other combination gets lorem ipsum.
        EdTextStyleItem vTextStyleItem = TextStylesCollection[0];
        DesignTextStyle vStyle = aMultipageHelper.GetDesignTextStyleByXID(vTextStyleItem.TextStyleID);
        // If that single style cannot be found, the document is left with no blocks.
        if (vStyle == null)
        {
          //Empty document
          return;
        }

        Run vRun = new Run();
        Paragraph vParagraph = new Paragraph(vRun);

        SetupParagraph(vParagraph, vRun, vStyle, aMultipageHelper);

        // Keeps 99% of the row's width so the chosen help text stays within the row.
        double vAvailableWidth = GetAvailableWidth(aDocument, vParagraph, 1, 0.99);

        vRun.Text = GetInputHelpTextWPF(aDocument, vAvailableWidth, vStyle);

        aDocument.Blocks.Add(vParagraph);
      }
      else
      {
        // A running sentence counter shared by all paragraphs, so consecutive styles continue the
        // placeholder text.
        int vIndex = 0;

        foreach (EdTextStyleItem vTextStyleItem in TextStylesCollection)
        {
          DesignTextStyle vStyle = aMultipageHelper.GetDesignTextStyleByXID(vTextStyleItem.TextStyleID);
          // A style that cannot be found is skipped, together with its paragraph.
          if (vStyle != null)
          {
            Run vRun = new Run();
            Paragraph vParagraph = new Paragraph(vRun);
            SetupParagraph(vParagraph, vRun, vStyle, aMultipageHelper);

            // The style item's RowCount sets how much width is filled; single rows keep 90%.
            double vAvailableWidth = GetAvailableWidth(aDocument, vParagraph, 
              vTextStyleItem.RowCount, 0.9);

            vRun.Text = GetLoremIpsumText(vAvailableWidth, 
              vStyle, ref vIndex);

            aDocument.Blocks.Add(vParagraph);
          }
        }
      }

    }

    /// <summary>
    /// Adds the text as one paragraph, formatted with the first text style when that style can be
    /// found.
    /// </summary>
    public void SetupFlowDocumentSimpleText(FlowDocument aDocument,
      IMultipageContext aMultipageHelper, string aText)
    {
      Run vRun = new Run(aText);
      Paragraph vParagraph = new Paragraph(vRun);

      // Only the first style applies; any later styles are ignored for simple text.
      if (TextStylesCollection.Count >= 1)
      {
        DesignTextStyle vStyle = aMultipageHelper.GetDesignTextStyleByXID(TextStylesCollection[0].TextStyleID);
        if (vStyle != null)
        {
          SetupParagraph(vParagraph, vRun, vStyle, aMultipageHelper);
        }
      }
      else if (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.EditorHelper)
      {
        // With no styles at all, the editor helper still shows the text in light gray. Styles that
        // exist but cannot be found leave the inherited document colour.
        vParagraph.Foreground = Brushes.LightGray;
      }

      aDocument.Blocks.Add(vParagraph);
    }

    /// <summary>
    /// Sets the page geometry all later layout depends on; callers must pass values already
    /// converted to WPF units.
    /// </summary>
    public void SetupFlowDocument(FlowDocument aDocument, double aWidth, double aHeight,
      double aVerticalOffset, Thickness aPadding,
      int aColumnCount, double aColumnGap)
    {
      aDocument.PagePadding = aPadding;
      aDocument.PageWidth = aWidth;
      // The vertical offset is subtracted from the page height, which both the paginator and the
      // overflow check in UpdateOverflow use.
      aDocument.PageHeight = aHeight - aVerticalOffset;

      // Column width comes from the same calculation GetAvailableWidth uses, so placeholder text
      // is sized to the real columns.
      aDocument.ColumnWidth = CalculateColumnWidth(aColumnCount, aWidth, aPadding, aColumnGap);
      aDocument.ColumnGap = aColumnGap;
      // BlockLineHeight makes each paragraph's LineHeight set its line spacing instead of the
      // tallest glyph on each line.
      aDocument.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
      // The document language follows the current UI culture, so WPF's language-dependent text
      // layout follows the user interface language.
      aDocument.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.IetfLanguageTag);
    }

    /// <summary>
    /// Bar-code (ttyBarCode) frames create no canvas at all. The canvas is named by ID so it can be found again,
    /// and a transparent background keeps the whole area hit-testable.
    /// </summary>
    public override void GenerateWPFControl(System.Windows.Markup.IAddChild aContainer, IMultipageContext aMultipageHelper)
    {
      if ((String.IsNullOrEmpty(Text)) &&
        ((aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) ||
        (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.CoverThumb))
        )
      {
        // do not show empty Text in preview
        return;
      }

      // Bar-code frames return here before any canvas is added.
      if (TextType == enTextType.ttyBarCode)
      {
        return;
      }

      // The canvas is an empty holder; UpdateWPFControl fills and positions it, and can be called
      // again later on the same canvas.
      Canvas vCanvas = new Canvas();
      vCanvas.Name = "Text" + ID + "_Canvas";
      // The tag stores this component's type and ID, which can be read back from the canvas later.
      vCanvas.Tag = new EdObjectInfo(this.GetType(), ID);
      vCanvas.Background = Brushes.Transparent;

      aContainer.AddChild(vCanvas);

      UpdateWPFControl(aMultipageHelper, vCanvas);

    }

    /// <summary>
    /// True when a scroll viewer shows the text: single column and bottom or center alignment, or
    /// top alignment without whole-lines-only. Stretch alignment, multiple columns, or top with
    /// whole lines use the paged viewer.
    /// </summary>
    private bool ScrollViewerMode
    {
      get
      {
        return (ColumnCount == 1) &&
          ((VerticalAlign == enEdTextBoxVerticalAlign.vaBottom) ||
          (VerticalAlign == enEdTextBoxVerticalAlign.vaCenter) ||
          ((VerticalAlign == enEdTextBoxVerticalAlign.vaTop) &&
          (!WholeLinesOnly)));
      }
    }

    /// <summary>
    /// The case within ScrollViewerMode where text may be cut at the bottom: top-aligned, one
    /// column, partial lines allowed. The viewer then stops at the bottom inset, and the text is
    /// clipped there.
    /// </summary>
    private bool CutBottomMode
    {
      get
      {
        return (ColumnCount == 1) &&
          ((VerticalAlign == enEdTextBoxVerticalAlign.vaTop) &&
          (!WholeLinesOnly));
      }
    }

    /// <summary>
    /// Text area in the frame's own units: width and height swap for 90 and 270 degree rotation so
    /// text runs along the rotated axis. The full frame stroke is removed, half per side. Example:
    /// Width 5000, Height 2000, ir90, stroke 100 gives 1900 by 4900.
    /// </summary>
    public System.Windows.Size GetTextSize()
    {
      double vWidth, vHeight;
      if ((Rotation == enEdRotation.ir90) || (Rotation == enEdRotation.ir270))
      {
        vHeight = Width;
        vWidth = Height;
      }
      else
      {
        vWidth = Width;
        vHeight = Height;
      }

      double vFrameWidth = EdCoordinateConvertor.GetStrokeWidthWPF(FrameWidth);
      vWidth -= vFrameWidth;
      vHeight -= vFrameWidth;

      // A frame thinner than its stroke is clamped to an empty size rather than a negative one.
      if (vWidth < 0)
      {
        vWidth = 0;
      }

      if (vHeight < 0)
      {
        vHeight = 0;
      }


      return new System.Windows.Size(vWidth, vHeight);
    }

    /// <summary>
    /// Viewer size in WPF units: the text area height minus the vertical offset, and minus the
    /// bottom inset too in cut-bottom mode, both clamped at zero.
    /// </summary>
    private System.Windows.Size GetViewerSize()
    {
      System.Windows.Size vSize = GetTextSize();

      double vWidth = EdCoordinateConvertor.GetSizeWPFPoint96(vSize.Width);
      double vHeight;
      if (CutBottomMode)
      {
        vHeight = EdCoordinateConvertor.GetSizeWPFPoint96(vSize.Height - GetVerticalOffsetMM()
          - InsetSpacing.Bottom);
      }
      else
      {
        vHeight = EdCoordinateConvertor.GetSizeWPFPoint96(vSize.Height - GetVerticalOffsetMM());
      }

      if (vWidth < 0)
      {
        vWidth = 0;
      }

      if (vHeight < 0)
      {
        vHeight = 0;
      }

      return new System.Windows.Size(vWidth, vHeight);
    }

    /// <summary>
    /// Canvas offset of the viewer in the frame's own units: half the frame stroke, rounded up, so
    /// the text starts inside the outline. The vertical offset and bottom inset are added on the
    /// side each rotation turns into the text's top or bottom.
    /// </summary>
    private System.Windows.Point GetViewerLocation()
    {
      int vHalfFrameWidth = (int)Math.Ceiling(
        EdCoordinateConvertor.GetStrokeWidthWPF(FrameWidth) / 2);

      double vX = vHalfFrameWidth;
      double vY = vHalfFrameWidth;

      // Rotated text has its top on a different side: for ir270 the vertical offset moves X; for
      // ir90 and ir180 the bottom inset is added only in cut-bottom mode.
      switch (Rotation)
      {
        case enEdRotation.irNone:
          vY += GetVerticalOffsetMM();
          break;
        case enEdRotation.ir90:
          if (CutBottomMode)
          {
            vX += InsetSpacing.Bottom;
          }
          break;
        case enEdRotation.ir270:
          vX += GetVerticalOffsetMM();
          break;
        case enEdRotation.ir180:
          if (CutBottomMode)
          {
            vY += InsetSpacing.Bottom;
          }
          break;
      }

      return new System.Windows.Point(vX, vY);
    }

    /// <summary>
    /// Decides whether the content is bigger than the frame and stores the answer in TextOverflow.
    /// Only non-empty user text is checked; anything else clears the flag.
    /// </summary>
    public void UpdateOverflow(IMultipageContext aMultipageHelper)
    {
      if ((TextType != enTextType.ttyUserText) || String.IsNullOrEmpty(Text))
      {
        if (TextOverflow)
        {
          TextOverflow = false;
        }
        return;
      }

      FlowDocument vFlowDocument = new FlowDocument();

      // Builds the same document the canvas shows, so the result matches what is drawn.
      GenerateFlowDocument(vFlowDocument, aMultipageHelper);

      bool vOverflow = false;

      // Paginates with the page size from SetupFlowDocument; more than one page means the text
      // cannot fit.
      DocumentPaginator vPaginator = ((IDocumentPaginatorSource)vFlowDocument).DocumentPaginator;
      vPaginator.ComputePageCount();
      if (vPaginator.PageCount > 1)
      {
        vOverflow = true;
      }
      else if (vFlowDocument.Blocks.Count == 1)
      {
        // A single page with one block can still overflow vertically, so a forced scroll viewer
        // measures its full height.
        FlowDocumentScrollViewer vViewer =
          GenerateViewer(vFlowDocument, true) as FlowDocumentScrollViewer;

        try
        {
          // The viewer's own Width and Height, set in GenerateViewer, are reused as the layout
          // size.
          Size vSize = new Size(vViewer.Width, vViewer.Height);

          vViewer.Measure(vSize);
          vViewer.Arrange(new Rect(vSize));

          ScrollViewer vScrollViewer = WPFUtils.GetScrollViewer(vViewer);

          // Updates layout before ExtentHeight is read so the value reflects the laid-out text.
          vScrollViewer.UpdateLayout();

          double vExtentHeight = vScrollViewer.ExtentHeight;

          // Overflow means the scrollable content is taller than the page height. A single page
          // with several blocks never reaches this check and counts as no overflow.
          vOverflow = vExtentHeight > vFlowDocument.PageHeight;
        }
        finally
        {
          // Detaches the document from the temporary viewer once measuring is done, even if it
          // threw.
          vViewer.Document = null;
        }
      }

      TextOverflow = vOverflow;
    }

    /// <summary>
    /// Fills aFlowDocument in a fixed order: document defaults and clearing first, then any stored
    /// XAML, then page geometry, then plain or placeholder text when no XAML is stored.
    /// </summary>
    public void GenerateFlowDocument(FlowDocument aFlowDocument,
      IMultipageContext aMultipageHelper)
    {
      // Font.ID must have a value here; Nullable.Value throws otherwise.
      EdFont vEdFont = EdFont.GetFont(Font.ID.Value);
      TextAlignment vTextAlignment = GetTextAlignmentWPF(TextAlignment);

      FirstSetupFlowDocument(aFlowDocument,
        vTextAlignment, EdColor.GetWPFColor(Font.ColorID),
        EdCoordinateConvertor.GetFontSizeWPFPoint(Font.Size),
        vEdFont.WPFFamily, vEdFont.WPFStyle, vEdFont.WPFWeight, vEdFont.WPFStretch);

      // Stored XAML is turned into UTF-8 bytes and loaded through a TextRange over the whole
      // document, replacing the content left empty by FirstSetupFlowDocument.
      if (!string.IsNullOrEmpty(FlowDocumentXML))
      {
        using (MemoryStream vMemoryStream = new MemoryStream())
        {
          byte[] vXAMLArray = System.Text.Encoding.UTF8.GetBytes(FlowDocumentXML);
          vMemoryStream.Write(vXAMLArray, 0, vXAMLArray.Length);
          vMemoryStream.Seek(0, SeekOrigin.Begin);
          TextRange vTextRange = new TextRange(aFlowDocument.ContentStart, aFlowDocument.ContentEnd);
          vTextRange.Load(vMemoryStream, DataFormats.Xaml);
        }
      }

      // Page size comes from the rotation-aware text area, and the insets become the document's
      // padding.
      System.Windows.Size vSize = GetTextSize();
      Thickness vPadding = new Thickness(
        EdCoordinateConvertor.GetSizeWPFPoint96(InsetSpacing.Left),
        EdCoordinateConvertor.GetSizeWPFPoint96(InsetSpacing.Top),
        EdCoordinateConvertor.GetSizeWPFPoint96(InsetSpacing.Right),
        EdCoordinateConvertor.GetSizeWPFPoint96(InsetSpacing.Bottom));

      SetupFlowDocument(aFlowDocument, EdCoordinateConvertor.GetSizeWPFPoint96(vSize.Width),
        EdCoordinateConvertor.GetSizeWPFPoint96(vSize.Height),
        EdCoordinateConvertor.GetSizeWPFPoint96(GetVerticalOffsetMM()),
        vPadding, ColumnCount, EdCoordinateConvertor.GetSizeWPFPoint96(ColumnGap));

      // Text and placeholders are used only when no XAML is stored; loaded XAML is never mixed
      // with them.
      if (String.IsNullOrEmpty(FlowDocumentXML))
      {
        string vText2;
        switch (TextType)
        {
          case enTextType.ttyUserText:
            vText2 = Text;
            break;
          // Bar codes get a fixed digit string instead of the frame's text.
          case enTextType.ttyBarCode:
            vText2 = "901234501012010012";
            break;
          default:
            vText2 = Text;
            break;
        }

        // An empty text falls through to placeholders, which are help text or lorem ipsum
        // depending on the styles.
        if (!String.IsNullOrEmpty(vText2))
        {
          SetupFlowDocumentSimpleText(aFlowDocument, aMultipageHelper, vText2);
        }
        else
        {
          // The placeholder paragraphs are sized with the page width set by SetupFlowDocument
          // above.
          SetupReplacementFlowDocument(aFlowDocument, aMultipageHelper);
        }
      }
    }

    /// <summary>
    /// Wraps the document in a viewer sized by GetViewerSize; aForceScrollViewer lets
    /// UpdateOverflow measure with a scroll viewer in any mode.
    /// </summary>
    public System.Windows.Controls.Control GenerateViewer(
      FlowDocument aFlowDocument,
      bool aForceScrollViewer)
    {
      System.Windows.Size vSize = GetViewerSize();

      System.Windows.Controls.Control vViewer;
      if (ScrollViewerMode || aForceScrollViewer)
      {
        // Both scrollbars are hidden, so extra text is clipped, and vertical alignment comes from
        // the frame's VerticalAlign.
        vViewer = new FlowDocumentScrollViewer()
        {
          VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
          HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
          HorizontalContentAlignment = HorizontalAlignment.Left,
          VerticalContentAlignment = GetVerticalAlignmentWPF(VerticalAlign),
          Template = DesignerWPFUtils.ResourceDictionary["FlowDocumentScrollViewer_Plain"] as ControlTemplate,
          Document = aFlowDocument
        };
      }
      else
      {
        // The paged viewer breaks content at page boundaries, so only whole lines of the first
        // page show; vertical alignment is not applied here.
        vViewer = new FlowDocumentPageViewer()
        {
          Template = DesignerWPFUtils.ResourceDictionary["FlowDocumentPageViewer_Plain"] as ControlTemplate,
          Document = aFlowDocument,
          HorizontalContentAlignment = HorizontalAlignment.Left,
        };
      }

      // Size is in WPF units; UpdateWPFControl scales the viewer afterwards.
      vViewer.Width = vSize.Width;
      vViewer.Height = vSize.Height;
      return vViewer;
    }

    /// <summary>
    /// Rebuilds all contents of the frame's canvas. It ignores parents that are not a Canvas,
    /// clears the old children, then adds the text viewer, the outline and the overflow warning in
    /// that order.
    /// </summary>
    public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
    {
      if ((aParent == null) || (!(aParent is Canvas)))
      {
        return;
      }

      Canvas vCanvas = (Canvas)aParent;
      vCanvas.Children.Clear();

      System.Windows.Rect vRect = this.Rect;
      vCanvas.HorizontalAlignment = HorizontalAlignment.Left;
      vCanvas.VerticalAlignment = VerticalAlignment.Top;
      Canvas.SetLeft(vCanvas, vRect.Left);
      Canvas.SetTop(vCanvas, vRect.Top);
      vCanvas.Width = vRect.Width;
      vCanvas.Height = vRect.Height;

      // A rotation is set when FreeRotation is nonzero, and also when one exists already, so a
      // rotation back to zero replaces the old one. FreeRotation / 1000 gives degrees around the
      // centre: 45000 gives 45.
      if ((FreeRotation != 0) || (vCanvas.RenderTransform != null))
      {
        vCanvas.RenderTransform = new RotateTransform(FreeRotation / 1000d, vRect.Width / 2d, vRect.Height / 2d);
      }

      // A colour of -1 with no direct colour means no fill; the canvas stays transparent.
      if ((Color != -1) || (!string.IsNullOrEmpty(Color_Direct)))
      {
        Color vWPFColor = EdColor.GetWPFColor(Color, Color_Direct);
        vCanvas.Background = new SolidColorBrush(vWPFColor);
      }
      else
      {
        vCanvas.Background = Brushes.Transparent;
      }

      // Text is drawn only with a font set, a colour ID other than 0 or -1, and a nonzero size.
      if (Font.ID != null)
      {

        if ((Font.ColorID != 0) && (Font.ColorID != -1) && (Font.Size != 0))
        {
          // Only a nonzero font ID gets past this check.
          if ((Font.ID != null) && ((Font.ID.Value != 0) || (Font.ID == null)))
          {
            // Repeats the early exit of GenerateWPFControl, so calling UpdateWPFControl on its own
            // also hides empty text in preview and cover thumbnails.
            if (!(String.IsNullOrEmpty(Text) &&
              ((aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) ||
                (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.CoverThumb)))
            )
            {
              FlowDocument vFlowDocument = new FlowDocument();

              GenerateFlowDocument(vFlowDocument, aMultipageHelper);

              Control vViewer = GenerateViewer(vFlowDocument, false);
              // The viewer takes no clicks or focus, so hit testing reaches the canvas underneath.
              vViewer.IsHitTestVisible = false;
              vViewer.Focusable = false;
              vViewer.Name = "Text" + ID + "_RichText";
              vViewer.HorizontalAlignment = HorizontalAlignment.Left;
              vViewer.VerticalAlignment = VerticalAlignment.Top;

              TransformGroup vTransformGroup = new TransformGroup();

              // GetViewerLocation returns the viewer's offset on the canvas, adjusted for the
              // current rotation.
              System.Windows.Point vLocation = GetViewerLocation();
              Canvas.SetLeft(vViewer, vLocation.X);
              Canvas.SetTop(vViewer, vLocation.Y);

              // Each matrix turns the viewer and shifts it back into positive coordinates. ir90
              // maps (x, y) to (Height - y, x), ir270 to (y, Width - x), and ir180 to (Width - x,
              // Height - y).
              switch (Rotation)
              {
                case enEdRotation.ir90:
                  vTransformGroup.Children.Add(new MatrixTransform(0, 1, -1, 0, vViewer.Height, 0));
                  break;
                case enEdRotation.ir270:
                  vTransformGroup.Children.Add(new MatrixTransform(0, -1, 1, 0, 0, vViewer.Width));
                  break;
                case enEdRotation.ir180:
                  vTransformGroup.Children.Add(new MatrixTransform(-1, 0, 0, -1, vViewer.Width, vViewer.Height));
                  break;
              }

              // The scale is added last, so a TransformGroup applies it after any rotation.
              vTransformGroup.Children.Add(new ScaleTransform(264.5833333333333, 264.5833333333333));

              // Without a rotation the group holds just the scale, which is then used on its own.
              if (vTransformGroup.Children.Count == 1)
              {
                vViewer.RenderTransform = vTransformGroup.Children[0];
              }
              else if (vTransformGroup.Children.Count > 1)
              {
                vViewer.RenderTransform = vTransformGroup;
              }

              vCanvas.Children.Add(vViewer);
            }
          }
        }
      }

      // The outline is drawn only with a nonzero stroke width and a colour.
      if (FrameWidth != 0)
      {
        if ((FrameColor != -1) || (!string.IsNullOrEmpty(FrameColor_Direct)))
        {
          // The rectangle follows the frame edges, with the stroke centred on them; this is why
          // GetTextSize and GetViewerLocation allow for half the stroke on each side.
          Polygon vFramePolygon = new Polygon();
          vFramePolygon.Name = "Text" + ID + "_frame";
          vFramePolygon.Points.Add(new System.Windows.Point(0, 0));
          vFramePolygon.Points.Add(new System.Windows.Point(Width, 0));
          vFramePolygon.Points.Add(new System.Windows.Point(Width, Height));
          vFramePolygon.Points.Add(new System.Windows.Point(0, Height));
          System.Windows.Media.Color vWPFColor = EdColor.GetWPFColor(FrameColor, FrameColor_Direct);
          vFramePolygon.Stroke = new SolidColorBrush(vWPFColor);
          vFramePolygon.StrokeThickness = EdCoordinateConvertor.GetStrokeWidthWPF(FrameWidth);
          // The outline's tag points to the canvas it belongs to.
          vFramePolygon.Tag = new EdObjectInfoChild(vCanvas);

          vCanvas.Children.Add(vFramePolygon);
        }
      }

      // Warning elements are found by their ID-based names so they can be reused or removed.
      Image vImage = WPFUtils.ChildByName(vCanvas.Children, "Image" + ID + "_Warning") as Image;
      Polygon vPolygon = WPFUtils.ChildByName(vCanvas.Children, "Polygon" + ID + "_Warning") as Polygon;
      // The warning appears only in preview mode while TextOverflow is set; in every other case
      // any warning elements found are removed.
      if ((aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) &&
        TextOverflow)
      {
        if (vPolygon == null)
        {
          vPolygon = new Polygon();
          vPolygon.Name = "Polygon" + ID + "_Warning";
          vPolygon.Points.Add(new System.Windows.Point(0, 0));
          vPolygon.Points.Add(new System.Windows.Point(0, 0));
          vPolygon.Points.Add(new System.Windows.Point(0, 0));
          vPolygon.Points.Add(new System.Windows.Point(0, 0));
          // Red at alpha 118 out of 255. Stroke thickness starts at 0 and is set by
          // UpdateWPFPixelGraphics.
          vPolygon.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(118, 255, 0, 0));
          vPolygon.StrokeThickness = 0;

          vCanvas.Children.Add(vPolygon);
        }
        // The corners are set again on each call, so the outline follows the current frame size.
        vPolygon.Points[1] = new System.Windows.Point(Width, 0);
        vPolygon.Points[2] = new System.Windows.Point(Width, Height);
        vPolygon.Points[3] = new System.Windows.Point(0, Height);
        // The icon is created without size or position; UpdateWPFPixelGraphics sets both.
        if (vImage == null)
        {
          vImage = new Image();
          vImage.Name = "Image" + ID + "_Warning";
          vImage.HorizontalAlignment = HorizontalAlignment.Left;
          vImage.VerticalAlignment = VerticalAlignment.Top;
          vImage.Source = WPFWarnImage_Overflow;
          vImage.Opacity = 0.7;
          vCanvas.Children.Add(vImage);
        }
      }

      else
      {
        // Removing the warning when the conditions no longer hold hides it as soon as the overflow
        // ends or the mode changes.
        if (vImage != null)
        {
          vCanvas.Children.Remove(vImage);
        }

        if (vPolygon != null)
        {
          vCanvas.Children.Remove(vPolygon);
        }
      }
    }

    /// <summary>
    /// Keeps the warning the same size on screen at any zoom by turning fixed screen sizes into
    /// canvas units with the inverse of aTransform. While selected, the warning is hidden.
    /// </summary>
    public void UpdateWPFPixelGraphics(ScaleTransform aTransform, FrameworkElement aParent,
      bool aSelected)
    {
      if ((aTransform == null) || (aParent == null) || (!(aParent is Canvas)))
      {
        return;
      }

      Canvas vCanvas = (Canvas)aParent;
      Polygon vPolygon = WPFUtils.ChildByName(vCanvas.Children, "Polygon" + ID + "_Warning") as Polygon;
      if (vPolygon != null)
      {
        // A 0.8-unit screen stroke becomes canvas units; example: at scale 0.01 the inverse gives
        // a stroke of 80.
        System.Windows.Point vPoint = aTransform.Inverse.Transform(new System.Windows.Point(0.8, 0.8));
        vPolygon.StrokeThickness = vPoint.X;
        vPolygon.Visibility = aSelected ? Visibility.Hidden : Visibility.Visible;
      }
      Image vImage = WPFUtils.ChildByName(vCanvas.Children, "Image" + ID + "_Warning") as Image;
      if (vImage != null)
      {
        // The icon is 11 by 11 on screen; at scale 0.01 that is 1100 by 1100 canvas units.
        System.Windows.Point vPoint = aTransform.Inverse.Transform(
          new System.Windows.Point(11, 11));
        vImage.Width = vPoint.X;
        vImage.Height = vPoint.Y;
        // Subtracting half the icon size centres the icon on the frame's bottom-right corner.
        Canvas.SetLeft(vImage, Width - vPoint.X / 2d);
        Canvas.SetTop(vImage, Height - vPoint.Y / 2d);
        vImage.Visibility = aSelected ? Visibility.Hidden : Visibility.Visible;
      }
    }

    /// <summary>
    /// Sentence pool for placeholder text. Index 0 is always the first sentence; GetLoremIpsumText
    /// draws 14 more distinct indexes from the rest, so the pool needs at least 15 entries.
    /// </summary>
    private static string[] CLoremIpsum = new string[]
    {
"Lorem ipsum dolor sit amet, consectetur adipiscing elit.",
"Proin blandit malesuada est vel eleifend.",
"Cum sociis natoque penatibus et magnis dis parturient montes, nascetur ridiculus mus.",
"Donec lacinia hendrerit mollis.",
"Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae.",
"Vestibulum vulputate est ultricies erat iaculis vel ornare tellus placerat.",
"Sed consectetur congue sapien, non vehicula tortor rhoncus in.",
"Maecenas pellentesque, libero quis bibendum blandit, eros sapien suscipit diam, vitae consequat orci nibh sed nisi.",
"Duis eleifend nisi vitae turpis consequat ullamcorper.",
"Donec laoreet vehicula nulla, a vestibulum erat eleifend eu.",
"Vestibulum dui felis, pharetra ut fermentum ut, volutpat eu ipsum.",
"Aliquam dui nisl, lobortis nec venenatis ac, tincidunt ut purus.",
"Nam a sodales lorem.",
"Nam vel eros ut est pellentesque semper.",
"Ut non leo in lacus posuere vulputate aliquam vitae nibh.",
"Proin aliquet eros sed felis posuere lobortis.",
"Sed ac metus diam, ac suscipit orci.",
"Sed condimentum venenatis massa vitae laoreet.",
"Donec id leo dolor, et suscipit dui.",
"Maecenas ut euismod mauris.",
"Suspendisse ut tincidunt mauris.",
"Nam et tortor non est suscipit lacinia eu eget ligula.",
"Nunc tellus diam, feugiat nec molestie nec, adipiscing vitae metus.",
"Cras auctor nibh ac lacus suscipit sodales.",
"Nulla magna massa, pellentesque vitae iaculis eget, imperdiet vitae risus.",
"Ut vestibulum nibh sed eros sollicitudin vel iaculis ligula ornare.",
"Nullam mattis velit arcu, sit amet semper massa.",
"Suspendisse sed nulla non velit scelerisque sollicitudin.",
"Sed ornare, lorem nec posuere pharetra, augue risus egestas velit, ut aliquam lectus justo eget magna.",
"Ut venenatis gravida erat ut posuere.",
"Donec lacinia elementum vestibulum.",
"Nullam pharetra semper velit, et ullamcorper eros euismod ac.",
"Integer tortor urna, sodales vel posuere dignissim, elementum et leo.",
"Quisque a mollis ipsum.",
"Phasellus metus sem, pretium non egestas non, sodales in lectus.",
"Nam vel massa sed tellus faucibus consequat.",
"Aliquam elementum velit ligula.",
"Cras quis neque metus, in scelerisque nulla.",
"Donec suscipit interdum eros, sed gravida massa rhoncus dictum.",
"Aliquam volutpat tellus at odio facilisis dignissim.",
"Mauris aliquet pulvinar libero, eget commodo nisl tincidunt sed.",
"Nullam gravida placerat tellus, eget pretium eros bibendum ac.",
"Duis eleifend luctus lectus id tincidunt.",
"Fusce tincidunt augue egestas arcu vehicula malesuada auctor lorem sagittis.",
"Vivamus ut porta sem.",
"Phasellus volutpat suscipit aliquet.",
"Curabitur metus nunc, tincidunt ac consectetur vel, venenatis ornare tellus.",
"Morbi dignissim dui in sem sagittis ut egestas erat varius.",
"Ut sagittis ipsum gravida odio dignissim venenatis.",
"Suspendisse potenti.",
"Class aptent taciti sociosqu ad litora torquent per conubia nostra, per inceptos himenaeos.",
"Nam dictum eleifend cursus.",
"Nunc adipiscing mi magna.",
"Aenean quis eros est, non eleifend nunc.",
"Cras vel lectus nisl.",
"Suspendisse potenti.",
"Proin quis ornare sapien.",
"Maecenas id ipsum quis magna vulputate porta eget sed purus.",
"Morbi dignissim vehicula varius.",
"Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Proin lectus augue, placerat in volutpat suscipit, pharetra id lectus.",
"Pellentesque adipiscing nisi non mauris aliquam porttitor.",
"Nam mi massa, aliquam quis auctor eu, convallis nec ante.",
"Cras id diam risus.",
"Integer vestibulum, libero non cursus lacinia, odio mauris accumsan erat, id tincidunt libero est quis dui.",
"Vestibulum mollis feugiat blandit.",
"Nam quis orci quis justo gravida consequat ac ut felis.",
"Sed in orci accumsan diam aliquet malesuada at ac augue.",
"Etiam sollicitudin tempor nunc id laoreet.",
"Ut vel purus in justo congue dapibus.",
"Phasellus sed nulla sem, eu accumsan lectus.",
"Nunc at tellus nulla, ac euismod quam.",
"Aliquam erat volutpat.",
"Praesent a sodales turpis.",
"Nulla vitae ornare mi.",
"Pellentesque nec sem mauris, at tincidunt nibh.",
"Phasellus a ligula velit, sit amet ullamcorper mi.",
"Fusce adipiscing molestie enim, ac mollis erat auctor sed.",
"Nulla enim nulla, gravida a porta vel, volutpat non ligula.",
"Mauris rhoncus mattis tortor vitae elementum.",
"Cras vel dui a neque ornare vulputate.",
"Praesent neque diam, dapibus sit amet auctor ac, vulputate dictum nibh.",
"Suspendisse potenti.",
"Mauris pulvinar luctus consectetur.",
"Fusce dapibus tortor sit amet ante aliquam commodo vel eget neque.",
"In nec molestie ante.",
"Mauris imperdiet nisi non urna varius quis mollis tellus imperdiet.",
"Etiam at elementum ante.",
"Fusce eget odio non purus lacinia pharetra.",
"Donec aliquam convallis velit, nec imperdiet tortor aliquet nec.",
"Ut pulvinar ipsum quis velit iaculis porttitor.",
"Fusce scelerisque suscipit velit et semper.",
"Morbi risus arcu, lobortis non scelerisque vel, ultrices a purus.",
"Duis sed fermentum metus.",
"Aliquam venenatis egestas tincidunt.",
"Integer at tellus lacus, ut rhoncus erat.",
"Ut tellus augue, consequat faucibus pharetra vel, dapibus in dui.",
"Integer iaculis quam et dui imperdiet tincidunt.",
"Proin a sem eget dui facilisis lacinia nec non orci.",
"Aliquam mollis tortor nec arcu ornare consectetur.",
"Duis dapibus ornare mauris eget commodo.",
"Aenean in lacus ligula, sit amet varius dui.",
"Nunc bibendum odio at est commodo ullamcorper.",
"Pellentesque purus odio, laoreet id posuere ut, pharetra vitae nulla.",
"Sed nec dui vitae lectus scelerisque ultricies id at orci.",
"Pellentesque habitant morbi tristique senectus et netus et malesuada fames ac turpis egestas.",
"Phasellus mollis massa ut ante mattis porttitor venenatis leo mollis.",
"Duis id quam sapien, id dignissim ipsum.",
"Morbi sit amet mi dolor.",
"Fusce turpis tortor, auctor ut imperdiet ac, suscipit ut nulla.",
"Aliquam pharetra rhoncus leo.",
"Nam non arcu a ipsum facilisis euismod vitae ut dolor.",
"Nam diam massa, pharetra non facilisis id, ultrices semper massa.",
"Nam ac lorem nisi, consectetur fermentum quam.",
"Ut congue hendrerit fringilla.",
"Nam tincidunt, urna at sodales imperdiet, quam diam venenatis elit, eu tempor leo nunc eget nulla.",
"Duis varius ipsum non nunc convallis nec vestibulum ligula viverra.",
"Nam ac adipiscing magna.",
"Cras tellus orci, ultrices sit amet laoreet eu, convallis eget justo.",
"Suspendisse ac est dolor, eget tincidunt lectus.",
"Vivamus non cursus mi.",
"Vivamus sed risus nec justo feugiat dapibus et sed lorem.",
"Pellentesque orci massa, tempus nec fermentum nec, fringilla id lorem.",
"Maecenas quis mauris vel urna bibendum euismod sit amet et lectus.",
"Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Fusce bibendum, nisi id hendrerit bibendum, tellus justo elementum orci, at aliquet mi nunc vel lectus. Donec iaculis laoreet convallis. Curabitur hendrerit arcu at orci tristique euismod.",
"Fusce bibendum adipiscing sapien, et pharetra libero congue id.",
"Lorem ipsum dolor sit amet, consectetur adipiscing elit.",
"Donec posuere faucibus velit, at egestas sapien ultrices sit amet.",
"Nulla suscipit, mauris vitae placerat lobortis, ligula arcu ultricies libero, non dignissim leo velit non est.",
"In et risus lacus, in ultrices neque.",
"Sed hendrerit ipsum sit amet nisi elementum pulvinar.",
"Ut pretium condimentum feugiat.",
"Aliquam erat volutpat.",
"Porttitor posuere odio, adipiscing imperdiet quam eleifend non.",
"Mauris felis magna, pulvinar ut sollicitudin non, tincidunt in quam.",
"Sed velit quam, ultrices sed porttitor id, lobortis at diam.",
"Maecenas ut lectus est, ullamcorper commodo tellus.",
"Nulla pretium, eros nec venenatis hendrerit, tellus libero hendrerit odio, eget lobortis purus turpis et augue.",
"Nam vitae nulla id velit tempus lobortis ac eget ante.",
"Sed enim erat, commodo eget bibendum non, pretium nec lacus.",
"Donec malesuada, risus non tincidunt hendrerit, tellus mi vulputate nunc, ut rhoncus sapien arcu nec eros.",
"Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Suspendisse potenti.",
"Lobortis lacinia magna consequat gravida.",
"Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Etiam ac purus sem, eu ultrices nisl.",
"Sed pulvinar semper ligula, at euismod lacus vestibulum suscipit.",
"Sed consectetur scelerisque bibendum.",
"In eleifend mauris id mi mollis hendrerit.",
"Aliquam fermentum luctus eros, nec eleifend leo interdum a.",
"Nunc quis lacus tortor, ac scelerisque lorem.",
"Nunc condimentum, ipsum ut hendrerit lacinia, arcu sapien tristique augue, id mattis ligula risus vel nibh.",
"Nullam sem nunc, mattis sed accumsan eget, sollicitudin non lacus.",
"Etiam volutpat feugiat neque, quis faucibus mi mollis ut.",
"Pellentesque in mauris a mi tristique pharetra.",
"Sed sed velit sed ipsum ornare vehicula.",
"Nam enim urna, ornare eu porta et, commodo eu arcu.",
"Vivamus sit amet sodales purus.",
"Integer pulvinar aliquam interdum.",
"Fusce vehicula ultrices augue, vitae ultricies nunc pulvinar in.",
"Pellentesque habitant morbi tristique senectus et netus et malesuada fames ac turpis egestas.",
"Nunc eu arcu velit, id sagittis libero.",
"Morbi mollis nibh ut orci sodales ac dapibus nibh adipiscing.",
"Praesent non neque sem.",
"Maecenas quis turpis quam, eget adipiscing orci.",
"Praesent vel lacus in lorem sagittis feugiat eget non dolor.",
"In hac habitasse platea dictumst.",
"Morbi vulputate sapien at purus ornare eget sodales eros gravida.",
"Pellentesque eleifend, urna eget varius ornare, risus sapien feugiat velit, a viverra enim enim eget nunc.",
"Aliquam in nulla eros, vitae placerat nisi.",
"Nunc et mauris sed metus pulvinar semper posuere quis massa.",
"Donec vitae bibendum tellus.",
"Donec et lectus velit.",
"Donec laoreet urna in ipsum euismod at sollicitudin orci venenatis.",
"Aenean mattis, urna in egestas venenatis, purus metus porta mi, non congue velit nulla sed massa.",
"Sed magna odio, volutpat rutrum placerat vel, rutrum quis nisl.",
"Duis rutrum mauris nec felis porttitor et fermentum risus eleifend.",
"Pellentesque habitant morbi tristique senectus et netus et malesuada fames ac turpis egestas.",
"In aliquet, purus et condimentum interdum, velit quam aliquam enim, sed nullam.",
    };
  }
}
