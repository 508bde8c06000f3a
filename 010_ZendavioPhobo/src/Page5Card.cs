/*
 * Draws one card of the publication spread. A DataPublicationPagePair holds the left and right
 * pages, and Page5Card paints their pictures side by side under a strip of page numbers. A green
 * frame marks selection, and a green bar to the right marks an insertion point. The right page is
 * drawn and counted in the width only when its Suitable value is not None. When it is None, the
 * left page's PageNumber2 appears on the right instead.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Zendavio.SQL.Calroren;


namespace Zendavio.Phobo
{
	public class DataPublicationPagePair
	{
		public DataPublicationPage LeftPage;
		public DataPublicationPage RightPage;
		// The most serious warning of the two pages, as the later spread cards show it.
		public DataPublicationPage.enPageWarning PageWarning;

		/// <summary>
		/// Returns the left page's ID, otherwise the right page's ID, or 0 when the pair is empty.
		/// </summary>
		public int GetFirstPageID()
		{
			if (LeftPage != null) return LeftPage.ID;
			if (RightPage != null) return RightPage.ID;
			return 0;
		}

		public bool ContainsPageID(int aPageID)
		{
			if ((LeftPage != null) && (LeftPage.ID == aPageID)) return true;
			if ((RightPage != null) && (RightPage.ID == aPageID)) return true;
			return false;
		}
	}

	public class Page5Card : UserControl
	{
		/// <summary>
		/// The frame is 3 pixels wide on each side. Pictures start 16 pixels down, below the
		/// 15-pixel page number strip.
		/// </summary>
		private const int cSelectionWidth = 3;
		private const int cTopOffset = 16;
		private const int cHeight = 109;

		public DataPublicationPagePair Pages;
		public bool Selected;
		/// <summary>
		/// Static, so one font is shared by every card.
		/// </summary>
		private static Font fPageNumFont = new Font("Tahoma", 6.5f, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(238)));

		private int fInsertionPointExtent = 0;
		private bool fInsertionPointVisible = false;

		public int InsertionPointExtent
		{
			get { return fInsertionPointExtent; }
		}

		public bool InsertionPointVisible
		{
			get { return fInsertionPointVisible; }
		}

		public Page5Card()
		{
			DoubleBuffered = true;
			AllowDrop = true;

			Pages = new DataPublicationPagePair();
		}

		/// <summary>
		/// For example, two 70-pixel-wide pictures give 140, and CalcWidth then adds 6 for a total
		/// of 146.
		/// </summary>
		private int CalcPicWidth()
		{
			int width = 0;
			if (Pages.LeftPage != null)
			{
				width += Pages.LeftPage.Picture.Width;
			}
			if ((Pages.RightPage != null) && (Pages.RightPage.Suitable != enPageTemplateSuitable.None))
			{
				width += Pages.RightPage.Picture.Width;
			}
			return width;
		}

		/// <summary>
		/// Uses the left picture's height when there is a left page, so both pictures are assumed
		/// to be the same height.
		/// </summary>
		private int CalcPicHeight()
		{
			if (Pages.LeftPage != null)
			{
				return Pages.LeftPage.Picture.Height;
			}
			if ((Pages.RightPage != null) && (Pages.RightPage.Suitable != enPageTemplateSuitable.None))
			{
				return Pages.RightPage.Picture.Height;
			}
			return 0;
		}

		private int CalcWidth()
		{
			return cSelectionWidth * 2 + CalcPicWidth();
		}

		/// <summary>
		/// The width does not include the insertion point extent.
		/// </summary>
		public void SetSize()
		{
			Width = CalcWidth();
			Height = cHeight;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			int XPos = cSelectionWidth;
			int YPos = cTopOffset;
			Graphics g = e.Graphics;

			if (Pages.LeftPage != null)
			{
				g.DrawImage(Pages.LeftPage.Picture, new Point(XPos, YPos));
				XPos += Pages.LeftPage.Picture.Width;
			}

			if ((Pages.RightPage != null) && (Pages.RightPage.Suitable != enPageTemplateSuitable.None))
			{
				g.DrawImage(Pages.RightPage.Picture, new Point(XPos, YPos));
			}

			using (SolidBrush brush = new SolidBrush(Color.White))
			{
				// The number strip excludes the insertion extent, so the right number sits above
				// the pictures. Inflate(-3, 0) insets the strip 3 pixels on each side.
				RectangleF rec = new RectangleF(0, 0, this.Width - fInsertionPointExtent, 15f);
				rec.Inflate(-3f, 0f);
				StringFormat format = new StringFormat(StringFormatFlags.NoClip);

				format.LineAlignment = StringAlignment.Far;
				if (Pages.LeftPage != null) g.DrawString(Pages.LeftPage.PageNumber, fPageNumFont, brush, rec, format);
				// The left number is drawn with near alignment before Alignment is set to Far. The
				// same format then puts the right number at the strip's right edge.
				format.Alignment = StringAlignment.Far;
				// Vypsat i cislo prave stranky
				if (Pages.RightPage != null)
				{
					if (Pages.RightPage.Suitable != enPageTemplateSuitable.None)
					{
						g.DrawString(Pages.RightPage.PageNumber, fPageNumFont, brush, rec, format);
					}
					else if (Pages.LeftPage != null)
					{
						g.DrawString(Pages.LeftPage.PageNumber2, fPageNumFont, brush, rec, format);
					}
				}

				if (Selected)
				{
					// Grows the picture area by 3 pixels on every side and fills four 3-pixel edge
					// strips. For example, 140×100 pictures give a frame at (0, 13) that is
					// 146×106.
					Rectangle rect = new Rectangle(cSelectionWidth, cTopOffset, CalcPicWidth(), CalcPicHeight());
					rect.Inflate(cSelectionWidth, cSelectionWidth);
					brush.Color = Color.LawnGreen;

					// nakresli obdelnik
					Rectangle block = rect;
					block.Width = cSelectionWidth;
					g.FillRectangle(brush, block);

					block.X += rect.Width - cSelectionWidth;
					g.FillRectangle(brush, block);

					block = rect;
					block.Height = cSelectionWidth;
					g.FillRectangle(brush, block);

					block.Y += rect.Height - cSelectionWidth;
					g.FillRectangle(brush, block);
				}

				if (fInsertionPointVisible)
				{
					Rectangle rect = new Rectangle(cSelectionWidth, cTopOffset, CalcPicWidth(), CalcPicHeight());
					rect.Inflate(cSelectionWidth, cSelectionWidth);
					// The bar area starts at the frame's right edge and spans the extent. The
					// 3-pixel bar sits near its middle, so an extent of 20 places it 9 pixels in.
					rect.X = rect.Right;
					rect.Width = fInsertionPointExtent;
					Rectangle block = rect;
					block.X += rect.Width / 2 - 1;
					block.Width = cSelectionWidth;
					brush.Color = Color.LawnGreen;
					g.FillRectangle(brush, block);
				}
			}
		}

		/// <summary>
		/// Guarded by the flag, so repeated calls never shrink the width twice.
		/// </summary>
		public void HideInsertionPoint()
		{
			if (fInsertionPointVisible)
			{
				fInsertionPointVisible = false;
				Width -= fInsertionPointExtent;
				fInsertionPointExtent = 0;
				Invalidate();
			}
		}

		/// <summary>
		/// Ignores further calls while the point is already shown, so the width grows only once and
		/// the first extent stays in use.
		/// </summary>
		public void ShowInsertionPoint(int aWidth)
		{
			if (!fInsertionPointVisible)
			{
				fInsertionPointVisible = true;
				fInsertionPointExtent = aWidth;
				Width += fInsertionPointExtent;
				Invalidate();
			}
		}

		/// <summary>
		/// Only a full pair with neither page a cover page can be moved.
		/// </summary>
		public bool CanMove()
		{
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
	}
}
