/*
 * A Thumb on a Canvas, hit-tested either as its whole rectangle or as a thick line between two
 * points. SetLineBounds sizes it around the line and stores the endpoints relative to its own
 * top-left. HitTestCore then asks the callback if one is set, or else uses the stored mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Zendavio.Phobo.DesignerWpf {
  public class RThumb : Thumb {

    private enHitTestType fHitTestType;
    private Point fLineP1;
    private Point fLineP2;
    private Double fStroke;
    private IHitTestCallback fHitTestCallback;

    public void SetLocation(double aX, double aY) {
      Canvas.SetLeft(this, aX);
      Canvas.SetTop(this, aY);
    }

    public void SetBounds(Rect aRect) {
      SetLocation(aRect.Left, aRect.Top);
      Width = aRect.Width;
      Height = aRect.Height;
    }

    public void SetLineBounds(Point aPoint1, Point aPoint2, Double aStrokeWidth) {
      fHitTestType = enHitTestType.Line;
      // The hit band is at least 5 wide, whatever the stroke.
      fStroke = Math.Max(5, aStrokeWidth);
      Rect lRect = new Rect(aPoint1, aPoint2);
      lRect.Inflate(fStroke / 2, fStroke / 2);
      SetBounds(lRect);
      // Endpoints become local to the thumb: points (0,0) and (10,0) with stroke 2 give bounds
      // (-2.5,-2.5,15,5) and local ends (2.5,2.5) and (12.5,2.5).
      fLineP1 = Point.Subtract(aPoint1, new Vector(lRect.X, lRect.Y));
      fLineP2 = Point.Subtract(aPoint2, new Vector(lRect.X, lRect.Y));
    }

    public void SetHitTestCallback(IHitTestCallback aHitTestCallback) {
      fHitTestCallback = aHitTestCallback;
    }

    protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters) {
      if (fHitTestCallback == null) {
        if (fHitTestType == enHitTestType.Rect) {
          return base.HitTestCore(hitTestParameters);
        } else {
          // Get the points of the line.
          Double lLength = Math.Sqrt(Math.Pow(fLineP1.X - fLineP2.X, 2) + Math.Pow(fLineP1.Y - fLineP2.Y, 2));
          Point lMiddlePoint = new Point((fLineP1.X + fLineP2.X) / 2, (fLineP1.Y + fLineP2.Y) / 2);
          // A horizontal band of line length by stroke width, centred on the midpoint; for the
          // example above, (2.5,0,10,5).
          Rect lLineRect = new Rect(lMiddlePoint.X - lLength / 2, lMiddlePoint.Y - fStroke / 2, lLength, fStroke);
          Double lLineAngle = Math.Atan2(fLineP2.Y - fLineP1.Y, fLineP2.X - fLineP1.X) * 180 / Math.PI;
          // Rotating the hit point back by the line's angle lets an axis-aligned containment test
          // stand in for the slanted band.
          RotateTransform lLineRT = new RotateTransform(-lLineAngle, lMiddlePoint.X, lMiddlePoint.Y);
          // Transform the test point to the line
          Point lTestPoint = lLineRT.Transform(hitTestParameters.HitPoint);
          // And check for containment
          if (lLineRect.Contains(lTestPoint)) {
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
          } else {
            return null;
          }
        }
      } else {
        // A set callback overrides both modes; false is reported as a miss (null).
        return fHitTestCallback.HitTestCallback(this, hitTestParameters) == false ? null : new PointHitTestResult(this, hitTestParameters.HitPoint);
      }
    }

  }

}
