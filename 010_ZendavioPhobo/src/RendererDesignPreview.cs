namespace Zendavio.Phobo
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;
	using System.Windows.Forms;

	using Zendavio.Common;
	using Zendavio.Controls;

	class RendererDesignPreview : RListViewItemRenderer
	{
		// Bounds of the visible picture
		const int cInnerBorderX = 16;	// Pixels in from the item rectangle left and right
		const int cInnerBorderY = 12;	// Pixels in from the item rectangle top
		const int cInnerBorderBottom = 12;	// Pixels in from the item rectangle bottom
		const int cPictureWidth = 120;	// Width of the inner picture
		const int cPictureHeight = 71;	// Height of the inner picture

		/// <summary>
		/// The size to use for the design preview tiles.
		/// </summary>
		public static Size TileSize()
		{
			// Tile is 16*2+120 = 152 pixels wide and 12+71+12 = 95 high, so the picture fits
			// exactly inside the borders.
			return new Size(cInnerBorderX * 2 + cPictureWidth, cInnerBorderY + cPictureHeight + cInnerBorderBottom);
		}

		public override bool Render(EventArgs e, object aRowData)
		{
			DrawListViewItemEventArgs dive = (DrawListViewItemEventArgs) e;

			// The list view must not paint the item itself, or it would draw over this tile.
			dive.DrawDefault = false;
			RListView rListView = (RListView) dive.Item.ListView;
			RListViewItem rItem = (RListViewItem) dive.Item;
			Graphics g = dive.Graphics;
			Rectangle r = dive.Bounds;
			Image dp = (Image) aRowData;

			// Fill with the grid background color
			using (SolidBrush bgBackBrush = new SolidBrush(rListView.BackColor))
				g.FillRectangle(bgBackBrush, r);

			g.SmoothingMode = SmoothingMode.AntiAlias;

			if (rItem.Selected)
				using (GraphicsPath gp = new GraphicsPath())
				{
					DrawingUtils.AddRoundRectPath(gp, r, 3f);

					using (SolidBrush hlBack = new SolidBrush(Color.FromArgb(222, 239, 255)))
					{
						g.FillPath(hlBack, gp);
					}

					using (Pen hlOut = new Pen(Color.FromArgb(132, 170, 222), 1f))
					{
						g.DrawPath(hlOut, gp);
					}
				}

			// Antialiasing is only wanted for the rounded highlight edge, so it is switched off
			// again before the picture is drawn.
			g.SmoothingMode = SmoothingMode.None;

			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			Rectangle innerRect = r;
			// Shrinking a 152x95 tile by 16 on each side and 12 top and bottom leaves the 120x71
			// picture area.
			innerRect.Inflate(-cInnerBorderX, -cInnerBorderY);
			// With no image, only the background and any highlight are drawn.
			if (dp != null)
				g.DrawImage(dp, innerRect);

			return true;
		}
	}
}
