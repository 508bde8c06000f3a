/*
 * Models a straight line component that is read from and written to XML, scaled, tested against
 * the page and rendered in WPF. The line crosses its Bounds rectangle corner to corner in the
 * direction set by LineDirection, so a zero Height or Width gives a horizontal or vertical line.
 * UpdateWPFControl places a LineCanvas that is 1000 units larger than the bounds on every side and
 * draws a Line inside it. LineCanvas then treats a band 1000 units either side of that line as a
 * hit, not only the stroke.
 */
using System;
using System.Linq;
using Zendavio.SQL.Module;
using System.Xml;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Markup;
using Zendavio.Common.WPF;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;

namespace Zendavio.BrimeRel
{
	public class EdLine: EdComponent
	{
    public int 
      PenColor = -2;
    public int?
      PenColor_ColorMetaID = -2;
    public string PenColor_ColorStyleVariants = "", PenColor_Direct = "";
    public int PenWidth = 1000;
		public enEdLineEndCap EndCaps;
		public enEdLineDirection LineDirection;
		


    public EdLine(): base() 
    {
    } 


    public EdLine(EdContainer aContainer)
    : base(aContainer) 
    {
    } 


    /// <summary>
    /// Each value comes from the "defaultvalue" attribute, and every name handled here returns
    /// Simple. Any other name goes to the base class, whose result is returned. Int32.Parse and
    /// Enum.Parse throw on an empty value, a non-numeric value or an unknown member name.
    /// </summary>
    public override PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
    {
	    String xValue = aXMLRdr.GetAttribute("defaultvalue");
      PropertyKind xResult = PropertyKind.Simple;
      switch (aName) 
      {
			  case "EndCaps":
			    EndCaps = (enEdLineEndCap)Enum.Parse(typeof(enEdLineEndCap), xValue);
				break;
			  case "LineDirection":
			    LineDirection = (enEdLineDirection)Enum.Parse(typeof(enEdLineDirection), xValue);
				break;
			  case "PenColor":
				  PenColor = Int32.Parse(xValue);
				  break;
			  case "PenColor.ColorMetaID":
				  // An empty value reads as null. Because a null int? formats as an empty string,
				  // WritePropertiesToXML writes it back empty, so the round trip keeps it.
				  PenColor_ColorMetaID = String.IsNullOrEmpty(xValue) ? (int?)null : Int32.Parse(xValue);
				  break;
			  case "PenColor.ColorStyleVariants":
				  PenColor_ColorStyleVariants = xValue;
				  break;
			  case "PenColor.Direct":
				  PenColor_Direct = xValue;
				  break;
			  case "PenWidth":
				  PenWidth = Int32.Parse(xValue);
				  break;
			  default:
				  xResult = base.ReadPropertyFromXML(aXMLRdr, aName);
				  break;
      }
	  return xResult;
    }


    /// <summary>
    /// Apart from the Align block, names are written in alphabetical order. The four Duplicate
    /// entries are written only when the writer asks for defaults.
    /// </summary>
    protected override void WritePropertiesToXML(EdXMLWriter aWriter) 
    {
  		aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());	
		Align.WritePropertiesToXML(aWriter);
		if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicateControl", "False");
		if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicateMode", "dmCascade");
		if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicateModeOffset", "15");
		if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicatorName", "");
  		aWriter.WriteSimpleProperty("EndCaps", EndCaps.ToString());	
		aWriter.WriteSimpleProperty("Height", Height.ToString());
		aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
  		aWriter.WriteSimpleProperty("LineDirection", LineDirection.ToString());	
		aWriter.WriteSimpleProperty("PenColor", PenColor.ToString());
		aWriter.WriteSimpleProperty("PenColor.ColorMetaID", PenColor_ColorMetaID.ToString());
		aWriter.WriteSimpleProperty("PenColor.ColorStyleVariants", PenColor_ColorStyleVariants.ToString());
		aWriter.WriteSimpleProperty("PenColor.Direct", PenColor_Direct.ToString());
		aWriter.WriteSimpleProperty("PenWidth", PenWidth.ToString());
		aWriter.WriteSimpleProperty("Top", Top.ToString());
		aWriter.WriteSimpleProperty("Visible", Visible.ToString());
		aWriter.WriteSimpleProperty("Width", Width.ToString());
		aWriter.WriteSimpleProperty("ZZoneType", ZZoneType.ToString());
    }


