/*
 * Draws one photo tile of a RajceThumb list view: it clears the tile, adds a rounded gradient
 * highlight for selection or hover, draws the medium's name along the bottom, and draws the
 * thumbnail fitted into the remaining area with a shade and frame. The two static helpers size the
 * tile's margins from its width, and Render calls them on every paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
    internal class RendererRajcePicture
        : RListViewItemRenderer
    {
        /// <summary>
        /// The border grows linearly from 5 px at width 80 by 13 px per 240 px. Width 320 gives 18,
        /// and width 200 gives 6.5, which Math.Round turns into 6 (round half to even), so the
        /// border is 11.
        /// </summary>
        public static int InnerBorder(int aTileWidth)
        {
            double lInnerBorderDouble = (aTileWidth - 80f) * 13f / 240f;
            return 5 + (int)Math.Round(lInnerBorderDouble);
        }

        /// <summary>
        /// Returns how many extra pixels are needed so that the inner border minus the shadow width
        /// leaves 16 px for the caption. If those give 11 and 3, the gap is 8, so 8 is returned,
        /// and any gap of 16 or more returns 0.
        /// </summary>
        public static int AddedTextBorderSize(int aTileWidth)
        {
            int lInnerBorder = RendererAlbumPictureTile.InnerBorder(aTileWidth);
            int lShadowWidth = CallaViaUtilities.ShadowWidth(aTileWidth);
            if (lInnerBorder - lShadowWidth < 16)
            {
                return 16 - (lInnerBorder - lShadowWidth);
            }
            return 0;
        }

        /// <summary>
        /// e must be DrawListViewItemEventArgs and aRowData a RajceThumb, otherwise the casts
        /// throw. Returning true signals that the item was drawn here.
        /// </summary>
        public override bool Render(EventArgs e, object aRowData)
        {
            DrawListViewItemEventArgs lEvents = (DrawListViewItemEventArgs)e;
            RListView lListView = (RListView)lEvents.Item.ListView;
            RListViewItem lItem = (RListViewItem)lEvents.Item;
            RajceThumb lPicture = (RajceThumb)aRowData;
            Graphics lGraphics = lEvents.Graphics;

            Rectangle lBounds = lEvents.Bounds;
            Rectangle lRect = lBounds;
            lRect.Inflate(-2, -2);

            const bool lShowText = true;

            bool lSelected = lItem.Selected;
            bool lFocused = lItem.Focused;
            bool lHover = lPicture.Hover;

            using (SolidBrush lBrush = new SolidBrush(lListView.BackColor))
            {
                // The whole tile is repainted in the list background first, so leftovers from an
                // earlier highlight are cleared.
                lGraphics.FillRectangle(lBrush, lBounds);
            }

            lGraphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Selection takes precedence over hover, and a tile with neither gets no highlight.
            if (lSelected)
            {
                CallaViaUtilities.FilledRoundedRect(
                    lGraphics, lRect,
                    cSelectedNorth, cSelectedSouth,
                    cSelectedBorder, cSelectedBorderInner);
            }
            else if (lHover)
            {
                CallaViaUtilities.FilledRoundedRect(
                    lGraphics, lRect,
                    cHoverNorth, cHoverSouth,
                    cHoverBorder, cHoverBorderInner);
            }

            int lInnerBorder = InnerBorder(lListView.TileSize.Width);

            Rectangle lImageRect = lRect;
            lImageRect.Inflate(-lInnerBorder, -lInnerBorder);

            if (lShowText)
            {
                string lItemText = lPicture.Medium.Name;
                Rectangle lTextRect = lRect;
                // The caption sits 4 px above the bottom of the inset tile and is cut with an
                // ellipsis when too wide.
                lTextRect.Height -= 4;

                using (SolidBrush lTextBackBrush = new SolidBrush(lItem.ForeColor))
                {
                    TextRenderer.DrawText(lGraphics, lItemText, lItem.Font, lTextRect, lItem.ForeColor,
                        TextFormatFlags.NoPrefix
                        | TextFormatFlags.EndEllipsis
                        | TextFormatFlags.HorizontalCenter
                        | TextFormatFlags.Bottom);
                }
                // The picture area is shortened by the extra caption space so the image does not
                // overlap the text.
                lImageRect.Height = lImageRect.Height - AddedTextBorderSize(lListView.TileSize.Width);
            }

            if (lPicture.Thumb != null)
            {
                lImageRect.Inflate(-2, -2);
                // The picture is fitted by its width-to-height ratio, and the shade is drawn 2 px
                // larger on each side so it shows around the picture.
                float lAspect = (float)lPicture.Thumb.Width / lPicture.Thumb.Height;
                Rectangle lFitRectangle = DrawingUtils.GetFitRectangle(lAspect, lImageRect, true);
                CallaViaUtilities.DrawPictureShade(lGraphics, Rectangle.Inflate(lFitRectangle, 2, 2), lImageRect.Width, lSelected);

                // Antialiasing is switched off for the bitmap and frame, and bilinear
                // interpolation is used for scaling. Tiles without a loaded Thumb show only their
                // caption.
                lGraphics.SmoothingMode = SmoothingMode.None;
                lGraphics.InterpolationMode = InterpolationMode.Bilinear;
                EdCommon.DrawImage(lPicture.Thumb, Zendavio.SQL.Module.enEdRotation.irNone, lFitRectangle, lGraphics);

                CallaViaUtilities.DrawPictureFrame(lGraphics, lFitRectangle);
            }

            return true;
        }

        #region Colors

        /// <summary>
        /// The North and South colors are the top and bottom of each highlight gradient, and the
        /// two Border colors are its outer and inner outlines.
        /// </summary>
        Color cSelectedBorder = Color.FromArgb(122, 160, 206);
        Color cSelectedBorderInner = Color.FromArgb(217, 232, 252);
        Color cSelectedNorth = Color.FromArgb(223, 236, 250);
        Color cSelectedSouth = Color.FromArgb(178, 214, 252);
        Color cHoverBorder = Color.FromArgb(176, 213, 252);
        Color cHoverBorderInner = Color.FromArgb(227, 239, 254);
        Color cHoverNorth = Color.FromArgb(226, 237, 248);
        Color cHoverSouth = Color.FromArgb(208, 229, 251);

        #endregion
    }
}
