/*
 * A custom-drawn slider that keeps an integer Value within Minimum..Maximum and maps it linearly
 * to a thumb position along the horizontal or vertical axis. GetThumbPosition turns the value into
 * a pixel centre, and the thumb and bar rectangles are built from it for painting and hit tests.
 * Mouse input works the other way. A left press captures the mouse and records where the thumb was
 * grabbed, each move turns the pointer position back into a value, and release ends capture. Value
 * changes go through the Value setter or the range setters, and both clamp the value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zendavio.Common;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Zendavio.Controls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
    [ToolboxBitmap(typeof(TrackBar))]
    [DesignerCategory("code")]
    public class RTrackBar : Control
    {
        /// <summary>
        /// Set when a press or move lands inside the thumb rectangle and cleared when the pointer
        /// leaves the control. Hover reads it.
        /// </summary>
        bool fMouseInThumbRegion;
        /// <summary>
        /// Pointer offset from the thumb centre at a left press on the thumb. Drags subtract it so
        /// the thumb stays where it was grabbed instead of centring on the pointer.
        /// </summary>
        int fPositionDiff;
        Orientation fOrientation;
        /// <summary>
        /// Both range setters keep this strictly below fMaximum, so the divisor in GetThumbPosition
        /// is never zero.
        /// </summary>
        int fMinimum;

        [Description("Event fires when the Value property changes")]
        [Category("Action")]
        public event System.EventHandler ValueChanged;

        [Category("Action")]
        public new event System.Windows.Forms.PaintEventHandler Paint;

        public bool Hover
        {
            get { return fMouseInThumbRegion; }
        }

        /// <summary>
        /// True from a left press, which sets Capture, until mouse up clears it.
        /// </summary>
        public bool Tracking
        {
            get { return Capture; }
        }

        [DefaultValue(Orientation.Horizontal), Category("RTrackBar"), Description("Set RTrackBar orientation")]
        public Orientation Orientation
        {
            get { return fOrientation; }
            // Swapping Width and Height turns the bar without changing its shape, e.g. 150x20
            // becomes 20x150. Setting the current orientation again does nothing.
            set
            {
                if (fOrientation != value)
                {
                    fOrientation = value;
                    var l_w = Width;
                    Width = Height;
                    Height = l_w;
                    Invalidate();
                }
            }
        }

        private int fThumbSize = 11;
        private int fBarWidth = 4;
        /// <summary>
        /// One wheel notch moves the value by the range divided by this count, rounded toward zero.
        /// </summary>
        private int fMouseWheelBarPartitions = 40;

        private int fValue = 50;

        [Description("Set RTrackBar value"), Category("RTrackBar"), DefaultValue(50)]
        public int Value
        {
            get { return fValue; }
            // Clamps the value into [Minimum, Maximum], so 120 with the default range becomes 100.
            // ValueChanged is raised on every assignment, even when the stored value is unchanged.
            set
            {
                if (value > Maximum)
                {
                    fValue = Maximum;
                }
                else if (value < Minimum)
                {
                    fValue = Minimum;
                }
                else
                {
                    fValue = value;
                }
                OnValueChanged();
                Invalidate();
            }
        }

        [DefaultValue(0), Description("Set RTrackBar minimum value"), Category("RTrackBar")]
        public int Minimum
        {
            get { return fMinimum; }
            // A minimum at or above the current maximum is ignored without error. Otherwise the
            // value is raised to the new minimum if needed, and ValueChanged fires only in that
            // case.
            set
            {
                if (value < fMaximum)
                {
                    fMinimum = value;
                    if (fValue < fMinimum)
                    {
                        fValue = fMinimum;
                        OnValueChanged();
                    }
                    Invalidate();
                }
            }
        }

        private int fMaximum = 100;

        [DefaultValue(100), Description("Set RTrackBar maximum value"), Category("RTrackBar")]
        public int Maximum
        {
            get { return fMaximum; }
            // Mirrors Minimum: a maximum at or below the current minimum is ignored, and a value
            // above the new maximum is pulled down to it.
            set
            {
                if (value > fMinimum)
                {
                    fMaximum = value;
                    if (fValue > fMaximum)
                    {
                        fValue = fMaximum;
                        OnValueChanged();
                    }
                    Invalidate();
                }
            }
        }

        public RTrackBar(int min, int max, int value)
        {
            // UserPaint with double buffering leaves all drawing to OnPaint, ResizeRedraw repaints
            // on resize, and SupportsTransparentBackColor permits the Transparent back colour set
            // next.
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable
                | ControlStyles.UserMouse
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            // Minimum is set again after Maximum, so a range above the default 100, such as
            // (150, 300), also keeps its minimum.
            Minimum = min;
            Maximum = max;
            Minimum = min;
            // Set last so it is clamped against the final range.
            Value = value;
        }

        public RTrackBar()
            : this(0, 100, 50)
        { }
            
        /// <summary>
        /// When this class's Paint event has subscribers, they draw the whole control and the
        /// default bar and thumb are skipped. base.OnPaint is never called.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Paint != null)
            {
                Paint(this, e);
                return;
            }

            Rectangle trackRect = BarRectangle;
            using (GraphicsPath g = new GraphicsPath())
            {
                DrawingUtils.AddRoundRectPath(g, trackRect, 1.0F);
                e.Graphics.FillPath(Brushes.LightBlue, g);
                e.Graphics.DrawPath(Pens.DarkGray, g);
            }

            Rectangle thumbRect = ThumbRectangle;
            using (GraphicsPath g = new GraphicsPath())
            {
                DrawingUtils.AddRoundRectPath(g, thumbRect, 3.0F);
                e.Graphics.FillPath(Brushes.LightGray, g);
                e.Graphics.DrawPath(Pens.DarkGray, g);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            fMouseInThumbRegion = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                Rectangle thumbRect = ThumbRectangle;
                fMouseInThumbRegion = thumbRect.Contains(e.Location);
                if (fMouseInThumbRegion)
                {
                    if (fOrientation == Orientation.Horizontal)
                    {
                        // Offset from the thumb centre. With thumb X 40 and width 11 the centre is
                        // 40 + 5 + 1 = 46, so a press at X 48 gives 2.
                        fPositionDiff = e.Location.X - (thumbRect.X + thumbRect.Width / 2 + 1);
                    }
                    else
                    {
                        fPositionDiff = e.Location.Y - (thumbRect.Y + thumbRect.Height / 2 + 1);
                    }
                }
                // Capture keeps move and up events arriving while the pointer is outside the
                // control.
                Capture = true;
                OnValueChanged();
                // Runs the move logic at once, so a press on the bar outside the thumb jumps the
                // value to the pointer.
                this.OnMouseMove(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover is updated on every move, whether or not a drag is in progress.
            fMouseInThumbRegion = ThumbRectangle.Contains(e.Location);

            if (Capture & e.Button == MouseButtons.Left)
            {
                int l_x, l_xRange;
                if (fOrientation == Orientation.Horizontal)
                {
                    l_x = e.Location.X;
                    l_xRange = ClientSize.Width;
                }
                else
                {
                    l_x = e.Location.Y;
                    l_xRange = ClientSize.Height;
                }

                // Removes half the thumb and the grab offset, so positions map over a travel
                // length of ClientSize minus fThumbSize.
                l_x -= fThumbSize / 2 + fPositionDiff;
                // Example with width 111, thumb 11, range 0..100 and no offset: X 55 becomes 50,
                // and 50 * 100 / 100 gives 50. Results outside the range are clamped by the Value
                // setter.
                Value = Minimum + (l_x * (Maximum - Minimum) / (l_xRange - fThumbSize));
            }
            // Refresh repaints synchronously, so the thumb follows the pointer during a drag.
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
            // Recomputed after release so Hover reflects where the button was let go.
            fMouseInThumbRegion = GetThumbRect().Contains(e.Location);
            OnValueChanged();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Delta is divided by 120 first, so a delta below 120 moves nothing. With range
            // 0..100, one notch up moves (1 * 100) / 40 = 2.
            int l_del = (e.Delta / 120) * (fMaximum - fMinimum) / fMouseWheelBarPartitions;
            Value = Value + l_del;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Returns the thumb centre in pixels along the axis. For width 111, thumb 11 and range
        /// 0..100, value 50 gives 5 + 50 * 100 / 100 = 55, value 0 gives 5 and value 100 gives 105.
        /// </summary>
        public int GetThumbPosition()
        {
            if (fOrientation == Orientation.Horizontal)
            {
                return fThumbSize / 2 +
                    (fValue - fMinimum) * (ClientRectangle.Width - fThumbSize) / (fMaximum - fMinimum);
            }
            else
            {
                return fThumbSize / 2 +
                    (fValue - fMinimum) * (ClientRectangle.Height - fThumbSize) / (fMaximum - fMinimum);
            }
        }

        public Rectangle ThumbRectangle
        {
            get { return GetThumbRect(); }
        }

        public Rectangle BarRectangle
        {
            get { return GetBarRect(); }
        }

        /// <summary>
        /// Spans the full client extent across the axis and fThumbSize along it, centred on
        /// GetThumbPosition. A centre of 55 with size 11 gives X 50.
        /// </summary>
        private Rectangle GetThumbRect()
        {
            var l_pos = GetThumbPosition();
            if (fOrientation == Orientation.Horizontal)
            {
                return new Rectangle(
                    l_pos - fThumbSize / 2,
                    ClientRectangle.Top,
                    fThumbSize,
                    ClientRectangle.Height);
            }
            else
            {
                return new Rectangle(
                   ClientRectangle.Left,
                    l_pos - fThumbSize / 2,
                    ClientRectangle.Width,
                    fThumbSize);
            }
        }

        /// <summary>
        /// A strip fBarWidth thick, centred across the axis. A client height of 20 gives a top of
        /// 20 / 2 - 4 / 2 = 8.
        /// </summary>
        private Rectangle GetBarRect()
        {
            if (fOrientation == Orientation.Horizontal)
            {
                var l_pos = ClientRectangle.Top + ClientRectangle.Height / 2 - fBarWidth / 2;
                return new Rectangle(
                    ClientRectangle.Left,
                    l_pos,
                    ClientRectangle.Width,
                    fBarWidth);
            }
            else
            {
                var l_pos = ClientRectangle.Left + ClientRectangle.Width / 2 - fBarWidth / 2;
                return new Rectangle(
                    l_pos,
                    ClientRectangle.Top,
                    fBarWidth,
                    ClientRectangle.Height);
            }
        }

        /// <summary>
        /// Splits the bar at the thumb into the part before it and the part after it, leaving out
        /// the thumb itself. Bar X 0 width 111 and thumb X 50 width 11 give elapsed X 0 width 50
        /// and remain X 61 width 50.
        /// </summary>
        public void GetSubRectangles(Rectangle aBarRect, Rectangle aThumbRect, out Rectangle aElapsedRect, out Rectangle aRemainRect)
        {
            if (fOrientation == Orientation.Horizontal)
            {
                aElapsedRect = aBarRect;
                aElapsedRect.Width = aThumbRect.X - aBarRect.X;

                aRemainRect = aBarRect;
                aRemainRect.Width -= aThumbRect.Right - aBarRect.X;
                aRemainRect.X = aThumbRect.Right;
            }
            else
            {
                aElapsedRect = aBarRect;
                aElapsedRect.Height = aThumbRect.Y - aBarRect.Y;

                aRemainRect = aBarRect;
                aRemainRect.Height -= aThumbRect.Bottom - aBarRect.Y;
                aRemainRect.Y = aThumbRect.Bottom;
            }
        }

        /// <summary>
        /// Lets other code run this control's wheel handling with its own event arguments.
        /// </summary>
        public void DoMouseWheel(MouseEventArgs e)
        {
            OnMouseWheel(e);
        }
    }
}