	/// <summary>
	/// Both ends of the line get the same cap (see UpdateWPFControl). Any value other than the
	/// three listed throws ApplicationException.
	/// </summary>
	PenLineCap GetEndCapWPF()
	{
      switch (EndCaps) 
      {
			  case enEdLineEndCap.lecButtEndCap:
			    return PenLineCap.Flat;
			  case enEdLineEndCap.lecRoundEndCap:
			    return PenLineCap.Round;
			  case enEdLineEndCap.lecSquareEndCap:
			    return PenLineCap.Square;
			  default:
			    throw new ApplicationException("Unknown Line.EndCap");
      }
	}

    
    public override void Scale(double aScaleFactorX, double aScaleFactorY)
    {
      base.Scale(aScaleFactorX, aScaleFactorY);
      // The pen width scales by the smaller of the two factors, as the frame width does in
      // EdZendavioBox.
      ScaleIntValue(ref PenWidth, Math.Min(aScaleFactorX, aScaleFactorY));
    }
    

    public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
    {
    }
	 

    /// <summary>
    /// Returns true only when the line path has no intersection at all with the page rectangle, so
    /// a line that only partly leaves the page counts as in bounds.
    /// </summary>
    public override bool IsOutOfBounds(Rectangle aPageBounds)
    {
		// Test line
	    Point xStartPoint, xEndPoint;
		Rectangle xBounds = Bounds;
		// ldLTRB runs from top-left to bottom-right. Any other direction runs from bottom-left to
		// top-right.
		if (LineDirection == enEdLineDirection.ldLTRB)
		{
         xStartPoint = new Point(xBounds.Left, xBounds.Top);
         xEndPoint = new Point(xBounds.Right, xBounds.Bottom);
		}
        else 
		{
         xStartPoint = new Point(xBounds.Left, xBounds.Bottom);
         xEndPoint = new Point(xBounds.Right, xBounds.Top);
		}

      PathFigure xLineGeometry = new PathFigure();
      xLineGeometry.StartPoint = xStartPoint;
      xLineGeometry.Segments.Add(new LineSegment(xEndPoint, false));
      PathGeometry xPaths = new PathGeometry();
      xPaths.Figures.Add(xLineGeometry);

		// Test page
		RectangleGeometry xPage = new RectangleGeometry(new Rect(
						aPageBounds.X, 
						aPageBounds.Y, 
						aPageBounds.Width, 
						aPageBounds.Height));

    	return xPage.FillContainsWithDetail(xPaths) == System.Windows.Media.IntersectionDetail.Empty;
    }


    public override void GenerateWPFControl(IAddChild aContainer, IMultipageContext aMultipageHelper)
    {
	  LineCanvas xCanvas = new LineCanvas();
      xCanvas.Name = "Line" + this.ID + "_Canvas";
	  xCanvas.Background = Brushes.Transparent;	// to possibility to hit-test line rectangle
      xCanvas.Tag = new EdObjectInfo(this.GetType(), ID);
      aContainer.AddChild(xCanvas);
      UpdateWPFControl(aMultipageHelper, xCanvas);
    }


