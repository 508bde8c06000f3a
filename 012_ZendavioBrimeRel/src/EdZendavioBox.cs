/*
 * Models a box component that holds child components and draws a filled rectangle with a frame
 * through GDI+. It reads and writes its frame color and width as XML properties and passes any
 * other name to EdContainer. Its children are written after its own properties. Paint draws the
 * box under a temporary millimetre-based transform, then paints each visible child with the
 * converter's container position moved to the box's location.
 */
using System;
using System.Linq;
using Zendavio.SQL.Module;
using System.Drawing;
using System.Xml;
using Zendavio.Common.WPF;

namespace Zendavio.BrimeRel
{
  public class EdZendavioBox: EdContainer
  {
    public int FrameWidth;
    public int 
      FrameColor = -1;
    public int?
      FrameColor_ColorMetaID = -1;
    public string FrameColor_ColorStyleVariants = "", FrameColor_Direct = "";

    public EdZendavioBox(): base() 
    {
    } 

    public EdZendavioBox(EdContainer aContainer)
    : base(aContainer) 
    {
    } 


    /// <summary>
    /// The five frame properties return Simple. An empty FrameColor.ColorMetaID reads as null,
    /// while FrameColor and FrameWidth go through Int32.Parse and throw on an empty or non-numeric
    /// value.
    /// </summary>
    public override PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
    {
	    string xValue = aXMLRdr.GetAttribute("defaultvalue");
      PropertyKind xResult = PropertyKind.Simple;
      switch (aName) 
      {
			  case "FrameColor":
				  FrameColor = Int32.Parse(xValue);
				  break;
			  case "FrameColor.ColorMetaID":
				  FrameColor_ColorMetaID = String.IsNullOrEmpty(xValue) ? (int?)null : Int32.Parse(xValue);
				  break;
			  case "FrameColor.ColorStyleVariants":
				  FrameColor_ColorStyleVariants = xValue;
				  break;
			  case "FrameColor.Direct":
				  FrameColor_Direct = xValue;
				  break;
			  case "FrameWidth":
				  FrameWidth = Int32.Parse(xValue);
				  break;
			  default:
				  xResult = base.ReadPropertyFromXML(aXMLRdr, aName);
				  break;
				}
			
		  return xResult;
		}
		

    protected override void WritePropertiesToXML(EdXMLWriter aWriter) 
    {
      aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());	
		Align.WritePropertiesToXML(aWriter);
		aWriter.WriteSimpleProperty("Color", Color.ToString());
		aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
		aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
		aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
		aWriter.WriteSimpleProperty("FrameColor", FrameColor.ToString());
		aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", FrameColor_ColorMetaID.ToString());
		aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", FrameColor_ColorStyleVariants.ToString());
		aWriter.WriteSimpleProperty("FrameColor.Direct", FrameColor_Direct.ToString());
		aWriter.WriteSimpleProperty("FrameWidth", FrameWidth.ToString());
		aWriter.WriteSimpleProperty("Height", Height.ToString());
		aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
		aWriter.WriteSimpleProperty("Top", Top.ToString());
		aWriter.WriteSimpleProperty("Visible", Visible.ToString());
		aWriter.WriteSimpleProperty("Width", Width.ToString());

      aWriter.WriteComponentCollection(Components);
    }

    
    public override void Scale(double aScaleFactorX, double aScaleFactorY)
    {
      base.Scale(aScaleFactorX, aScaleFactorY);
      ScaleIntValue(ref FrameWidth, Math.Min(aScaleFactorX, aScaleFactorY));
    }
    

    public override void GenerateWPFControl(System.Windows.Markup.IAddChild aCointainer, IMultipageContext aMultipageHelper)
    {
    }

    public override void UpdateWPFControl(IMultipageContext aMultipageHelper, System.Windows.FrameworkElement aParent)
    {
    }

    public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
    {
      Rectangle xBounds = aConvertor.OffsetBounds(Bounds);
      System.Drawing.Graphics xGraphics = aConvertor.Graphics;
      // Restore in the finally block undoes the page scale and transform set below, so the
      // children are painted with the caller's settings.
      System.Drawing.Drawing2D.GraphicsState xGState = xGraphics.Save();
      try
      {
  		// Zoom is a percentage, and the extra 0.001 scale makes one unit a thousandth of a
  		// millimetre. For example, Zoom 200 sets PageScale 2, so 1000 units draw as 2 mm.
  		xGraphics.PageScale = (float)aConvertor.Zoom/100f;
        xGraphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
        System.Drawing.Drawing2D.Matrix xMatrix = new System.Drawing.Drawing2D.Matrix();
        xMatrix.Scale(0.001f, 0.001f, System.Drawing.Drawing2D.MatrixOrder.Append);
        xGraphics.MultiplyTransform(xMatrix);

				// A Color of -1 skips the fill and leaves only the frame.
				if (Color != -1) 
				{
					Color xColor = EdColor.GetColor(Color);
					using (Brush xBrush =new SolidBrush(xColor))
						aConvertor.Graphics.FillRectangle(xBrush, xBounds);
				}
 			DrawComponentFrame(aConvertor, FrameColor, FrameWidth, xBounds);
		}
 		finally 
 		{
		  xGraphics.Restore(xGState);
		}

		// Paint components
	     {
		  Point xPrevContainerPosition = aConvertor.ContainerPosition;
		  // Children keep coordinates relative to the box, so the box's location is added to the
		  // container position while they paint. The old position is restored afterwards, even if
		  // a child throws.
		  aConvertor.ContainerPosition += (Size)Bounds.Location;
		  try {
		   foreach (EdComponent xComponent in Components) 
		   {
		     if (xComponent.IsVisible(aDrawingMode))
  	         xComponent.Paint(aConvertor, aDrawingMode);
		   }
         }
	     finally 
	     {
		    aConvertor.ContainerPosition = xPrevContainerPosition;
	     }
		}
	 
   
    }
	
  }
}
