/*
 * Draws one album picture as a tile in an owner-drawn list view. Render clears the tile and paints
 * a rounded selection or hover box. It then insets a picture area by InnerBorder of the list
 * view's tile width, and shortens that area by AddedTextBorderSize when a caption is shown. The
 * thumbnail is drawn there with a shade and frame, or DrawError puts a status icon over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
	internal class RendererAlbumPictureTile : Zendavio.Controls.RListViewItemRenderer
	{
		// Selected colors
		private Color cSelectedBorder = Color.FromArgb(122, 160, 206);
		private Color cSelectedBorderInner = Color.FromArgb(217, 232, 252);
		private Color cSelectedNorth = Color.FromArgb(223, 236, 250);
		private Color cSelectedSouth = Color.FromArgb(178, 214, 252);
		// Hover colors
		private Color cHoverBorder = Color.FromArgb(176, 213, 252);
		private Color cHoverBorderInner = Color.FromArgb(227, 239, 254);
		private Color cHoverNorth = Color.FromArgb(226, 237, 248);
		private Color cHoverSouth = Color.FromArgb(208, 229, 251);

		public RendererAlbumPictureTile()
			: base()
		{
		}

		/// <summary>
		/// Grows in a straight line with tile width: 5 at width 80, plus 13 for every further 240,
		/// so width 320 gives 5 + 13 = 18; width 0 rounds -4.33 to -4 and gives 1.
		/// </summary>
		public static int InnerBorder(int aTileWidth)
		{
			double calculate = (((aTileWidth - 80.0f) * 13.0f) / 240.0f);
			return 5 + (int)Math.Round(calculate);
		}

		/// <summary>
		/// Returns how far the inner border minus the shadow width falls short of 16, or 0 if it
		/// doesn't; an inner border of 18 with a shadow width of 6 leaves 12, so 4 is returned.
		/// </summary>
		public static int AddedTextBorderSize(int aTileWidth)
		{
			int innerborder = InnerBorder(aTileWidth);
			int shadowwidth = CallaViaUtilities.ShadowWidth(aTileWidth);

			if (innerborder - shadowwidth < 16)
			{
				return 16 - (innerborder - shadowwidth);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Expects a DrawListViewItemEventArgs for an RListViewItem in an RListView, with an
		/// AlbumPicture as aRowData; any other type throws at the casts. Always returns true.
		/// </summary>
		public override bool Render(EventArgs e, object aRowData)
		{
			DrawListViewItemEventArgs ee = (DrawListViewItemEventArgs)e;
			RListView LV = (RListView)ee.Item.ListView;
			RListViewItem LVItem = (RListViewItem)ee.Item;
			AlbumPicture pic = (AlbumPicture)aRowData;

			Graphics gr = ee.Graphics;

			Rectangle r = ee.Bounds;
			Rectangle cr = r;
			cr.Inflate(-2, -2);

			bool showtext = ApplicationConfig.GetFormConfig(LV, "showtext", false);

			bool selected = LVItem.Selected;
			bool selectedFocused = LVItem.Focused;
			bool hovered = (pic.Hover);

			using (SolidBrush erb = new SolidBrush(ApplicationConfig.cBackgroundColor))
			{
				gr.FillRectangle(erb, r);
			}

			gr.SmoothingMode = SmoothingMode.AntiAlias;

			// Selection takes precedence, so a hovered selected item gets the selected colors; an
			// item that is neither keeps only the background fill.
			if (selected)
			{
				CallaViaUtilities.FilledRoundedRect(
						gr,
						cr,
						cSelectedNorth,
						cSelectedSouth,
						cSelectedBorder,
						cSelectedBorderInner
						);
			}
			else if (hovered)
			{
				CallaViaUtilities.FilledRoundedRect(
						gr,
						cr,
						cHoverNorth,
						cHoverSouth,
						cHoverBorder,
						cHoverBorderInner
						);
			}
			gr.SmoothingMode = SmoothingMode.None;

			// The inset comes from the list view's tile width rather than this item's bounds, so
			// every tile gets the same border.
			int innerborder2 = InnerBorder(((ListView)LV).TileSize.Width);

			Rectangle iborder = cr;
			iborder.Inflate(-innerborder2, -innerborder2);
			if (showtext)
			{
				string displayText = "";
				string sort = ApplicationConfig.GetFormConfig(LV, "sort", "name");
				if (sort == "date")
				{
					DateTime date = pic.DateCreated;
					displayText = date.ToShortDateString() + " " + pic.DateCreated.ToShortTimeString();
				}
				else
				{
					displayText = pic.DisplayName;
				}
				// The caption sits bottom-aligned 4 pixels above the card's lower edge, and the
				// picture area is then shortened so the thumbnail clears it.
				Rectangle itr = cr;
				itr.Height -= 4;
				using (SolidBrush sb = new SolidBrush(LVItem.ForeColor))
				{
					TextRenderer.DrawText(gr, displayText, LVItem.Font, itr, LVItem.ForeColor, TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
				}
				iborder.Height -= AddedTextBorderSize(((ListView)LV).TileSize.Width);
			}
			if (pic.Thumbnail != null)
			{
				// The 2-pixel shrink leaves room for the shade, which is drawn around the image
				// rectangle grown back by 2.
				iborder.Inflate(-2, -2);
				Rectangle ir = pic.GetImageRect(iborder, true);

				CallaViaUtilities.DrawPictureShade(
					gr, Rectangle.Inflate(ir, 2, 2), iborder.Width, selected);

				gr.SmoothingMode = SmoothingMode.None;
				gr.InterpolationMode = InterpolationMode.Bilinear;
				pic.DrawThumbnail(ir, gr);
				// The thumbnail has already been drawn, so for an invalid picture the overlay and
				// icon from DrawError cover it.
				if (pic.IsValid)
				{
					CallaViaUtilities.DrawPictureFrame(gr, ir);
				}
				else if (pic.State == enOfflineImageState.enExportedToServerWithinOffline)
				{ // Picture was exported to server within this offline. Today that's an error.
					this.DrawError(gr, ir,
							Color.White,
							Color.FromArgb(218, 146, 3),
							Color.FromArgb(180, 255, 255, 255),
							Zendavio.Phobo.Properties.Resources.thumbstates_changed);
				}
				else
				{ // Picture was imported as part of this offline. Today that's an error, since no local thumbnail was generated to draw.
					this.DrawError(gr, ir,
							Color.White, 
							Color.FromArgb(216, 118, 118), 
							Color.FromArgb(180, 255, 255, 255),
							Zendavio.Phobo.Properties.Resources.thumbstates_missing);
				}

			}
			else
			{
				Rectangle ir = iborder;
				// Without a thumbnail, the three transfer states get the pending icon and every
				// other state gets the missing icon across the whole area.
				if (pic.State == enOfflineImageState.enTransferWaiting || // Pic needs to be transferred, but can't talk to server
						pic.State == enOfflineImageState.enTransferPending || // Pic needs to be transferred, but can't talk to server
						pic.State == enOfflineImageState.enTransfer) // Pic is being transferred right now
				{
					this.DrawError(gr, ir,
							Color.White,
							Color.FromArgb(191, 191, 191),
							Color.FromArgb(180, 255, 255, 255),
							Zendavio.Phobo.Properties.Resources.thumbstates_pending);
				}
				else
				{
					this.DrawError(gr, ir,
							Color.White,
							Color.FromArgb(216, 118, 118),
							Color.FromArgb(180, 255, 255, 255),
							Zendavio.Phobo.Properties.Resources.thumbstates_missing);
				}
			}
			return true;
		}

		/// <summary>
		/// Frames the rectangle with the first two colors, fills it with the third and centers the
		/// image; left 10, right 110 and an image 32 wide give x = (10 + 110 - 32) / 2 = 44.
		/// </summary>
		private void DrawError(Graphics aGraphics, Rectangle aRect, Color aColor1, Color aColor2, Color aColor3, Image aImage)
		{
			CallaViaUtilities.DrawPictureFrame(aGraphics, aRect, aColor1, aColor2);
			using (SolidBrush sb = new SolidBrush(aColor3))
			{
				aGraphics.FillRectangle(sb, aRect);
			}
			aGraphics.DrawImage(aImage,
					(aRect.Left + aRect.Right - aImage.Width) / 2,
					(aRect.Top + aRect.Bottom - aImage.Height) / 2);
		}
	}
}
