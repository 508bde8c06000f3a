/*
 * Paints a spread card: up to two page thumbnails side by side with a shade and frame, a fold line
 * when both pages exist, page numbers along the bottom, one warning icon, and an optional
 * insertion marker at the right. SetSize sets the width from the pictures. SetLastCard and
 * ShowInsertionPoint then widen the control. BaseRect subtracts those extensions again, so the
 * background and card drawing stay on the card itself. InitSpreadCardWarning collects picture and
 * text-overflow problems into Pages.PageWarning, keeping only the most severe one by
 * PageWarningLevel. OnPaint turns that value into an icon.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Zendavio.Phobo;
using System.Drawing;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using PageWarning = Zendavio.Phobo.DataPublicationPage.enPageWarning;
using Zendavio.Controls;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
    /// <summary>
    /// It represents a spread, basically two pages connected, which might possibly
    /// be of coverPage or back cover kind
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class ucSpreadCardControl : Control
    {
        /// <summary>
        /// Pixel margins of the card: a one-pixel frame around the pictures, the horizontal inset
        /// of pictures and page numbers, and the top offset of the pictures.
        /// </summary>
        private const int cOuterBorder = 1;
        private const int cInnerBorder = 9;
        private const int cTopBorder = 23;
        private const int cBottomBorder = 23;
        /// <summary>
        /// Static, so one font instance is shared by every card for the page numbers.
        /// </summary>
        private static Font fPageNumFont 
            = new Font("Tahoma", 7.5f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
        /// <summary>
        /// Gradient and border colors passed to the rounded fill drawn behind a selected card.
        /// </summary>
        private Color cSelectedBorder = Color.FromArgb(132, 170, 222);
        private Color cSelectedBorderInner = Color.FromArgb(240, 246, 254);
        private Color cSelectedNorth = Color.FromArgb(221, 235, 253);
        private Color cSelectedSouth = Color.FromArgb(193, 220, 253);
        /// <summary>
        /// The publication pages associated with the spread
        /// </summary>
        public DataPublicationPagePair Pages;
        public int MultipageIndex;
        /// <summary>
        /// It tells whether the spread is highlighted
        /// </summary>
        public bool Selected;
        /// <summary>
        /// Extra width added to the control while the insertion marker is shown; reset to 0 when it
        /// is hidden.
        /// </summary>
        private int fInsertionPointExtent;
        private bool fInsertionPointVisible;
        /// <summary>
        /// Extra width added by SetLastCard for the trailing toolbar area; BaseRect excludes it
        /// from the card.
        /// </summary>
        private int fLastCardExtend;

        public ucSpreadCardControl()
        {
            // Double buffering avoids flicker from the layered drawing in OnPaintBackground and
            // OnPaint; AllowDrop lets the card receive drag-and-drop events.
            this.DoubleBuffered = true;
            this.AllowDrop = true;
            Pages = new DataPublicationPagePair();
            this.SuspendLayout();
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucSpreadCard";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Base rectangle for all Offline spread card actvities
        /// </summary>
        /// <returns>it excludes the possible insertion point</returns>
        private Rectangle BaseRect()
        {
            // Example: client width 200, last-card extent 30, insertion extent 10 gives X 1 and
            // width 198 - 40 = 158.
            Rectangle res = Rectangle.Inflate(this.ClientRectangle, -1, 0);
            res.Width -= fLastCardExtend;
            res.Width -= fInsertionPointExtent;
            return res;
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            base.OnPaintBackground(pe);
            if (Selected)
            {
                // The selection fill covers only the base rectangle, so the toolbar and insertion
                // areas keep the plain background.
                Rectangle rect = BaseRect();
                CallaViaUtilities.FilledRoundedRect(pe.Graphics, rect, cSelectedNorth,
                    cSelectedSouth, cSelectedBorder, cSelectedBorderInner);
            }
        }

        /// <summary>
        /// Paint a spread card, almost like notebook
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            Rectangle baseRect = BaseRect();
            int x, y;
            x = baseRect.X + cInnerBorder;
            y = baseRect.Y + cTopBorder;
            // The picture frame starts at the inner and top offsets with zero size and grows with
            // each visible page.
            Rectangle picRect = new Rectangle(x, y, 0, 0);
            if (Pages.LeftPage != null)
            {
                // Adjacent pages overlap by one pixel (x advances by width - 1), so each page adds
                // width - 1. For two 80-pixel pages starting at x 10, the right page is drawn at
                // 89, and after the Inflate below the frame is X 9, width 160.
                picRect.Width += Pages.LeftPage.Picture.Width - 1;
                picRect.Height = Pages.LeftPage.Picture.Height - 1;
            }
            // A right page marked LandscapeFirstPlace is neither measured nor drawn here, in
            // CalcPicWidth or in CalcPicHeight.
            if ((Pages.RightPage != null) && (Pages.RightPage.Suitable
                != enPageTemplateSuitable.LandscapeFirstPlace))
            {
                picRect.Width += Pages.RightPage.Picture.Width - 1;
                picRect.Height = Pages.RightPage.Picture.Height - 1;
            }
            picRect.Inflate(cOuterBorder, cOuterBorder);
            // The shade is drawn 2 pixels outside the frame before the white frame and the
            // pictures, so the pictures cover its inner part.
            CallaViaUtilities.DrawPictureShade(g, Rectangle.Inflate(picRect, 2, 2),
                picRect.Height, this.Selected);
            g.DrawRectangle(Pens.White, picRect);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            if (Pages.LeftPage != null)
            {
                g.DrawImage(Pages.LeftPage.Picture, new Point(x, y));
                FillPageIfNoPictures(g, Pages.LeftPage, new Rectangle(x, y,
                    Pages.LeftPage.Picture.Width, Pages.LeftPage.Picture.Height));
                x += Pages.LeftPage.Picture.Width - 1;
            }
            if ((Pages.RightPage != null) && (Pages.RightPage.Suitable
                != enPageTemplateSuitable.LandscapeFirstPlace))
            {
                g.DrawImage(Pages.RightPage.Picture, new Point(x, y));
                FillPageIfNoPictures(g, Pages.RightPage, new Rectangle(x, y,
                    Pages.RightPage.Picture.Width, Pages.RightPage.Picture.Height));
            }
            if ((Pages.LeftPage != null) && (Pages.RightPage != null))
            {
                // The fold is a 2-pixel line at the horizontal middle of the frame, kept 1 pixel
                // inside its top edge: a translucent dark column, then a translucent light one.
                // With frame X 9 and width 160 the columns are at 89 and 90.
                Rectangle centerLine = picRect;
                centerLine.Y += 1;
                centerLine.Height -= 1;
                centerLine.X += centerLine.Width / 2;
                centerLine.Width = 1;
                using(SolidBrush solidBrush=new SolidBrush(Color.FromArgb(40, 20, 20, 20)))
                {
                    g.FillRectangle(solidBrush, centerLine);
                    centerLine.X += 1;
                    solidBrush.Color = Color.FromArgb(50, 200, 200, 200);
                    g.FillRectangle(solidBrush, centerLine);
                }
            }
            // Page numbers are gray normally and black on a selected card for contrast against the
            // selection fill.
            Color pagenumColor = Color.FromArgb(103, 103, 105);
            if (this.Selected)
            {
                pagenumColor = Color.Black;
            }
            using(SolidBrush solidBrushFore=new SolidBrush(pagenumColor))
            {
                // Numbers sit in the base rectangle, inset horizontally like the pictures.
                // LineAlignment Far with 4 pixels trimmed from the height puts them 4 pixels above
                // the bottom.
                RectangleF textRect = Rectangle.Inflate(baseRect, -cInnerBorder, 0);
                textRect.Height -= 4;
                StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip);
                stringFormat.LineAlignment = StringAlignment.Far;
                string s;
                if (Pages.LeftPage != null)
                {
                    s = Pages.LeftPage.PageNumber;
                    g.DrawString(s, fPageNumFont, solidBrushFore, textRect, stringFormat);
                }
                // Switched only after the left number is drawn, so the left number stays
                // left-aligned and the right one is right-aligned within the same rectangle.
                stringFormat.Alignment = StringAlignment.Far;
                if (Pages.RightPage != null)
                {
                    s = Pages.RightPage.PageNumber;
                    g.DrawString(s, fPageNumFont, solidBrushFore, textRect, stringFormat);
                }
                if (Pages.PageWarning != PageWarning.None)
                {
                    Image image;
                    // SourceError, and any value not listed, falls through to the missing-image
                    // icon.
                    switch(Pages.PageWarning)
                    {
                        case PageWarning.AcceptableQuality:
                            image = Zendavio.Phobo.Properties.Resources.warning_dpi_yellow_smallGlow;
                            break;
                        case PageWarning.InsufficientQuality:
                            image = Zendavio.Phobo.Properties.Resources.warning_dpi_red_smallGlow;
                            break;
                        case PageWarning.TextOverflow:
                            image = Zendavio.Phobo.Properties.Resources.warning_textoverflow_smallGlow;
                            break;
                        case PageWarning.SourceDiffers:
                            image = Zendavio.Phobo.Properties.Resources.thumbstates_changedGlow;
                            break;
                        default:
                            image = Zendavio.Phobo.Properties.Resources.thumbstates_missingGlow;
                            break;
                    }
                    // The icon is vertically centered 4 pixels below the frame's bottom edge. It
                    // is horizontally centered on the frame: with X 9, Right 169 and a 16-pixel
                    // image, it is drawn at 1 + (178 - 16) / 2 = 82.
                    int newY = picRect.Bottom + cOuterBorder + 4 - image.Height / 2;
                    g.DrawImage(image, 1 + (picRect.X + picRect.Right - image.Width) / 2,
                        newY);
                }
                // finally paint the insertion point
                if (fInsertionPointVisible)
                {
                    // The marker occupies the strip just right of the base rectangle, as wide as
                    // the extent reserved by ShowInsertionPoint. It is drawn as 1x2 ticks at its
                    // top and bottom (at X and X + 3) around a bar inset by one pixel.
                    Rectangle filled = baseRect;
                    filled.X = filled.Right + 1;
                    filled.Width = fInsertionPointExtent;
                    Rectangle edge = filled;
                    edge.Height = 2;
                    edge.Width = 1;
                    using (SolidBrush solidBrush = new SolidBrush(Color.Black))
                    {
                        g.FillRectangle(solidBrush, edge);
                        edge.X += 3;
                        g.FillRectangle(solidBrush, edge);
                        edge.Y = filled.Height - 2;
                        g.FillRectangle(solidBrush, edge);
                        edge.X -= 3;
                        g.FillRectangle(solidBrush, edge);
                        filled.Inflate(-1, -1);
                        g.FillRectangle(solidBrush, filled);
                    }
                }
            }
        }

        /// <summary>
        /// Dims a page that expects pictures (PictureCount &gt; 0) but is referenced by none of the
        /// global album pictures. It overlays the configured background color at alpha 180. It
        /// returns without drawing when the album list is null or any album picture carries this
        /// page's ID. Pages with no expected pictures are never dimmed.
        /// </summary>
        private void FillPageIfNoPictures(Graphics aGraphics, DataPublicationPage aPage,
            Rectangle aRect)
        {
            if (aPage.PictureCount > 0)
            {
                AlbumPictureList list = DataPublication.GPublication.AlbumPictures;
                if (list == null)
                    return;
                for (int I = 0; I < list.Count; I++)
                {
                    if (list[I].PublicationPageID.HasValue && 
                        (list[I].PublicationPageID == aPage.PageID))
                        return;
                }
                Color bg = ApplicationConfig.cBackgroundColor;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(180,
                    bg.R, bg.G, bg.B)))
                    aGraphics.FillRectangle(brush, aRect);
            }
        }

        /// <summary>
        /// These properties are read-only; the values change only through ShowInsertionPoint,
        /// HideInsertionPoint and SetLastCard.
        /// </summary>
        public int InsertionPointExtent
        {
            get
            {
                return fInsertionPointExtent;
            }
        }

        public bool InsertionPointVisible
        {
            get
            {
                return fInsertionPointVisible;
            }
        }

        public int LastCardExtend
        {
            get
            {
                return fLastCardExtend;
            }
        }

        /// <summary>
        /// Sums the full widths of the visible pages without the one-pixel overlap used in OnPaint;
        /// 0 when there are no pages.
        /// </summary>
        private int CalcPicWidth()
        {
            int w = 0;
            if (Pages.LeftPage != null)
            {
                w += Pages.LeftPage.Picture.Width;
            }
            if ((Pages.RightPage != null) && (Pages.RightPage.Suitable
                != enPageTemplateSuitable.LandscapeFirstPlace))
            {
                w += Pages.RightPage.Picture.Width;
            }
            return w;
        }

        private int CalcPicHeight()
        {
            if (Pages.LeftPage != null)
            {
                return Pages.LeftPage.Picture.Height;
            }
            if ((Pages.RightPage != null) && (Pages.RightPage.Suitable
                != enPageTemplateSuitable.LandscapeFirstPlace))
            {
                return Pages.RightPage.Picture.Height;
            }
            return 0;
        }

        /// <summary>
        /// Two pages 80 pixels wide give 2 * (9 + 1) + 160 = 180.
        /// </summary>
        private int CalcWidth()
        {
            return 2 * (cInnerBorder + cOuterBorder) // e.g. margin from the left border
                + CalcPicWidth();
        }

        /// <summary>
        /// Adjust overall Control Width and Height to cards contents
        /// </summary>
        public void SetSize()
        {
            // The height is fixed at 130 whatever the picture height. Calling this after
            // SetLastCard or ShowInsertionPoint drops their extra width from Width while the
            // extent fields keep it, so BaseRect would then shrink the card.
            Width = CalcWidth();
            Height = 130;
        }

        public Rectangle ToolbarRect()
        {
            // Returns a zero-height strip at the top-left corner of the picture area, as wide as
            // the pictures, for positioning a toolbar over the card.
            Rectangle r = BaseRect();
            r.X += cInnerBorder;
            r.Y += cTopBorder;
            r.Width = CalcPicWidth();
            r.Height = 0;
            return r;
        }

        public void HideInsertionPoint()
        {
            // Guarded by the flag, so a repeated hide does not shrink Width twice.
            if (fInsertionPointVisible)
            {
                fInsertionPointVisible = false;
                Width -= fInsertionPointExtent;
                fInsertionPointExtent = 0;
                this.Invalidate();
            }
        }

        public void ShowInsertionPoint(int aWidth)
        {
            // Guarded by the flag: while the marker is already shown, a new width is ignored and
            // Width grows only once.
            if (!fInsertionPointVisible)
            {
                fInsertionPointVisible = true;
                fInsertionPointExtent = aWidth;
                Width += fInsertionPointExtent;
                this.Invalidate();
            }
        }

        /// <returns>it is evaluated as appratently required,
        /// in this case, only covers (front and back) are not allowed to be moved
        /// between</returns>
        public bool CanMove()
        {
            // A spread can move only when both pages exist and neither is a cover page; a single
            // page or any cover returns false.
            if ((Pages.LeftPage == null) || (Pages.RightPage == null))
            {
                return false;
            }
            if (Pages.LeftPage.CoverPage || Pages.RightPage.CoverPage)
            {
                return false;
            }
            return true;
        }

        public void SetLastCard(int aExtend, ToolStrip aToolStrip, bool aVisible)
        {
            // The toolbar is parented to the card and placed at the current right edge, so it must
            // be called after the width is set. The extent is the toolbar's width when it is
            // visible, otherwise aExtend. Each call adds to Width again, while BaseRect subtracts
            // only the latest extent.
            aToolStrip.Parent = this;
            aToolStrip.Location = new Point(Width, 21);
            aToolStrip.Visible = aVisible;
            if (aVisible)
                fLastCardExtend = aToolStrip.Width;
            else
                fLastCardExtend = aExtend;
            Width += fLastCardExtend;
        }

        public void InitSpreadCardWarning(Collection<Zendavio.BrimeRel.EdPictureStateInfo> aPictures)
        {
            // The warning is reset first and only raised afterwards, so the result reflects just
            // this collection and the current text-overflow counts.
            Pages.PageWarning = PageWarning.None;

            foreach (Zendavio.BrimeRel.EdPictureStateInfo pic in aPictures)
            {
                // Only pictures whose page ID belongs to one of this spread's pages count.
                if (pic.PpgID.HasValue && Pages.ContainsPageID(pic.PpgID.Value))
                {
                    // Any state other than available or marked-in-use is a source problem: a
                    // differing source maps to SourceDiffers, everything else to SourceError.
                    if ((pic.OimState != enOfflineImageState.osAvailable)
                        && (pic.OimState != enOfflineImageState.osMarkInUse))
                    {
                        if (pic.OimState == enOfflineImageState.osSourceDiffers)
                        {
                            SetPageWarning(PageWarning.SourceDiffers);
                        }
                        else
                        {
                            SetPageWarning(PageWarning.SourceError);
                        }
                    }
                    // Inexact quality warns only for acceptable or insufficient; other inexact
                    // values add nothing. Example: one acceptable-quality picture plus text
                    // overflow on the left page ends as TextOverflow, since level 3 beats 1.
                    if (pic.OimQuality != enOfflineImageQuality.oqExact)
                    {
                        if (pic.OimQuality == enOfflineImageQuality.oqAcceptable)
                        {
                            SetPageWarning(PageWarning.AcceptableQuality);
                        }
                        else if (pic.OimQuality == enOfflineImageQuality.oqInsufficient)
                        {
                            SetPageWarning(PageWarning.InsufficientQuality);
                        }
                    }
                }
            }
            if ((Pages.LeftPage != null) && (Pages.LeftPage.TextOverflowCount > 0))
            {
                SetPageWarning(PageWarning.TextOverflow);
            }
            if ((Pages.RightPage != null) && (Pages.RightPage.TextOverflowCount > 0))
            {
                SetPageWarning(PageWarning.TextOverflow);
            }
        }

        private void SetPageWarning(PageWarning aPageWarning)
        {
            // The warning only ever rises, so the order of pictures and checks does not affect the
            // final value.
            if (PageWarningLevel(Pages.PageWarning) < PageWarningLevel(aPageWarning))
                Pages.PageWarning = aPageWarning;
        }

        private int PageWarningLevel(PageWarning aPageWarning)
        {
            // Severity order: None < AcceptableQuality < InsufficientQuality < TextOverflow <
            // SourceDiffers < SourceError. Any unlisted value ranks -1, below None.
            switch(aPageWarning)
            {
                case PageWarning.None:
                    return 0;
                case PageWarning.AcceptableQuality:
                    return 1;
                case PageWarning.InsufficientQuality:
                    return 2;
                case PageWarning.TextOverflow:
                    return 3;
                case PageWarning.SourceDiffers:
                    return 4;
                case PageWarning.SourceError:
                    return 5;
            }
            return -1;
        }
    }
}
