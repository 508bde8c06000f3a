/*
 * A Windows Forms control that draws a multi-page container and converts between the container's
 * millimetre extents and screen pixels through one shared coordinate convertor. Assigning
 * MultiPage resizes the control to the container's extent at the current zoom, while SetZoom
 * changes the zoom and only returns the new rectangle for the caller to apply. Painting hands the
 * event's Graphics to the convertor just for the container's Paint call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zendavio.BrimeRel {
  public class EdDesignerControl : UserControl {
    private Size fVirtualAreaSize;
    private EdCoordinateConvertor fCoordinateConvertor;
    private EdContainerMultiPage fMultiPage;

    [Browsable(false)]
    public EdCoordinateConvertor CoordinateConvertor {
      get { return fCoordinateConvertor; }
    }

    [Browsable(false)]
    public EdContainerMultiPage MultiPage {
      get 
      { return fMultiPage; }
      set {
        fMultiPage = value;
        if (fMultiPage == null)
          return;

        // Sizing runs only for a non-null container, because CalculateContainerSize reads its
        // extents.
        this.Bounds = CalculateContainerSize(new Point(0, 0));
      }
    }

    public EdDesignerControl() {
      fCoordinateConvertor = new EdCoordinateConvertor(this.CreateGraphics().DpiX, this.CreateGraphics().DpiY);
      this.DoubleBuffered = true;
    }

    public Rectangle SetZoom(float aZoom, Point aAutoScrollPosition) {
      fCoordinateConvertor.Zoom = aZoom;
      return CalculateContainerSize(aAutoScrollPosition);
    }

    /// <summary>
    /// Needs fMultiPage to be set, since SetZoom calls this without a null check. The current left
    /// and top are kept and only the size changes.
    /// </summary>
    private Rectangle CalculateContainerSize(Point aAutoScrollPosition) { 
      fCoordinateConvertor.ContainerPosition.X = fMultiPage.LeftExtent;
      fCoordinateConvertor.ContainerPosition.Y = fMultiPage.TopExtent;

      fVirtualAreaSize = new System.Drawing.Size(fMultiPage.ExtentWidth, fMultiPage.ExtentHeight);

      Size virtualAreaSizePix = fVirtualAreaSize;
      virtualAreaSizePix.Width = fCoordinateConvertor.MMToPixX(virtualAreaSizePix.Width);
      virtualAreaSizePix.Height = fCoordinateConvertor.MMToPixY(virtualAreaSizePix.Height);

      Rectangle rect = this.Bounds;
      return new Rectangle(rect.Left, this.Bounds.Top, virtualAreaSizePix.Width, virtualAreaSizePix.Height);
    }

    protected override void OnPaint(PaintEventArgs aEvent) {
      if (fMultiPage == null) {
        base.OnPaint(aEvent);
        return;
      }

      fCoordinateConvertor.Graphics = aEvent.Graphics;

      try {
        fMultiPage.Paint(fCoordinateConvertor, fCoordinateConvertor.DrawingMode);
      } finally {
        // Cleared in finally so the convertor never holds a Graphics past this paint event, even
        // when Paint throws.
        fCoordinateConvertor.Graphics = null;
      }
    }

    public EdComponent GetItemOnMousePosition(Point aPosition) {
      if (fMultiPage == null)
        return null;

      // The container is searched in millimetres, so the pixel position is converted first.
      Point mousePosition = fCoordinateConvertor.ViewPortPixToMM(aPosition);
      EdComponent item = this.fMultiPage.GetEditableComponent(mousePosition);
      return item;
    }

    public float GetFitPageZoom(Size aSize, bool aCoverPage) {
      if (fMultiPage == null)
        return 100;

      int mmPageWidth = fMultiPage.ExtentWidth;
      // A single page that is not a cover is fitted as two page widths, so an extent of 200 mm is
      // fitted as 400 mm.
      if (fMultiPage.Pages.Count == 1 && !aCoverPage)
        mmPageWidth *= 2;

      float newZoomX = fCoordinateConvertor.CalcZoomX(mmPageWidth, aSize.Width);
      float newZoomY = fCoordinateConvertor.CalcZoomY(fMultiPage.ExtentHeight, aSize.Height);

      // The smaller zoom keeps the whole extent visible in both directions.
      return Math.Min(newZoomX, newZoomY);
    }
  }
}
