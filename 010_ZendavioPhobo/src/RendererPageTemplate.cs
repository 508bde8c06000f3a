/*
 * Draws page templates as tiles in an owner-drawn list view: TileSize sizes a tile for a
 * thumbnail, and Render paints each item's PageTemplatePicture thumbnail with a rounded highlight
 * when the item is selected.
 */
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Zendavio.Phobo {
	public class RendererPageTemplate : RListViewItemRenderer {
		private const int cInnerBorderX = 10;
		private const int cInnerBorderY = 10;

		/// <summary>
		/// Adds 28 each way; when the item bounds equal this size, Render's 4-pixel inset and
		/// 10-pixel inner borders on each side leave an outline 4 pixels larger than the thumbnail.
		/// </summary>
		public static Size TileSize(int aThumbWidth, int aThumbHeight) {
			return new Size(aThumbWidth + 28, aThumbHeight + 28);
		}
		public override bool Render(EventArgs e, object aRowData) {
			DrawListViewItemEventArgs ee = (DrawListViewItemEventArgs)e;
			ee.DrawDefault = false;
			RListView LV = (RListView)ee.Item.ListView;
			RListViewItem LVItem = (RListViewItem)ee.Item;
			Graphics gr = ee.Graphics;
			Rectangle r = ee.Bounds;
			PageTemplatePicture itemtemplate = (PageTemplatePicture)LVItem.Data;

			gr.FillRectangle(SystemBrushes.Window, r);
			// Moving the origin by 4 while shrinking by 4 keeps the right and bottom edges in
			// place, so the highlight is inset only at the top and left.
			r.Location = new Point(r.X + 4, r.Y + 4);
			r.Size = new Size(r.Width - 4, r.Height - 4);

			gr.SmoothingMode = SmoothingMode.AntiAlias;
			if (LVItem.Selected) {
				using (GraphicsPath path = new GraphicsPath()) {
					DrawingUtils.AddRoundRectPath(path, r, 3.0f);
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(222, 239, 255))) {
						gr.FillPath(brush, path);
					}
					using (Pen pen = new Pen(Color.FromArgb(132, 170, 222), 1.0f)) {
						gr.DrawPath(pen, path);
					}
				}
			}
			gr.SmoothingMode = SmoothingMode.None;

			Rectangle tr = r; 
			tr.Inflate(-cInnerBorderX, -cInnerBorderY);
			gr.DrawImage(itemtemplate.Thumbnail, tr.Left, tr.Top);
			using (Pen pen2 = new Pen(Color.FromArgb(192, 192, 192))) { 
				gr.DrawRectangle(pen2, new Rectangle(tr.X, tr.Y, tr.Width, tr.Height));
			}
			return true;
		}
	}
}
