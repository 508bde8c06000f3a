/*
 * A control shows page template thumbnails in an owner-drawn virtual list with a separate vertical
 * scroll bar. ReReadItems reloads the templates for an ID and a suitability. After that,
 * RefreshTemplatesView must be called to size the control for the loaded thumbnails and to set the
 * virtual item count. DrawItem paints each template by its index. The scroll bar and the list are
 * kept in step both ways. A mouse click, or Enter while an item is selected, raises
 * OnTemplateSelected with the first selected template.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
	/// <summary>
	/// Raised when a template is chosen by a click or by Enter.
	/// </summary>
	public delegate void TemplateSelectedEvent(DataPageTemplate aPageTemplate);

	/// <summary>
	/// Displays page templates
	/// </summary>
	public class PageTemplateViewer : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Set by ReReadItems; DoublePage makes RefreshTemplatesView use a single column.
		/// </summary>
		public PageTemplateSuitable Suitable = PageTemplateSuitable.None;

		private const int cIconSpacing = 12;
		private const int cMaxRowsCount = 5;
		private const int cMaxColumns = 3;

		private event TemplateSelectedEvent cp;
		public event TemplateSelectedEvent OnTemplateSelected
		{
			add {cp += value;}
			remove {cp -= value;}
		}

		/// <summary>
		/// One shared item is returned for every virtual index; DrawItem paints from
		/// fDataPageTemplates, so this item's content is never shown.
		/// </summary>
		private ListViewItem fListViewItem;
		private DataPageTemplates fDataPageTemplates;

		private IContainer components;
		private Zendavio.Controls.RListView livTemplates;
		private DevExpress.XtraEditors.VScrollBar sbarTemplates;
		private ImageList lstLargeImages;

		public PageTemplateViewer()
		{
			fDataPageTemplates = new DataPageTemplates();
			fListViewItem = new ListViewItem();

			InitializeComponent();
			livTemplates.BackColor = Zendavio.Phobo.Wizard.WizColor.DarkGray;
		}

		public void ReReadItems(int aDegID, PageTemplateSuitable aSuitable)
		{
			fDataPageTemplates.Clear();

			fDataPageTemplates.ReRead(aDegID, aSuitable);
			Suitable = aSuitable;
		}

		/// <summary>
		/// For example, 7 templates with a widest thumbnail of 120 in three columns give Width
		/// 3*132=396, rowCount ceil(7/3)=3 and Height 3*96-12+2=278. With ten single-column
		/// templates the rows are capped at 5, so Height is 470.
		/// </summary>
		public void RefreshTemplatesView(bool aCover)
		{
			int lHorizontalPageCount = cMaxColumns;
			if ((Suitable == PageTemplateSuitable.DoublePage) || aCover)
				lHorizontalPageCount = 1;

			int maxWidth = 0;
			// The widest thumbnail sets the cell width, while the cell height stays fixed at 84.
			foreach (DataPageTemplate PageTemplate in fDataPageTemplates)
				if (maxWidth < PageTemplate.PicThumb.Width)
					maxWidth = PageTemplate.PicThumb.Width;

			livTemplates.ShowVertScrollBar();
			int Height = 84;
			sbarTemplates.SmallChange = Height + cIconSpacing;

			// With no templates maxWidth stays 0, so the image size is left unchanged.
			if (fDataPageTemplates.Count > 0)
				lstLargeImages.ImageSize = new Size(maxWidth - 21, Height - 21);
			livTemplates.IconSpacing = new Size(maxWidth + cIconSpacing, Height + cIconSpacing);
			livTemplates.InsertionMark.Color = Color.Green;

			int Width = lHorizontalPageCount * (maxWidth + cIconSpacing);
			int rowCount = (int)Math.Ceiling((double)fDataPageTemplates.Count / (double)lHorizontalPageCount);
			int maxRowCount = Math.Min(cMaxRowsCount, rowCount);
			Height = maxRowCount * (Height + cIconSpacing) - cIconSpacing + 2;

			this.Width = Width + 2 + sbarTemplates.Width;
			this.Height = Height;

			livTemplates.Width = Width + SystemInformation.VerticalScrollBarWidth;
			livTemplates.VirtualListSize = fDataPageTemplates.Count;

			// Scrolls back by the current horizontal offset to return to column zero.
			if (livTemplates.ScrollPosX != 0)
				livTemplates.Scroll(-livTemplates.ScrollPosX, 0);

			livTemplates.Invalidate();
			livTemplates.UpdateVScrollBar(sbarTemplates);

			livTemplates.SelectedIndices.Clear();
		}

		/// <summary>
		/// GetIndexByID returns -1 for an unknown ID, and then the selection and focus just stay
		/// cleared.
		/// </summary>
		public void SelectItem(int aPgtID)
		{
			livTemplates.SelectedIndices.Clear();
			livTemplates.FocusedItem = null;
			int index = fDataPageTemplates.GetIndexByID(aPgtID);
			if (index != -1)
			{
				livTemplates.SelectedIndices.Add(index);
				livTemplates.EnsureVisible(index);
				livTemplates.FocusItem(index);
			}
		}

		private void livTemplates_ScrollBarThumbUpdate(object sender, EventArgs e)
		{
			livTemplates.UpdateVScrollBar(sbarTemplates);
		}

		private void livTemplates_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			e.Item = fListViewItem;
		}

		private void livTemplates_Resize(object sender, EventArgs e)
		{
			livTemplates.UpdateVScrollBar(sbarTemplates);
		}

		private void livTemplates_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			DataPageTemplate aPageTemplate = fDataPageTemplates[e.ItemIndex];

			using (SolidBrush LBrushWhite = new SolidBrush(livTemplates.BackColor))
			{
				Rectangle rightRect = e.Bounds;
				e.Graphics.FillRectangle(LBrushWhite, rightRect);

				// Centers the thumbnail in the cell; for example, a 132-wide cell with a 100-wide
				// thumbnail shifts it right by 16.
				rightRect.Offset(new Point((rightRect.Width - aPageTemplate.PicThumb.Size.Width) / 2,
					(rightRect.Height - aPageTemplate.PicThumb.Size.Height) / 2));
				rightRect.Size = aPageTemplate.PicThumb.Size;
					
				e.Graphics.DrawImage(aPageTemplate.PicThumb, rightRect);

				// A selected item gets four 3-pixel LawnGreen bars along its left, right, top and
				// bottom edges, drawn with the same brush after its color is changed.
				if ((e.State & ListViewItemStates.Selected) != 0)
				{
					int bordWidth = 3;
					LBrushWhite.Color = Color.LawnGreen;
					Rectangle rect = e.Bounds;  
					rightRect = rect;
					rightRect.Width = bordWidth;
					e.Graphics.FillRectangle(LBrushWhite, rightRect);
					rightRect.X += rect.Width - bordWidth;
					e.Graphics.FillRectangle(LBrushWhite, rightRect);
					rightRect = rect;
					rightRect.Height = bordWidth;
					e.Graphics.FillRectangle(LBrushWhite, rightRect);
					rightRect.Y += rect.Height - bordWidth;
					e.Graphics.FillRectangle(LBrushWhite, rightRect);
				}
			}
		}

		private void sbarTemplates_Scroll(object sender, ScrollEventArgs e)
		{
			// Scrolls the list by the difference between the bar's value and the list's current
			// vertical position.
			livTemplates.Scroll(0, sbarTemplates.Value - livTemplates.ScrollPosY);
		}

		private void livTemplates_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter is handled only when an item is selected and a handler is attached; Handled
			// then stops further key processing.
			if ((e.KeyChar == (Char)Keys.Enter) && (cp != null) && (livTemplates.SelectedIndices.Count > 0))
			{
				cp(fDataPageTemplates[livTemplates.SelectedIndices[0]]);
				e.Handled = true;
			}
		}

		private void livTemplates_MouseClick(object sender, MouseEventArgs e)
		{
			if ((cp != null) && (livTemplates.SelectedIndices.Count > 0))
				cp(fDataPageTemplates[livTemplates.SelectedIndices[0]]);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.livTemplates = new Zendavio.Controls.RListView();
			this.lstLargeImages = new ImageList(this.components);
			this.sbarTemplates = new DevExpress.XtraEditors.VScrollBar();
			this.SuspendLayout();
			// 
			// livTemplates
			// 
			this.livTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.livTemplates.BorderStyle = BorderStyle.None;
			this.livTemplates.DoubleBuffer = true;
			this.livTemplates.LargeImageList = this.lstLargeImages;
			this.livTemplates.Location = new Point(0, 0);
			this.livTemplates.MultiSelect = false;
			this.livTemplates.Name = "livTemplates";
			this.livTemplates.OwnerDraw = true;
			this.livTemplates.Size = new Size(171, 244);
			this.livTemplates.TabIndex = 1;
			this.livTemplates.UseCompatibleStateImageBehavior = false;
			this.livTemplates.VirtualMode = true;
			this.livTemplates.MouseClick += new MouseEventHandler(this.livTemplates_MouseClick);
			this.livTemplates.DrawItem += new DrawListViewItemEventHandler(this.livTemplates_DrawItem);
			this.livTemplates.Resize += new EventHandler(this.livTemplates_Resize);
			this.livTemplates.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.livTemplates_RetrieveVirtualItem);
			this.livTemplates.KeyPress += new KeyPressEventHandler(this.livTemplates_KeyPress);
			this.livTemplates.ScrollBarThumbUpdate += new EventHandler(this.livTemplates_ScrollBarThumbUpdate);
			// 
			// lstLargeImages
			// 
			this.lstLargeImages.ColorDepth = ColorDepth.Depth24Bit;
			this.lstLargeImages.ImageSize = new Size(16, 16);
			this.lstLargeImages.TransparentColor = Color.Transparent;
			// 
			// sbarTemplates
			// 
			this.sbarTemplates.Dock = DockStyle.Right;
			this.sbarTemplates.Location = new Point(171, 0);
			this.sbarTemplates.Name = "sbarTemplates";
			this.sbarTemplates.Size = new Size(16, 244);
			this.sbarTemplates.TabIndex = 20;
			this.sbarTemplates.Scroll += new ScrollEventHandler(this.sbarTemplates_Scroll);
			// 
			// PageTemplateViewer
			// 
			this.Appearance.BackColor = Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.Controls.Add(this.sbarTemplates);
			this.Controls.Add(this.livTemplates);
			this.DoubleBuffered = true;
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "PageTemplateViewer";
			this.Size = new Size(187, 244);
			this.ResumeLayout(false);
		}
	}
}
