/*
 * Drives the main window. The client area switches among three views, each created on first use:
 * an album browser, a publication editor and a welcome page. Startup and shutdown work runs on
 * splash-backed database workers, and menu, toolbar and hotkey commands are routed to the visible
 * view. Each command handler first asks a Can... predicate built from CanHotKey,
 * AlbumBrowserCurrentPublication and ActivePublicationEditor. The same predicates set the Enabled
 * state of items in UpdateToolbar and whenever a popup menu opens. Nothing becomes available until
 * the startup worker sets fInitializationComplete. Image-processing and upload events push
 * progress into whichever views already exist.
 */
#region using

using System;
using Zendavio.Common;
using System.Windows.Forms;
using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using System.ComponentModel;
using System.Threading;
using Zendavio.Phobo.Properties;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.BrimeRel;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.Phobo.AlbumBrowserControls;
using Zendavio.Windows.Forms;
using Zendavio.Windows.Forms.Data;
using Zendavio.Controls;
using RListView = Zendavio.Controls.RListView;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.ServiceModel;
using System.Drawing;
using System.IO;
using System.Collections.ObjectModel;
using Zendavio.Common.BusLa;
using Zendavio.Phobo.WebGalleryWizardControls;
using Zendavio.Controls.Properties;
using Zendavio.Common.ZLib;
using Zendavio.Phobo.NewPublicationWizardControls;

#endregion using

namespace Zendavio.Phobo
{
	public partial class frmMain : frmCommon, ISupportInitialize, IWindowOwner
	{
		#region enums

		/// <summary>
		/// Kind of object the insert split button adds on a plain click. SetLastInsertType stores
		/// it boxed in btnInsert.Tag, and btnInsert_DropDownOpening and btnInsert_ButtonClick cast
		/// it back, so the Tag must always hold one of these values.
		/// </summary>
		enum enLastInsertType
		{
			Picture,
			Text,
			Rectangle,
			Line
		}

		#endregion enums

		/// <summary>
		/// The three view fields stay null until first use. Once created, a view is kept as a child
		/// control for the form's lifetime and is only shown or hidden through Visible.
		/// </summary>
		ucAlbumBrowser fucoAlbumBrowser;
		/// <summary>
		/// CreatePublicationEditor can build the editor without showing it, for preview, auto-flow
		/// or design changes. Code therefore tests Visible, not just null, to learn whether the
		/// editor is the active view.
		/// </summary>
		ucPublicationEditor fucoPublicationEditor;
		/// <summary>
		/// Created and shown by ShowWelcomePage, which frmMain_Shown calls when the publication
		/// list is empty at startup.
		/// </summary>
		ucWelcomePage fucoWelcomePage;
		/// <summary>
		/// Hotkey table built at the end of FormMain_Load and scanned in order by ProcessCmdKey. It
		/// is null until Load runs, which ProcessCmdKey checks.
		/// </summary>
		Collection<HotKeyItem> fHotKeys;
		/// <summary>
		/// Written by the startup delegate running on the worker and read on the UI thread, hence
		/// volatile. CanHotKey returns false until it is set, so every guarded command stays
		/// disabled while startup runs.
		/// </summary>
		volatile bool fInitializationComplete;

		/// <summary>
		/// Fixed sum of the edit/back button's width and right margin, recomputed in FormMain_Load.
		/// AdoptEditBackMargin uses it to keep the items after that button in place when the
		/// button's text changes width.
		/// </summary>
		int fEditBackTotalMarginRight = 200;
		#region ctors

		public frmMain()
		{
			// Only builds the controls. Renderers, configuration and hotkeys are applied later, in
			// FormMain_Load.
			InitializeComponent();
		}

		#endregion

		#region event handling

		/// <summary>
		/// Applies renderers, restores the saved window geometry, subscribes to image-processing
		/// events, attaches the Book and Photos drop-downs and fills the hotkey table. Load runs
		/// before Shown, so the hotkeys exist but stay inert until the startup worker finishes.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			// toolstrip renderers
			RToolStripLiveRenderer lLiveRend = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);

			// One renderer instance is shared by the main strip and every popup menu so they all
			// draw with the same style.
			tlbMainMenu.Renderer = lLiveRend;
			pumStudio.Renderer = lLiveRend;
			pumBook.Renderer = lLiveRend;
			pumPicture.Renderer = lLiveRend;
			pumEditor.Renderer = lLiveRend;
			pumInsertPicture.Renderer = lLiveRend;
			pumInsert.Renderer = lLiveRend;
			pumOrder.Renderer = lLiveRend;
			pumPochlubSe.Renderer = lLiveRend;

