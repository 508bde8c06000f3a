/*
 * Draws one publication tile in a list view. Render fills the item's background and, for a
 * selected or hovered publication, draws a rounded gradient highlight in bounds inset by the inner
 * border. It then passes those inset bounds to the static RenderPublication. RenderPublication
 * places a thumbnail box on the left, sized by frmMain.OriginalAutoScaleFactor, and stacks text to
 * its right: name, product, theme and creation date, with a state caption near the bottom. Both
 * methods change the smoothing mode on the shared Graphics, and RenderPublication sets it back to
 * None when it finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using Zendavio.Phobo.BusLa;
using Zendavio.LorsaVan;
using Zendavio.Common.Data;
using Zendavio.Controls;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo
{ 
    internal class RendererPublicationTile : RListViewItemRenderer
    {

        /// <summary>
        /// Inset for the highlight on each side; a 200x120 item gets a 184x116 highlight.
        /// </summary>
        private const int cInnerBorderX = 8;
        private const int cInnerBorderY = 2;
        /// <summary>
        /// Each set of four colours goes to FilledRoundedRect in the order north, south, border,
        /// inner border.
        /// </summary>
        private Color cSelectedBorder = Color.FromArgb(122, 160, 206);
        private Color cSelectedBorderInner = Color.FromArgb(217, 232, 252);
        private Color cSelectedNorth = Color.FromArgb(223, 236, 250);
        private Color cSelectedSouth = Color.FromArgb(178, 214, 252);
        private Color cHoverBorder = Color.FromArgb(176, 213, 252);
        private Color cHoverBorderInner = Color.FromArgb(227, 239, 254);
        private Color cHoverNorth = Color.FromArgb(226, 237, 248);
        private Color cHoverSouth = Color.FromArgb(208, 229, 251);

        public RendererPublicationTile() : base()
        {
        }

        /// <summary>
        /// Casts e to DrawListViewItemEventArgs and aRowData to Publication, so any other types
        /// throw InvalidCastException. It always returns true.
        /// </summary>
        public override bool Render(EventArgs e, object aRowData)
        {
            DrawListViewItemEventArgs drawArgs = (DrawListViewItemEventArgs)e;
            RListView list = (RListView)drawArgs.Item.ListView;
            RListViewItem item = (RListViewItem)drawArgs.Item;
            Graphics g = drawArgs.Graphics;
            Rectangle bounds = drawArgs.Bounds;
            Rectangle innerBounds = bounds;
            Publication publication = (Publication)aRowData;

            innerBounds.Inflate(-cInnerBorderX, -cInnerBorderY);

            bool isSelected = item.Selected;
            bool isFocused = item.Focused;
            // Hover state is read from the publication, not from the list item.
            bool isMouseOver = publication.Hover;

            // The background is filled first so the highlight and content paint over it. A tile
            // that is neither selected nor hovered gets only this fill.
            using (SolidBrush brushBackground = new SolidBrush(ApplicationConfig.cBackgroundColor))
            g.FillRectangle(brushBackground, bounds);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Selection takes precedence over hover.
            if (isSelected)
            {
                CallaViaUtilities.FilledRoundedRect(g, innerBounds, cSelectedNorth, cSelectedSouth, cSelectedBorder, cSelectedBorderInner);
            }
            else if (isMouseOver)
            {
                CallaViaUtilities.FilledRoundedRect(g, innerBounds, cHoverNorth, cHoverSouth, cHoverBorder, cHoverBorderInner);
            }

            RenderPublication(g, publication, isSelected, innerBounds, item.Font);

            return true;
        }

        public static void RenderPublication(Graphics aGraphics, Publication aPublication, bool aIsSelected, Rectangle aInnerBounds, Font aFont)
        {
            aGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // thumbWidth sets the box's vertical size, plus 2px above and below, and thumbHeight
            // sets its horizontal size. At scale 1 the box is 100 wide and 88 tall, with its top
            // at middleY minus 44, so it is centred vertically.
            int middleY = (aInnerBounds.Y + aInnerBounds.Bottom) / 2;
            int thumbWidth = (int)(84.0f * frmMain.OriginalAutoScaleFactor.Height);
            int thumbHeight = (int)(100.0f * frmMain.OriginalAutoScaleFactor.Width);
            int thumbY = middleY - (thumbWidth) / 2 - 2;
            Rectangle thumbBounds = new Rectangle(aInnerBounds.X + 5, thumbY, thumbHeight, thumbWidth + 2 + 2);
            // Text starts 10px right of the thumbnail box and stops 5px inside the inner right
            // edge. It is 6px shorter than the box.
            Rectangle textBounds = new Rectangle(thumbBounds.Right + 10, thumbBounds.Top, aInnerBounds.Right - (thumbBounds.Right + 10) - 5, thumbBounds.Height - 6);

            if (aPublication.Thumbnail != null)
            {
                Rectangle picBounds = Zendavio.Common.DrawingUtils.GetFitRectangle((float)aPublication.Thumbnail.Width / (float)aPublication.Thumbnail.Height, thumbBounds, true);
                // A picture narrower than the box is moved so its right edge lines up with the
                // box's right edge.
                if (picBounds.Width < thumbBounds.Width)
                    picBounds.X = thumbBounds.Right - picBounds.Width;
                // The picture is shrunk by 2px per side for its frame, while the shade is drawn at
                // the size before shrinking.
                picBounds.Inflate(-2, -2);

                CallaViaUtilities.DrawPictureShade(aGraphics, Rectangle.Inflate(picBounds, 2, 2), thumbBounds.Width, aIsSelected);

                // Smoothing is turned off before the bitmap is drawn.
                aGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                aGraphics.DrawImage(aPublication.Thumbnail, picBounds);

                CallaViaUtilities.DrawPictureFrame(aGraphics, picBounds);

                // The badge is shown only when both guids are non-empty. It sits 16px in from the
                // picture's bottom-right corner.
                if (!String.IsNullOrEmpty(aPublication.AuthorGuid) && !String.IsNullOrEmpty(aPublication.PublicGuid))
                    aGraphics.DrawImage(Properties.Resources.bontia_flavico_14px, new Point(picBounds.Right - 16, picBounds.Bottom - 16));
            }

            Rectangle curBounds = textBounds;

            aGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Product prod = aPublication.Product;

            if (aIsSelected)
            {
                // The bold font is temporary and is disposed right after the name is drawn.
                using (Font boldFont = new Font(aFont.FontFamily, aFont.Size, FontStyle.Bold))
                TextRenderer.DrawText(aGraphics, aPublication.Name, boldFont, textBounds, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            else
            {
                TextRenderer.DrawText(aGraphics, aPublication.Name, aFont, textBounds, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            // Each line moves down by 1.2 times the height of the font it used. The name line uses
            // aFont's height even when it is drawn bold.
            curBounds.Offset(0, (int)(aFont.Height * 1.2));

            TextRenderer.DrawText(aGraphics, prod.Name, aFont, curBounds, Color.FromArgb(86, 88, 90), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            curBounds.Offset(0, (int)(aFont.Height * 1.2));

            // The theme uses a font 2pt smaller than aFont, and the date uses one 2.3pt smaller.
            using (Font themeFont = new Font(aFont.FontFamily, aFont.Size - 2, FontStyle.Regular))
            {
                TextRenderer.DrawText(aGraphics, aPublication.ThemeName, themeFont, curBounds, Color.FromArgb(86, 88, 90), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                curBounds.Offset(0, (int)(themeFont.Height * 1.2));
            }
            using (Font detailedFont = new Font(aFont.FontFamily, aFont.Size - 2.3f, FontStyle.Regular))
            {
                // The date is nudged 1px right and then moved back, so the column is unchanged
                // afterwards.
                curBounds.X += 1;
                TextRenderer.DrawText(aGraphics, aPublication.DateCreated.ToShortDateString(), detailedFont, curBounds, Color.FromArgb(86, 88, 90), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                curBounds.X -= 1;
            }

            // The state caption is anchored one font height above the bottom of the text area,
            // whatever was drawn above it.
            curBounds.Y = textBounds.Bottom - aFont.Height;
            using (Font italicFont = new Font(aFont.FontFamily, aFont.Size, FontStyle.Italic))
                TextRenderer.DrawText(aGraphics, ModuleResources.ResourceString(aPublication.State), italicFont, curBounds, Color.FromArgb(86, 88, 90), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

            // Smoothing is reset to None before returning.
            aGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }
    }
}
