/*
 * Shows a publication's album pictures as an owner-drawn tile list. Setting Publication sorts the
 * picture view using the saved sort settings and binds it to a BindingSource; each rebind then
 * regroups the tiles into pictures not yet placed on a page and pictures already used. Mouse moves
 * record the picture under the pointer and start a show timer. ShowToolTip then copies that
 * picture's state into the fields the owner-drawn tooltip paints from, and marks the picture as
 * hovered for highlighting. The context menu reads and writes sort order and title visibility
 * through form config. Dropped files are imported into the publication, and the list scrolls while
 * a drag is held near its top or bottom edge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Data;
using System.Windows.Forms.Integration;

using Zendavio.Common;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.Controls.SwfDragDropLib;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.AlbumBrowserControls;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo {
    using static Zendavio.Phobo.BusLa.DatabaseAccess;
	public class ucAlbumPictureList : RUserControl {
		
		/// <summary>
		/// Same shape as MouseEventHandler; raised only for wheel turns made while Control is held.
		/// </summary>
		public delegate void CtrlMouseWheelEvent(object sender, MouseEventArgs e);
		
		private DragHotZoneScrollInfo fScrollInfo;
		
		/// <summary>
		/// Backing delegate for CtrlMouseWheel, invoked directly by livPictures_MouseWheel.
		/// </summary>
		private CtrlMouseWheelEvent cz;
		[Category("Zendavio added")]
		public event CtrlMouseWheelEvent CtrlMouseWheel {
			// Combines the new handler with a snapshot of cz and stores the result only if cz
			// still holds that snapshot; if another thread changed it meanwhile, the loop retries
			// with the newer value so no subscription is lost.
			add {
				CtrlMouseWheelEvent eh = cz;
				CtrlMouseWheelEvent prev;
				do {
					prev = eh;
					CtrlMouseWheelEvent next = (CtrlMouseWheelEvent) Delegate.Combine(prev, value);
					eh = System.Threading.Interlocked.CompareExchange(ref cz, next, prev);
				} while ((object) eh != (object) prev);
			}
			// Same compare-exchange retry as add, using Delegate.Remove; removing a handler that
			// isn't subscribed leaves the list unchanged.
			remove {
				CtrlMouseWheelEvent eh = cz;
				CtrlMouseWheelEvent prev;
				do {
					prev = eh;
					CtrlMouseWheelEvent next = (CtrlMouseWheelEvent) Delegate.Remove(prev, value);
					eh = System.Threading.Interlocked.CompareExchange(ref cz, next, prev);
				} while ((object) eh != (object) prev);
			}
		}
		
		/// <summary>
		/// Null means no publication, and the list is unbound.
		/// </summary>
		private Phobo.BusLa.Publication publication;
		/// <summary>
		/// Client coordinates of the last mouse move, used to place the tooltip.
		/// </summary>
		private Point fLastMouse;
		private bool fTipVisible;
		/// <summary>
		/// Picture most recently under the pointer, the candidate for the next tooltip; null after
		/// HideToolTip.
		/// </summary>
		private Nullable<int> fLastImageID = null;
		/// <summary>
		/// None for valid pictures; ImageState for invalid ones, with the picture's State kept in
		/// fLastIDSubTypeInfo.
		/// </summary>
		private RendererAlbumPictureTooltip.TipErrType fLastIDSubType;
		private object fLastIDSubTypeInfo;
		/// <summary>
		/// Snapshot taken by ShowToolTip, so the shown tip keeps describing its picture while the
		/// pointer moves on.
		/// </summary>
		private int fVisibleImageID;
		private RendererAlbumPictureTooltip.TipErrType fVisibleIDSubType;
		private object fVisibleIDSubTypeInfo;
		/// <summary>
		/// Picture whose Hover flag is set, so MouseMove can skip repainting while the pointer
		/// stays on the same tile.
		/// </summary>
		private Nullable<int> fHoverImageID = null;
		/// <summary>
		/// (-1,-1) means no tip position is armed, so the next move over a picture always restarts
		/// the show timer.
		/// </summary>
		private Point fLastTipLocation = new Point(-1, -1);
		/// <summary>
		/// Debug text painted in the top panel when debug info is on.
		/// </summary>
		private string fPublicationInfo = "";
		
		public ucAlbumPictureList() {
			InitializeComponent();
			// The wheel handler is attached here in code, not in InitializeComponent.
			this.livPictures.MouseWheel += livPictures_MouseWheel;
			this.pumPictures.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);
			this.wcoInfoPanel.OnCloseInfoPanelEvent = OnCloseInfoPanel;
		}
		
		public void InitVisuals() {
			this.pnlPicturesTop.BackColor = ApplicationConfig.cBackgroundColor; 
			this.livPictures.BackColor = ApplicationConfig.cBackgroundColor;
		}
		
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);		
			livPictures.View = View.Tile;
			// fScrollInfo exists only from here on; the drag handlers and tmrTimer_Tick rely on
			// OnLoad having run.
			fScrollInfo = new DragHotZoneScrollInfo(10, 0, 0, tmrTimer);
		}
		
		public Phobo.BusLa.Publication Publication {
			get { return publication; }
			set {
				publication = value;
				// Tip and hover are cleared before the switch so they don't refer to pictures of
				// the previous publication.
				HideToolTip();
				HideHover();
				
				if (publication == null) {
					bsoAlbumPictureList.DataSource = null;
					return;
				}
				
				// The curtain is shown only while the control is visible, and the finally block
				// hides it under the same condition.
				if (this.Visible) {
					Program.MainForm.Curtain.Show(this);
				}
				
				try {
					// Queues the publication's images for checking once per publication object,
					// guarded by the ImagesChecked flag.
					if (publication.ImagesChecked == false) {
						BusLa.ImageProcessing.AddPublicationToCheck(publication.ID);
						publication.ImagesChecked = true;
					}
					
					// Sorting is applied before binding so the list's first fill is already in the
					// saved order.
					SetPictureSort(publication.AlbumPictures.AllPictures);
					bsoAlbumPictureList.DataSource = publication.AlbumPictures.AllPictures;					

					ActualizeInfoPanel();
				}
				finally {
					if (this.Visible) {
						Program.MainForm.Curtain.Hide(200);
					}
				}

				if (ApplicationConfig.gShowDebugInfo) {
					DebugReadPublicationInfo(this.Publication.ID);
				}
				
			}
		}
		
		/// <summary>
		/// Rebuilds two groups: index 0 for pictures with no PublicationPageID, index 1 for
		/// pictures placed on a page. Headers are formatted with the counts, e.g. 5 pictures with 2
		/// placed give 3 and 2. Groups are cleared first, so this runs after every rebind.
		/// </summary>
		private void RecreateGroups() {
			
			this.livPictures.Groups.Clear();
			
			this.livPictures.Groups.Add("grpAvailable", "");
			int availableGroup = 0;
			this.livPictures.Groups.Add("grpUsed", "");
			int usedGroup = 1;
			
			int COUNT_AVAILABLE = 0;
			int COUNT_USED = 0;
			
			foreach (RListViewItem item in this.livPictures.Items) {
				AlbumPicture pic = ((AlbumPicture) item.Data);
				if (pic.PublicationPageID.HasValue == false) {
					item.Group = this.livPictures.Groups[availableGroup];
					COUNT_AVAILABLE += 1;
				}
				else {
					item.Group = this.livPictures.Groups[usedGroup];
					COUNT_USED += 1;
				}
			}
			
			this.livPictures.Groups[availableGroup].Header = string.Format(Resources.ucAlbumPictureList_GroupAvailable, COUNT_AVAILABLE);
			this.livPictures.Groups[usedGroup].Header = string.Format(Resources.ucAlbumPictureList_GroupUsed, COUNT_USED);
		}
		
		private void livPictures_BindingContextChanged(object sender, EventArgs e)
		{
			// Guards against a list with no columns; the first column carries the tile renderer.
			if (this.livPictures.Columns.Count > 0) {
				((RListViewColumnHeader) this.livPictures.Columns[0]).Renderer = new RendererAlbumPictureTile();
			}
		}
		
		private void livPictures_BindDataChanged(object sender, System.EventArgs e)
		{
			RecreateGroups();
		}
		
		private void livPictures_DoubleClick(object sender, EventArgs e)
		{
			Program.MainForm.OpenSelectedImage(this.livPictures);
		}
		
		private void livPictures_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) {
				e.Handled = true;
				Program.MainForm.OpenSelectedImage(this.livPictures);
			}
			else if (e.KeyCode == Keys.Delete && Program.MainForm.CanRemovePicture(this.livPictures)) {
				Program.MainForm.DeleteImages(Publication, CallaViaUtilities.GetSelectedPictures(this.livPictures));
			}
		}
		
		private void livPictures_MouseWheel(object sender, MouseEventArgs e)
		{
			// Nothing happens without subscribers or without Control held.
			if ((ModifierKeys & Keys.Control) == Keys.Control && cz != null) {
				cz(sender, e);
			}
		}
		
		///<summary>
		///set tile list size (and keep actual show text option)
		///</summary>
		///<param name="aSize">size of the tile</param>
		public void SetTileSize(int aSize)
		{
			// Keeps the stored title setting (default false) and changes only the size.
			bool showtext = ApplicationConfig.GetFormConfig(this.livPictures, "showtext", false);
			SetTileSize(aSize, showtext);
		}

		///<summary>
		///set size of the tile and information if the title should be shown or not
		///</summary>
		///<param name="aSize">size of the tile</param>
		///<param name="aShowText">show title or not</param>
		private void SetTileSize(int aSize, bool aShowText) {
			
			// Tiles are square; showing titles adds height only. For example, size 120 with text
			// gives 120 × (120 + AddedTextBorderSize(120)).
			Size newSize = new Size(aSize, aSize);
			if (aShowText) {
				newSize.Height += RendererAlbumPictureTile.AddedTextBorderSize(newSize.Width);
			}

			// Config is written only on a real change, and stores the base size without the text
			// border.
			if (this.livPictures.TileSize != newSize) {
				this.livPictures.TileSize = newSize;
				ApplicationConfig.SetFormConfig(this.livPictures, "value", aSize);
			}
		}

		private void tipPicture_Draw(object sender, DrawToolTipEventArgs e)
		{
			// Paints from the visible snapshot, not from the picture currently under the pointer.
			AlbumPicture imageTip = this.Publication.AlbumPictures.FindByID(fVisibleImageID);
			RendererAlbumPictureTooltip.Draw(imageTip, fVisibleIDSubType, fVisibleIDSubTypeInfo, e);
		}
		
		private void tipPicture_Popup(object sender, PopupEventArgs e)
		{
			AlbumPicture imageTip = this.Publication.AlbumPictures.FindByID(fVisibleImageID);
			// Cancels the popup when the ID is no longer found in the publication's pictures.
			if (imageTip != null) {
				e.ToolTipSize = RendererAlbumPictureTooltip.Size(imageTip, fLastIDSubType, fLastIDSubTypeInfo);
			}
			else {
				e.Cancel = true;
			}
		}

		private void livPictures_MouseMove(object sender, MouseEventArgs e)
		{
			fLastMouse = e.Location;
			
			AlbumPicture selectedPicture = null;
			RListViewItem item = (RListViewItem) livPictures.GetItemAt(e.Location.X, e.Location.Y);
			
			if (item != null && item.Data != null) {
				selectedPicture = (AlbumPicture) item.Data;
			}
			
			if (selectedPicture != null) {
				fLastImageID = selectedPicture.ID;
				
				if (selectedPicture.IsValid) {
					fLastIDSubType = RendererAlbumPictureTooltip.TipErrType.None;
					fLastIDSubTypeInfo = null;
				}
				else {
					fLastIDSubType = RendererAlbumPictureTooltip.TipErrType.ImageState;
					fLastIDSubTypeInfo = selectedPicture.State;
				}
				
				// While a tip is shown, moving onto another picture replaces it at once with no
				// delay; staying on the same picture leaves it.
				if (fTipVisible) {
					fLastTipLocation = new Point(-1, -1);
					if (fVisibleImageID != selectedPicture.ID) {
						ShowToolTip();
					}
				}
				else if (fLastTipLocation != e.Location) {
					// Every new position restarts tmrShowTip, so the tip appears only after the
					// pointer rests 1500 ms.
					fLastTipLocation = e.Location;
					tmrShowTip.Enabled = false;
					tmrShowTip.Enabled = true;
				}
			}
			else {
				// Off any picture: cancels a pending show and, if a tip is up, starts the 300 ms
				// hide timer.
				fLastTipLocation = new Point(-1, -1);
				
				tmrShowTip.Enabled = false;
				if (fTipVisible) {
					tmrHideTip.Enabled = true;
				}
			}
			
			if (selectedPicture != null) {
				// Still on the hovered picture: no repaint needed.
				if (fHoverImageID != null && fHoverImageID == selectedPicture.ID) {
					return;
				}
				HideHover();
				
				fHoverImageID = selectedPicture.ID;
				selectedPicture.Hover = true;
				CallaViaUtilities.InvalidateAlbumPicture((int) fHoverImageID, this.livPictures);
			}
			else if (fHoverImageID != null) {
				HideHover();
			}
		}
		
		/// <summary>
		/// Stops both timers and copies the last-seen picture into the visible snapshot. The tip's
		/// text is never displayed because tipPicture is owner-drawn and tipPicture_Draw paints the
		/// content. The position is adjusted by GetSafeTipMousePosition for the computed tip size.
		/// </summary>
		private void ShowToolTip() {
			
			tmrHideTip.Enabled = false;
			tmrShowTip.Enabled = false;

			if (fLastImageID != null) {
				fVisibleImageID = this.fLastImageID.Value;
				fVisibleIDSubType = fLastIDSubType;
				fVisibleIDSubTypeInfo = fLastIDSubTypeInfo;
				fTipVisible = true;
				
				Size toolTipSize = RendererAlbumPictureTooltip.Size(Publication.AlbumPictures.FindByID(fVisibleImageID), fVisibleIDSubType, fVisibleIDSubTypeInfo);
				tipPicture.Show(" ", livPictures, CallaViaUtilities.GetSafeTipMousePosition(fLastMouse, livPictures.PointToScreen(fLastMouse), toolTipSize));
			}
		}
				
		/// <summary>
		/// Resets all tip state. It hides the ToolTip only if one is shown, but always clears the
		/// IDs.
		/// </summary>
		private void HideToolTip() {
			
			tmrShowTip.Enabled = false;
			tmrHideTip.Enabled = false;
			
			if (fTipVisible) {
				tipPicture.Hide(livPictures);
			}
			fTipVisible = false;
			fVisibleImageID = 0;
			fLastImageID = null;
		}
		
		/// <summary>
		/// Clears the ID first, even with no publication. It then scans every item and redraws only
		/// those whose Hover flag was set, so cost grows with item count.
		/// </summary>
		private void HideHover() {
			
			fHoverImageID = null;
			if (Publication == null) {
				return;
			}

			for (int index = 0; index <= livPictures.Items.Count - 1; index++) {
				AlbumPicture pic = ((AlbumPicture) ((RListViewItem) livPictures.Items[index]).Data);
				if (pic.Hover) {
					pic.Hover = false;
					livPictures.RedrawItems(index, index, true);
				}
			}
		}
		
		private void livPictures_MouseEnter(object sender, EventArgs e)
		{
			fLastTipLocation = new Point(-1, -1);
		}
		
		/// <summary>
		/// Leaving the list drops tip and hover together.
		/// </summary>
		private void livPictures_MouseLeave(object sender, EventArgs e) {

			fLastTipLocation = new Point(-1, -1);
			
			HideToolTip();
			HideHover();
		}
		
		private void tmrShowTip_Tick(object sender, EventArgs e)
		{
			ShowToolTip();
		}
		
		private void tmrHideTip_Tick(object sender, EventArgs e)
		{
			HideToolTip();
		}
		
		/// <summary>
		/// Syncs check marks with stored config (defaults: sort by name, ascending, no titles)
		/// before showing the menu. The three add items follow CanAddPicture, and the Rajce item's
		/// visibility follows config.
		/// </summary>
		private void pumPictures_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			HideToolTip();

			string sort = ApplicationConfig.GetFormConfig(this.livPictures, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPictures, "ascending", true);
			this.mniShowText.Checked = ApplicationConfig.GetFormConfig(this.livPictures, "showtext", false);
			
			this.mniSortName.Checked = sort == "name";
			this.mniSortDate.Checked = sort == "date";
			this.mniAscending.Checked = asc;

			this.mniAddPictures.Enabled = Program.MainForm.CanAddPicture();
			this.mniAddPicturesFolder.Enabled = Program.MainForm.CanAddPicture();
			this.mniAddPicturesRajce.Enabled = Program.MainForm.CanAddPicture();
			this.mniAddPicturesRajce.Visible = ApplicationConfig.RajceVisible;
		}
		
		private void mniAddPictures_Click(object sender, EventArgs e)
		{
			// Permission is checked again at click time, not only when the menu opened.
			if (Program.MainForm.CanAddPicture()) {
				Program.MainForm.InsertImages();
			}
		}
		
		private void mniAddPicturesFolder_Click(object sender, EventArgs e)
		{
			if (Program.MainForm.CanAddPicture()) {
				Program.MainForm.InsertImagesFolder();
			}
		}
		
		private void mniAddPicturesRajce_Click(object sender, EventArgs e)
		{
			if (Program.MainForm.CanAddPicture()) {
				Program.MainForm.InsertImagesRajce();
			}
		}
		
		/// <summary>
		/// Toggles titles while keeping the current tile width, then stores the flag and saves
		/// local config.
		/// </summary>
		private void mniShowText_Click(object sender, EventArgs e)
		{
			bool showtext = ApplicationConfig.GetFormConfig(this.livPictures, "showtext", false);
			SetTileSize(this.livPictures.TileSize.Width, !showtext);
			ApplicationConfig.SetFormConfig(this.livPictures, "showtext", !showtext);
			ApplicationConfig.LocalUpdate();
		}
		
		private void mniSortName_Click(object sender, EventArgs e)
		{
			// Name sorts default to ascending, date sorts to descending.
			SetPicturesSort("name", true);
		}
		
		private void mniSortDate_Click(object sender, EventArgs e)
		{
			SetPicturesSort("date", false);
		}
		
		private void mniAscending_Click(object sender, EventArgs e)
		{
			// Keeps the stored sort key and flips only the direction.
			string sort = ApplicationConfig.GetFormConfig(this.livPictures, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPictures, "ascending", true);
			SetPicturesSort(sort, !asc);
		}
		
		/// <summary>
		/// Applies the stored sort to the given view without writing config.
		/// </summary>
		public void SetPictureSort(ListCollectionView aDataSource) {
			
			string sort = ApplicationConfig.GetFormConfig(this.livPictures, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPictures, "ascending", true);
			DoSetPicturesSort(sort, asc, aDataSource);
		}
		
		public void SetPicturesSort(string aSort, bool aAsc)
		{
			ApplicationConfig.SetFormConfig(this.livPictures, "sort", aSort);
			ApplicationConfig.SetFormConfig(this.livPictures, "ascending", aAsc);
			ApplicationConfig.LocalUpdate();
			
			// The cast yields null when the bound source isn't a ListCollectionView, and
			// DoSetPicturesSort then does nothing.
			DoSetPicturesSort(aSort, aAsc, this.bsoAlbumPictureList.DataSource as ListCollectionView);
		}
		
		private void DoSetPicturesSort(string aSort, bool aAscending, ListCollectionView aDataSource)
		{
			if (aDataSource == null) {
				return;
			}
			
			ListSortDirection asc = aAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			
			// DeferRefresh makes the clear-and-add produce one refresh. An unknown key leaves the
			// view with no sort.
			using (aDataSource.DeferRefresh()) {
				aDataSource.SortDescriptions.Clear();
				switch (aSort) {
					case "name":
						aDataSource.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<AlbumPicture, string>(x => x.FileName), asc));
						break;
					case "date":
						aDataSource.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<AlbumPicture, DateTime>(x => x.DateCreated), asc));
						break;
				}
			}
		}
		
		private void livPictures_DragEnter(object sender, DragEventArgs e)
		{
			try {
				// Copy is offered only for a writable publication and a known data format; the
				// helper receives the result along with the caption text.
				if (Publication == null || Publication.ReadOnly) {
					e.Effect = DragDropEffects.None;
				}
				else if (WinFormsUtils.IsKnownClipboardFormat(e.Data)) {
					e.Effect = DragDropEffects.Copy;
				}
				else {
					e.Effect = DragDropEffects.None;
				}
				
				if (this.Publication != null) {
					DropTargetHelper.DragEnter(sender as Control, e.Data, new Point(e.X, e.Y), e.Effect, Resources.ucAlbumPictureList_DragEnter, Publication.Name);
				}
				else {
					DropTargetHelper.DragEnter(sender as Control, e.Data, new Point(e.X, e.Y), e.Effect, "", "");
				}
			}
			catch (Exception exc) {
				ApplicationLog.LogException(exc);
			}
		}
		
		private void livPictures_DragLeave(object sender, EventArgs e)
		{
			try {
				// Stops any hot-zone autoscroll begun in DragOver.
				fScrollInfo.Zone = DragHotZoneHit.None;
				DropTargetHelper.DragLeave(sender as Control);
			}
			catch (Exception exc) {
				ApplicationLog.LogException(exc);
			}
		}
		
		private void livPictures_DragOver(object sender, DragEventArgs e)
		{
			try {
				if (Publication == null || Publication.ReadOnly) {
					e.Effect = DragDropEffects.None;
				}
				else {
					Point mouse = this.livPictures.PointToClient(new Point(e.X, e.Y));
					// 32-pixel bands at both edges set the scroll zone. With a height of 400, Y
					// 380 is over 368, so the zone is Bottom. Exceptions are logged, not rethrown.
					if (mouse.Y < 32) {
						fScrollInfo.Zone = DragHotZoneHit.Top;
					}
					else if (mouse.Y > this.livPictures.Height - 32) {
						fScrollInfo.Zone = DragHotZoneHit.Bottom;
					}
					else {
						fScrollInfo.Zone = DragHotZoneHit.None;
					}
				}
				
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}
			catch (Exception exc) {
				ApplicationLog.LogException(exc);
			}
		}
		
		private void tmrTimer_Tick(object sender, EventArgs e)
		{
			// Scrolls by fScrollInfo's step in the zone's direction every 150 ms tick; a None zone
			// scrolls nothing.
			if (fScrollInfo.Zone == DragHotZoneHit.Top) {
				this.livPictures.Scroll(0, -fScrollInfo.GetScrollStep());
			}
			else if (fScrollInfo.Zone == DragHotZoneHit.Bottom) {
				this.livPictures.Scroll(0, fScrollInfo.GetScrollStep());
			}
		}
		
		private void livPictures_DragDrop(object sender, DragEventArgs e)
		{
			try {
				// Set to None first so early returns and failures report no effect; the finally
				// block always notifies the drop helper.
				e.Effect = DragDropEffects.None;
				try {
					this.fScrollInfo.Zone = DragHotZoneHit.None;
					if (Publication == null || Publication.ReadOnly) {
						return;
					}
					
					if (WinFormsUtils.IsKnownClipboardFormat(e.Data)) {
						// Copies the dropped files into the publication, then refreshes the main
						// form and reports what was copied.
						OfflineImageCopied copied = CallaViaUtilities.PasteFiles(e.Data, this.Publication.ID);
						
						Program.MainForm.ShowInsertedImages(this.Publication);
						CallaViaUtilities.ShowCopiedInfo(copied);
						
						e.Effect = DragDropEffects.Copy;
					}
				}
				finally {
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
				}
			}
			catch (Exception exc) {
				WinFormsUtils.LogAndShowException(exc);
			}
		}
		
		private void livPictures_MouseDown(object sender, MouseEventArgs e)
		{
			// A click on empty space gets the list menu, and a click on a picture gets the main
			// form's picture menu.
			ListViewItem onItem = livPictures.GetItemAt(e.X, e.Y);
			if (onItem == null) {
				if (livPictures.ContextMenuStrip != pumPictures) {
					livPictures.ContextMenuStrip = pumPictures;
				}
			}
			else {
				if (livPictures.ContextMenuStrip != Program.MainForm.pumPicture) {
					livPictures.ContextMenuStrip = Program.MainForm.pumPicture;
				}
			}
		}
		
		public void DebugReadPublicationInfo(int aPubID) 
		{
			this.fPublicationInfo = "";
			DBClient.AssignQueryCommandText("Debug read Publication info");
			DBClient.Query.Parameters.Add("pubID", aPubID);
			// Reads only the first row and formats its cover and inner IDs with the publication
			// ID, then repaints the panel.
			DBClient.Query.Execute(() => { 
					using (IDataReader reader = DBClient.Query.ExecuteReader()) {
						if (reader.Read()) {
							fPublicationInfo = string.Format("degIDCover={0},  degIDInner={1},  pubID={2}", reader["degIDCover"].ToString(), reader["degIDInner"].ToString(), aPubID.ToString());
						}
					}
				});
			this.pnlPicturesTop.Invalidate();
		}		
		
		private void pnlPicturesTop_Paint(object sender, PaintEventArgs e)
		{
			// Draws nothing unless debug info is enabled.
			if (ApplicationConfig.gShowDebugInfo) {
				TextRenderer.DrawText(e.Graphics, "WebService: " + ApplicationConfig.Central.WebService.Url + "  " + fPublicationInfo, this.pnlPicturesTop.Font, new Point(4, 2), Color.Black);
			}
		}
		
		private void OnCloseInfoPanel() {
			
			// Hiding is routed through the main form rather than done locally.
			Program.MainForm.SetInfoPanelVisibility(false);
		}
				
		/// <summary>
		/// Showing the panel reloads it with the current publication; hiding only hides the host.
		/// </summary>
		public void SetInfoPanelVisibility(bool aVisibility) {
			
			if (aVisibility) {
				this.wpfElementHost.Visible = true;
				this.wcoInfoPanel.ShowPublication(this.Publication);
			}
			else {
				this.wpfElementHost.Visible = false;
			}
		}
				
		public void CheckActualizeInfoPanel() {
			
			ActualizeInfoPanel();
		}
		
		/// <summary>
		/// Refreshes the panel only while its host is visible.
		/// </summary>
		public void ActualizeInfoPanel() {
			
			if (this.wpfElementHost.Visible) {
				this.wcoInfoPanel.ShowPublication(this.publication);
			}
		}
		
		/// <summary>
		/// Owns the menu, tooltip, binding source and timers, and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Panel pnlPicturesTop;
		private ToolTip tipPicture;
		private BindingSource bsoAlbumPictureList;
		private ContextMenuStrip pumPictures;
		private ToolStripMenuItem mniSortName;
		private ToolStripMenuItem mniSortDate;
		private System.Windows.Forms.Timer tmrTimer;
		private RListViewColumnHeader colID;
		private System.Windows.Forms.Timer tmrShowTip;
		private System.Windows.Forms.Timer tmrHideTip;
		private ToolStripMenuItem mniShowText;
		private ToolStripMenuItem mniAddPictures;
		private ToolStripMenuItem mniAddPicturesFolder;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem mniAscending;
		internal RListView livPictures;
		private ToolStripMenuItem mniAddPicturesRajce;
		private ElementHost wpfElementHost;
		private wcInfoPanel wcoInfoPanel;
		
		/// <summary>
		/// Disposes the owned components only when called with disposing true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout. The tooltip is owner-drawn, the list binds to bsoAlbumPictureList, and
		/// the scroll, show-tip and hide-tip timers tick at 150, 1500 and 300 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAlbumPictureList));
			this.pnlPicturesTop = new Panel();
			this.pumPictures = new ContextMenuStrip(this.components);
			this.mniAddPictures = new ToolStripMenuItem();
			this.mniAddPicturesFolder = new ToolStripMenuItem();
			this.mniAddPicturesRajce = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.mniSortName = new ToolStripMenuItem();
			this.mniSortDate = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.mniAscending = new ToolStripMenuItem();
			this.mniShowText = new ToolStripMenuItem();
			this.tipPicture = new ToolTip(this.components);
			this.livPictures = new RListView();
			this.colID = new RListViewColumnHeader();
			this.bsoAlbumPictureList = new BindingSource(this.components);
			this.tmrTimer = new System.Windows.Forms.Timer(this.components);
			this.tmrShowTip = new System.Windows.Forms.Timer(this.components);
			this.tmrHideTip = new System.Windows.Forms.Timer(this.components);
			this.wpfElementHost = new ElementHost();
			this.wcoInfoPanel = new wcInfoPanel();
			this.pumPictures.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this.bsoAlbumPictureList).BeginInit();
			this.SuspendLayout();
			// 
			// pnlPicturesTop
			// 
			this.pnlPicturesTop.BackColor = SystemColors.Window;
			this.pnlPicturesTop.ContextMenuStrip = this.pumPictures;
			resources.ApplyResources(this.pnlPicturesTop, "pnlPicturesTop");
			this.pnlPicturesTop.Name = "pnlPicturesTop";
			this.pnlPicturesTop.Paint += new PaintEventHandler(this.pnlPicturesTop_Paint);
			// 
			// pumPictures
			// 
			this.pumPictures.Items.AddRange(new ToolStripItem[] {
				this.mniAddPictures,
				this.mniAddPicturesFolder,
				this.mniAddPicturesRajce,
				this.toolStripSeparator3,
				this.mniSortName,
				this.mniSortDate,
				this.toolStripSeparator2,
				this.mniAscending,
				this.mniShowText});
			this.pumPictures.Name = "pumPublications";
			resources.ApplyResources(this.pumPictures, "pumPictures");
			this.pumPictures.Opening += new CancelEventHandler(this.pumPictures_Opening);
			// 
			// mniAddPictures
			// 
			this.mniAddPictures.Image = Resources.designs;
			resources.ApplyResources(this.mniAddPictures, "mniAddPictures");
			this.mniAddPictures.Name = "mniAddPictures";
			this.mniAddPictures.Click += new EventHandler(this.mniAddPictures_Click);
			// 
			// mniAddPicturesFolder
			// 
			this.mniAddPicturesFolder.Image = Resources.button_insertDir;
			resources.ApplyResources(this.mniAddPicturesFolder, "mniAddPicturesFolder");
			this.mniAddPicturesFolder.Name = "mniAddPicturesFolder";
			this.mniAddPicturesFolder.Click += new EventHandler(this.mniAddPicturesFolder_Click);
			// 
			// mniAddPicturesRajce
			// 
			this.mniAddPicturesRajce.Image = Resources.rajcenet;
			resources.ApplyResources(this.mniAddPicturesRajce, "mniAddPicturesRajce");
			this.mniAddPicturesRajce.Name = "mniAddPicturesRajce";
			this.mniAddPicturesRajce.Click += new EventHandler(this.mniAddPicturesRajce_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// mniSortName
			// 
			this.mniSortName.Name = "mniSortName";
			resources.ApplyResources(this.mniSortName, "mniSortName");
			this.mniSortName.Click += new EventHandler(this.mniSortName_Click);
			// 
			// mniSortDate
			// 
			this.mniSortDate.Name = "mniSortDate";
			resources.ApplyResources(this.mniSortDate, "mniSortDate");
			this.mniSortDate.Click += new EventHandler(this.mniSortDate_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// mniAscending
			// 
			this.mniAscending.Name = "mniAscending";
			resources.ApplyResources(this.mniAscending, "mniAscending");
			this.mniAscending.Click += new EventHandler(this.mniAscending_Click);
			// 
			// mniShowText
			// 
			this.mniShowText.Name = "mniShowText";
			resources.ApplyResources(this.mniShowText, "mniShowText");
			this.mniShowText.Click += new EventHandler(this.mniShowText_Click);
			// 
			// tipPicture
			// 
			this.tipPicture.AutomaticDelay = 1000;
			this.tipPicture.OwnerDraw = true;
			this.tipPicture.Draw += new DrawToolTipEventHandler(this.tipPicture_Draw);
			this.tipPicture.Popup += new PopupEventHandler(this.tipPicture_Popup);
			// 
			// livPictures
			// 
			this.livPictures.AllowDrop = true;
			this.livPictures.AutoGenerateColumns = false;
			this.livPictures.BackColor = SystemColors.Window;
			this.livPictures.BorderStyle = BorderStyle.None;
			this.livPictures.Columns.AddRange(new ColumnHeader[] {
				this.colID});
			this.livPictures.ContextMenuStrip = this.pumPictures;
			this.livPictures.DataSource = this.bsoAlbumPictureList;
			resources.ApplyResources(this.livPictures, "livPictures");
			this.livPictures.DoubleBuffer = true;
			this.livPictures.ForeColor = SystemColors.WindowText;
			this.livPictures.ListViewItemRenderer = null;
			this.livPictures.Name = "livPictures";
			this.livPictures.OwnerDraw = true;
			this.livPictures.TileSize = new Size(160, 120);
			this.livPictures.UseCompatibleStateImageBehavior = false;
			this.livPictures.BindDataChanged += new EventHandler(this.livPictures_BindDataChanged);
			this.livPictures.BindingContextChanged += new EventHandler(this.livPictures_BindingContextChanged);
			this.livPictures.DragDrop += new DragEventHandler(this.livPictures_DragDrop);
			this.livPictures.DragEnter += new DragEventHandler(this.livPictures_DragEnter);
			this.livPictures.DragOver += new DragEventHandler(this.livPictures_DragOver);
			this.livPictures.DragLeave += new EventHandler(this.livPictures_DragLeave);
			this.livPictures.DoubleClick += new EventHandler(this.livPictures_DoubleClick);
			this.livPictures.KeyDown += new KeyEventHandler(this.livPictures_KeyDown);
			this.livPictures.MouseDown += new MouseEventHandler(this.livPictures_MouseDown);
			this.livPictures.MouseEnter += new EventHandler(this.livPictures_MouseEnter);
			this.livPictures.MouseLeave += new EventHandler(this.livPictures_MouseLeave);
			this.livPictures.MouseMove += new MouseEventHandler(this.livPictures_MouseMove);
			// 
			// colID
			// 
			this.colID.PropertyName = "ID";
			resources.ApplyResources(this.colID, "colID");
			// 
			// bsoAlbumPictureList
			// 
			this.bsoAlbumPictureList.DataSource = typeof(AlbumPictureList);
			// 
			// tmrTimer
			// 
			this.tmrTimer.Interval = 150;
			this.tmrTimer.Tick += new EventHandler(this.tmrTimer_Tick);
			// 
			// tmrShowTip
			// 
			this.tmrShowTip.Interval = 1500;
			this.tmrShowTip.Tick += new EventHandler(this.tmrShowTip_Tick);
			// 
			// tmrHideTip
			// 
			this.tmrHideTip.Interval = 300;
			this.tmrHideTip.Tick += new EventHandler(this.tmrHideTip_Tick);
			// 
			// wpfElementHost
			// 
			resources.ApplyResources(this.wpfElementHost, "wpfElementHost");
			this.wpfElementHost.Name = "wpfElementHost";
			this.wpfElementHost.Child = this.wcoInfoPanel;
			// 
			// ucAlbumPictureList
			// 
			this.Controls.Add(this.livPictures);
			this.Controls.Add(this.pnlPicturesTop);
			this.Controls.Add(this.wpfElementHost);
			this.Name = "ucAlbumPictureList";
			resources.ApplyResources(this, "$this");
			this.pumPictures.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) this.bsoAlbumPictureList).EndInit();
			this.ResumeLayout(false);
		}
		
	}
}