	/// <summary>
	/// Does nothing unless aParent is a LineCanvas carrying an EdObjectInfo tag. The Line child is
	/// looked up by the ID in that tag but created with this component's ID. Every property is set
	/// again on each call, so repeated updates reuse the same Line.
	/// </summary>
	public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
	{
      if (aParent == null || !(aParent is LineCanvas))
        return;
      LineCanvas xCanvas = (LineCanvas)aParent;
      EdObjectInfo xObjectInfo = aParent.Tag as EdObjectInfo;
      if (xObjectInfo == null)
		 return;

	  Line xLine = WPFUtils.ChildByName(xCanvas.Children, "Line" + xObjectInfo.ObjectID) as Line;
	  if (xLine == null)
	  {
		xLine = new Line() {Name = "Line" + this.ID};
		xCanvas.Children.Add(xLine);
	  }
 
      Rectangle xBounds = Bounds;

	  xLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      xLine.VerticalAlignment = System.Windows.VerticalAlignment.Top;

	  // The canvas is shifted up and left by 1000 and grows by 2000 in each direction, so the line
	  // coordinates are offset by 1000. Example: Bounds at (5000, 2000) with Width 3000 and Height
	  // 0 gives a 5000 by 2000 canvas at (4000, 1000). For ldLTRB the line runs from (1000, 1000)
	  // to (4000, 1000).
	  Canvas.SetLeft(xCanvas, xBounds.Left - 1000);
	  Canvas.SetTop(xCanvas, xBounds.Top - 1000);
      xCanvas.Width = Width + 2*1000;
      xCanvas.Height = Height + 2*1000;
	  if (LineDirection == enEdLineDirection.ldLTRB)
		{
		  xLine.X1 = 1000;
		  xLine.Y1 = 1000;
		  xLine.X2 = Width + 1000;
		  xLine.Y2 = Height + 1000;
		}
	  else 
		{
		  xLine.X1 = 1000;
		  xLine.Y1 = Height + 1000;
		  xLine.X2 = Width + 1000;
		  xLine.Y2 = 1000;
		}

      xLine.StrokeEndLineCap = GetEndCapWPF();	// zmenit i pro line HitTest
      xLine.StrokeStartLineCap = GetEndCapWPF();		// zmenit i pro line HitTest
	  xLine.StrokeThickness = EdCoordinateConvertor.GetStrokeWidthWPF(PenWidth);	// zmenit i pro line HitTest
	  // The stroke is transparent when PenWidth is 0, or when PenColor is -1 and no direct color
	  // is set. Otherwise EdColor.GetWPFColor builds the color from both values.
	  if ((PenColor != -1 || !String.IsNullOrEmpty(PenColor_Direct)) & (PenWidth != 0))
		{
	      Color xColor = EdColor.GetWPFColor(PenColor, PenColor_Direct);
  		  xLine.Stroke = new SolidColorBrush(xColor);
		}
	  else
		{
		  xLine.Stroke = Brushes.Transparent;
		}
    
	}
	  
  }


	public class LineCanvas : Canvas
	{
		public const int cHitTestExtend = 1000;

	  protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
	  {
		if (Children.Count == 0)
		  return null;
		
	    Line xLine = Children[0] as Line;
		
		// When half the stroke is wider than the 1000-unit band, the band would miss parts of the
		// visible stroke. In that case WPF's own hit test on the Line decides, and a hit is
		// reported against this canvas.
		if (xLine.StrokeThickness / 2 > cHitTestExtend)	// HitTest will not work
		{
			HitTestResult xResult = VisualTreeHelper.HitTest(xLine, hitTestParameters.HitPoint);
		    if (xResult != null && xResult.VisualHit == xLine)
		      return new PointHitTestResult(this, hitTestParameters.HitPoint);
	 		else
			  return null;
		}

        double xLineLength = Math.Sqrt(Math.Pow(xLine.X1 - xLine.X2, 2) + Math.Pow(xLine.Y1 - xLine.Y2, 2));
		Point xCenter = new Point((xLine.X1 + xLine.X2) / 2, (xLine.Y1 + xLine.Y2) / 2);

		// The band is a rectangle as long as the line and 2000 high, centred on the line's
		// midpoint. Rotating the hit point by minus the line's angle about that midpoint brings it
		// into the band's frame. Example: a line from (1000, 1000) to (4000, 5000) has length
		// 5000, midpoint (2500, 3000) and an angle of about 53.13 degrees, so the band spans x 0
		// to 5000 and y 2000 to 4000. Points past the end points never hit, whatever the end cap.
		Rect xLocalRectangle = new Rect(xCenter.X - xLineLength / 2, xCenter.Y - cHitTestExtend, xLineLength, 2*cHitTestExtend);
        double xAngle = Math.Atan2(xLine.Y2 - xLine.Y1, xLine.X2 - xLine.X1) * 180/Math.PI;
        var xTransformation = new RotateTransform(-xAngle, xCenter.X, xCenter.Y);
        Point xTestPoint = xTransformation.Transform(hitTestParameters.HitPoint);

		if (xLocalRectangle.Contains(xTestPoint))
		  return new PointHitTestResult(this, hitTestParameters.HitPoint);

	    return null;
	  }

	}


}
