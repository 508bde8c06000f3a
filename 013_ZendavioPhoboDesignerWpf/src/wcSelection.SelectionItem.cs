/*
 * Draws and tracks one outline per component inside a multi-selection. At the start of each
 * operation an item records its component's geometry in selection-canvas coordinates. As the
 * selection rectangle is moved, scaled or rotated, the item recomputes where that outline now
 * lies. CreateItem returns a polygon-based item for Box components and a line-based item for any
 * other edit type; each draws its shape only when a canvas was passed in. The owning selection
 * calls InitOrigValues after every finished operation and UpdatePolygon on each drag step. It also
 * reads the rectangle item's points and the line item's endpoints to write bounds back into the
 * components.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Zendavio.Phobo.DesignerWpf
{
    public partial class wcSelection 
    {
        /// <summary>
        /// The base class keeps only the component. The canvas argument is ignored here; subclasses
        /// use it to host their own shape.
        /// </summary>
        private abstract class SelectionItem
        {
            /// <summary>
            /// This field is internal so the enclosing selection can read it directly, for example
            /// for stroke width and mover bounds.
            /// </summary>
            internal EditableComponent fComponent;
            public EditableComponent Component { get { return fComponent; } }
            
            public SelectionItem(EditableComponent aComponent, Canvas aCanvas) 
            {
                fComponent = aComponent;
            }

            /// <summary>
            /// Any edit type other than Box, including both line directions, produces a
            /// LineSelectionItem.
            /// </summary>
            public static SelectionItem CreateItem(EditableComponent aComponent, Canvas aCanvas)
            {
                enComponentType lType = aComponent.GetEditType();
                if (lType == enComponentType.Box) return new RectSelectionItem(aComponent, aCanvas);
                else return new LineSelectionItem(aComponent, aCanvas);
            }

            /// <summary>
            /// Implementations subtract aParentOffset from the component's page bounds, so the
            /// baseline is in the coordinates of the selection canvas. It must be called before
            /// UpdatePolygon, which scales that baseline.
            /// </summary>
            public abstract void InitOrigValues(Vector aParentOffset, bool aMultiSelection);

            /// <summary>
            /// aSelRectOrig is the selection rectangle at the start of the operation and aSelRect
            /// is the current one. Their difference gives the offset and their size ratio gives the
            /// scale applied to every stored point.
            /// </summary>
            public abstract void UpdatePolygon(Rect aSelRectOrig, Rect aSelRect, RotateTransform aSelectionTransform);

            public abstract void UpdatePolygonColor();
        }

        private class RectSelectionItem : SelectionItem
        {
            private Polygon fPolygon;
            /// <summary>
            /// fOrigBounds holds the unrotated bounds in selection-canvas coordinates; fOrigAngle
            /// holds the component's own rotation, turned around the centre of those bounds.
            /// </summary>
            private Rect fOrigBounds;
            private double fOrigAngle;
            public double OrigAngle { get { return fOrigAngle; } }

            public RectSelectionItem(EditableComponent aComponent, Canvas aCanvas) : base(aComponent, aCanvas)
            {
                // Without a canvas no polygon exists, so UpdatePolygon and UpdatePolygonColor
                // return at once. GetPoints still works from the stored bounds.
                if (aCanvas != null)
                {
                    fPolygon = new Polygon();
                    // Each polygon gets its own brush so that UpdatePolygonColor can recolour it
                    // in place through a cast.
                    fPolygon.Stroke = new SolidColorBrush();
                    fPolygon.StrokeThickness = 1;
                    aCanvas.Children.Add(fPolygon);
                }
            }

            public override void InitOrigValues(Vector aParentOffset, bool aMultiSelection)
            {
                // For example, bounds (110,60,40,20) with a parent offset of (100,50) are stored
                // as (10,10,40,20).
                fOrigBounds = Rect.Offset(fComponent.GetBounds(), -aParentOffset.X, -aParentOffset.Y);
                // A single selection rotates the whole selection canvas by the component's angle,
                // so 0 is stored there. This keeps GetPoints from applying that rotation a second
                // time.
                if (aMultiSelection) fOrigAngle = fComponent.GetRotation();
                else fOrigAngle = 0;
            }

            public override void UpdatePolygon(Rect aSelRectOrig, Rect aSelRect, RotateTransform aSelectionTransform)
            {
                if (fPolygon == null) return;

                fPolygon.Points = GetPoints(enPoints.Corners, aSelRectOrig, aSelRect, aSelectionTransform);

                UpdatePolygonColor();
            }

            public override void UpdatePolygonColor()
            {
                if (fPolygon == null) return;

                if (fComponent.GetOverflow())
                {
                    ((SolidColorBrush)fPolygon.Stroke).Color = fRedTextPolygonColor;
                }
                else
                {
                    ((SolidColorBrush)fPolygon.Stroke).Color = fPolygonColor;
                }
            }

            /// <summary>
            /// Corners yields four points in the order TL, TR, BR, BL for drawing. NWSE yields only
            /// [TL, BR], which UpdateComponents uses to rebuild the bounds.
            /// </summary>
            public enum enPoints { Corners, NWSE }

            /// <summary>
            /// Each corner is first turned by the item's own angle around its centre and then by
            /// the selection transform. Then it is scaled by current/original size and shifted by
            /// how far the rectangle origin moved. Example: original (0,0,100,50), current
            /// (10,5,200,50) gives width ratio 2, height ratio 1 and offset (10,5). A transformed
            /// point (20,10) becomes (50,15).
            /// </summary>
            public PointCollection GetPoints(enPoints aPoints, Rect aSelRectOrig, Rect aSelRect, RotateTransform aSelectionTransform)
            {
                double lOffsetX = aSelRect.X - aSelRectOrig.X;
                double lOffsetY = aSelRect.Y - aSelRectOrig.Y;
                // A zero original width or height gives a ratio of 0 instead of dividing by zero,
                // so that coordinate collapses onto the offset.
                double lWidthRatio = aSelRectOrig.Width == 0 ? 0 : aSelRect.Width / aSelRectOrig.Width;
                double lHeightRatio = aSelRectOrig.Height == 0 ? 0 : aSelRect.Height / aSelRectOrig.Height;

                PointCollection lResult = new PointCollection();
                TransformGroup lTransform = new TransformGroup();
                // TransformGroup applies its children in order, so the component's own rotation
                // comes before the selection transform.
                lTransform.Children.Add(new RotateTransform(fOrigAngle, fOrigBounds.X + fOrigBounds.Width / 2, fOrigBounds.Y + fOrigBounds.Height / 2));
                lTransform.Children.Add(aSelectionTransform);
                Point lPoint = lTransform.Transform(fOrigBounds.TopLeft);
                lResult.Add(new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY));
                if (aPoints == enPoints.Corners)
                {
                    lPoint = lTransform.Transform(fOrigBounds.TopRight);
                    lResult.Add(new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY));
                }

                lPoint = lTransform.Transform(fOrigBounds.BottomRight);
                lResult.Add(new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY));
                if (aPoints == enPoints.Corners)
                {
                    lPoint = lTransform.Transform(fOrigBounds.BottomLeft);
                    lResult.Add(new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY));
                }
                return lResult;
            }
        }

        private class LineSelectionItem : SelectionItem
        {
            // points se posunuji na klicovou position - proto si je pamatuju s nulovym offsetem
            private Point fPoint1;
            private Point fPoint2;
            private Line fLine;

            public LineSelectionItem(EditableComponent aComponent, Canvas aCanvas)
                : base(aComponent, aCanvas)
            {
                if (aCanvas != null)
                {
                    fLine = new Line();
                    fLine.Stroke = new SolidColorBrush();
                    fLine.StrokeThickness = 1;
                    aCanvas.Children.Add(fLine);
                }
            }

            /// <summary>
            /// aMultiSelection is not used here. The endpoints come from the bounding rectangle's
            /// diagonal chosen by edit type. Example: bounds (0,0,30,10) for a non-NWSE line give
            /// (30,0) and (0,10).
            /// </summary>
            public override void InitOrigValues(Vector aParentOffset, bool aMultiSelection)
            {
                Rect lBounds = Rect.Offset(fComponent.GetBounds(), -aParentOffset.X, -aParentOffset.Y);
                enComponentType lType = fComponent.GetEditType();
                if (lType == enComponentType.LineNWSE)
                {
                    fPoint1 = lBounds.TopLeft;
                    fPoint2 = lBounds.BottomRight;
                }
                else
                {
                    fPoint1 = lBounds.TopRight;
                    fPoint2 = lBounds.BottomLeft;
                }
            }

            public override void UpdatePolygon(Rect aSelRectOrig, Rect aSelRect, RotateTransform aSelectionTransform)
            {
                if (fLine == null) return;

                Point lPoint1;
                Point lPoint2;
                GetPoints(out lPoint1, out lPoint2, aSelRectOrig, aSelRect, aSelectionTransform);
                fLine.X1 = lPoint1.X;
                fLine.Y1 = lPoint1.Y;
                fLine.X2 = lPoint2.X;
                fLine.Y2 = lPoint2.Y;
            }
            /// <summary>
            /// A line item is always drawn in the normal colour, never the overflow colour.
            /// </summary>
            public override void UpdatePolygonColor()
            {
                if (fLine == null) return;
                ((SolidColorBrush)fLine.Stroke).Color = fPolygonColor;
            }

            /// <summary>
            /// The same offset-and-ratio mapping is used as in RectSelectionItem.GetPoints, but
            /// only the selection transform is applied because a line has no own rotation here.
            /// </summary>
            public void GetPoints(out Point aPoint1, out Point aPoint2, Rect aSelRectOrig, Rect aSelRect, RotateTransform aSelectionTransform)
            {
                double lOffsetX = aSelRect.X - aSelRectOrig.X;
                double lOffsetY = aSelRect.Y - aSelRectOrig.Y;
                double lWidthRatio = aSelRectOrig.Width == 0 ? 0 : aSelRect.Width / aSelRectOrig.Width;
                double lHeightRatio = aSelRectOrig.Height == 0 ? 0 : aSelRect.Height / aSelRectOrig.Height;

                Point lPoint = aSelectionTransform.Transform(fPoint1);
                aPoint1 = new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY);
                lPoint = aSelectionTransform.Transform(fPoint2);
                aPoint2 = new Point(lPoint.X * lWidthRatio + lOffsetX, lPoint.Y * lHeightRatio + lOffsetY);
            }
            /// <summary>
            /// Swaps the points so point1 is the upper one. If point1 then lies to the right, only
            /// the X values are exchanged, leaving point1 at the bounding box's top-left. Example:
            /// (10,20),(30,5) becomes (30,5),(10,20) and then (10,5),(30,20), returning LineNESW
            /// because the upper end was on the right.
            /// </summary>
            public enComponentType NormalizePoints(ref Point aPoint1, ref Point aPoint2)
            {
                // point1 musí být horní nebo levý
                if (aPoint1.Y > aPoint2.Y)
                {
                    Point lPoint = aPoint1;
                    aPoint1 = aPoint2;
                    aPoint2 = lPoint;
                }
                if (aPoint1.X > aPoint2.X)
                {
                    double lX = aPoint1.X;
                    aPoint1.X = aPoint2.X;
                    aPoint2.X = lX;
                    return enComponentType.LineNESW;
                }

                return enComponentType.LineNWSE;
            }
        }
    }
}
