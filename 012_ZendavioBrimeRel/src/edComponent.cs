/*
 * Provides the abstract base for a page layout component: integer bounds, per-edge alignment data,
 * colour, rotation and visibility, plus reading from and writing to XML. Construction runs
 * Initialize while the state is Creating and then switches to Normal; AfterCreation must be called
 * afterwards to assign the ID. Every bounds change made through Left, Top, Width, Height or Bounds
 * goes through AfterBoundsChanged. That method records which edges changed, refreshes the anchor
 * snapshot unless an anchor move is open, and asks the parent container to realign. Scale, by
 * contrast, writes the backing fields directly and bypasses all of this.
 */
#pragma warning disable 1591
using System;
using System.Drawing;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Markup;
using Zendavio.SQL.Module;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Zendavio.BrimeRel
{
  #region abstract class EdComponent

  /// <summary>
  /// Subclasses must supply four abstract members: WritePropertiesToXML, Paint, GenerateWPFControl
  /// and UpdateWPFControl.
  /// </summary>
  public abstract class EdComponent
  {
    /// <summary>
    /// Stores the four edges rather than a location and size; the Bounds property converts between
    /// the two forms.
    /// </summary>
    public struct EdRect
    {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;

      public EdRect(int aLeft, int aTop, int aRight, int aBottom)
      {
        Left = aLeft;
        Top = aTop;
        Right = aRight;
        Bottom = aBottom;
      }

      /// <summary>
      /// For example, setting Rectangle(10, 20, 30, 40) gives Left 10, Top 20, Right 40 and Bottom
      /// 60; reading it back gives width 40-10=30 and height 60-20=40.
      /// </summary>
      public Rectangle Bounds
      {
        set
        {
          Left = value.Left;
          Top = value.Top;
          Right = value.Left + value.Width;
          Bottom = value.Top + value.Height;
        }
        get
        {
          return new Rectangle(Left, Top, Right - Left, Bottom - Top);
        }
      }

      /// <summary>
      /// Writes the edges as four simple properties named with the given prefix, in the order
      /// Bottom, Left, Right, Top.
      /// </summary>
      public void WritePropertiesToXML(EdXMLWriter aWriter, string aPropertyName)
      {
        aWriter.WriteSimpleProperty(aPropertyName + ".Bottom", Bottom.ToString());
        aWriter.WriteSimpleProperty(aPropertyName + ".Left", Left.ToString());
        aWriter.WriteSimpleProperty(aPropertyName + ".Right", Right.ToString());
        aWriter.WriteSimpleProperty(aPropertyName + ".Top", Top.ToString());
      }
    }

    public struct EdFontStruc
    {
      public int? ID;           //=StyleID
      public int? StyleID;      //CssClass
      public int ColorID;
      public int? Color_ColorMetaID;
      public string Color_ColorStyleVariants;
      public string Color_Direct;
      public int Size;

      /// <summary>
      /// Defaults are no style, colour ID and meta ID of -1, empty colour strings and size 10.
      /// </summary>
      public EdFontStruc(int? aID)
      {
        ID = aID;
        StyleID = null;

        ColorID = -1;
        Color_ColorMetaID = -1;
        Color_ColorStyleVariants = "";
        Color_Direct = "";
        Size = 10;
      }

      /// <summary>
      /// The nullable ID and StyleID are written through Nullable.ToString, so a null value is
      /// written as an empty string.
      /// </summary>
      public void WritePropertiesToXML(EdXMLWriter aWriter)
      {
        aWriter.WriteSimpleProperty("Font.Color", ColorID.ToString());
        aWriter.WriteSimpleProperty("Font.Color.ColorMetaID", Color_ColorMetaID.ToString());
        aWriter.WriteSimpleProperty("Font.Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
        aWriter.WriteSimpleProperty("Font.Color.Direct", Color_Direct.ToString());
        aWriter.WriteSimpleProperty("Font.FontID", ID.ToString());
        aWriter.WriteSimpleProperty("Font.FontStyleID", StyleID.ToString());
        aWriter.WriteSimpleProperty("Font.Size", Size.ToString());
      }
    }
    /// <summary>
    /// Holds the alignment mode, offset and reference name for each edge. By default left and top
    /// are anchored and right and bottom are not aligned; IsEmptyEdAlign compares against exactly
    /// these defaults.
    /// </summary>
    public class EdAlign
    {
      public enEdAlign Left = enEdAlign.alAnchor;
      public int LeftOffset = 0;
      public string LeftRef;
      public enEdAlign Top = enEdAlign.alAnchor;
      public int TopOffset = 0;
      public string TopRef;
      public enEdAlign Right = enEdAlign.alNone;
      public int RightOffset = 0;
      public string RightRef;
      public enEdAlign Bottom = enEdAlign.alNone;
      public int BottomOffset = 0;
      public string BottomRef;

      /// <summary>
      /// These working copies are filled only by SetupTempAlign, so they can be changed during an
      /// alignment pass without touching the stored settings.
      /// </summary>
      public enEdAlign TempLeft; // for internal alignment use
      public int TempLeftOffset;
      public enEdAlign TempTop;
      public int TempTopOffset;
      public enEdAlign TempRight;
      public int TempRightOffset;
      public enEdAlign TempBottom;
      public int TempBottomOffset;

      public void SetupTempAlign()
      {
        TempLeft = Left;
        TempLeftOffset = LeftOffset;
        TempTop = Top;
        TempTopOffset = TopOffset;
        TempRight = Right;
        TempRightOffset = RightOffset;
        TempBottom = Bottom;
        TempBottomOffset = BottomOffset;
      }


      /// <summary>
      /// The Ref strings are passed on unchanged, so a Ref that was never set reaches the writer as
      /// null.
      /// </summary>
      public void WritePropertiesToXML(EdXMLWriter aWriter)
      {
        aWriter.WriteSimpleProperty("Align.Bottom", Bottom.ToString());
        aWriter.WriteSimpleProperty("Align.BottomOffset", BottomOffset.ToString());
        aWriter.WriteSimpleProperty("Align.BottomRef", BottomRef);
        aWriter.WriteSimpleProperty("Align.Left", Left.ToString());
        aWriter.WriteSimpleProperty("Align.LeftOffset", LeftOffset.ToString());
        aWriter.WriteSimpleProperty("Align.LeftRef", LeftRef);
        aWriter.WriteSimpleProperty("Align.Right", Right.ToString());
        aWriter.WriteSimpleProperty("Align.RightOffset", RightOffset.ToString());
        aWriter.WriteSimpleProperty("Align.RightRef", RightRef);
        aWriter.WriteSimpleProperty("Align.Top", Top.ToString());
        aWriter.WriteSimpleProperty("Align.TopOffset", TopOffset.ToString());
        aWriter.WriteSimpleProperty("Align.TopRef", TopRef);
      }
    }
    /// <summary>
    /// ReadPropertyFromXML returns one of these values; the base implementation always returns
    /// Simple.
    /// </summary>
    public enum PropertyKind { Simple, Databinded, Collection, Strings };

    /// <summary>
    /// RequestAlign acts only in Normal; the constructor keeps the state at Creating while
    /// Initialize runs.
    /// </summary>
    public enum enComponentState { Creating, Loading, Normal };

    /// <summary>
    /// Nesting counter for BeginAnchorMove and EndAnchorMove; while it is non-zero,
    /// UpdateAnchorData leaves the Original* snapshot untouched.
    /// </summary>
    private int fAnchorMove;
    /// <summary>
    /// Shared instance holding the default alignment, used only as the reference value for
    /// IsEmptyEdAlign.
    /// </summary>
    private static EdAlign EmptyEdAlign = new EdAlign();

    public enComponentState ComponentState;
    public EdContainer Parent;
    public int PageID; // Page order ID, Page design has allways PageID=0
    public int PagePosX = -1;
    public int ZOrder = 0;
    public Rectangle OriginalBoundsRect; // Anchor moving support
    public Point OriginalParentLocation; // Anchor moving support
    public Size OriginalParentSize; // Anchor moving support
    public enBoundsChange LastBoundsChange; // Anchor moving support
    public string ID;
    public string Name;
    public int Version;
    public bool Deleted;
    public int Color = -1; //SOLID COLORS - SAME AS InDesign used in GUI only. DB field PBS_Components.Color_ColorMetaID=-1IF Color<0
    public string Color_Direct = "";
    /// <summary>
    /// Nullable; reading an empty or missing Color.ColorMetaID value sets it to null rather than
    /// -1.
    /// </summary>
    public int? Color_ColorMetaID = -1;
    public string Color_ColorStyleVariants = "";
    public bool Visible = true;
    public enZZoneType ZZoneType = enZZoneType.zztBody;
    public enAdvVisible AdvVisible;      
    public EdAlign Align;
    public enEdFlipping Flipping;
    public int FreeRotation = 0;
    public enEdRotation Rotation;

    //
    //   LEFT ||  TOP  || WIDTH || HEIGHT (backing fields only, use Left, Top, Width, Height properties to access)
    //
    private int fLeft;
    private int fTop;
    private int fWidth;
    private int fHeight;

    /// <summary>
    /// Set to true by AfterBoundsChanged; nothing in this class resets it.
    /// </summary>
    public bool BoundsChanged; // For EdContainer AlignComponents

    /// <summary>
    /// Compares all twelve alignment fields with the defaults. The Ref strings are compared by
    /// value and default to null, so a Ref of "" counts as a non-empty alignment.
    /// </summary>
    public bool IsEmptyEdAlign
    {
      get { return
                  Align.Left == EmptyEdAlign.Left && Align.LeftRef == EmptyEdAlign.LeftRef && Align.LeftOffset == EmptyEdAlign.LeftOffset &&
                  Align.Top == EmptyEdAlign.Top && Align.TopRef == EmptyEdAlign.TopRef && Align.TopOffset == EmptyEdAlign.TopOffset &&
                  Align.Right == EmptyEdAlign.Right && Align.RightRef == EmptyEdAlign.RightRef && Align.RightOffset == EmptyEdAlign.RightOffset &&
                  Align.Bottom == EmptyEdAlign.Bottom && Align.BottomRef == EmptyEdAlign.BottomRef && Align.BottomOffset == EmptyEdAlign.BottomOffset;
      }
    }

    #region Bounds

    public int Left
    {
      get
      {
        return fLeft;
      }
      set
      {
        // The field is assigned before notifying, so the anchor snapshot and the parent's
        // alignment both see the new value. The setter notifies even when the value is unchanged,
        // unlike the Bounds setter.
        fLeft = value;
        AfterBoundsChanged(enBoundsChange.LeftMove);
      }
    }

    public int Top
    {
      get
      {
        return fTop;
      }
      set
      {
        fTop = value;
        AfterBoundsChanged(enBoundsChange.TopMove);
      }
    }

    public int Width
    {
      get
      {
        return fWidth;
      }
      set
      {
        fWidth = value;
        AfterBoundsChanged(enBoundsChange.WidthResize);
      }
    }

    public int Height
    {
      get
      {
        return fHeight;
      }
      set
      {
        fHeight = value;
        AfterBoundsChanged(enBoundsChange.HeightResize);
      }
    }
    #endregion Bounds

    #region constructor, destructor, AfterCreation
    /// <summary>
    /// Keeping the state at Creating during Initialize means any bounds setter used by an override
    /// does not reach RequestAlign.
    /// </summary>
    protected EdComponent()
    {
      ComponentState = enComponentState.Creating;
      Initialize();
      ComponentState = enComponentState.Normal;
    }

    /// <summary>
    /// this() runs first, so the component is fully initialised and in the Normal state when it is
    /// added. Parent is still null while AddComponent runs and is assigned only afterwards.
    /// </summary>
    protected EdComponent(EdContainer aContainer)
      : this() 
    {
      aContainer.AddComponent(this);
      Parent = aContainer;
    }

    /// <summary>
    /// Creates the alignment object that IsEmptyEdAlign, Scale and the Align.* readers depend on,
    /// and defaults Name to the class name.
    /// </summary>
    protected virtual void Initialize()
    {
      Align = new EdAlign();
      Name = GetClassName();
    }

    public virtual void AfterCreation() // you could not use virtual methods in constructor
    {
      // The ID is derived from the class name and the current Name, so calling this after a rename
      // gives a different ID.
      ID = EdCommon.CreateComponentID(GetClassName(), Name);
    }
    #endregion constructor, destructor, AfterCreation

    #region Read From XML
    public string GetClassName() 
    {
      // Prefixes the runtime type name with "T"; this value is used for the default Name, the
      // "type" attribute and ID creation.
      return "T" + GetType().Name;
    }

    public virtual void AddStringsPropertyValue(string aName, string aValue)
    {
    }

    // collection base class is EdBase
    public virtual object AddCollectionPropertyItem(XmlTextReader aXMLRdr, string aName)
    {
      // The base component has no collection properties, so it returns null.
      return null;
    }

    protected virtual void ReadAttributeFromXML(string aName, string aValue)
    {
      // Known attributes are stored; int.Parse and bool.Parse throw on malformed values, and an
      // unrecognised name throws ApplicationException.
      switch (aName)
      {
        case "id": ID = aValue; break;
        case "name": Name = aValue; break;
        case "version": Version = int.Parse(aValue); break;
        case "deleted": Deleted = bool.Parse(aValue); break;
        case "pageposx": PagePosX = int.Parse(aValue); break;
        case "zorder": ZOrder = int.Parse(aValue); break;
        // These are the attributes that WriteTypeToXML and WriteAttributesToXML write with fixed
        // values, so reading them back discards them.
        case "type":
        case "itemid":
        case "containertempid":
        case "templateid":
        case "duplicatedgroupid":
        case "indesignversion":
        case "templateversion":
          break;
        default:
          throw new ApplicationException(string.Format("Unknown Attribute {0}", aName));
      }
    }

    public EdContainer GetMasterParent()
    {
      // Walks the Parent chain up to the topmost container; it returns null for a component
      // without a parent, never the component itself.
      if (Parent == null) return null;
      EdContainer result = Parent;
      while (result.Parent != null) result = result.Parent;
      return result;
    }

    public void ReadAttributesFromXML(XmlTextReader aXMLRdr)
    {
      // Reads every attribute of the current element; afterwards the reader is left positioned on
      // an attribute rather than on the element.
      while (aXMLRdr.MoveToNextAttribute())
      {
        ReadAttributeFromXML(aXMLRdr.Name, aXMLRdr.Value);
      }
    }

    public virtual PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
    {
      // The property name is passed in separately while the value comes from the node's
      // "defaultvalue" attribute. When that attribute is absent, the value is null and the parsing
      // branches throw; only Color.ColorMetaID accepts null or empty.
      string aValue = aXMLRdr.GetAttribute("defaultvalue");
      PropertyKind result = PropertyKind.Simple;
      switch (aName)
      {
        case "AdvVisible": AdvVisible = (enAdvVisible)Enum.Parse(typeof(enAdvVisible), aValue); break;
        case "Align.Bottom": Align.Bottom = (enEdAlign)Enum.Parse(typeof(enEdAlign), aValue); break;
        case "Align.BottomOffset": Align.BottomOffset = int.Parse(aValue); break;
        case "Align.BottomRef": Align.BottomRef = aValue; break;
        case "Align.Top": Align.Top = (enEdAlign)Enum.Parse(typeof(enEdAlign), aValue); break;
        case "Align.TopOffset": Align.TopOffset = int.Parse(aValue); break;
        case "Align.TopRef": Align.TopRef = aValue; break;
        case "Align.Left": Align.Left = (enEdAlign)Enum.Parse(typeof(enEdAlign), aValue); break;
        case "Align.LeftOffset": Align.LeftOffset = int.Parse(aValue); break;
        case "Align.LeftRef": Align.LeftRef = aValue; break;
        case "Align.Right": Align.Right = (enEdAlign)Enum.Parse(typeof(enEdAlign), aValue); break;
        case "Align.RightOffset": Align.RightOffset = int.Parse(aValue); break;
        case "Align.RightRef": Align.RightRef = aValue; break;
        case "Color": Color = int.Parse(aValue); break;
        case "Color.Direct": Color_Direct = aValue; break;
        case "Color.ColorMetaID": Color_ColorMetaID = (aValue == "" || aValue == null) ? (int?)null : int.Parse(aValue); break;
        case "Color.ColorStyleVariants": Color_ColorStyleVariants = aValue; break;
        // The duplication properties and ColorStyles are accepted so that they do not throw, but
        // their values are discarded.
        case "DuplicateControl": break;
        case "DuplicateMode": break;
        case "DuplicateModeOffset": break;
        case "DuplicatorName": break; 
        case "Flipping": Flipping = (enEdFlipping)Enum.Parse(typeof(enEdFlipping), aValue); break;
        case "FreeRotation": FreeRotation = int.Parse(aValue); break;
        // Bounds are assigned through the property setters, so each one triggers
        // AfterBoundsChanged; while the component has a parent and is in the Normal state, each
        // also requests a realign.
        case "Height": Height = int.Parse(aValue); break;
        case "Left": Left = int.Parse(aValue); break;
        case "Rotation": Rotation = (enEdRotation)Enum.Parse(typeof(enEdRotation), aValue); break;
        case "Top": Top = int.Parse(aValue); break;
        case "Visible": Visible = bool.Parse(aValue); break;
        case "Width": Width = int.Parse(aValue); break;
        case "ColorStyles": break;
        case "ZZoneType": ZZoneType = (enZZoneType)Enum.Parse(typeof(enZZoneType), aValue); break;
        default: throw new ApplicationException(string.Format("Unknown Property {0}", aName));
      }
      return result;
    }
    #endregion Read From XML

    #region Write to XML

    protected void WriteTypeToXML(EdXMLWriter aWriter)
    {
      aWriter.XMLWriter.WriteAttributeString("type", GetClassName());
    }

    /// <summary>
    /// Subclasses write their simple properties here; WriteToXML calls it after all attributes have
    /// been written.
    /// </summary>
    protected abstract void WritePropertiesToXML(EdXMLWriter aWriter);

    /// <summary>
    /// Called between the "name" and "deleted" attributes, so subclass attributes appear at that
    /// position in the element.
    /// </summary>
    protected virtual void WriteCustomAttributesToXML(EdXMLWriter aWriter)
    {
    }

    /// <summary>
    /// itemid, containertempid, templateid and duplicatedgroupid are written empty, and
    /// indesignversion and templateversion as constants; ReadAttributeFromXML ignores all of these
    /// on input.
    /// </summary>
    protected void WriteAttributesToXML(EdXMLWriter aWriter)
    {
      aWriter.XMLWriter.WriteAttributeString("id", ID);
      aWriter.XMLWriter.WriteAttributeString("itemid", "");
      aWriter.XMLWriter.WriteAttributeString("containertempid", "");
      aWriter.XMLWriter.WriteAttributeString("templateid", "");
      aWriter.XMLWriter.WriteAttributeString("name", Name);
      WriteCustomAttributesToXML(aWriter);
      aWriter.XMLWriter.WriteAttributeString("deleted", Deleted.ToString());
      aWriter.XMLWriter.WriteAttributeString("duplicatedgroupid", "");
      aWriter.XMLWriter.WriteAttributeString("indesignversion", "-1");
      aWriter.XMLWriter.WriteAttributeString("pageposx", PagePosX.ToString());
      aWriter.XMLWriter.WriteAttributeString("templateversion", "0");
      aWriter.XMLWriter.WriteAttributeString("version", Version.ToString());
      aWriter.XMLWriter.WriteAttributeString("zorder", ZOrder.ToString());
    }

    public void WriteToXML(EdXMLWriter aWriter)
    {
      // XmlWriter requires attributes before any child content, so the type and the other
      // attributes are written before the properties.
      aWriter.XMLWriter.WriteStartElement("component");
      WriteTypeToXML(aWriter);
      WriteAttributesToXML(aWriter);
      WritePropertiesToXML(aWriter);
      aWriter.XMLWriter.WriteEndElement();
    }
    #endregion Write to XML

    public void DrawComponentFrame(EdCoordinateConvertor aConvertor, int aFrameColor, int aFrameWidth, Rectangle aBounds)
    {
      // A frame is drawn only for a positive width and a colour other than -1; the pen is disposed
      // after the single rectangle is drawn.
      if (aFrameWidth > 0 && aFrameColor != -1)
      {
        Color aColor = EdColor.GetColor(aFrameColor);
        float aPenWidth = EdCoordinateConvertor.GetStrokeWidth(aFrameWidth);
        using (Pen aPen = new Pen(aColor, aPenWidth))
        {
          aConvertor.Graphics.DrawRectangle(aPen, aBounds);
        }
      }
    }

    public abstract void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode);

    /// <summary>
    /// The getter converts width and height into right and bottom edges. The setter goes through
    /// Bounds, so an EdRect equal to the current bounds causes no notification.
    /// </summary>
    public EdRect BoundsRect
    {
      get { return new EdRect(Left, Top, Left + Width, Top + Height); }
      set { Bounds = new Rectangle(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top); }
    }

    public Point ClientOrigin
    {
      // Adds this component's location to the parent's ClientOrigin, or to (0,0) when there is no
      // parent. For example, a parent origin of (100,50) and Left 10, Top 20 give (110,70).
      get { Point aResult; 
            if (Parent != null)
              aResult = Parent.ClientOrigin;
            else
              aResult = new Point(0, 0);
            aResult.Offset(Bounds.Location);
            return aResult;
          }
    }

    public Rectangle ContainerRect
    {
      get { return new Rectangle(ClientOrigin, Bounds.Size); }
    }
    #region Anchor Moving

    /// <summary>
    /// These are bit flags so that the Bounds setter can report several changes at once.
    /// </summary>
    [Flags]
    public enum enBoundsChange { LeftMove=0x01, TopMove=0x02, WidthResize=0x04, HeightResize=0x08 };

    protected virtual void AfterBoundsChanged(enBoundsChange aBoundsChange) 
    {
      // Only the most recent change is kept; an earlier value is overwritten rather than combined.
      LastBoundsChange = aBoundsChange;
      UpdateAnchorData();
      RequestAlign();
      BoundsChanged = true;
    }

    /// <summary>
    /// Updates the anchor snapshot but skips RequestAlign, BoundsChanged and LastBoundsChange, so a
    /// container can set a width without starting another alignment of itself.
    /// </summary>
    public virtual void SetWidthWithoutAlign(int aNewWidth) //used from EdContainer
    {
      fWidth = aNewWidth;
      UpdateAnchorData();
    }

    public void BeginAnchorMove()
    {
      // Calls must be paired; the snapshot is frozen until every BeginAnchorMove has been matched
      // by an EndAnchorMove.
      fAnchorMove++;
    }

    public void EndAnchorMove()
    {
      fAnchorMove--;
    }

    public void UpdateAnchorData()
    {
      // Captures the current bounds and the parent's bounds as the reference for later anchor
      // moves. Without a parent, only the parent size is reset to zero, and the parent location
      // keeps its previous value.
      if (fAnchorMove == 0) 
      { 
        OriginalBoundsRect = Bounds;
        if (Parent != null)
        {
          OriginalParentSize = Parent.Bounds.Size;
          OriginalParentLocation = Parent.Bounds.Location;
        }
        else
          OriginalParentSize = new Size(0, 0);
      }
    }
    #endregion Anchor Moving

    public Rectangle Bounds
    {
      set 
      {
        // Builds the change flags by comparing each value. For example, going from (0,0,100,50) to
        // (0,10,100,60) gives TopMove|HeightResize, which is 0x0A.
        enBoundsChange aBoundsChange = 0;
        if (Left != value.Left) aBoundsChange = aBoundsChange | enBoundsChange.LeftMove; 
        if (Top != value.Top) aBoundsChange = aBoundsChange | enBoundsChange.TopMove;
        if (Width != value.Width) aBoundsChange = aBoundsChange | enBoundsChange.WidthResize;
        if (Height != value.Height) aBoundsChange = aBoundsChange | enBoundsChange.HeightResize;
        // All four fields are written before a single notification, so an unchanged rectangle
        // causes no realign and a multi-edge change causes only one.
        if (aBoundsChange != 0)
        {       
          fLeft = value.Left;
          fTop = value.Top;
          fWidth = value.Width;
          fHeight = value.Height;
          AfterBoundsChanged(aBoundsChange);
        }
      }
      get { return new Rectangle(Left, Top, Width, Height); }
    }

    public Rect Rect
    {
      get { return new Rect((double)Left, (double)Top, (double)Width, (double)Height); }
    }

    public Rectangle CenterToComponent(Size aSize)
    {
      // Builds a rectangle of the requested size and shifts it so that its centre matches the
      // component's centre, in the component's own coordinates with the origin at (0,0).
      Rectangle aResult = new Rectangle(new Point(0, 0), aSize);
      Point aComponentCenter = Zendavio.Common.DrawingUtils.CenterPoint(new Rectangle(0, 0, Width, Height));
      Point aResultCenter = Zendavio.Common.DrawingUtils.CenterPoint(aResult);
      aResult.Offset(aComponentCenter.X - aResultCenter.X, aComponentCenter.Y - aResultCenter.Y);
      return aResult;

    }

    #region Align and Anchor

    public void RequestAlign()
    {      
      // Alignment is delegated to the parent. Components without a parent, or not yet in the
      // Normal state, skip it.
      if (Parent != null && ComponentState == enComponentState.Normal)
      { 
        Parent.AlignComponents(this);
      }
    }

    // returns rotation in degrees (positive clockwise)
    public float GetRotation()
    {
      // FreeRotation is stored in thousandths of a degree, so 45000 gives 45.0. The Rotation enum
      // is consulted only when FreeRotation is zero, and any value other than the three quarter
      // turns gives 0.
      float aResult = FreeRotation/1000.0f;
      if (aResult == 0)
      {
        switch (Rotation)
        {
          case enEdRotation.ir90: aResult = 90.0f; break;
          case enEdRotation.ir180: aResult = 180.0f; break;
          case enEdRotation.ir270: aResult = 270.0f; break;
        }
      }
      return aResult;
    }

    #endregion Align  and Anchor

    /// <summary>
    /// A component is hidden when it is not Visible or when it is Deleted. adviClientPreview components
    /// show only in Preview and Thumb modes, and any other AdvVisible value hides the component.
    /// </summary>
    public bool IsVisible(EdCoordinateConvertor.enDrawingMode aMode) 
    {
      // adviVisible and adviClient show in every drawing mode.
      return Visible && !Deleted && 
             (AdvVisible == enAdvVisible.adviVisible ||
             AdvVisible == enAdvVisible.adviClient ||
             (AdvVisible == enAdvVisible.adviClientPreview && (aMode == EdCoordinateConvertor.enDrawingMode.Preview || aMode == EdCoordinateConvertor.enDrawingMode.Thumb)));
    }

    /// <summary>
    /// Converts server-side (InDesign) to client-side  coordinates in rotated components
    /// </summary>
    /// <param name="aPoint"></param>
    /// <returns></returns>
    public Point NormalizePoint(Point aPoint)
    {
      if (FreeRotation == 0) return aPoint;
      System.Drawing.Drawing2D.Matrix aMatrix = new System.Drawing.Drawing2D.Matrix();
      // Rotates by 360 minus the free rotation around the centre of Bounds, which undoes a
      // clockwise rotation. FreeRotation/1000 is integer division, so 45500 becomes 45 degrees and
      // the point is rotated by 315.
      aMatrix.RotateAt((360 - (FreeRotation/1000)), Zendavio.Common.DrawingUtils.CenterPointF(Bounds));
      Point[] aPoints = { aPoint };
      aMatrix.TransformPoints(aPoints);
      return aPoints[0];
    }

    #region scale
    protected void ScaleIntValue(ref int aValue, double aScaleFactor)
    {
      // Math.Round defaults to rounding halves to even, so 5 scaled by 0.5 gives 2.5 and rounds to
      // 2, while 7.5 rounds to 8.
      aValue = (int)Math.Round(aValue * aScaleFactor);
    }

    public void ScaleEdBoundsItem(ref EdBoundsItem aEdBoundsItem, double aScaleFactorX, double aScaleFactorY)
    {
      // Left and Width use the X factor and Top and Height use the Y factor; the item is changed
      // in place through the ref parameter.
      ScaleIntValue(ref aEdBoundsItem.Left, aScaleFactorX);
      ScaleIntValue(ref aEdBoundsItem.Top, aScaleFactorY);
      ScaleIntValue(ref aEdBoundsItem.Width, aScaleFactorX);
      ScaleIntValue(ref aEdBoundsItem.Height, aScaleFactorY);
    }

    // EdRect is struct => parameter ref is mandatory
    protected void ScaleEdRectValue(ref EdRect aEdRect, double aScaleFactorX, double aScaleFactorY)
    {
      // Width and height are scaled and rounded on their own, and right and bottom are then
      // rebuilt from them, so the size does not depend on the rounding of the position.
      int aWidth = aEdRect.Right - aEdRect.Left;
      int aHeight = aEdRect.Bottom - aEdRect.Top;
      ScaleIntValue(ref aEdRect.Left, aScaleFactorX);
      ScaleIntValue(ref aEdRect.Top, aScaleFactorY);
      ScaleIntValue(ref aWidth, aScaleFactorX);
      ScaleIntValue(ref aHeight, aScaleFactorY);
      aEdRect.Right = aEdRect.Left + aWidth;
      aEdRect.Bottom = aEdRect.Top + aHeight;
    }
    
    /// <summary>
    /// Writes the backing fields directly, so there is no AfterBoundsChanged call, no realign and
    /// no anchor snapshot refresh. Alignment offsets are scaled along with the bounds.
    /// </summary>
    public virtual void Scale(double aScaleFactorX, double aScaleFactorY)
    {
      ScaleIntValue(ref fLeft, aScaleFactorX);
      ScaleIntValue(ref fTop, aScaleFactorY);
      ScaleIntValue(ref fWidth, aScaleFactorX);
      ScaleIntValue(ref fHeight, aScaleFactorY);
      ScaleIntValue(ref Align.LeftOffset, aScaleFactorX);
      ScaleIntValue(ref Align.RightOffset, aScaleFactorX);
      ScaleIntValue(ref Align.TopOffset, aScaleFactorY);
      ScaleIntValue(ref Align.BottomOffset, aScaleFactorY);
    }

    #endregion scale

    // corners in order: top-left, top-right, bottom-left, bottom-right
    public System.Windows.Point[] GetCorners()
    {
      System.Windows.Point[] aResult = new System.Windows.Point[4];
      Rectangle aBounds = Bounds;
      aResult[0] = new System.Windows.Point(aBounds.Left, aBounds.Top);
      aResult[1] = new System.Windows.Point(aBounds.Right, aBounds.Top);
      aResult[2] = new System.Windows.Point(aBounds.Left, aBounds.Bottom);
      aResult[3] = new System.Windows.Point(aBounds.Right, aBounds.Bottom);
      if (FreeRotation != 0)
      {
        // Rotates about the centre of the bounds by FreeRotation/1000.0 degrees; floating-point
        // division keeps fractional degrees here.
        System.Windows.Point aCenter = new System.Windows.Point(aBounds.Left + (aBounds.Width / 2.0), aBounds.Top + (aBounds.Height / 2.0));
        System.Windows.Media.RotateTransform aRotation = new System.Windows.Media.RotateTransform(FreeRotation / 1000.0, aCenter.X, aCenter.Y);
        for (int i = 0; i < 4; i++)
        {
          aResult[i] = aRotation.Transform(aResult[i]);
        }
      }
      return aResult;
    }

    // pagebounds = rectangle to test
    public virtual bool IsOutOfBounds(Rectangle aPageBounds)
    {
      System.Windows.Point[] aLocalRotatedCorners = GetCorners();      
      // Builds a closed outline from the possibly rotated corners, so a rotated component is
      // tested by its real shape rather than its unrotated bounds.
      System.Windows.Media.PathFigure aFigure = new System.Windows.Media.PathFigure();
      aFigure.StartPoint = aLocalRotatedCorners[0];
      // Visits top-right, then bottom-right, then bottom-left after the top-left start, so the
      // outline goes around the rectangle without crossing itself.
      int[] aOutlineOrder = { 1, 3, 2 };
      foreach (int i in aOutlineOrder)
        aFigure.Segments.Add(new System.Windows.Media.LineSegment(aLocalRotatedCorners[i], false));
      aFigure.IsClosed = true;
      System.Windows.Media.PathGeometry aGeometry = new System.Windows.Media.PathGeometry();
      aGeometry.Figures.Add(aFigure);

      System.Windows.Media.RectangleGeometry aPageGeometry = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(aPageBounds.X, aPageBounds.Y, aPageBounds.Width, aPageBounds.Height));
      System.Windows.Media.IntersectionDetail aDetail = aPageGeometry.FillContainsWithDetail(aGeometry);
      // IntersectionDetail.Empty means there is no overlap at all, so a component that only partly
      // leaves the page still counts as in bounds.
      return (aDetail == System.Windows.Media.IntersectionDetail.Empty);
    }

    /// <summary>
    /// Subclasses create their WPF element and add it to the given container.
    /// </summary>
    public abstract void GenerateWPFControl(IAddChild aCointainer, IMultipageContext aMultipageHelper);
    /// <summary>
    /// Subclasses refresh an element already generated under the given parent.
    /// </summary>
    public abstract void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent);
  }
  #endregion abstract class EdComponent
}
#pragma warning restore 1591