			// Each setting is read with the current value as its default. The size is stored as a
			// Point, so it is cast to Point and back; frmMain_FormClosed writes it the same way.
			this.Location = ApplicationConfig.GetFormConfig(this, "window_location", this.Location);
			this.Size = (Size)ApplicationConfig.GetFormConfig(this, "window_size", (Point)this.Size);
			// With no stored setting the default is true, so a first run opens maximized.
			if (ApplicationConfig.GetFormConfig(this, "window_maximized", true))
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				this.WindowState = FormWindowState.Normal;
			}

			this.BackColor = ApplicationConfig.cBackgroundColor;

			// Static events raised by the image-processing layer. Both handlers recompute the
			// remaining task count; TaskCreationFinished also refreshes the finished picture in
			// the views.
			BusLa.ImageProcessing.TaskCreationFinished += new EventHandler<ImageProcessingTaskFinishedArgs>(ImageProcessing_TaskCreationFinished);
			BusLa.ImageProcessing.ProcessingStarted += new EventHandler(ImageProcessing_ProcessingStarted);

			// The Book and Photos top menus get their drop-downs here, in code, rather than in
			// InitializeComponent.
			mniBook.DropDown = pumBook;
			mniPhotos.DropDown = pumPicture;

			btnEditBack.Text = " " + Properties.Resources.frmMain_UpravitKnihu; // td 168

			// Measured while the button shows its "edit book" text. With the InitializeComponent
			// margin of 30 and, for example, a width of 120, the total is 150. AdoptEditBackMargin
			// later sets the right margin to 150 minus whatever width the button then has.
			fEditBackTotalMarginRight = btnEditBack.Width + btnEditBack.Margin.Right;

			// The insert split button only appears with the editor, and text is the default insert
			// type until a menu choice changes it.
			btnInsert.Visible = false;
			SetLastInsertType(enLastInsertType.Text);

			fHotKeys = new Collection<HotKeyItem>();
			// Each entry holds the key combination, an optional guard, the action, the menu item
			// it belongs to and the shortcut text shown for it.
			fHotKeys.Add(new HotKeyItem(Keys.Z | Keys.Control, new CanHotKey(CanUndo), new HotKeyAction(DoUndo), mniUndo, "Ctrl+Z"));
			fHotKeys.Add(new HotKeyItem(Keys.Y | Keys.Control, new CanHotKey(CanRedo), new HotKeyAction(DoRedo), mniRedo, "Ctrl+Y"));
			// The Keys flags are combined bitwise into single enum values. MButton|Space is 4|32 =
			// 36, which equals Keys.Home. LButton|Space (33) equals PageUp, RButton|Space (34)
			// equals PageDown, and LButton|RButton|Space (35) equals End, matching the labels.
			fHotKeys.Add(new HotKeyItem(Keys.MButton | Keys.Space | Keys.Control, new CanHotKey(CanFirstPage), new HotKeyAction(this.FirstPage), mniFirst, "Ctrl+Home"));
			// Previous page shares CanFirstPage as its guard, and next page (below) shares
			// CanLastPage. Stepping back is allowed whenever the editor is not on the first page,
			// and stepping forward whenever it is not on the last.
			fHotKeys.Add(new HotKeyItem(Keys.LButton | Keys.Space | Keys.Control, new CanHotKey(CanFirstPage), new HotKeyAction(this.PrevPage), mniPrev, "Ctrl+PgUp"));
			fHotKeys.Add(new HotKeyItem(Keys.RButton | Keys.Space | Keys.Control, new CanHotKey(CanLastPage), new HotKeyAction(this.NextPage), mniNext, "Ctrl+PgDn"));
			fHotKeys.Add(new HotKeyItem(Keys.LButton | Keys.RButton | Keys.Space | Keys.Control, new CanHotKey(CanLastPage), new HotKeyAction(this.LastPage), mniLast, "Ctrl+End"));
			// This entry has a null guard, so it fires even before startup completes or while
			// another form is active. ToggleDebugInfo copes with a missing album browser itself.
			fHotKeys.Add(new HotKeyItem(Keys.F1 | Keys.Shift | Keys.Control | Keys.Alt, null, new HotKeyAction(ToggleDebugInfo)));
		}

		/// <summary>
		/// The first entry whose key matches and whose guard passes (or is null) runs and consumes
		/// the key. An entry with a failing guard is skipped and scanning continues. If nothing
		/// handles the key, it falls through to the base class, so for example Ctrl+Z still reaches
		/// normal processing when undo is unavailable.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (fHotKeys != null)
			{
				for (int i = 0; i < fHotKeys.Count; i++)
				{
					HotKeyItem lItem = fHotKeys[i];
					if (keyData == lItem.KeyData)
					{
						if (lItem.CanHandle == null || lItem.CanHandle())
						{
							lItem.Action();
							return true;
						}
					}
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// When true, font-change messages are still counted but the restart prompt is suppressed.
		/// The setter is the only access from outside.
		/// </summary>
		private bool fSetFontChangeFlagOnly;
		public bool SetFontChangeFlagOnly
		{
			set
			{
				fSetFontChangeFlagOnly = value;
			}
		}

		#region diagnostics

		/// <summary>
		/// Re-entrancy guard. The message box pumps messages, so further font-change broadcasts
		/// during the prompt would otherwise open nested prompts.
		/// </summary>
		bool fShowingFontChange;
		/// <summary>
		/// Both static counters are incremented with Interlocked on every font-change message,
		/// including those that show no prompt.
		/// </summary>
		public static int FontChangeCount;
		public static long AbsoluteFontChangeCount;
		/// <summary>
		/// Windows message number broadcast when the set of installed fonts changes.
		/// </summary>
		const int WM_FONTCHANGE = 0x001D;

		/// <summary>
		/// The base handler runs first so the form processes the message normally; only afterwards
		/// is the font-change case inspected.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);

			switch (m.Msg)
			{
				case WM_FONTCHANGE:
					Interlocked.Increment(ref FontChangeCount);
					Interlocked.Increment(ref AbsoluteFontChangeCount);
					if (fShowingFontChange || fSetFontChangeFlagOnly)
					{
						return;
					}

					fShowingFontChange = true;
					try
					{
						// Asks the user whether to restart so newly installed fonts can be used.
						// Yes restarts the application; any other answer just continues.
						System.Windows.MessageBoxResult lResult = WPFMessageBox.Show(
							Program.MainForm,
							Properties.Resources.frmMain_NewFontsInstalled,
							Zendavio.Controls.Properties.Resources.rsMessageBoxInformation,
							Properties.Resources.frmMain_Restart,
							System.Windows.MessageBoxButton.YesNo,
							System.Windows.MessageBoxImage.Asterisk,
							WPFMessageBoxDefaultButton.Button1
							);
						if (lResult == System.Windows.MessageBoxResult.Yes)
						{
							// Application.Restart exits this instance, so frmMain_FormClosing sees
							// CloseReason.ApplicationExitCall and skips its confirmation prompts.
							Application.Restart();
						}
					}
					finally
					{
						fShowingFontChange = false;
					}
					break;
			}
		}

		#endregion diagnostics

		/// <summary>
		/// Closes the form without the CanExit check that mniExit_Click applies.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// On the first call, builds the browser sized under the menu strip and restores the info
		/// panel setting. On every call it shows the browser, flushes editor changes, refreshes
		/// pictures and the info panel, hides the editor and turns the edit/back button into "edit
		/// book". The curtain covers the form during the switch and is hidden after 250 in finally,
		/// even if a step throws.
		/// </summary>
		private void ShowAlbumBrowser()
		{
			Curtain.Show(this);
			try
			{
				if (fucoAlbumBrowser == null)
				{
					fucoAlbumBrowser = new ucAlbumBrowser();
					// Kept hidden while it is added, docked and initialized, so the first paint
					// shows a finished layout.
					fucoAlbumBrowser.Visible = false;
					fucoAlbumBrowser.Top = tlbMainMenu.Bottom;
					fucoAlbumBrowser.Left = tlbMainMenu.Left;
					fucoAlbumBrowser.Width = tlbMainMenu.Width;
					fucoAlbumBrowser.Height = this.Height - tlbMainMenu.Bottom;
					this.Controls.Add(fucoAlbumBrowser);
					// Index 0 puts the control at the front of the z-order. WinForms docks front
					// controls last, so Fill takes whatever space the menu strip leaves.
					this.Controls.SetChildIndex(fucoAlbumBrowser, 0);
					fucoAlbumBrowser.Dock = System.Windows.Forms.DockStyle.Fill;

					fucoAlbumBrowser.InitVisuals();

					fucoAlbumBrowser.Visible = true;

					// The info panel setting is applied only on creation; frmMain_FormClosed saves
					// it back from the menu item's Checked state.
					bool lInfoPanelVisible = ApplicationConfig.GetFormConfig(this, "infopanel_visible", true);
					SetInfoPanelVisibility(lInfoPanelVisible);
				}
				else
				{
					fucoAlbumBrowser.Visible = true;
				}
				// Pending editor changes are committed before the browser rereads its picture
				// view, so edits made in the editor show up in the list.
				CheckChanges();
				fucoAlbumBrowser.CheckActualizePicturesView();

				if (fucoPublicationEditor != null)
				{
					fucoPublicationEditor.Visible = false;
				}

				fucoAlbumBrowser.CheckActualizeInfoPanel();

				btnEditBack.Image = Properties.Resources.mainBar_bookEdit;
				btnEditBack.ImageHot = Properties.Resources.mainBar_bookEdit_hover;
				btnEditBack.ImagePressed = Properties.Resources.mainBar_bookEdit_down;
				btnEditBack.Text = " " + Properties.Resources.frmMain_UpravitKnihu; // td 168
				// The button text just changed width, so the right margin is recomputed to keep
				// the following toolbar items in place.
				AdoptEditBackMargin();

				// The insert split button is hidden here and shown again in ShowPublicationEditor,
				// and UpdateToolbar recomputes the enabled states for the new view.
				btnInsert.Visible = false;
				this.UpdateToolbar();
			}
			finally
			{
				Curtain.Hide(250);
			}
		}

		/// <summary>
		/// Delegates to the editor's own flush and does nothing if the editor was never created.
		/// Most commands that read or replace the publication call it first.
		/// </summary>
		public void CheckChanges()
		{
			if (fucoPublicationEditor != null)
			{
				fucoPublicationEditor.CheckChanges();
			}
		}

		/// <summary>
		/// Mirror of ShowAlbumBrowser. It creates the editor if needed, hands it the browser's
		/// current publication, hides the browser and turns the edit/back button into "my books".
		/// The curtain is always hidden in finally.
		/// </summary>
		public void ShowPublicationEditor()
		{
			Curtain.Show(this);
			try
			{
				if (fucoPublicationEditor == null)
				{
					CreatePublicationEditor();
					fucoPublicationEditor.Visible = true;
				}
				else
				{
					fucoPublicationEditor.Visible = true;
				}
				if (fucoAlbumBrowser != null)
				{
					// When a browser exists, the editor always edits its current publication.
					// Without a browser, the editor keeps whatever publication it already had.
					fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;
					fucoAlbumBrowser.Visible = false;
				}

				btnEditBack.Image = Properties.Resources.mainBar_myBooks;
				btnEditBack.ImageHot = Properties.Resources.mainBar_myBooks_hover;
				btnEditBack.ImagePressed = Properties.Resources.mainBar_myBooks_down;
				btnEditBack.Text = " " + Properties.Resources.frmMain_SeznamKnih; // td 168
				AdoptEditBackMargin();

				// Inserting text, pictures, rectangles and lines is only offered while the editor
				// is the visible view.
				btnInsert.Visible = true;
				this.UpdateToolbar();
			}
			finally
			{
				Curtain.Hide(250);
			}
		}

		/// <summary>
		/// Builds the welcome page once, centering its content against an explicit size before
		/// docking. It neither hides other views nor updates the toolbar, so frmMain_Shown calls
		/// UpdateToolbar itself first.
		/// </summary>
		internal void ShowWelcomePage()
		{
			Curtain.Show(this);
			try
			{
				if (fucoWelcomePage == null)
				{
					fucoWelcomePage = new ucWelcomePage();
					fucoWelcomePage.Visible = false;
					fucoWelcomePage.Top = tlbMainMenu.Bottom;
					fucoWelcomePage.Left = tlbMainMenu.Left;
					fucoWelcomePage.Width = tlbMainMenu.Width;
					fucoWelcomePage.Height = this.Height - tlbMainMenu.Bottom;
					// Centering happens while the control still has the size set just above; Dock
					// Fill is applied only afterwards.
					fucoWelcomePage.CenterWelcome();
					this.Controls.Add(fucoWelcomePage);
					this.Controls.SetChildIndex(fucoWelcomePage, 0);
					fucoWelcomePage.Dock = System.Windows.Forms.DockStyle.Fill;
					fucoWelcomePage.Visible = true;
				}
				else
				{
					fucoWelcomePage.Visible = true;
				}

			}
			finally
			{
				Curtain.Hide(250);
			}
		}

		/// <summary>
		/// Creates the editor hidden, docked to fill and initialized. Callers can then assign a
		/// publication and run editor operations such as preview or auto-flow without switching
		/// views. Calling it again is harmless because of the null check.
		/// </summary>
		private void CreatePublicationEditor()
		{
			if (fucoPublicationEditor == null)
			{
				fucoPublicationEditor = new ucPublicationEditor();
				fucoPublicationEditor.Visible = false;
				this.Controls.Add(fucoPublicationEditor);
				this.Controls.SetChildIndex(fucoPublicationEditor, 0);
				fucoPublicationEditor.Dock = System.Windows.Forms.DockStyle.Fill;

				fucoPublicationEditor.InitVisuals();
			}
		}

		/// <summary>
		/// Keeps width plus margin equal to fEditBackTotalMarginRight. With a total of 150 and a
		/// new width of 100, the margin becomes 50; a width above the total gives a negative
		/// margin.
		/// </summary>
		private void AdoptEditBackMargin()
		{
			Padding lMargin = btnEditBack.Margin;
			lMargin.Right = fEditBackTotalMarginRight - btnEditBack.Width;
			btnEditBack.Margin = lMargin;
		}

		/// <summary>
		/// Both forwarders do nothing while the album browser does not exist.
		/// </summary>
		public void ActualizePublicationPicturesView()
		{
			if (fucoAlbumBrowser != null)
			{
				fucoAlbumBrowser.ActualizePicturesView();
			}
		}

		public void ActualizeInfoPanel()
		{
			if (fucoAlbumBrowser != null)
			{
				fucoAlbumBrowser.ActualizeInfoPanel();
			}
		}

		/// <summary>
		/// Click handler for the variant submenu that pumBook_Opening rebuilds each time. Each
		/// item's Tag carries the DataProductVariant; a missing browser or a sender that is not a
		/// menu item is ignored.
		/// </summary>
		public void SetPublicationVariant_Click(object sender, EventArgs e)
		{
			if (fucoAlbumBrowser == null)
			{
				return;
			}

			ToolStripMenuItem lMenuItem = sender as ToolStripMenuItem;
			if (lMenuItem == null)
			{
				return;
			}

			SetPublicationVariant(lMenuItem.Tag as BusLa.DataProductVariant);
		}

		/// <summary>
		/// Needs a variant and a current publication. It flushes changes, makes sure the editor
		/// exists and holds that publication, then looks up the inner layout for the variant. A
		/// missing layout shows a warning and stops. Otherwise the user confirms the change, shown
		/// with the variant's page count, and the editor applies it under a wait cursor.
		/// </summary>
		public void SetPublicationVariant(BusLa.DataProductVariant aVariant)
		{
			if (aVariant == null)
			{
				return;
			}

			Publication lPublication = fucoAlbumBrowser.CurrentPublication;
			if (lPublication == null)
			{
				return;
			}

			CheckChanges();
			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = lPublication;

			// The inner design ID comes from the global DataPublication, while product and variant
			// come from the current publication and the chosen variant.
			int tdID = DataPublication.GPublication.DegIDInner;
			int? inner = DataPublication.GetInnerLayoutID(tdID, lPublication.ProID.Value, aVariant.PvaID);

			if (inner == null)
			{
				MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_MissingInnerLayout, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// The confirmation text is formatted with PvaPageCount; anything but Yes leaves the
			// publication unchanged.
			if (MessageBox.Show(Program.MainForm, string.Format(Properties.Resources.frmMain_SetVariant, aVariant.PvaPageCount), Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					fucoPublicationEditor.SetPublicationVariant(aVariant, inner.Value);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Hands the file paths to ImageProcessing, which registers them for the publication and
		/// returns a copy result. It then loads the new pictures into the views and reports the
		/// copy result, with the wait cursor restored in finally.
		/// </summary>
		void InsertImages(Publication aPublication, string[] aFiles)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				BusLa.OfflineImageCopied lResult = BusLa.ImageProcessing.ProcessNewInsertedImages(aFiles, aPublication.ID);

				ShowInsertedImages(aPublication);

				CallaViaUtilities.ShowCopiedInfo(lResult);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Convenience overload for the album browser's current publication; the browser must
		/// already exist.
		/// </summary>
		public void ShowInsertedImages()
		{
			this.ShowInsertedImages(fucoAlbumBrowser.CurrentPublication);
		}

		/// <summary>
		/// DisableUpdate and EnableUpdate bracket the reload so the picture collection changes as
		/// one batch. The views refresh only when ReadNewPictures reports new pictures. The
		/// editor's unplaced list is re-sorted only when the global publication is the browser's
		/// current one.
		/// </summary>
		public void ShowInsertedImages(Publication aPublication)
		{
			aPublication.AlbumPictures.DisableUpdate();
			try
			{
				if (aPublication.AlbumPictures.ReadNewPictures(aPublication.ID))
				{
					this.ActualizePublicationPicturesView();
					if (fucoPublicationEditor != null && DataPublication.GPublication.PublicationID == fucoAlbumBrowser.CurrentPublication.ID)
					{
						fucoPublicationEditor.SetUnplacedPicturesSort();
					}
				}
			}
			finally
			{
				aPublication.AlbumPictures.EnableUpdate();
			}
		}

		/// <summary>
		/// Both image-processing events just recompute and show the remaining task count.
		/// </summary>
		void ImageProcessing_ProcessingStarted(object sender, EventArgs e)
		{
			ShowImageProcessingProgress(BusLa.ImageProcessing.RemainingCount());
		}

		/// <summary>
		/// Runs when processing for one offline image finishes. It updates the progress text and
		/// reads the image's publication and picture IDs. It then rereads the in-memory picture and
		/// refreshes the views showing it. A missing row, publication or picture ends the handler
		/// silently.
		/// </summary>
		void ImageProcessing_TaskCreationFinished(object sender, ImageProcessingTaskFinishedArgs e)
		{
			ShowImageProcessingProgress(BusLa.ImageProcessing.RemainingCount());

			int lOimID = e.OimID;
			int? lpubID = null;
			int? lpicID = null;

			// This is effectively a singleton conn used from UI thread.
			DatabaseAccess.DBClient.AssignQueryCommandText("Select pubID,picID from OfflineImage");
			// The query takes the finished image's oimID as its only parameter.
			DatabaseAccess.DBClient.Query.Parameters.Add("oimID", lOimID);
			// The reader is opened inside the Execute callback and closed by the using block. Only
			// the first row is read; with no row, both IDs stay null.
			DatabaseAccess.DBClient.Query.Execute(() =>
			  {
				  using (System.Data.IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
				  {
					  if (lReader.Read())
					  {
						  lpubID = Convert.ToInt32(lReader["pubID"]);
						  lpicID = Convert.ToInt32(lReader["picID"]);
					  }
				  }
			  });

			if (!lpubID.HasValue)
			{
				return;
			}

			Publication lPublication = PublicationList.GPublicationList.FindByID(lpubID.Value);
			if (lPublication == null)
			{
				return;
			}

			// Album pictures are looked up by the offline-image ID, whereas the editor is notified
			// by the picture ID read from the same row.
			AlbumPicture lAlbumPicture = lPublication.AlbumPictures.FindByID(lOimID);
			if (lAlbumPicture == null)
			{
				return;
			}
			lAlbumPicture.ReRead();

			// The editor is told about the change whenever the image belongs to the global
			// publication, independent of which view is visible.
			if (DataPublication.GPublication.PublicationID == lpubID && lpubID != null)
			{
				fucoPublicationEditor.PictureChanged(lpicID.Value);
			}

			// Only views that show the affected publication and are currently visible are
			// invalidated.
			if (fucoAlbumBrowser != null &&
				fucoAlbumBrowser.CurrentPublication != null &&
				fucoAlbumBrowser.CurrentPublication.ID == lPublication.ID)
			{
				if (this.fucoAlbumBrowser.Visible)
				{
					fucoAlbumBrowser.InvalidateAlbumPicture(lOimID);
				}
				if (fucoPublicationEditor != null && fucoPublicationEditor.Visible)
				{
					fucoPublicationEditor.InvalidateAlbumPicture(lOimID);
				}
			}
		}

		/// <summary>
		/// A count of zero hides the thumbnail progress in both views. Any other count is formatted
		/// into the resource text, with two leading spaces and one trailing space, and shown in
		/// every view that exists; for example, 5 remaining tasks gives "  " plus the formatted
		/// text plus " ".
		/// </summary>
		private void ShowImageProcessingProgress(int aToProcess)
		{
			if (aToProcess == 0)
			{
				if (fucoAlbumBrowser != null)
				{
					fucoAlbumBrowser.SetThumbProgressVisible(false);
				}
				if (fucoPublicationEditor != null)
				{
					fucoPublicationEditor.SetThumbProgressVisible(false);
				}
			}
			else
			{
				string lProgressStr = "  " + string.Format(Properties.Resources.frmMain_ThumbProgress, aToProcess) + " ";
				if (fucoAlbumBrowser != null)
				{
					fucoAlbumBrowser.ShowThumbProgress(lProgressStr);
				}
				if (fucoPublicationEditor != null)
				{
					fucoPublicationEditor.ShowThumbProgress(lProgressStr);
				}
			}
		}

		/// <summary>
		/// Runs startup on an RSTADBDelegateWorker behind a splash form. Steps that must run on the
		/// UI thread are marshalled with lSyncContext.Send, which waits for them to finish. The
		/// order is: system info, database file and access, DB client, connection, version checks
		/// and upgrade, fonts, first-time init, identity, products, publications, update and order
		/// checks, then the background threads. fInitializationComplete is set only once every step
		/// has run.
		/// </summary>
		private void frmMain_Shown(object sender, EventArgs e)
		{
			// Captured on the UI thread before the worker starts, so the delegate can marshal work
			// back to it.
			SynchronizationContext lSyncContext = SynchronizationContext.Current;
			RSTADBDelegateWorker lStartUpWorkfer = new RSTADBDelegateWorker(
				this,
				DatabaseAccess.GetConnectionParams(null),
				delegate(RSTADBDelegateWorker aWorker)
				{
					aWorker.ReportProgress(0, Properties.Resources.frmMain_GatheringSystemInformation);
					lSyncContext.Send((state) =>
					{
						ApplicationLog.InitializeSystemContextInfo();
					}, null);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_InitializingDatabaseAccess);
					// Logs only when SafeCopyFile reports that it copied the central database file
					// to the user database location.
					if (FileUtils.SafeCopyFile(ApplicationConfig.CentralDatabaseFilename, ApplicationConfig.UserDatabaseFileName))
					{
						ApplicationLog.Log(string.Format("Empty database file copied to {0}.", ApplicationConfig.UserDatabaseFileName));
					}
					DatabaseAccess.Initialize();

					// The shared DB client is created on the UI thread; UI handlers such as
					// ImageProcessing_TaskCreationFinished later use DatabaseAccess.DBClient from
					// there.
					lSyncContext.Send((state) =>
					{
						DatabaseAccess.CreateDBClient();
					}, null);
					// AutoInitializeDBComponents is set to false below, so the worker's database
					// components are initialized explicitly here, after DatabaseAccess is ready.
					aWorker.InitializeDBComponents();

					aWorker.ReportProgress(0, Properties.Resources.frmMain_OpenningDatabase);
					CallaViaUtilities.OpenDatabase(lSyncContext, aWorker);

					// The version logged next is only read after this connect.
					aWorker.Connect();
					lSyncContext.Send((state) =>
					{
						ApplicationLog.AddSystemContextInfo("BasedataVersion", DatabaseAccess.GetCurrentRelease().ToString());
					}, null);
					ApplicationLog.Log(string.Format("Started with basedata version {0}", DatabaseAccess.GetCurrentRelease()));

					CallaViaUtilities.CheckObsoleteClient(lSyncContext, aWorker);
					CallaViaUtilities.UpgradeDBStructure(lSyncContext, aWorker);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_LoadingFonts);
					// Fonts are loaded before PublicationList.Initialize, which the comment below
					// says depends on them.
					RFontFamily.Initialize();

					CallaViaUtilities.FirstTimeInit(aWorker);
					CallaViaUtilities.FinishUpgrade(lSyncContext, aWorker);
					CallaViaUtilities.UpdateMonitors();

					aWorker.ReportProgress(0, Properties.Resources.frmMain_GettingUserIdentity);
					// A startup identity is fetched before the product and publication lists are
					// built.
					ApplicationConfig.UserIdentity = ApplicationConfig.TryGetStartupIdentity();

					aWorker.ReportProgress(0, Properties.Resources.frmMain_InitializingProductList);
					ProductList.Initialize();

					aWorker.ReportProgress(0, Properties.Resources.frmMain_InitializingPublictionList);
					lSyncContext.Send((state) =>
					{
						// PublicationList.Initialize REQUIRES that unmanaged resources are loaded (mainly PrintLib 3rd gen fonts).
						PublicationList.Initialize();
					}, null);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_CheckingForUpdates);
					CallaViaUtilities.CheckForUpdates(CallaViaUtilities.enCheckForUpdatesMode.StartUpCheck, lSyncContext);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_CheckingForOrderedPublications);
					
					// The upload worker is created here, and its progress and completion events go
					// to the main form's handlers in the progress region.
					Program.UploadWorker = new PublicationUploadWorker(this);
					Program.UploadWorker.ProgressChanged += new ProgressChangedEventHandler(Program.MainForm.UploadWorker_ProgressChanged);
					Program.UploadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Program.MainForm.UploadWorker_RunWorkerCompleted);
					CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.StartUpCheck, lSyncContext);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_InitializingBackgroundWorkers);
					// Each background thread gets its own named connection parameters rather than
					// sharing the UI client.
					Program.ThumbThread = new ThreadProcessingThumb(DatabaseAccess.GetConnectionParams("ThumbThread"), lSyncContext);
					Program.CopyThread = new BusLa.ThreadProcessingCopy(DatabaseAccess.GetConnectionParams("CopyThread"));

					// Reached only if every earlier step returned without throwing.
					fInitializationComplete = true;
					
					return true;
				}
			);
			// Progress messages from ReportProgress are shown by the splash form.
			lStartUpWorkfer.AutoInitializeDBComponents = false;
			lStartUpWorkfer.WorkerReportsProgress = true;
			// The worker's Error and the flag are read right after this block, so the code relies
			// on ShowSplash returning only after the worker ends.
			using (frmSplash lFrmSplash = new frmSplash(lStartUpWorkfer))
			{
				lFrmSplash.ShowSplash(false);
			}
			// Any startup exception is logged and shown. Then Application.Exit and
			// Environment.Exit(0) end the process at once, even with other threads or windows
			// still alive.
			if (lStartUpWorkfer.Error != null)
			{
				WinFormsUtils.LogAndShowException(lStartUpWorkfer.Error);
			
				Application.Exit();
				Environment.Exit(0);
			}

			// Covers a worker that ended without an error but also without reaching the end of the
			// delegate.
			if (!fInitializationComplete)
			{
				ApplicationLog.Log("Incomplete intialization. Exiting.");
				MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_IncompleteInitialization, Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
				Environment.Exit(0);
			}

			Update(); // needed because the splash has just been closed updating only its surface. Fixes weird visual glitch if the weblogin dialog is shown.

			// With publications, the album browser opens and any background upload resumes its
			// progress display. Without any, the welcome page is shown, preceded by UpdateToolbar
			// because ShowWelcomePage does not call it.
			if (PublicationList.GPublicationList.AllPublications.Count > 0)
			{
				this.ShowAlbumBrowser();
				this.ShowUploadProgress();
			}
			else
			{
				this.UpdateToolbar();
				this.ShowWelcomePage();
			}
			CallaViaUtilities.SetExceptionReportingState(false, true);
		}

		/// <summary>
		/// Runs shutdown on a second worker behind a splash form. It saves the window
		/// configuration, then stops the upload, copy and thumbnail workers and disconnects the
		/// database. All three workers are told to stop before waiting on any of them, so they wind
		/// down in parallel.
		/// </summary>
		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			RSTADBDelegateWorker lClosingWorker = new RSTADBDelegateWorker(
				this,
				DatabaseAccess.GetConnectionParams(null),
				delegate(RSTADBDelegateWorker aWorker)
				{
					aWorker.ReportProgress(0, Properties.Resources.frmMain_SavingConfiguration);

					// In the Normal state the current bounds are saved. Otherwise RestoreBounds is
					// used, so closing while maximized or minimized stores the normal-size
					// rectangle, and the maximized flag is saved separately.
					if (this.WindowState == FormWindowState.Normal)
					{
						ApplicationConfig.SetFormConfig(this, "window_location", this.Location);
						ApplicationConfig.SetFormConfig(this, "window_size", (Point)this.Size);
					}
					else
					{
						// minimized or maximized
						ApplicationConfig.SetFormConfig(this, "window_location", this.RestoreBounds.Location);
						ApplicationConfig.SetFormConfig(this, "window_size", (Point)this.RestoreBounds.Size);
					}
					ApplicationConfig.SetFormConfig(this, "window_maximized", this.WindowState == FormWindowState.Maximized);
					// The info panel state is saved from the menu item's check mark, which
					// SetInfoPanelVisibility keeps in step with the panel.
					ApplicationConfig.SetFormConfig(this, "infopanel_visible", mniShowBookInfopanel.Checked);

					ApplicationConfig.LocalUpdate();

					// Unsubscribes the finished-task handler before the image threads are stopped.
					BusLa.ImageProcessing.TaskCreationFinished -= new EventHandler<ImageProcessingTaskFinishedArgs>(ImageProcessing_TaskCreationFinished);

					aWorker.ReportProgress(0, Properties.Resources.frmMain_StoppingUpload);
					if (Program.UploadWorker != null)
					{
						Program.UploadWorker.CancelAsync();
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_StoppingImageCopy);
					if (Program.CopyThread != null)
					{
						Program.CopyThread.Terminate(false);
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_StoppingImageProcessing);
					if (Program.ThumbThread != null)
					{
						Program.ThumbThread.Terminate(false);
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_WaitingForUploadToStop);
					if (Program.UploadWorker != null)
					{
						// Polls every 100 ms until the upload worker reports that it is no longer
						// busy.
						while (Program.UploadWorker.IsBusy)
						{
							Thread.Sleep(100);
						}
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_WaitingForImageCopyToStop);
					if (Program.CopyThread != null)
					{
						Program.CopyThread.WaitFor();
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_WaitingForImageProcessingToStop);
					if (Program.ThumbThread != null)
					{
						Program.ThumbThread.WaitFor();
					}

					aWorker.ReportProgress(0, Properties.Resources.frmMain_DisconnectingDatabase);
					// Disconnects the shared client only after every background worker has
					// stopped.
					if (DatabaseAccess.DBClient != null)
					{
						DatabaseAccess.DBClient.Connection.Disconnect();
					}

					return true;
				}
			);
			lClosingWorker.AutoInitializeDBComponents = false;
			lClosingWorker.WorkerReportsProgress = true;
			using (frmSplash lFrmSplash = new frmSplash(lClosingWorker))
			{
				lFrmSplash.ShowSplash(true);
			}
			// A shutdown error is logged and shown, then the process is terminated just as on a
			// startup failure.
			if (lClosingWorker.Error != null)
			{
				WinFormsUtils.LogAndShowException(lClosingWorker.Error);

				Application.Exit();
				Environment.Exit(0);
			}
		}

		#endregion event handling

		#region enable buttons and menus

		/// <summary>
		/// Recomputes enabled states for toolbar buttons and top menus. Unlike the popup menus,
		/// these have no Opening hook, so view switches and other state changes must call this. The
		/// edit/back button is enabled when navigation is possible in either direction.
		/// </summary>
		public void UpdateToolbar()
		{
			btnEditBack.Enabled = CanNavigateBack() || CanNavigateForward();
			btnNewBook.Enabled = CanNewBook();
			btnPreview.Enabled = CanShowPreview();
			btnOrder.Enabled = CanOrder();
			btnInsertPictures.Enabled = CanAddPicture();
			btnInsert.Enabled = CanInsertObject();

			mniEditor.Enabled = ActivePublicationEditor();
			mniPhotos.Enabled = AlbumBrowserCurrentPublication();
		}

		/// <summary>
		/// Only the designs item is updated on opening; the other Studio items rely on the checks
		/// inside their click handlers.
		/// </summary>
		private void pumStudio_Opening(object sender, CancelEventArgs e)
		{
			mniDesigns.Enabled = CanDesigns();
		}

		/// <summary>
		/// Refreshes every Book menu item from its predicate just before the menu shows, so the
		/// states reflect the current selection and publication state.
		/// </summary>
		private void pumBook_Opening(object sender, CancelEventArgs e)
		{
			mniNewBook.Enabled = CanNewBook();
			mniEditBook.Enabled = CanEditBook();
			mniRenameBook.Enabled = CanRenameBook();
			mniShowBookInfopanel.Enabled = CanShowInfoPanel();

			mniPublish.Enabled = CanPublish();
			// pumPochlubSe and pumInsertPicture are also drop-downs of split buttons, whose
			// DropDownOpening handlers make the default item bold. Opening them from the Book menu
			// resets those items to the normal font.
			mniCreatePublished.Font = GetNormalMenuItemFont();

			mniInsertPictures.Enabled = CanAddPicture();
			mniInsertPictureFile.Font = GetNormalMenuItemFont();

			mniOrder.Enabled = CanOrder();
			mniAutoFlow.Enabled = CanAutoFlow();
			mniUnplaceAll.Enabled = CanUnplaceAll();
			mniChangeDesign.Enabled = CanChangeDesign();
			mniChangeFormat.Enabled = CanChangeFormat();
			mniChangeProduct.Enabled = CanChangeProduct();
			mniSetMainVariant.Enabled = CanSetVariant();
			// The variant submenu is cleared on every opening, even when disabled, so stale
			// variants never remain.
			mniSetMainVariant.DropDownItems.Clear();
			if (mniSetMainVariant.Enabled)
			{
				// Rebuilt for the current publication, with every item wired to
				// SetPublicationVariant_Click.
				CallaViaUtilities.InitVariantSubmenu(mniSetMainVariant.DropDownItems, fucoAlbumBrowser.CurrentPublication, new EventHandler(this.SetPublicationVariant_Click));
			}

			mniCancelOrder.Enabled = CanCancelBook();
			mniReOpenPublication.Enabled = CanReOpenBook();
			mniDeleteBook.Enabled = CanDeleteBook();

			mniShowPreview.Enabled = CanShowPreview();

			mniFindMissing.Enabled = CanFindMissing();
		}

		/// <summary>
		/// Every state is computed against CurrentImageListView, the picture list of whichever view
		/// is visible.
		/// </summary>
		private void pumPicture_Opening(object sender, CancelEventArgs e)
		{
			mniPicOpen.Enabled = CanPicOpen(CurrentImageListView);
			mniPicOpenFolder.Enabled = CanPicOpen(CurrentImageListView);
			mniPicRotateCW.Enabled = CanRotateCW(CurrentImageListView);
			mniPicRotateCCW.Enabled = CanRotateCCW(CurrentImageListView);
			mniPicDelete.Enabled = CanRemovePicture(CurrentImageListView);
			mniPicDuplicate.Enabled = CanDuplicatePicture(CurrentImageListView);

			mniPicShowInBook.Enabled = CanShowInBook(CurrentImageListView);
			// Show-in-book is hidden, not merely disabled, when the selection is not a placed
			// picture in the browser.
			mniPicShowInBook.Visible = mniPicShowInBook.Enabled;
			// The item turns bold when the single selected picture is placed and in the
			// Insufficient state.
			mniPicShowInBook.Font = CanPicCheckPlacement(CurrentImageListView) ? mniPicFindMissing.Font : mniPicDuplicate.Font;

			mniPicProperties.Enabled = CanShowProperties(CurrentImageListView);
			mniPicFindMissing.Visible = CanPicFindMissing(CurrentImageListView);
			// The second find-missing item appears only when the selected picture is missing and
			// CanFindMissing also holds.
			mniFindMissing2.Visible = CanPicFindMissing(CurrentImageListView) && CanFindMissing();
		}

		/// <summary>
		/// Refreshes Editor menu items each time it opens, reading editor state only where the
		/// matching predicate already proved the editor is active.
		/// </summary>
		private void pumEditor_Opening(object sender, CancelEventArgs e)
		{
			mniLeftTemplate.Enabled = CanLeftTemplate();
			mniRightTemplate.Enabled = CanRightTemplate();

			mniInsert.Enabled = CanInsertObject();
			// pumInsert is shared with the insert split button, so the bold default marking is
			// cleared when the menu is opened from here.
			SetInsertItemsNormalFont();

			mniZoomIn.Enabled = CanZoomChange();
			mniZoomOut.Enabled = CanZoomChange();
			mniZoom2Fit.Enabled = CanZoomChange();
			if (mniZoom2Fit.Enabled)
			{
				// ZoomToFit is read only when zooming is enabled, because the editor may otherwise
				// be null or hidden.
				mniZoom2Fit.Checked = fucoPublicationEditor.ZoomToFit;
			}

			mniFirst.Enabled = CanFirstPage();
			// Previous shares the first-page guard, and next shares the last-page guard, the same
			// pairing the hotkeys use.
			mniPrev.Enabled = CanFirstPage();
			mniNext.Enabled = CanLastPage();
			mniLast.Enabled = CanLastPage();
			mniPublicationsList.Enabled = CanNavigateBack();

			mniUndo.Enabled = CanUndo();
			mniRedo.Enabled = CanRedo();

			// The item's text toggles between lock and unlock to match
			// ApplicationConfig.BackgroundLocked.
			if (ApplicationConfig.BackgroundLocked)
			{
				mniLockBackground.Text = Properties.Resources.frmMain_mniLockBackground_unlock;
			}
			else
			{
				mniLockBackground.Text = Properties.Resources.frmMain_mniLockBackground_lock;
			}
			mniLockBackground.Enabled = CanLockBackground();
		}

		/// <summary>
		/// New book needs only the common gate: startup done and the main form in front.
		/// </summary>
		public bool CanNewBook()
		{
			return CanHotKey();
		}

		/// <summary>
		/// Gate behind every command. It is false until startup completes. After that it requires
		/// the main form to be the active form; when the application has no active form, it instead
		/// requires the main form to be the only open form. For example, with a modal wizard open,
		/// ActiveForm is the wizard, so this returns false.
		/// </summary>
		public bool CanHotKey()
		{
			if (!fInitializationComplete)
			{
				return false;
			}
			if (Form.ActiveForm != null)
			{
				return Form.ActiveForm == Program.MainForm;
			}
			return Application.OpenForms.Count == 1;
		}

		/// <summary>
		/// Back means returning from the visible editor to the publication list.
		/// </summary>
		private bool CanNavigateBack()
		{
			return CanHotKey() && fucoPublicationEditor != null && fucoPublicationEditor.Visible;
		}

		/// <summary>
		/// Forward means opening the editor from the visible browser, which needs a current
		/// publication.
		/// </summary>
		private bool CanNavigateForward()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && fucoAlbumBrowser.Visible;
		}

		private bool CanEditBook()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && fucoAlbumBrowser.Visible;
		}

		private bool CanOrder()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication();
		}

		private bool CanPublish()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication();
		}

		/// <summary>
		/// A publication counts as published when its AuthorGuid is non-empty; pumPochlubSe_Opening
		/// also uses this to pick the item text.
		/// </summary>
		private bool CanShowPublished()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !string.IsNullOrEmpty(fucoAlbumBrowser.CurrentPublication.AuthorGuid);
		}

		private bool CanDeletePublished()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !string.IsNullOrEmpty(fucoAlbumBrowser.CurrentPublication.AuthorGuid);
		}

		private bool CanShowInfoPanel()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication();
		}

		private bool CanDesigns()
		{
			return CanHotKey();
		}

		/// <summary>
		/// Like most editing predicates, renaming is refused for read-only publications.
		/// </summary>
		private bool CanRenameBook()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		public bool CanAutoFlow()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		private bool CanUnplaceAll()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		private bool CanChangeDesign()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		private bool CanChangeFormat()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		private bool CanChangeProduct()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		public bool CanSetVariant()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		private bool CanShowPreview()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication();
		}

		private bool CanExit()
		{
			return CanHotKey();
		}

		private bool CanOptions()
		{
			return CanHotKey();
		}

		private bool CanCheckForUpdates()
		{
			return CanHotKey();
		}

		private bool CanSyncPublication()
		{
			return CanHotKey();
		}

		private bool CanPublicationUpload()
		{
			return CanHotKey();
		}

		private bool CanWebOrder()
		{
			return CanHotKey();
		}

		private bool CanCheckPublicationThumbs()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication();
		}

		/// <summary>
		/// Scans every picture of the current publication and stops at the first one in the Missing
		/// state; an empty publication gives false.
		/// </summary>
		private bool CanFindMissing()
		{
			if (CanHotKey() && AlbumBrowserCurrentPublication())
			{
				foreach (AlbumPicture lAlbumPicture in fucoAlbumBrowser.CurrentPublication.AlbumPictures)
				{
					if (lAlbumPicture.State == enOfflineImageState.Missing)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reopening is offered only in the Ordered or OrderedAndImported states.
		/// </summary>
		private bool CanReOpenBook()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && (fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Ordered || fucoAlbumBrowser.CurrentPublication.State == enPublicationState.OrderedAndImported);
		}

		/// <summary>
		/// Delete and cancel (next) exclude each other: deletion is refused for Sent publications,
		/// and cancellation is offered only for them. Both also require the browser to be visible.
		/// </summary>
		private bool CanDeleteBook()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && fucoAlbumBrowser.Visible && !(fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Sent);
		}

		private bool CanCancelBook()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && fucoAlbumBrowser.Visible && fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Sent;
		}

		/// <summary>
		/// Adding pictures needs a current publication that is not read-only; this guards every
		/// insert path.
		/// </summary>
		public bool CanAddPicture()
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		/// <summary>
		/// Opening a file or its folder needs exactly one selected item.
		/// </summary>
		private bool CanPicOpen(RListView aListView)
		{
			return CanHotKey() && aListView != null && aListView.SelectedIndices.Count == 1;
		}

		/// <summary>
		/// True only for a single selection whose picture is in the Missing state; an empty
		/// selection result gives false.
		/// </summary>
		private bool CanPicFindMissing(RListView aListView)
		{
			if (CanHotKey() && aListView != null && aListView.SelectedIndices.Count == 1)
			{
				Collection<AlbumPicture> lPictures = CallaViaUtilities.GetSelectedPictures(aListView);
				if (lPictures.Count > 0)
				{
					if (lPictures[0].State == enOfflineImageState.Missing)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Drives the bold font of show-in-book: true for a single placed picture in the
		/// Insufficient state.
		/// </summary>
		private bool CanPicCheckPlacement(RListView aListView)
		{
			if (CanHotKey() && aListView != null && aListView.SelectedIndices.Count == 1)
			{
				Collection<AlbumPicture> lPictures = CallaViaUtilities.GetSelectedPictures(aListView);
				if (lPictures.Count > 0)
				{
					if (lPictures[0].IsPlaced && lPictures[0].State == enOfflineImageState.Insufficient)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Rotating, deleting and duplicating accept any non-empty selection.
		/// </summary>
		public bool CanRotateCCW(RListView aListView)
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && aListView != null && aListView.SelectedIndices.Count > 0;
		}

		public bool CanRotateCW(RListView aListView)
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && aListView != null && aListView.SelectedIndices.Count > 0;
		}

		public bool CanRemovePicture(RListView aListView)
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && aListView != null && aListView.SelectedIndices.Count > 0;
		}

		private bool CanDuplicatePicture(RListView aListView)
		{
			return CanHotKey() && AlbumBrowserCurrentPublication() && aListView != null && aListView.SelectedIndices.Count > 0;
		}
		/// <summary>
		/// Works only from the visible browser with exactly one selected item. The item's Data must
		/// be an AlbumPicture that is placed in the book.
		/// </summary>
		private bool CanShowInBook(RListView aListView)
		{
			if (CanHotKey() && fucoAlbumBrowser != null && fucoAlbumBrowser.Visible && AlbumBrowserCurrentPublication() && aListView != null && aListView.SelectedIndices.Count == 1)
			{
				RListViewItem lItem = aListView.Items[aListView.SelectedIndices[0]] as RListViewItem;
				AlbumPicture lAlbumPicture = lItem.Data as AlbumPicture;
				return lAlbumPicture != null && lAlbumPicture.IsPlaced;
			}
			return false;
		}

		/// <summary>
		/// Properties are offered for any non-empty selection, even without a current publication;
		/// only the first selected picture is shown.
		/// </summary>
		private bool CanShowProperties(RListView aListView)
		{
			return CanHotKey() && aListView != null && aListView.SelectedIndices.Count > 0;
		}

		/// <summary>
		/// Zooming needs only an active editor.
		/// </summary>
		public bool CanZoomChange()
		{
			return CanHotKey() && ActivePublicationEditor();
		}

		/// <summary>
		/// Page predicates ask the editor whether it is already at the first or last page.
		/// </summary>
		public bool CanFirstPage()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoPublicationEditor.OnFirstPage;
		}

		public bool CanLastPage()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoPublicationEditor.OnLastPage;
		}

		/// <summary>
		/// Template, insert and lock predicates take ReadOnly from the browser's current
		/// publication, which ShowPublicationEditor also gives to the editor.
		/// </summary>
		public bool CanLeftTemplate()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoAlbumBrowser.CurrentPublication.ReadOnly && fucoPublicationEditor.CanChangeLeftTemplate();
		}

		public bool CanRightTemplate()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoAlbumBrowser.CurrentPublication.ReadOnly && fucoPublicationEditor.CanChangeRightTemplate();
		}

		public bool CanDoubleTemplate()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoAlbumBrowser.CurrentPublication.ReadOnly && fucoPublicationEditor.CanChangeDoubleTemplate();
		}

		public bool CanInsertObject()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		public bool CanUndo()
		{
			return CanHotKey() && ActivePublicationEditor() && fucoPublicationEditor.CanUndo();
		}

		public bool CanRedo()
		{
			return CanHotKey() && ActivePublicationEditor() && fucoPublicationEditor.CanRedo();
		}

		private bool CanLockBackground()
		{
			return CanHotKey() && ActivePublicationEditor() && !fucoAlbumBrowser.CurrentPublication.ReadOnly;
		}

		/// <summary>
		/// Shared precondition. Every predicate that dereferences
		/// fucoAlbumBrowser.CurrentPublication does so only after this returns true, through
		/// short-circuit &amp;&amp;.
		/// </summary>
		private bool AlbumBrowserCurrentPublication()
		{
			return fucoAlbumBrowser != null && fucoAlbumBrowser.CurrentPublication != null;
		}

		/// <summary>
		/// The editor counts as active only when it is visible and the browser has a current
		/// publication; predicates rely on this before touching fucoPublicationEditor.
		/// </summary>
		private bool ActivePublicationEditor()
		{
			return AlbumBrowserCurrentPublication() && fucoPublicationEditor != null && fucoPublicationEditor.Visible;
		}
		#endregion enable buttons and menus

		// frmMain..executes commands
		#region execute

		private void btnEditBack_Click(object sender, EventArgs e)
		{
			// Forward is tested first: a visible browser opens the editor, otherwise a visible
			// editor returns to the browser.
			if (CanNavigateForward())
			{
				this.ShowPublicationEditor();
			}
			else if (CanNavigateBack())
			{
				this.ShowAlbumBrowser();
			}
		}

		private void mniDesigns_Click(object sender, EventArgs e)
		{
			if (CanDesigns())
			{
				frmDownloadDesigns.DownloadDesigns();
			}
		}

		private void mniOptions_Click(object sender, EventArgs e)
		{
			if (CanOptions())
			{
				frmOptions.ShowAndApply();
			}
		}

		private void mniCheckForUpdates_Click(object sender, EventArgs e)
		{
			if (CanCheckForUpdates())
			{
				CallaViaUtilities.CheckForUpdates(CallaViaUtilities.enCheckForUpdatesMode.Standalone, null);
			}
		}

		private void mniSyncPublications_Click(object sender, EventArgs e)
		{
			if (CanSyncPublication())
			{
				// After synchronizing, publication states are reread so the list and undo buffer
				// reflect the new states.
				frmSyncPublications.SyncPublicationsWizard();
				ReReadPublicationsState();
			}
		}

		private void mniPublicationUpload_Click(object sender, EventArgs e)
		{
			if (CanPublicationUpload())
			{
				// The same order check that runs at startup, run on demand and followed by a state
				// reread.
				CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.Standalone, null);
				ReReadPublicationsState();
			}
		}

		private void btnOrder_Click(object sender, EventArgs e)
		{
			if (CanOrder())
			{
				// The order wizard always works on the browser's current publication, as does the
				// Book menu's order item below.
				frmOrder.OrderWizard(fucoAlbumBrowser.CurrentPublication);
			}
		}

		private void mniStudioOrder_Click(object sender, EventArgs e)
		{
			if (CanOrder())
			{
				frmOrder.OrderWizard(fucoAlbumBrowser.CurrentPublication);
			}
		}

		private void mniWebOrder_Click(object sender, EventArgs e)
		{
			if (CanWebOrder())
			{
				frmWebOrder.WebOrderWizard();
			}
		}

		private void mniNewBook_Click(object sender, EventArgs e)
		{
			if (CanNewBook())
			{
				NewPublicationWizard();
			}
		}

		private void mniEditBook_Click(object sender, EventArgs e)
		{
			if (CanEditBook())
			{
				this.ShowPublicationEditor();
			}
		}

		private void mniRenameBook_Click(object sender, EventArgs e)
		{
			if (CanRenameBook())
			{
				RenamePublicationWizard(fucoAlbumBrowser.CurrentPublication);
			}
		}

		private void mniOrder_Click(object sender, EventArgs e)
		{
			if (CanOrder())
			{
				frmOrder.OrderWizard(fucoAlbumBrowser.CurrentPublication);
			}
		}

		private void mniAutoFlow_Click(object sender, EventArgs e)
		{
			if (CanAutoFlow())
			{
				AutoFlow();
			}
		}

		private void mniUnplaceAll_Click(object sender, EventArgs e)
		{
			if (CanUnplaceAll())
			{
				UnplaceAll();
			}
		}

		private void mniChangeProduct_Click(object sender, EventArgs e)
		{
			if (CanChangeProduct())
			{
				ChangeProduct();
			}
		}

		private void mniChangeFormat_Click(object sender, EventArgs e)
		{
			if (CanChangeFormat())
			{
				ChangeFormat();
			}
		}

		private void mniChangeDesign_Click(object sender, EventArgs e)
		{
			if (CanChangeDesign())
			{
				ChangeDesign();
			}
		}

		/// <summary>
		/// Pending editor changes are flushed first, even when cancelling turns out not to be
		/// allowed.
		/// </summary>
		private void mniCancel_Click(object sender, EventArgs e)
		{
			Program.MainForm.CheckChanges();

			if (CanCancelBook())
			{
				if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_ConfirmCancel, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
				// Cancelling is refused while an upload runs in the background.
				if (Program.UploadWorker.Backgrounded)
				{
					MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_CannotCancel_Upload, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				SynchronizationContext lSyncContext = SynchronizationContext.Current;
				// The web-service worker calls ValidatePublication for the current publication,
				// then refreshes publication states from the service. The UI thread's context is
				// passed along for that refresh.
				using (WebServiceDBDelegateWorker lValidationWorker = new WebServiceDBDelegateWorker(
						delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
						{
							aWebService.ValidatePublication(fucoAlbumBrowser.CurrentPublication.ID, -1, -1);

							CallaViaUtilities.SelectPublicationsStates(lSyncContext, aWebService);

							return true;
						}
					)
				)
				{
					// The success message appears only when ShowProgress reports that the worker
					// succeeded.
					if (frmProgress.ShowProgress(Properties.Resources.frmMain_CancelProgress, lValidationWorker))
					{
						MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_BookCancelSuccess, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		/// <summary>
		/// Reopening gives the publication a new ID. Moving its rows to that ID and running the two
		/// named reopen commands all happen in one transaction. Afterwards the in-memory object
		/// takes the new ID and is reread, the list is re-sorted and refocused, and an editor
		/// holding it rereads its data.
		/// </summary>
		private void mniReOpenPublication_Click(object sender, EventArgs e)
		{
			if (CanReOpenBook())
			{
				if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_ConfirmReOpen, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}

				// The new ID is obtained before the transaction so every statement in it uses the
				// same value.
				int lNewID = fucoAlbumBrowser.CurrentPublication.GetNewID(false);
				DatabaseAccess.DBClient.Query.ExecuteInTransaction(() =>
					{
						DatabaseAccess.UpdatePublicationID(fucoAlbumBrowser.CurrentPublication.ID, lNewID);
						DatabaseAccess.DBClient.AssignQueryCommandText("ReOpen Publication");
						DatabaseAccess.DBClient.Query.Parameters.Add("pubID", lNewID);
						DatabaseAccess.DBClient.Query.Execute();
						DatabaseAccess.DBClient.AssignQueryCommandText("ReOpen Publication.OfflineImages");
						DatabaseAccess.DBClient.Query.Parameters.Add("pubID", lNewID);
						DatabaseAccess.DBClient.Query.Execute();
					}
				);

				// The curtain covers only the picture list while the in-memory state is rebuilt.
				Curtain.Show(fucoAlbumBrowser.ucoAlbumPictureList);
				try
				{
					fucoAlbumBrowser.CurrentPublication.ChangeID(lNewID);
					fucoAlbumBrowser.CurrentPublication.ReRead();
					fucoAlbumBrowser.ucoPublicationList.SetPublicationsSort();
					fucoAlbumBrowser.ucoPublicationList.FocusPublication(lNewID);
					// This comparison runs after ChangeID, so the right side is already the new
					// ID.
					if (fucoPublicationEditor != null && DataPublication.GPublication.PublicationID == fucoAlbumBrowser.CurrentPublication.ID)
					{
						fucoPublicationEditor.GlobalReReadPublication();
					}
				}
				finally
				{
					Curtain.Hide();
				}
			}
		}

		/// <summary>
		/// Deletion only sets the publication's pubHidden flag. It then resets an undo buffer
		/// belonging to that publication, removes the publication from the global list and focuses
		/// the list position where it was.
		/// </summary>
		private void mniDeleteBook_Click(object sender, EventArgs e)
		{
			if (CanDeleteBook())
			{
				if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_ConfirmDelete, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}

				DatabaseAccess.DBClient.AssignQueryCommandText("Set Publication.pubHidden");
				DatabaseAccess.DBClient.Query.Parameters.Add("pubHidden", 1);
				DatabaseAccess.DBClient.Query.Parameters.Add("pubID", fucoAlbumBrowser.CurrentPublication.ID);
				DatabaseAccess.DBClient.Query.Execute();

				CheckResetUndoBuffer(fucoAlbumBrowser.CurrentPublication.ID);

				Curtain.Show(fucoAlbumBrowser.ucoAlbumPictureList);
				try
				{
					// The index is read before removal. For example, deleting the third of five
					// publications focuses what was the fourth.
					int lCurrentIndex = fucoAlbumBrowser.ucoPublicationList.GetPublicationIndex(fucoAlbumBrowser.CurrentPublication.ID);
					PublicationList.GPublicationList.Remove(fucoAlbumBrowser.CurrentPublication);

					fucoAlbumBrowser.ucoPublicationList.FocusPublicationByIndex(lCurrentIndex);
				}
				finally
				{
					Curtain.Hide(250);
				}
			}
		}

		private void mniFindMissing_Click(object sender, EventArgs e)
		{
			if (CanFindMissing())
			{
				frmFindMissingFiles.FindMissingFilesWizard(fucoAlbumBrowser.CurrentPublication.ID);
			}
		}

		private void mniShowPreview_Click(object sender, EventArgs e)
		{
			if (CanShowPreview())
			{
				this.ShowPreview();
			}
		}

		private void mniExit_Click(object sender, EventArgs e)
		{
			if (CanExit())
			{
				this.Close();
			}
		}

		private void mniShowBookInfopanel_Click(object sender, EventArgs e)
		{
			// Toggles the current state held in the menu item's check mark.
			this.SetInfoPanelVisibility(!mniShowBookInfopanel.Checked);
		}

		/// <summary>
		/// Uses fucoAlbumBrowser directly, so the browser must already exist; ShowAlbumBrowser
		/// calls this right after creating it.
		/// </summary>
		public void SetInfoPanelVisibility(bool aVisibility)
		{
			this.mniShowBookInfopanel.Checked = aVisibility;
			fucoAlbumBrowser.ucoAlbumPictureList.SetInfoPanelVisibility(aVisibility);
		}

		private void mniPicOpen_Click(object sender, EventArgs e)
		{
			if (CanPicOpen(CurrentImageListView))
			{
				OpenSelectedImage(CurrentImageListView);
			}
		}

		private void mniPicOpenFolder_Click(object sender, EventArgs e)
		{
			if (CanPicOpen(CurrentImageListView))
			{
				OpenSelectedPath(CurrentImageListView);
			}
		}

		private void mniPicRotateCW_Click(object sender, EventArgs e)
		{
			if (CanRotateCW(CurrentImageListView))
			{
				// The last argument is aCCW, so false rotates clockwise and the CCW handler below
				// passes true.
				RotateImages(fucoAlbumBrowser.CurrentPublication, CallaViaUtilities.GetSelectedPictures(CurrentImageListView), false);
			}
		}

		private void mniPicRotateCCW_Click(object sender, EventArgs e)
		{
			if (CanRotateCCW(CurrentImageListView))
			{
				RotateImages(fucoAlbumBrowser.CurrentPublication, CallaViaUtilities.GetSelectedPictures(CurrentImageListView), true);
			}
		}

		private void mniPicDelete_Click(object sender, EventArgs e)
		{
			if (CanRemovePicture(CurrentImageListView))
			{
				DeleteImages(fucoAlbumBrowser.CurrentPublication, CallaViaUtilities.GetSelectedPictures(CurrentImageListView));
			}
		}

		private void mniPicDuplicate_Click(object sender, EventArgs e)
		{
			if (CanDuplicatePicture(CurrentImageListView))
			{
				DuplicateImages(fucoAlbumBrowser.CurrentPublication, CallaViaUtilities.GetSelectedPictures(CurrentImageListView));
			}
		}

		private void mniPicShowInBook_Click(object sender, EventArgs e)
		{
			if (CanShowInBook(CurrentImageListView))
			{
				// Jumps to the first selected picture; CanShowInBook already ensured exactly one
				// selection.
				Collection<AlbumPicture> lAlbumPictures = CallaViaUtilities.GetSelectedPictures(CurrentImageListView);
				if (lAlbumPictures.Count > 0)
				{
					ShowInBook(lAlbumPictures[0]);
				}
			}
		}

		private void mniPicProperties_Click(object sender, EventArgs e)
		{
			if (CanShowProperties(CurrentImageListView))
			{
				Collection<AlbumPicture> lAlbumPictures = CallaViaUtilities.GetSelectedPictures(CurrentImageListView);
				if (lAlbumPictures.Count > 0)
				{
					// File details are shown only if the file still exists at its recorded path;
					// otherwise a warning names that path.
					if (File.Exists(lAlbumPictures[0].FileName))
					{
						FileUtils.ShowFileInfo(lAlbumPictures[0].FileName);
					}
					else
					{
						MessageBox.Show(WinFormsUtils.MainForm,
							string.Format(Zendavio.Controls.Properties.Resources.rsFileNotFound, lAlbumPictures[0].FileName)
							, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		private void mniPicFindMissing_Click(object sender, EventArgs e)
		{
			if (CanPicFindMissing(CurrentImageListView))
			{
				Collection<AlbumPicture> lAlbumPictures = CallaViaUtilities.GetSelectedPictures(CurrentImageListView);
				if (lAlbumPictures.Count > 0)
				{
					FindMissingPicture(lAlbumPictures[0]);
				}
			}
		}

		private void mniFindMissing2_Click(object sender, EventArgs e)
		{
			// Opens the publication-wide finder, but only from a missing selected picture.
			if (CanPicFindMissing(CurrentImageListView) && CanFindMissing())
			{
				frmFindMissingFiles.FindMissingFilesWizard(fucoAlbumBrowser.CurrentPublication.ID);
			}
		}

		private void mniLeftTemplate_Click(object sender, EventArgs e)
		{
			if (CanLeftTemplate())
			{
				fucoPublicationEditor.ChangeLeftTemplate();
			}
		}

		private void mniRightTemplate_Click(object sender, EventArgs e)
		{
			if (CanRightTemplate())
			{
				fucoPublicationEditor.ChangeRightTemplate();
			}
		}

		private void mniFirst_Click(object sender, EventArgs e)
		{
			if (CanFirstPage())
			{
				this.FirstPage();
			}
		}

		private void mniPrev_Click(object sender, EventArgs e)
		{
			if (CanFirstPage())
			{
				this.PrevPage();
			}
		}

		private void mniNext_Click(object sender, EventArgs e)
		{
			if (CanLastPage())
			{
				this.NextPage();
			}
		}

		private void mniLast_Click(object sender, EventArgs e)
		{
			if (CanLastPage())
			{
				this.LastPage();
			}
		}

		private void mniPublicationsList_Click(object sender, EventArgs e)
		{
			if (CanNavigateBack())
			{
				this.DoShowPublicationList();
			}
		}

		private void DoShowPublicationList()
		{
			this.ShowAlbumBrowser();
		}

		private void mniZoom2Fit_Click(object sender, EventArgs e)
		{
			if (CanZoomChange())
			{
				fucoPublicationEditor.Zoom2Fit();
			}
		}

		private void mniZoomIn_Click(object sender, EventArgs e)
		{
			if (CanZoomChange())
			{
				fucoPublicationEditor.ZoomIn();
			}
		}

		private void mniZoomOut_Click(object sender, EventArgs e)
		{
			if (CanZoomChange())
			{
				fucoPublicationEditor.ZoomOut();
			}
		}

		/// <summary>
		/// Undo and redo (below) share DoUndo and DoRedo with the Ctrl+Z and Ctrl+Y hotkeys.
		/// </summary>
		private void mniUndo_Click(object sender, EventArgs e)
		{
			if (CanUndo())
			{
				this.DoUndo();
			}
		}

		/// <summary>
		/// Pending edits are flushed before undoing so they become part of the history the editor
		/// steps back through.
		/// </summary>
		private void DoUndo()
		{
			this.CheckChanges();
			fucoPublicationEditor.Undo();
		}

		private void mniRedo_Click(object sender, EventArgs e)
		{
			if (CanRedo())
			{
				this.DoRedo();
			}
		}

		private void DoRedo()
		{
			this.CheckChanges();
			fucoPublicationEditor.Redo();
		}

		/// <summary>
		/// Guarded only by CanHotKey, not by CanLockBackground, which decides the item's Enabled
		/// state on opening.
		/// </summary>
		private void mniLockBackground_Click(object sender, EventArgs e)
		{
			if (CanHotKey())
			{
				fucoPublicationEditor.ToggleLockBacground();
			}
		}

		private void btnInsertPictures_DropDownOpening(object sender, EventArgs e)
		{
			// Opening from the split button marks the file item bold as the button's default
			// action; pumBook_Opening resets it.
			mniInsertPictureFile.Font = GetBoldMenuItemFont();
		}

		private void pumInsertPicture_Opening(object sender, CancelEventArgs e)
		{
			mniInsertPictureFile.Enabled = CanAddPicture();
			mniInsertFolder.Enabled = CanAddPicture();
			mniInsertRajce.Enabled = CanAddPicture();
			// All three sources depend on CanAddPicture; the Rajce item's visibility comes from
			// configuration.
			mniInsertRajce.Visible = ApplicationConfig.RajceVisible;
		}

		private void btnInsertPictures_Click(object sender, EventArgs e)
		{
			if (CanAddPicture())
			{
				InsertImages();
			}
		}

		private void mniInsertPictureFile_Click(object sender, EventArgs e)
		{
			if (CanAddPicture())
			{
				InsertImages();
			}
		}

		private void mniInsertFolder_Click(object sender, EventArgs e)
		{
			if (CanAddPicture())
			{
				InsertImagesFolder();
			}
		}

		private void mniInsertRajce_Click(object sender, EventArgs e)
		{
			if (CanAddPicture())
			{
				InsertImagesRajce();
			}
		}

		/// <summary>
		/// Stores the type in the button's Tag and swaps its icon. An unlisted value would change
		/// only the Tag.
		/// </summary>
		private void SetLastInsertType(enLastInsertType aInsertType)
		{
			btnInsert.Tag = aInsertType;
			switch (aInsertType)
			{
				case enLastInsertType.Line:
					btnInsert.Image = Properties.Resources.insertLine;
					break;
				case enLastInsertType.Rectangle:
					btnInsert.Image = Properties.Resources.insertRect;
					break;
				case enLastInsertType.Picture:
					btnInsert.Image = Properties.Resources.insertImg;
					break;
				case enLastInsertType.Text:
					btnInsert.Image = Properties.Resources.insertTxt;
					break;
			}
		}

		private void btnInsert_DropDownOpening(object sender, EventArgs e)
		{
			SetInsertItemsNormalFont();
			// Bolds the menu item that a plain click on the split button would repeat.
			switch ((enLastInsertType)btnInsert.Tag)
			{
				case enLastInsertType.Text:
					mniInsertText.Font = GetBoldMenuItemFont();
					break;
				case enLastInsertType.Picture:
					mniInsertPicture.Font = GetBoldMenuItemFont();
					break;
				case enLastInsertType.Rectangle:
					mniInsertRectangle.Font = GetBoldMenuItemFont();
					break;
				case enLastInsertType.Line:
					mniInsertLine.Font = GetBoldMenuItemFont();
					break;
			}
		}

		public void SetInsertItemsNormalFont()
		{
			mniInsertText.Font = GetNormalMenuItemFont();
			mniInsertPicture.Font = GetNormalMenuItemFont();
			mniInsertRectangle.Font = GetNormalMenuItemFont();
			mniInsertLine.Font = GetNormalMenuItemFont();
		}

		/// <summary>
		/// A plain click repeats the last chosen insert type without changing it.
		/// </summary>
		private void btnInsert_ButtonClick(object sender, EventArgs e)
		{
			if (CanInsertObject())
			{
				switch ((enLastInsertType)btnInsert.Tag)
				{
					case enLastInsertType.Text:
						fucoPublicationEditor.InsertText();
						break;
					case enLastInsertType.Picture:
						fucoPublicationEditor.InsertPicture();
						break;
					case enLastInsertType.Rectangle:
						fucoPublicationEditor.InsertRect();
						break;
					case enLastInsertType.Line:
						fucoPublicationEditor.InsertLine();
						break;
				}
			}
		}

		/// <summary>
		/// Choosing an item from the menu inserts the object and makes it the split button's new
		/// default, as in the three handlers that follow.
		/// </summary>
		private void mniInsertText_Click(object sender, EventArgs e)
		{
			if (CanInsertObject())
			{
				fucoPublicationEditor.InsertText();
				SetLastInsertType(enLastInsertType.Text);
			}
		}

		private void mniInsertPicture_Click(object sender, EventArgs e)
		{
			if (CanInsertObject())
			{
				fucoPublicationEditor.InsertPicture();
				SetLastInsertType(enLastInsertType.Picture);

			}
		}

		private void mniInsertRect_Click(object sender, EventArgs e)
		{
			if (CanInsertObject())
			{
				fucoPublicationEditor.InsertRect();
				SetLastInsertType(enLastInsertType.Rectangle);

			}
		}

		private void mniInsertLine_Click(object sender, EventArgs e)
		{
			if (CanInsertObject())
			{
				fucoPublicationEditor.InsertLine();
				SetLastInsertType(enLastInsertType.Line);
			}
		}

		private void btnNewBook_Click(object sender, EventArgs e)
		{
			if (this.CanNewBook())
			{
				this.NewPublicationWizard();
			}
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
			if (CanShowPreview())
			{
				this.ShowPreview();
			}
		}


		private void btnPochlubSe_DropDownOpening(object sender, EventArgs e)
		{
			// Opening from the split button bolds the create item, the button's default action.
			mniCreatePublished.Font = GetBoldMenuItemFont();
		}

		private void pumPochlubSe_Opening(object sender, CancelEventArgs e)
		{
			// The create item reads "publish" or "update published" depending on whether the book
			// already has an AuthorGuid; show and delete need that AuthorGuid.
			mniCreatePublished.Enabled = CanPublish();
			if (!CanShowPublished())
			{
				mniCreatePublished.Text = Properties.Resources.frmMain_PublishBook;
			}
			else
			{
				mniCreatePublished.Text = Properties.Resources.frmMain_UpdatePublished;
			}
			mniShowPublished.Enabled = CanShowPublished();
			mniDeletePublished.Enabled = CanDeletePublished();
		}

		private void btnPochlubSe_ButtonClick(object sender, EventArgs e)
		{
			// The split button's plain click and the create item run the same path.
			CreatePublished();
		}

		private void mniCreatePublished_Click(object sender, EventArgs e)
		{
			CreatePublished();
		}

		/// <summary>
		/// Already-published books, or users who turned the wizard off, publish directly through
		/// DoPublishBook. Otherwise the wfmPochlubse dialog opens. If it returns true with "don't
		/// show again" ticked, the opt-out is saved so later calls skip the dialog.
		/// </summary>
		private void CreatePublished()
		{
			if (CanPublish())
			{
				if (CanShowPublished() || ApplicationConfig.DontShowPublishWizard)
				{
					Program.MainForm.DoPublishBook();
				}
				else
				{
					wfmPochlubse dlg = new wfmPochlubse();
					dlg.WindowOwner = Program.MainForm;
					if (dlg.ShowDialog() == true)
					{
						if (dlg.chkDontShowAgain.IsChecked == true)
						{
							ApplicationConfig.DontShowPublishWizard = true;
							ApplicationConfig.UpdateConfiguration();
						}
					}
				}
			}
		}

		private void mniShowPublished_Click(object sender, EventArgs e)
		{
			if (CanShowPublished())
			{
				// The configured published-books URL template is formatted with the publication's
				// AuthorGuid.
				string lUrl = string.Format(ApplicationConfig.Central_PublishedBooksUrl, fucoAlbumBrowser.CurrentPublication.AuthorGuid);
			
				WinFormsUtils.OpenUrl(lUrl);
			}
		}

		private void mniDeletePublished_Click(object sender, EventArgs e)
		{
			if (CanDeletePublished())
			{
				this.DoDeletePublishedBook();
			}
		}

		/// <summary>
		/// On success, the publication and its list entry and info panel are refreshed.
		/// </summary>
		public void DoDeletePublishedBook()
		{
			if (CallaViaUtilities.DeletePublishedBook(fucoAlbumBrowser.CurrentPublication.ID))
			{
				fucoAlbumBrowser.CurrentPublication.ReRead();
				fucoAlbumBrowser.ucoPublicationList.Invalidate(true);
				fucoAlbumBrowser.CheckActualizeInfoPanel();
			}
		}

		/// <summary>
		/// The editor is created if needed and loaded with the current publication before
		/// CallaViaUtilities.PublishBook runs, which takes no arguments. The publication is then
		/// reread and the list and info panel refreshed.
		/// </summary>
		public void DoPublishBook()
		{
			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;
			CallaViaUtilities.PublishBook();

			fucoAlbumBrowser.CurrentPublication.ReRead();
			fucoAlbumBrowser.ucoPublicationList.Invalidate(true);
			fucoAlbumBrowser.CheckActualizeInfoPanel();
		}

		private void mniAbout_Click(object sender, EventArgs e)
		{
			// The about box is modal over the main form and disposed afterwards.
			using (FormAbout lfrmAbout = new FormAbout())
			{
				lfrmAbout.ShowDialog(Program.MainForm);
			}
		}

		/// <summary>
		/// Menu item fonts act as style sources: bold comes from mniPicFindMissing and normal from
		/// mniPublish, so changing those items' fonts changes every marking.
		/// </summary>
		private Font GetBoldMenuItemFont()
		{
			return mniPicFindMissing.Font;
		}

		private Font GetNormalMenuItemFont()
		{
			return mniPublish.Font;
		}

		#endregion execute

		#region progress

		/// <summary>
		/// Shows the upload progress bars only while the upload worker runs in the background.
		/// </summary>
		internal void ShowUploadProgress()
		{
			if (Program.UploadWorker.Backgrounded)
			{
				if (fucoAlbumBrowser != null)
				{
					fucoAlbumBrowser.SetProgressVisible(true);
				}
				if (fucoPublicationEditor != null)
				{
					fucoPublicationEditor.SetProgressVisible(true);
				}
			}
		}

		/// <summary>
		/// When the upload ends, the progress bars are hidden, the background flag cleared and
		/// publication states reread.
		/// </summary>
		internal void UploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (fucoAlbumBrowser != null)
			{
				fucoAlbumBrowser.SetProgressVisible(false);
			}
			if (fucoPublicationEditor != null)
			{
				fucoPublicationEditor.SetProgressVisible(false);
			}

			Program.UploadWorker.Backgrounded = false;

			ReReadPublicationsState();
		}

		/// <summary>
		/// Forwards each upload progress report to every view that exists.
		/// </summary>
		internal void UploadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (fucoAlbumBrowser != null)
			{
				fucoAlbumBrowser.SetProgress(e);
			}
			if (fucoPublicationEditor != null)
			{
				fucoPublicationEditor.SetProgress(e);
			}
		}
		#endregion progress

		#region new and delete publication



		/// <summary>
		/// Runs the new-publication wizard and, on success, inserts the publication with its
		/// product's cheapest variant and the theme's designs. It then queues any chosen pictures,
		/// opens the browser focused on the new book, reports the copy result and finally switches
		/// to the editor.
		/// </summary>
		public void NewPublicationWizard()
		{
			this.CheckChanges();

			NewPublicationInfo lNewPub = frmNewPublication.NewPublicationWizard();
			// Repaints right away so the area the wizard covered is redrawn before the slower work
			// starts.
			this.Refresh();

			// A cancelled wizard yields null info, a null publication or a missing theme ID;
			// nothing is created then.
			if (lNewPub == null || lNewPub.Publication == null || lNewPub.Publication.TheID == null) // dialog canceled
			{
				return;
			}

			Product lProduct = lNewPub.Publication.Product;
			if (lProduct == null)
			{
				return;
			}

			ProductTheme lProductTheme = ProductTheme.ReadTheme(lProduct.ID, lNewPub.Publication.TheID.Value);
			if (lProductTheme == null)
			{
				return;
			}

			// Stays 0 when the wizard chose no pictures; it is only reported when there are some.
			OfflineImageCopied lCopiedResult = 0;

			Curtain.Show(this);
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						// Besides the wizard's choices, the insert takes the cheapest variant of
						// the product and the local language ID from configuration.
						DataPublication.GPublication.InsertPublication(lNewPub.Publication.ID, lNewPub.Publication.Name, lNewPub.Publication.PublicationType,
							lProduct.ID, lProduct.GetCheapestVariantID(), lProductTheme.ID, lProductTheme.DesignID, lProductTheme.CoverDesignID, lProductTheme.Resolution, ApplicationConfig.Read_Local_lngID()
							);
						lNewPub.Publication.ReRead();

						// The publication joins the global list before its pictures are queued and
						// before the browser focuses it.
						PublicationList.GPublicationList.Add(lNewPub.Publication);

						if (lNewPub.PictureFiles.Count > 0)
						{
							lCopiedResult = BusLa.ImageProcessing.ProcessNewInsertedImages((string[])lNewPub.PictureFiles.ToArray(typeof(string)), lNewPub.Publication.ID);
						}

						// reset to album screen
						this.ShowAlbumBrowser();

						fucoAlbumBrowser.ucoPublicationList.SetPublicationsSort();
						fucoAlbumBrowser.ucoPublicationList.FocusPublication(lNewPub.Publication.ID);

						// screen is ready to show pictures
						ShowInsertedImages(fucoAlbumBrowser.CurrentPublication);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
				finally
				{
					Curtain.Hide(250);
				}
			}

			// The copy report appears after the curtain is gone, so it is not hidden behind it.
			if (lNewPub.PictureFiles.Count > 0)
			{
				CallaViaUtilities.ShowCopiedInfo(lCopiedResult);
			}

			// finally, go to photo editor
			this.ShowPublicationEditor();
		}

		/// <summary>
		/// Wraps the rename wizard in BeginEdit. OK saves the name and ends the edit, anything else
		/// cancels it. An exception also cancels and is rethrown.
		/// </summary>
		public void RenamePublicationWizard(Publication aPublication)
		{
			aPublication.BeginEdit();
			try
			{
				if (frmCommonWizard.ShowDialog(typeof(frmPublicationRename), new List<Type>(new Type[] { typeof(Zendavio.Phobo.NewPublicationWizardControls.ucPublicationNameEditor) }), aPublication) == DialogResult.OK)
				{
					aPublication.UpdatePublicationName();
					aPublication.EndEdit();
				}
				else
				{
					aPublication.CancelEdit();
				}
			}
			catch 
			{
				aPublication.CancelEdit(); 
				throw;

			}
		}

		#endregion new and delete publication

		#region Navigate Editor

		/// <summary>
		/// Page navigation forwards straight to the editor; callers check the page predicates
		/// first.
		/// </summary>
		private void FirstPage()
		{
			fucoPublicationEditor.FirstPage();
		}

		private void PrevPage()
		{
			fucoPublicationEditor.PrevPage();
		}

		private void NextPage()
		{
			fucoPublicationEditor.NextPage();
		}

		private void LastPage()
		{
			fucoPublicationEditor.LastPage();
		}

		#endregion Navigate Editor

		/// <summary>
		/// If any selected picture is placed, a warning is shown and nothing is rotated. Otherwise
		/// all rotations run in one database transaction, the collection commits its changes and
		/// the visible views are invalidated.
		/// </summary>
		public void RotateImages(Publication aPublication, Collection<AlbumPicture> aImages, bool aCCW)
		{
			if (aPublication == null || aImages.Count == 0)
			{
				return;
			}
			foreach (AlbumPicture lImage in aImages)
			{
				if (lImage.IsPlaced)
				{
					MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_RotateImages_ErrPlaced, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
			DatabaseAccess.DBClient.Query.ExecuteInTransaction(() =>
				{
					foreach (AlbumPicture lImage in aImages)
					{
						lImage.Rotate(aCCW);
					}
				}
			);
			aPublication.AlbumPictures.CommitChanges();
			if (fucoPublicationEditor != null && fucoPublicationEditor.Visible)
			{
				fucoPublicationEditor.InvalidateAlbumPictures();
			}
			if (fucoAlbumBrowser != null && fucoAlbumBrowser.Visible)
			{
				fucoAlbumBrowser.InvalidateAlbumPictures();
			}
		}

		/// <summary>
		/// Uses the same placed-picture refusal as rotation. Deletions are batched between
		/// DisableUpdate and EnableUpdate, then the thumbnail progress is recomputed from
		/// RemainingCount.
		/// </summary>
		public void DeleteImages(Publication aPublication, Collection<AlbumPicture> aImages)
		{
			if (aPublication == null || aImages.Count == 0)
			{
				return;
			}
			foreach (AlbumPicture lImage in aImages)
			{
				if (lImage.IsPlaced)
				{
					MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_DeleteImages_ErrPlaced, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			aPublication.AlbumPictures.DisableUpdate();
			try
			{
				foreach (AlbumPicture lImage in aImages)
				{
					aPublication.AlbumPictures.DeleteImage(lImage);
				}

				this.ActualizePublicationPicturesView();
				if (fucoPublicationEditor != null && DataPublication.GPublication.PublicationID == fucoAlbumBrowser.CurrentPublication.ID)
				{
					fucoPublicationEditor.SetUnplacedPicturesSort();
				}
			}
			finally
			{
				aPublication.AlbumPictures.EnableUpdate();
			}
			ShowImageProcessingProgress(BusLa.ImageProcessing.RemainingCount());
		}

		/// <summary>
		/// Unlike rotate and delete, placed pictures may be duplicated. A read-only publication, a
		/// null publication or an empty selection returns silently.
		/// </summary>
		public void DuplicateImages(Publication aPublication, Collection<AlbumPicture> aImages)
		{
			if (aPublication == null || aPublication.ReadOnly || aImages.Count == 0)
			{
				return;
			}

			aPublication.AlbumPictures.DisableUpdate();
			try
			{
				foreach (AlbumPicture lImage in aImages)
				{
					aPublication.AlbumPictures.DuplicateImage(lImage);
				}

				this.ActualizePublicationPicturesView();
				if (fucoPublicationEditor != null && DataPublication.GPublication.PublicationID == fucoAlbumBrowser.CurrentPublication.ID)
				{
					fucoPublicationEditor.SetUnplacedPicturesSort();
				}
			}
			finally
			{
				aPublication.AlbumPictures.EnableUpdate();
			}
		}

		/// <summary>
		/// After confirmation, makes sure the editor exists and holds the current publication,
		/// repaints the form and lets the editor unplace every picture under a wait cursor.
		/// </summary>
		public void UnplaceAll()
		{
			this.CheckChanges();

			if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_UnplaceAll_Confirm, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;
			// Update and Invalidate repaint the area the confirmation box covered before the long
			// operation blocks the UI thread.
			this.Update();
			this.Invalidate(true);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				fucoPublicationEditor.UnplaceAll();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// When the editor is visible, only unplaced pictures are flowed; otherwise all pictures
		/// are. That choice is made before the editor may be created, and a freshly created editor
		/// is hidden.
		/// </summary>
		public void AutoFlow()
		{
			this.CheckChanges();

			if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_AutoFlow_Confirm, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			BindableListCollectionView lAlbumPictures;
			if (fucoPublicationEditor != null && fucoPublicationEditor.Visible)
			{
				lAlbumPictures = fucoAlbumBrowser.CurrentPublication.AlbumPictures.UnplacedPictures;
			}
			else
			{
				lAlbumPictures = fucoAlbumBrowser.CurrentPublication.AlbumPictures.AllPictures;
			}

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;
			this.Update();
			this.Invalidate(true);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				fucoPublicationEditor.PlaceAll(lAlbumPictures);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// When the change is not allowed because the publication is read-only, explains why,
		/// passing whether the state is Sent. Other refusals return silently.
		/// </summary>
		public void CheckChangeDesign()
		{
			if (!CanChangeDesign())
			{
				if (AlbumBrowserCurrentPublication() && fucoAlbumBrowser.CurrentPublication.ReadOnly)
				{
					CallaViaUtilities.ShowReadOnlyReason(fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Sent);
					return;
				}
			}
			else
			{
				ChangeDesign();
			}
		}

		/// <summary>
		/// Opens the design wizard with the editor already holding the publication; only when the
		/// wizard reports a change is the publication transformed.
		/// </summary>
		public void ChangeDesign()
		{
			this.CheckChanges();

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;

			if (frmPublicationDesign.ChangeDesignWizard(fucoAlbumBrowser.CurrentPublication))
			{
				this.Update();
				this.Invalidate(true);
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					fucoPublicationEditor.TransformPublication();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		public void CheckChangeFormat()
		{
			// The format check is gated by CanChangeDesign, whose conditions match
			// CanChangeFormat.
			if (!CanChangeDesign())
			{
				if (AlbumBrowserCurrentPublication() && fucoAlbumBrowser.CurrentPublication.ReadOnly)
				{
					CallaViaUtilities.ShowReadOnlyReason(fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Sent);
					return;
				}
			}
			else
			{
				ChangeFormat();
			}
		}

		/// <summary>
		/// Same flow as ChangeDesign, with the format wizard deciding whether the editor transforms
		/// the publication.
		/// </summary>
		public void ChangeFormat()
		{
			this.CheckChanges();

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;

			if (frmPublicationFormat.ChangeFormatWizard(fucoAlbumBrowser.CurrentPublication))
			{
				this.Update();
				this.Invalidate(true);
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					fucoPublicationEditor.TransformPublication();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		public void CheckChangeProduct()
		{
			if (!CanChangeProduct())
			{
				if (AlbumBrowserCurrentPublication() && fucoAlbumBrowser.CurrentPublication.ReadOnly)
				{
					CallaViaUtilities.ShowReadOnlyReason(fucoAlbumBrowser.CurrentPublication.State == enPublicationState.Sent);
					return;
				}
			}
			else
			{
				ChangeProduct();
			}
		}

		/// <summary>
		/// Same flow again, with the product wizard.
		/// </summary>
		public void ChangeProduct()
		{
			this.CheckChanges();

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;

			if (frmPublicationProduct.ChangeProductWizard(fucoAlbumBrowser.CurrentPublication))
			{
				this.Update();
				this.Invalidate(true);
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					fucoPublicationEditor.TransformPublication();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// The publication is captured before the dialog opens. An exception from the dialog is
		/// logged and shown as an error; only OK inserts the chosen files.
		/// </summary>
		public void InsertImages()
		{
			if (CanAddPicture())
			{
				Publication lPublication = fucoAlbumBrowser.CurrentPublication;
				DialogResult lDiagResult = DialogResult.None;
				try
				{
					lDiagResult = dlgOpenFile.ShowDialog(Program.MainForm);
				}
				catch (Exception lEx)
				{
					ApplicationLog.Log(lEx.Message);
					MessageBox.Show(Program.MainForm, string.Format(Properties.Resources.ucSelectPictures_CannotInsertFiles, lEx.Message), Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if (lDiagResult == DialogResult.OK)
				{
					InsertImages(lPublication, dlgOpenFile.FileNames);
				}
			}
		}

		/// <summary>
		/// Directory.GetFiles without a SearchOption reads only the chosen folder itself, not its
		/// subfolders, with the pattern "*.jpg".
		/// </summary>
		public void InsertImagesFolder()
		{
			if (CanAddPicture())
			{
				Publication lPublication = fucoAlbumBrowser.CurrentPublication;
				DialogResult lDiagResult = DialogResult.None;
				try
				{
					lDiagResult = dlgFolderBrowser.ShowDialog(Program.MainForm);
				}
				catch (Exception lEx)
				{
					ApplicationLog.Log(lEx.Message);
					MessageBox.Show(Program.MainForm, string.Format(Properties.Resources.ucSelectPictures_CannotOpenDir, lEx.Message), Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if (lDiagResult == DialogResult.OK)
				{
					InsertImages(lPublication, Directory.GetFiles(dlgFolderBrowser.SelectedPath, "*.jpg"));
				}
			}
		}

		/// <summary>
		/// Kept across calls, so wizard state gathered once is available on the next call; only
		/// PubID is updated each time.
		/// </summary>
		RajceInfo fRajceInfo;
		public void InsertImagesRajce()
		{
			if (CanAddPicture())
			{
				if (fRajceInfo == null)
				{
					fRajceInfo = new RajceInfo();
				}
				Publication lPublication = fucoAlbumBrowser.CurrentPublication;
				fRajceInfo.PubID = lPublication.ID;
				// A three-page wizard (login, album, pictures) fills fRajceInfo.
				DialogResult lDiagResult =
					frmCommonWizard.ShowDialog(typeof(frmWebGallery),
					new List<Type>(new Type[] { typeof(ucRajceLogin),
							typeof(ucRajceSelectAlbum),
							typeof(ucRajceSelectPictures)
							}),
					fRajceInfo
				);

				if (lDiagResult == DialogResult.OK)
				{
					SynchronizationContext lSyncContext = SynchronizationContext.Current;
					// Downloads run in a worker given the UI thread's context, shown through the
					// progress form.
					RajceDownloadWorker lWorker = new RajceDownloadWorker(fRajceInfo, false, lSyncContext);
					if (frmProgress.ShowProgress(Properties.Resources.frmMain_RajceDownload, lWorker, false, typeof(frmProgress)))
					{
						var lRajceInfo = lWorker.Result;
						// at this time, the album has already been copied to OfflineImage
					}
				}
			}
		}
		#region current imagelistview handling

		/// <summary>
		/// The browser's list wins when the browser is visible; otherwise the visible editor's
		/// list; null when neither is visible.
		/// </summary>
		[Browsable(false)]
		public RListView CurrentImageListView
		{
			get
			{
				if (this.fucoAlbumBrowser != null && this.fucoAlbumBrowser.Visible)
				{
					return fucoAlbumBrowser.ImageListView();
				}
				if (this.fucoPublicationEditor != null && this.fucoPublicationEditor.Visible)
				{
					return fucoPublicationEditor.ImageListView();
				}
				return null;
			}
		}

		public void OpenSelectedImage(RListView aListView)
		{
			OpenSelectedImageOrPath(aListView, false);
		}

		public void OpenSelectedPath(RListView aListView)
		{
			OpenSelectedImageOrPath(aListView, true);
		}

		/// <summary>
		/// Acts on the first selected picture only, opening either the file or its containing
		/// folder.
		/// </summary>
		private void OpenSelectedImageOrPath(RListView aListView, bool aOpenPath)
		{
			Collection<AlbumPicture> lAlbumPictures = CallaViaUtilities.GetSelectedPictures(aListView);
			if (lAlbumPictures.Count > 0)
			{
				if (aOpenPath)
				{
					WinFormsUtils.OpenPath(Path.GetDirectoryName(lAlbumPictures[0].FileName));
				}
				else
				{
					WinFormsUtils.OpenInDefaultProg(lAlbumPictures[0].FileName);
				}
			}
		}

		/// <summary>
		/// Does nothing for an unplaced picture. Otherwise it switches to the editor if needed and
		/// lets it show the picture.
		/// </summary>
		public void ShowInBook(AlbumPicture aPicture)
		{
			if (!aPicture.IsPlaced)
			{
				return;
			}
			if (fucoPublicationEditor == null || !fucoPublicationEditor.Visible)
			{
				this.ShowPublicationEditor();
			}
			fucoPublicationEditor.ShowPicture(aPicture);
		}

		/// <summary>
		/// Flushes changes, makes sure the editor holds the current publication, updates the
		/// toolbar and opens the full-screen preview on that editor.
		/// </summary>
		public void ShowPreview()
		{
			this.CheckChanges();

			if (fucoPublicationEditor == null)
			{
				CreatePublicationEditor();
			}
			fucoPublicationEditor.Publication = fucoAlbumBrowser.CurrentPublication;
			UpdateToolbar();
			frmPreview.ShowFullScreenPreview(fucoPublicationEditor);
		}

		/// <summary>
		/// Only acts on a missing picture. If a file now exists at the recorded path, the user
		/// chooses: Cancel stops, No queues the publication for a recheck, and Yes goes on to the
		/// file dialog. The chosen path is saved through ThreadDBClient and the publication is
		/// queued for a recheck.
		/// </summary>
		public void FindMissingPicture(AlbumPicture aPicture)
		{
			if (aPicture == null || aPicture.State != enOfflineImageState.Missing)
			{
				return;
			}

			if (File.Exists(aPicture.FileName))
			{
				DialogResult lDiagResult = MessageBox.Show(WinFormsUtils.MainForm, string.Format(Properties.Resources.frmMain_FindMissing_FindSelf, aPicture.FileName), Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				switch (lDiagResult)
				{
					case DialogResult.Cancel:
						return;
					case DialogResult.No:
						BusLa.ImageProcessing.AddPublicationToCheck(fucoAlbumBrowser.CurrentPublication.ID);
						return;
				}
			}

			OpenFileDialog lDialog = new OpenFileDialog();
			try
			{
				lDialog.Filter = Properties.Resources.frmMain_FindMissing_DialogFilter;
				lDialog.DefaultExt = "jpg";
				lDialog.Title = Properties.Resources.frmMain_FindMissing_DialogTitle;
				// The dialog starts at the old recorded path.
				lDialog.FileName = aPicture.FileName;
				try
				{
					if (lDialog.ShowDialog(Program.MainForm) != DialogResult.OK)
					{
						return;
					}
				}
				catch (Exception lEx)
				{
					ApplicationLog.Log(lEx.Message);
					MessageBox.Show(Program.MainForm, string.Format(Properties.Resources.frmMain_CannotOpenFile, lEx.Message), Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("UpdateOfflineImageFilename");
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicture.PicID);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("oimFileName", lDialog.FileName);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Execute();
				BusLa.ImageProcessing.AddPublicationToCheck(fucoAlbumBrowser.CurrentPublication.ID);
			}
			finally
			{
				// The dialog is created here and always disposed.
				if (lDialog != null) lDialog.Dispose();
			}
		}

		#endregion current imagelistview handling

		/// <summary>
		/// Clears the editor's undo history only when that history belongs to the given
		/// publication.
		/// </summary>
		public void CheckResetUndoBuffer(int aPubID)
		{
			if (fucoPublicationEditor != null)
			{
				if (fucoPublicationEditor.UndoBuffer.PubID == aPubID)
				{
					fucoPublicationEditor.UndoBuffer.Reset();
				}
			}
		}

		/// <summary>
		/// Rereads states for every publication, repaints the visible list and drops the editor's
		/// undo history when its publication vanished or became read-only.
		/// </summary>
		public void ReReadPublicationsState()
		{
			PublicationList.GPublicationList.ReReadState();
			if (fucoAlbumBrowser != null && fucoAlbumBrowser.Visible)
			{
				fucoAlbumBrowser.ucoPublicationList.Invalidate(true);
			}

			if (fucoPublicationEditor != null)
			{
				Publication lPublication = PublicationList.GPublicationList.FindByID(fucoPublicationEditor.UndoBuffer.PubID);
				if (lPublication == null || lPublication.ReadOnly)
				{
					fucoPublicationEditor.UndoBuffer.Reset();
				}
			}
		}

		/// <summary>
		/// Flushes editor changes first. Exits already started by the application skip every
		/// prompt. Otherwise the user must confirm, with No as the default, both closing during a
		/// background upload and closing with ordered publications pending; declining either
		/// cancels the close.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			CheckChanges();

			if (e.CloseReason == CloseReason.ApplicationExitCall)
			{
				// bubling close from previous form closing
				return;
			}

			if (Program.UploadWorker != null && Program.UploadWorker.Backgrounded)
			{
				if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_ClosingWarning, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}

			int[] lOrderedPublications = DatabaseAccess.GetOrderedPublications();
			if (lOrderedPublications.Length > 0)
			{
				if (MessageBox.Show(Program.MainForm, Properties.Resources.frmMain_ClosingWarningOrderedPublications, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Each time the window is activated, the current publication is queued for a thumbnail
		/// check.
		/// </summary>
		private void frmMain_Activated(object sender, EventArgs e)
		{
			if (CanCheckPublicationThumbs())
			{
				BusLa.ImageProcessing.AddPublicationToCheck(fucoAlbumBrowser.CurrentPublication.ID);
			}
		}

		/// <summary>
		/// Flips the global debug flag, rereads the debug info for the current publication when one
		/// exists, and repaints the whole form.
		/// </summary>
		public void ToggleDebugInfo()
		{
			ApplicationConfig.gShowDebugInfo = !ApplicationConfig.gShowDebugInfo;
			// The album browser may not exist, because the hotkey registered for this has no
			// guard.
			if (fucoAlbumBrowser != null && fucoAlbumBrowser.CurrentPublication != null)
			{
				fucoAlbumBrowser.ucoAlbumPictureList.DebugReadPublicationInfo(fucoAlbumBrowser.CurrentPublication.ID);
			}
			this.Invalidate(true);
		}

		/// <summary>
		/// Set in EndInit from the form's AutoScaleFactor at that point.
		/// </summary>
		public static System.Drawing.SizeF OriginalAutoScaleFactor { get; set; }

		#region ISupportInitialize Members

		/// <summary>
		/// Intentionally empty; only EndInit does work.
		/// </summary>
		public void BeginInit()
		{
			// no design time border resizing.
		}

		public void EndInit()
		{
			OriginalAutoScaleFactor = this.AutoScaleFactor;
		}

		#endregion

		#region IWindowOwner Members

		/// <summary>
		/// Lets WPF dialogs use this form as their owner, as CreatePublished does by assigning it
		/// to wfmPochlubse.WindowOwner.
		/// </summary>
		IntPtr IWindowOwner.Handle
		{
			get { return Handle; }
		}

		System.Windows.Rect IWindowOwner.Bounds
		{
			// Converts the WinForms Bounds rectangle into a WPF Rect.
			get { return DesignerWPFUtils.ToRect(Bounds); }
		}

		#endregion
	}
}
