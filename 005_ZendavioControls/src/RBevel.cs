/*
 * Draws a one- or two-pixel etched edge on an otherwise empty control. The edge is a box, a frame
 * or a line along one side, and in the designer a dotted spacer outline. OnPaint picks the shape
 * from BevelType. Every shape asks GetColor or GetPen for index 0, the top-left colour, and index
 * 1, the bottom-right colour, and BevelStyle swaps the two when it is Lowered. Lines along the
 * top, bottom and left can fade into transparency at one or both ends through FadeBevelLine. Each
 * property setter stores its value and calls Refresh, so a change repaints at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Makes the designer open the class as code rather than as a design surface.
    /// </summary>
    [DesignerCategory("code")]
    public class RBevel : Control
    {
        /// <summary>
        /// Text is emptied and tab stops are turned off because the control only paints edges.
        /// ResizeRedraw repaints the whole control on every resize, which the edges need because
        /// they sit at Width - 1 and Height - 1; without it they would be left behind at the old
        /// size.
        /// </summary>
        public RBevel()
        {
            Text = "";
            TabStop = false;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Index 0 is the top and left edge, and any other index is the bottom and right. Unless
        /// BevelStyle is Lowered, index 0 gives HighlightColor and index 1 gives ShadowColor;
        /// Lowered swaps the two, so with the default system colours a Lowered box gets its dark
        /// edge on the top and left.
        /// </summary>
        protected virtual Color GetColor(int aIndex)
        {
            if (aIndex.Equals(0))
                if (!fBevelStyle.Equals(BevelStyle.Lowered))
                    return fHighlightColor;
                else
                    return fShadowColor;
            else
            if (!fBevelStyle.Equals(BevelStyle.Lowered))
                return fShadowColor;
            else
                return fHighlightColor;
        }


        /// <summary>
        /// Returns a new one-pixel pen on each call; the caller owns it and disposes it, as every
        /// caller here does in a finally block.
        /// </summary>
        protected virtual Pen GetPen(int aIndex)
        {
            Color vColor = GetColor(aIndex);
            return new Pen(vColor);
        }


        /// <summary>
        /// Draws the four edges on the rectangle's own border, the top and left in colour 0 and the
        /// right and bottom in colour 1. Right and Bottom are X + Width and Y + Height, so the
        /// caller passes a size one less than the area. For a 50 by 20 control, OnPaint passes 49
        /// by 19, and the lines land on columns 0 and 49 and rows 0 and 19.
        /// </summary>
        protected virtual void BevelRect(Graphics aGraphics, Rectangle aRect)
        {
            Pen vUpLeftPen = GetPen(0);
            try
            {
                aGraphics.DrawLine(vUpLeftPen, aRect.Left, aRect.Bottom, aRect.Left, aRect.Top);
                aGraphics.DrawLine(vUpLeftPen, aRect.Left, aRect.Top, aRect.Right, aRect.Top);
            }
            finally
            {
                vUpLeftPen.Dispose();
            }

            Pen vDownRightPen = GetPen(1);
            try
            {
                aGraphics.DrawLine(vDownRightPen, aRect.Right, aRect.Top, aRect.Right, aRect.Bottom);
                aGraphics.DrawLine(vDownRightPen, aRect.Right, aRect.Bottom, aRect.Left, aRect.Bottom);
            }
            finally
            {
                vDownRightPen.Dispose();
            }
        }


        /// <summary>
        /// Draws two outlines of the same size: the colour-1 one at the given position and the
        /// colour-0 one a pixel up and to the left, drawn second so it wins where they cross.
        /// OnPaint passes (1, 1, Width - 2, Height - 2), so for a control 50 pixels wide the shadow
        /// spans columns 1 to 49 and the highlight spans columns 0 to 48. This gives a double line
        /// along each side.
        /// </summary>
        protected virtual void FrameRect(Graphics aGraphics, Rectangle aRect)
        {
            Pen vDownRightPen = GetPen(1);
            try
            {
                aGraphics.DrawRectangle(vDownRightPen, aRect);
            }
            finally
            {
                vDownRightPen.Dispose();
            }

            // The shift moves the highlight outline into the row and column left free by OnPaint's
            // one-pixel inset.
            aRect = new Rectangle(aRect.Left - 1, aRect.Top - 1, aRect.Width, aRect.Height);
            Pen vUpLeftPen = GetPen(0);
            try
            {
                aGraphics.DrawRectangle(vUpLeftPen, aRect);
            }
            finally
            {
                vUpLeftPen.Dispose();
            }
        }


        /// <summary>
        /// Virtual hook for the unfaded lines of TopLine, BottomLine, LeftLine and RightLine; it
        /// draws one line with the given pen.
        /// </summary>
        protected virtual void BevelLine(Pen aPen, Graphics aGraphics, int aX1, int aY1, int aX2, int aY2)
        {
            aGraphics.DrawLine(aPen, aX1, aY1, aX2, aY2);
        }

        /// <summary>
        /// Draws a line one pixel thick as filled rectangles: a solid middle, plus a gradient at
        /// each faded end. A vertical line is recognised by equal X values and a horizontal one by
        /// equal Y values. aY2 or aX2 is then used as the length, which matches the callers because
        /// they start every line at 0.
        /// </summary>
        protected virtual void FadeBevelLine(Color aColor, Graphics aGraphics,
                int aX1, int aY1, int aX2, int aY2)
        {
            Rectangle vFadeRect;
            int vMiddleLength;
            int vFadeLength;

            // Uses the same RGB with alpha 0, so the gradient thins out the same colour instead of
            // blending towards black.
            Color vTransparentColor = Color.FromArgb(0, aColor.R, aColor.G, aColor.B);

            if (aX1 == aX2)
            {
                // vertical
                vFadeRect = new Rectangle(aX1, aY1, 1, aY2);

                vMiddleLength = vFadeRect.Height;
                // Each faded end takes 50/260 of the length in integer arithmetic. A 130-pixel
                // line gets 25-pixel ends, which leaves a middle of 105 for Start or End and 80
                // for Both. A line shorter than 6 pixels gets no fade at all.
                vFadeLength = (vFadeRect.Height * 50) / 260;

                if ( (fFade == FadeType.Start) || (fFade == FadeType.End) )
                    vMiddleLength -= vFadeLength;
                else
                if (fFade == FadeType.Both)
                    vMiddleLength -= (2 * vFadeLength);


                // The start fade is drawn first, and Y is then moved to its bottom, so the solid
                // middle begins right after it.
                if ( (fFade == FadeType.Start) || (fFade == FadeType.Both) )
                {
                    vFadeRect.Height = vFadeLength;

                    // The gradient runs from just above the segment's top-left corner to its
                    // bottom-right corner, going from transparent to full colour.
                    LinearGradientBrush vFadeTop = new LinearGradientBrush(
                        new Point(vFadeRect.Left, vFadeRect.Top-1),
                        new Point(vFadeRect.Right, vFadeRect.Bottom),
                        vTransparentColor, aColor);
                    try
                    {
                        aGraphics.FillRectangle(vFadeTop, vFadeRect);
                    }
                    finally
                    {
                        vFadeTop.Dispose();
                    }

                    vFadeRect.Y = vFadeRect.Bottom;
                }

                vFadeRect.Height = vMiddleLength;
                SolidBrush vSolidBrush = new SolidBrush(aColor);
                try
                {
                    aGraphics.FillRectangle(vSolidBrush, vFadeRect);
                }
                finally
                {
                    vSolidBrush.Dispose();
                }

                // The end segment starts where the solid middle stops and fades from full colour
                // to transparent.
                if ((fFade == FadeType.End) || (fFade == FadeType.Both))
                {
                    vFadeRect.Y = vFadeRect.Bottom;
                    vFadeRect.Height = vFadeLength;

                    LinearGradientBrush vFadeBottom = new LinearGradientBrush(
                        new Point(vFadeRect.Left, vFadeRect.Top-1),
                        new Point(vFadeRect.Right, vFadeRect.Bottom), 
                        aColor, vTransparentColor);
                    try
                    {
                        aGraphics.FillRectangle(vFadeBottom, vFadeRect);
                    }
                    finally
                    {
                        vFadeBottom.Dispose();
                    }
                }

            }


            // Follows the same steps along X: the fade is at the left for Start, at the right for
            // End, and at both ends for Both.
            if (aY1 == aY2)
            {
                // horizontal
                vFadeRect = new Rectangle(aX1, aY1, aX2, 1);

                vMiddleLength = vFadeRect.Width;
                vFadeLength = (vFadeRect.Width * 50) / 260;

                if ( (fFade == FadeType.Start) || (fFade == FadeType.End) )
                    vMiddleLength -= vFadeLength;
                else
                if (fFade == FadeType.Both)
                    vMiddleLength -= (2 * vFadeLength);

                if ( (fFade == FadeType.Start) || (fFade == FadeType.Both) )
                {
                    vFadeRect.Width = vFadeLength;

                    LinearGradientBrush vFadeLeft = new LinearGradientBrush(
                        new Point(vFadeRect.Left, vFadeRect.Top-1),
                        new Point(vFadeRect.Right, vFadeRect.Bottom), 
                        vTransparentColor, aColor );
                    try
                    {
                        aGraphics.FillRectangle(vFadeLeft, vFadeRect);
                    }
                    finally
                    {
                        vFadeLeft.Dispose();
                    }

                    vFadeRect.X = vFadeRect.Right;
                }

                vFadeRect.Width = vMiddleLength;
                SolidBrush vSolidBrush = new SolidBrush(aColor);
                try
                {
                    aGraphics.FillRectangle(vSolidBrush, vFadeRect);
                }
                finally
                {
                    vSolidBrush.Dispose();
                }

                if ((fFade == FadeType.End) || (fFade == FadeType.Both))
                {
                    vFadeRect.X = vFadeRect.Right;
                    vFadeRect.Width = vFadeLength;

                    LinearGradientBrush vFadeRight = new LinearGradientBrush(
                        new Point(vFadeRect.Left, vFadeRect.Top-1),
                        new Point(vFadeRect.Right, vFadeRect.Bottom), 
                        aColor, vTransparentColor);
                    try
                    {
                        aGraphics.FillRectangle(vFadeRight, vFadeRect);
                    }
                    finally
                    {
                        vFadeRight.Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// Dotted black outline used only by the Spacer type, so the otherwise invisible control
        /// can be seen while designing.
        /// </summary>
        protected virtual void SpacerRect(Graphics aGraphics, Rectangle aRect)
        {
            Pen vBlackDash = new Pen(Color.Black);
            try
            {
                vBlackDash.DashStyle = DashStyle.Dot;

                aGraphics.DrawRectangle(vBlackDash, aRect);
            }
            finally
            {
                vBlackDash.Dispose();
            }
        }

        /// <summary>
        /// The base is called first so the Paint event still fires; the edge for BevelType is then
        /// drawn on top. Line types draw two adjacent one-pixel lines, colour 0 first. TopLine uses
        /// rows 0 and 1, BottomLine uses rows Height - 2 and Height - 1, LeftLine uses columns 0
        /// and 1, and RightLine uses columns Width - 2 and Width - 1.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            switch (fBevelType)
            {
                case BevelType.Box:
                    BevelRect(e.Graphics, new Rectangle(0, 0, Width - 1, Height - 1));
                    break;

                case BevelType.Frame:
                    FrameRect(e.Graphics, new Rectangle(1, 1, Width - 2, Height - 2));
                    break;

                case BevelType.TopLine:
                    // With a fade set, each row is filled through FadeBevelLine with a colour
                    // instead of a pen, and the return skips the plain lines.
                    if (!this.fFade.Equals(FadeType.None))
                    {
                        FadeBevelLine(GetColor(0), e.Graphics, 0, 0, Width, 0);
                        FadeBevelLine(GetColor(1), e.Graphics, 0, 1, Width, 1);
                        return;
                    }

                    Pen vUpLeftPen = GetPen(0);
                    try
                    {
                        BevelLine(vUpLeftPen, e.Graphics, 0, 0, Width, 0);
                    }
                    finally
                    {
                        vUpLeftPen.Dispose();
                    }

                    Pen vDownRightPen = GetPen(1);
                    try
                    {
                        BevelLine(vDownRightPen, e.Graphics, 0, 1, Width, 1);
                    }
                    finally
                    {
                        vDownRightPen.Dispose();
                    }

                    break;

                case BevelType.BottomLine:
                    if (!this.fFade.Equals(FadeType.None))
                    {
                        FadeBevelLine(GetColor(0), e.Graphics, 0, Height-2, Width, Height-2);
                        FadeBevelLine(GetColor(1), e.Graphics, 0, Height-1, Width, Height-1);
                        return;
                    }

                    Pen v2UpLeftPen = GetPen(0);
                    try
                    {
                        BevelLine(v2UpLeftPen, e.Graphics, 0, Height - 2, Width, Height - 2);
                    }
                    finally
                    {
                        v2UpLeftPen.Dispose();
                    }

                    Pen v2DownRightPen = GetPen(1);
                    try
                    {
                        BevelLine(v2DownRightPen, e.Graphics, 0, Height - 1, Width, Height - 1);
                    }
                    finally
                    {
                        v2DownRightPen.Dispose();
                    }

                    break;

                case BevelType.LeftLine:
                    if (!this.fFade.Equals(FadeType.None))
                    {
                        FadeBevelLine(GetColor(0), e.Graphics, 0, 0, 0, Height);
                        FadeBevelLine(GetColor(1), e.Graphics, 1, 0, 1, Height);
                        return;
                    }

                    Pen v3UpLeftPen = GetPen(0);
                    try
                    {
                        BevelLine(v3UpLeftPen, e.Graphics, 0, 0, 0, Height);
                    }
                    finally
                    {
                        v3UpLeftPen.Dispose();
                    }

                    Pen v3DownRightPen = GetPen(1);
                    try
                    {
                        BevelLine(v3DownRightPen, e.Graphics, 1, 0, 1, Height);
                    }
                    finally
                    {
                        v3DownRightPen.Dispose();
                    }

                    break;

                // RightLine has no fade branch, so it always draws plain lines whatever Fade
                // holds.
                case BevelType.RightLine:
                    Pen v4UpLeftPen = GetPen(0);
                    try
                    {
                        BevelLine(v4UpLeftPen, e.Graphics, Width - 2, 0, Width - 2, Height);
                    }
                    finally
                    {
                        v4UpLeftPen.Dispose();
                    }

                    Pen v4DownRightPen = GetPen(1);
                    try
                    {
                        BevelLine(v4DownRightPen, e.Graphics, Width - 1, 0, Width - 1, Height);
                    }
                    finally
                    {
                        v4DownRightPen.Dispose();
                    }

                    break;

                case BevelType.Spacer:
                    // Spacer draws only in the designer; at run time the control paints nothing.
                    if (DesignMode)
                        SpacerRect(e.Graphics, new Rectangle(0, 0, Width - 1, Height - 1));

                    break;
            }
        }

        [Category("Bevel")]
        [Description("How to draw edge")]
        public BevelStyle BevelStyle
        {
            get { return fBevelStyle; }
            // Each setter stores the value and calls Refresh, which repaints synchronously, so
            // setting several properties in a row repaints once per property.
            set
            {
                fBevelStyle = value;
                Refresh();
            }
        }

        [Category("Bevel")]
        [Description("Where to draw edge")]
        public BevelType BevelType
        {
            get { return fBevelType; }
            set
            {
                fBevelType = value;
                Refresh();
            }
        }

        [Category("Bevel")]
        [Browsable(true)]
        public Color HighlightColor
        {
            get { return fHighlightColor; }
            set 
            {
                fHighlightColor = value;
                Refresh();
            }
        }

        [Category("Bevel")]
        [Browsable(true)]
        public Color ShadowColor
        {
            get { return fShadowColor; }
            set 
            {
                fShadowColor = value;
                Refresh();
            }
        }

        [Category("Bevel")]
        [DefaultValue(FadeType.None)]
        [Browsable(true)]
        public FadeType Fade
        {
            get { return fFade; }
            // Fade is read only by TopLine, BottomLine and LeftLine.
            set 
            {
                fFade = value;
                Refresh();
            }
        }

        private BevelStyle fBevelStyle;
        private BevelType fBevelType;
        /// <summary>
        /// The edge colours start as the system button shadow and highlight colours.
        /// </summary>
        private Color fShadowColor = SystemColors.ButtonShadow;
        private Color fHighlightColor = SystemColors.ButtonHighlight;
        private FadeType fFade;
    }
}
