namespace Zendavio.Phobo
{
	partial class frmMain
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.dlgFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.pumBook = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniNewBook = new System.Windows.Forms.ToolStripMenuItem();
			this.mniEditBook = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertPictures = new System.Windows.Forms.ToolStripMenuItem();
			this.pumInsertPicture = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniInsertPictureFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertRajce = new System.Windows.Forms.ToolStripMenuItem();
			this.mniRenameBook = new System.Windows.Forms.ToolStripMenuItem();
			this.mniShowBookInfopanel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mniPublish = new System.Windows.Forms.ToolStripMenuItem();
			this.pumPochlubSe = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniCreatePublished = new System.Windows.Forms.ToolStripMenuItem();
			this.mniShowPublished = new System.Windows.Forms.ToolStripMenuItem();
			this.mniDeletePublished = new System.Windows.Forms.ToolStripMenuItem();
			this.btnPochlubSe = new global::RToolStripSplitButton();
			this.mniOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mniAutoFlow = new System.Windows.Forms.ToolStripMenuItem();
			this.mniUnplaceAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mniChangeProduct = new System.Windows.Forms.ToolStripMenuItem();
			this.mniChangeFormat = new System.Windows.Forms.ToolStripMenuItem();
			this.mniChangeDesign = new System.Windows.Forms.ToolStripMenuItem();
			this.mniSetMainVariant = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.mniCancelOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.mniReOpenPublication = new System.Windows.Forms.ToolStripMenuItem();
			this.mniDeleteBook = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.mniFindMissing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mniShowPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.mniExit = new System.Windows.Forms.ToolStripMenuItem();
			this.btnInsertPictures = new global::RToolStripSplitButton();
			this.pumPicture = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniPicFindMissing = new System.Windows.Forms.ToolStripMenuItem();
			this.mniFindMissing2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPicOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPicOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mniPicRotateCW = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPicRotateCCW = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.mniPicDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPicDuplicate = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPicShowInBook = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mniPicProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.tlbMainMenu = new System.Windows.Forms.MenuStrip();
			this.btnEditBack = new global::RToolStripButton();
			this.mniBook = new RToolStripMenuItem();
			this.mniPhotos = new RToolStripMenuItem();
			this.mniEditor = new RToolStripMenuItem();
			this.pumEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mniRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.mniSepUndo = new System.Windows.Forms.ToolStripSeparator();
			this.mniInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.pumInsert = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniInsertText = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertRectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.mniInsertLine = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.mniLeftTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.mniRightTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mniFirst = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPrev = new System.Windows.Forms.ToolStripMenuItem();
			this.mniNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mniLast = new System.Windows.Forms.ToolStripMenuItem();
			this.mniSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mniPublicationsList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mniZoom2Fit = new System.Windows.Forms.ToolStripMenuItem();
			this.mniZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.mniZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.mniSepLockBackground = new System.Windows.Forms.ToolStripSeparator();
			this.mniLockBackground = new System.Windows.Forms.ToolStripMenuItem();
			this.mniStudio = new RToolStripMenuItem();
			this.pumStudio = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mniDesigns = new System.Windows.Forms.ToolStripMenuItem();
			this.mniCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.mniSyncPublications = new System.Windows.Forms.ToolStripMenuItem();
			this.mniPublicationUpload = new System.Windows.Forms.ToolStripMenuItem();
			this.btnNewBook = new global::RToolStripButton();
			this.btnPreview = new global::RToolStripButton();
			this.btnOrder = new global::RToolStripSplitButton();
			this.pumOrder = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniStudioOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.mniWebOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.mniHelp = new RToolStripMenuItem();
			this.mniAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.tspSeparatorHelp = new global::RToolStripSeparator();
			this.btnInsert = new global::RToolStripSplitButton();
			this.utlREndInitInvoker = new Zendavio.Controls.REndInitInvoker();
			this.pumBook.SuspendLayout();
			this.pumInsertPicture.SuspendLayout();
			this.pumPochlubSe.SuspendLayout();
			this.pumPicture.SuspendLayout();
			this.tlbMainMenu.SuspendLayout();
			this.pumEditor.SuspendLayout();
			this.pumInsert.SuspendLayout();
			this.pumStudio.SuspendLayout();
			this.pumOrder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.utlREndInitInvoker)).BeginInit();
			this.SuspendLayout();
			// 
			// dlgFolderBrowser
			// 
			resources.ApplyResources(this.dlgFolderBrowser, "dlgFolderBrowser");
			this.dlgFolderBrowser.ShowNewFolderButton = false;
			// 
			// dlgOpenFile
			// 
			this.dlgOpenFile.DefaultExt = "jpg";
			resources.ApplyResources(this.dlgOpenFile, "dlgOpenFile");
			this.dlgOpenFile.Multiselect = true;
			// 
			// pumBook
			// 
			this.pumBook.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniNewBook,
			this.mniEditBook,
			this.mniInsertPictures,
			this.mniRenameBook,
			this.mniShowBookInfopanel,
			this.toolStripSeparator1,
			this.mniPublish,
			this.mniOrder,
			this.toolStripSeparator2,
			this.mniAutoFlow,
			this.mniUnplaceAll,
			this.toolStripSeparator7,
			this.mniChangeProduct,
			this.mniChangeFormat,
			this.mniChangeDesign,
			this.mniSetMainVariant,
			this.toolStripSeparator12,
			this.mniCancelOrder,
			this.mniReOpenPublication,
			this.mniDeleteBook,
			this.toolStripSeparator10,
			this.mniFindMissing,
			this.toolStripSeparator4,
			this.mniShowPreview,
			this.toolStripSeparator11,
			this.mniExit});
			this.pumBook.Name = "contextMenuStrip1";
			resources.ApplyResources(this.pumBook, "pumBook");
			this.pumBook.Opening += new System.ComponentModel.CancelEventHandler(this.pumBook_Opening);
			// 
			// mniNewBook
			// 
			this.mniNewBook.Image = global::Zendavio.Phobo.Properties.Resources.new_book;
			resources.ApplyResources(this.mniNewBook, "mniNewBook");
			this.mniNewBook.Name = "mniNewBook";
			this.mniNewBook.Click += new System.EventHandler(this.mniNewBook_Click);
			// 
			// mniEditBook
			// 
			this.mniEditBook.Image = global::Zendavio.Phobo.Properties.Resources.edit_book;
			resources.ApplyResources(this.mniEditBook, "mniEditBook");
			this.mniEditBook.Name = "mniEditBook";
			this.mniEditBook.Click += new System.EventHandler(this.mniEditBook_Click);
			// 
			// mniInsertPictures
			// 
			this.mniInsertPictures.DropDown = this.pumInsertPicture;
			this.mniInsertPictures.Image = global::Zendavio.Phobo.Properties.Resources.designs;
			resources.ApplyResources(this.mniInsertPictures, "mniInsertPictures");
			this.mniInsertPictures.Name = "mniInsertPictures";
			// 
			// pumInsertPicture
			// 
			this.pumInsertPicture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniInsertPictureFile,
			this.mniInsertFolder,
			this.mniInsertRajce});
			this.pumInsertPicture.Name = "pumInsertPicture";
			this.pumInsertPicture.OwnerItem = this.btnInsertPictures;
			resources.ApplyResources(this.pumInsertPicture, "pumInsertPicture");
			this.pumInsertPicture.Opening += new System.ComponentModel.CancelEventHandler(this.pumInsertPicture_Opening);
			// 
			// mniInsertPictureFile
			// 
			resources.ApplyResources(this.mniInsertPictureFile, "mniInsertPictureFile");
			this.mniInsertPictureFile.Image = global::Zendavio.Phobo.Properties.Resources.designs;
			this.mniInsertPictureFile.Name = "mniInsertPictureFile";
			this.mniInsertPictureFile.Click += new System.EventHandler(this.mniInsertPictureFile_Click);
			// 
			// mniInsertFolder
			// 
			this.mniInsertFolder.Image = global::Zendavio.Phobo.Properties.Resources.button_insertDir;
			resources.ApplyResources(this.mniInsertFolder, "mniInsertFolder");
			this.mniInsertFolder.Name = "mniInsertFolder";
			this.mniInsertFolder.Click += new System.EventHandler(this.mniInsertFolder_Click);
			// 
			// mniInsertRajce
			// 
			this.mniInsertRajce.Image = global::Zendavio.Phobo.Properties.Resources.rajcenet;
			resources.ApplyResources(this.mniInsertRajce, "mniInsertRajce");
			this.mniInsertRajce.Name = "mniInsertRajce";
			this.mniInsertRajce.Click += new System.EventHandler(this.mniInsertRajce_Click);
			// 
			// mniRenameBook
			// 
			this.mniRenameBook.Name = "mniRenameBook";
			resources.ApplyResources(this.mniRenameBook, "mniRenameBook");
			this.mniRenameBook.Click += new System.EventHandler(this.mniRenameBook_Click);
			// 
			// mniShowBookInfopanel
			// 
			this.mniShowBookInfopanel.Name = "mniShowBookInfopanel";
			resources.ApplyResources(this.mniShowBookInfopanel, "mniShowBookInfopanel");
			this.mniShowBookInfopanel.Click += new System.EventHandler(this.mniShowBookInfopanel_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// mniPublish
			// 
			this.mniPublish.DropDown = this.pumPochlubSe;
			this.mniPublish.Image = global::Zendavio.Phobo.Properties.Resources.pochlubse;
			resources.ApplyResources(this.mniPublish, "mniPublish");
			this.mniPublish.Name = "mniPublish";
			// 
			// pumPochlubSe
			// 
			this.pumPochlubSe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniCreatePublished,
			this.mniShowPublished,
			this.mniDeletePublished});
			this.pumPochlubSe.Name = "pumPochlubSe";
			this.pumPochlubSe.OwnerItem = this.mniPublish;
			resources.ApplyResources(this.pumPochlubSe, "pumPochlubSe");
			this.pumPochlubSe.Opening += new System.ComponentModel.CancelEventHandler(this.pumPochlubSe_Opening);
			// 
			// mniCreatePublished
			// 
			this.mniCreatePublished.Name = "mniCreatePublished";
			resources.ApplyResources(this.mniCreatePublished, "mniCreatePublished");
			this.mniCreatePublished.Click += new System.EventHandler(this.mniCreatePublished_Click);
			// 
			// mniShowPublished
			// 
			this.mniShowPublished.Name = "mniShowPublished";
			resources.ApplyResources(this.mniShowPublished, "mniShowPublished");
			this.mniShowPublished.Click += new System.EventHandler(this.mniShowPublished_Click);
			// 
			// mniDeletePublished
			// 
			this.mniDeletePublished.Name = "mniDeletePublished";
			resources.ApplyResources(this.mniDeletePublished, "mniDeletePublished");
			this.mniDeletePublished.Click += new System.EventHandler(this.mniDeletePublished_Click);
			// 
			// btnPochlubSe
			// 
			this.btnPochlubSe.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.btnPochlubSe.DropDown = this.pumPochlubSe;
			this.btnPochlubSe.Image = global::Zendavio.Phobo.Properties.Resources.pochlubse;
			resources.ApplyResources(this.btnPochlubSe, "btnPochlubSe");
			this.btnPochlubSe.LocationOffset = new System.Drawing.Point(0, 0);
			this.btnPochlubSe.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnPochlubSe.Name = "btnPochlubSe";
			this.btnPochlubSe.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.btnPochlubSe.ButtonClick += new System.EventHandler(this.btnPochlubSe_ButtonClick);
			this.btnPochlubSe.DropDownOpening += new System.EventHandler(this.btnPochlubSe_DropDownOpening);
			// 
			// mniOrder
			// 
			this.mniOrder.Image = global::Zendavio.Phobo.Properties.Resources.order_4menu;
			resources.ApplyResources(this.mniOrder, "mniOrder");
			this.mniOrder.Name = "mniOrder";
			this.mniOrder.Click += new System.EventHandler(this.mniOrder_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// mniAutoFlow
			// 
			this.mniAutoFlow.Image = global::Zendavio.Phobo.Properties.Resources.fillBook;
			resources.ApplyResources(this.mniAutoFlow, "mniAutoFlow");
			this.mniAutoFlow.Name = "mniAutoFlow";
			this.mniAutoFlow.Click += new System.EventHandler(this.mniAutoFlow_Click);
			// 
			// mniUnplaceAll
			// 
			this.mniUnplaceAll.Image = global::Zendavio.Phobo.Properties.Resources.emptyBook;
			resources.ApplyResources(this.mniUnplaceAll, "mniUnplaceAll");
			this.mniUnplaceAll.Name = "mniUnplaceAll";
			this.mniUnplaceAll.Click += new System.EventHandler(this.mniUnplaceAll_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// mniChangeProduct
			// 
			this.mniChangeProduct.Name = "mniChangeProduct";
			resources.ApplyResources(this.mniChangeProduct, "mniChangeProduct");
			this.mniChangeProduct.Click += new System.EventHandler(this.mniChangeProduct_Click);
			// 
			// mniChangeFormat
			// 
			this.mniChangeFormat.Name = "mniChangeFormat";
			resources.ApplyResources(this.mniChangeFormat, "mniChangeFormat");
			this.mniChangeFormat.Click += new System.EventHandler(this.mniChangeFormat_Click);
			// 
			// mniChangeDesign
			// 
			this.mniChangeDesign.Name = "mniChangeDesign";
			resources.ApplyResources(this.mniChangeDesign, "mniChangeDesign");
			this.mniChangeDesign.Click += new System.EventHandler(this.mniChangeDesign_Click);
			// 
			// mniSetMainVariant
			// 
			this.mniSetMainVariant.Name = "mniSetMainVariant";
			resources.ApplyResources(this.mniSetMainVariant, "mniSetMainVariant");
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
			// 
			// mniCancelOrder
			// 
			this.mniCancelOrder.Name = "mniCancelOrder";
			resources.ApplyResources(this.mniCancelOrder, "mniCancelOrder");
			this.mniCancelOrder.Click += new System.EventHandler(this.mniCancel_Click);
			// 
			// mniReOpenPublication
			// 
			this.mniReOpenPublication.Name = "mniReOpenPublication";
			resources.ApplyResources(this.mniReOpenPublication, "mniReOpenPublication");
			this.mniReOpenPublication.Click += new System.EventHandler(this.mniReOpenPublication_Click);
			// 
			// mniDeleteBook
			// 
			this.mniDeleteBook.Name = "mniDeleteBook";
			resources.ApplyResources(this.mniDeleteBook, "mniDeleteBook");
			this.mniDeleteBook.Click += new System.EventHandler(this.mniDeleteBook_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
			// 
			// mniFindMissing
			// 
			this.mniFindMissing.Name = "mniFindMissing";
			resources.ApplyResources(this.mniFindMissing, "mniFindMissing");
			this.mniFindMissing.Click += new System.EventHandler(this.mniFindMissing_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// mniShowPreview
			// 
			this.mniShowPreview.Image = global::Zendavio.Phobo.Properties.Resources.preview_4menu;
			resources.ApplyResources(this.mniShowPreview, "mniShowPreview");
			this.mniShowPreview.Name = "mniShowPreview";
			this.mniShowPreview.Click += new System.EventHandler(this.mniShowPreview_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			// 
			// mniExit
			// 
			this.mniExit.Name = "mniExit";
			resources.ApplyResources(this.mniExit, "mniExit");
			this.mniExit.Click += new System.EventHandler(this.mniExit_Click);
			// 
			// btnInsertPictures
			// 
			this.btnInsertPictures.DropDown = this.pumInsertPicture;
			this.btnInsertPictures.Image = global::Zendavio.Phobo.Properties.Resources.designs;
			resources.ApplyResources(this.btnInsertPictures, "btnInsertPictures");
			this.btnInsertPictures.LocationOffset = new System.Drawing.Point(0, 0);
			this.btnInsertPictures.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnInsertPictures.Name = "btnInsertPictures";
			this.btnInsertPictures.Padding = new System.Windows.Forms.Padding(2, 0, 6, 0);
			this.btnInsertPictures.ButtonClick += new System.EventHandler(this.btnInsertPictures_Click);
			this.btnInsertPictures.DropDownOpening += new System.EventHandler(this.btnInsertPictures_DropDownOpening);
			// 
			// pumPicture
			// 
			this.pumPicture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniPicFindMissing,
			this.mniFindMissing2,
			this.mniPicOpen,
			this.mniPicOpenFolder,
			this.toolStripSeparator6,
			this.mniPicRotateCW,
			this.mniPicRotateCCW,
			this.toolStripSeparator8,
			this.mniPicDelete,
			this.mniPicDuplicate,
			this.mniPicShowInBook,
			this.toolStripSeparator9,
			this.mniPicProperties});
			this.pumPicture.Name = "pumPicture";
			resources.ApplyResources(this.pumPicture, "pumPicture");
			this.pumPicture.Opening += new System.ComponentModel.CancelEventHandler(this.pumPicture_Opening);
			// 
			// mniPicFindMissing
			// 
			resources.ApplyResources(this.mniPicFindMissing, "mniPicFindMissing");
			this.mniPicFindMissing.Name = "mniPicFindMissing";
			this.mniPicFindMissing.Click += new System.EventHandler(this.mniPicFindMissing_Click);
			// 
			// mniFindMissing2
			// 
			resources.ApplyResources(this.mniFindMissing2, "mniFindMissing2");
			this.mniFindMissing2.Name = "mniFindMissing2";
			this.mniFindMissing2.Click += new System.EventHandler(this.mniFindMissing2_Click);
			// 
			// mniPicOpen
			// 
			this.mniPicOpen.Name = "mniPicOpen";
			resources.ApplyResources(this.mniPicOpen, "mniPicOpen");
			this.mniPicOpen.Click += new System.EventHandler(this.mniPicOpen_Click);
			// 
			// mniPicOpenFolder
			// 
			this.mniPicOpenFolder.Name = "mniPicOpenFolder";
			resources.ApplyResources(this.mniPicOpenFolder, "mniPicOpenFolder");
			this.mniPicOpenFolder.Click += new System.EventHandler(this.mniPicOpenFolder_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// mniPicRotateCW
			// 
			this.mniPicRotateCW.Name = "mniPicRotateCW";
			resources.ApplyResources(this.mniPicRotateCW, "mniPicRotateCW");
			this.mniPicRotateCW.Click += new System.EventHandler(this.mniPicRotateCW_Click);
			// 
			// mniPicRotateCCW
			// 
			this.mniPicRotateCCW.Name = "mniPicRotateCCW";
			resources.ApplyResources(this.mniPicRotateCCW, "mniPicRotateCCW");
			this.mniPicRotateCCW.Click += new System.EventHandler(this.mniPicRotateCCW_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// mniPicDelete
			// 
			this.mniPicDelete.Name = "mniPicDelete";
			resources.ApplyResources(this.mniPicDelete, "mniPicDelete");
			this.mniPicDelete.Click += new System.EventHandler(this.mniPicDelete_Click);
			// 
			// mniPicDuplicate
			// 
			this.mniPicDuplicate.Name = "mniPicDuplicate";
			resources.ApplyResources(this.mniPicDuplicate, "mniPicDuplicate");
			this.mniPicDuplicate.Click += new System.EventHandler(this.mniPicDuplicate_Click);
			// 
			// mniPicShowInBook
			// 
			this.mniPicShowInBook.Name = "mniPicShowInBook";
			resources.ApplyResources(this.mniPicShowInBook, "mniPicShowInBook");
			this.mniPicShowInBook.Click += new System.EventHandler(this.mniPicShowInBook_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// mniPicProperties
			// 
			this.mniPicProperties.Name = "mniPicProperties";
			resources.ApplyResources(this.mniPicProperties, "mniPicProperties");
			this.mniPicProperties.Click += new System.EventHandler(this.mniPicProperties_Click);
			// 
			// tlbMainMenu
			// 
			resources.ApplyResources(this.tlbMainMenu, "tlbMainMenu");
			this.tlbMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnEditBack,
			this.mniBook,
			this.mniPhotos,
			this.mniEditor,
			this.mniStudio,
			this.btnNewBook,
			this.btnInsertPictures,
			this.btnPreview,
			this.btnOrder,
			this.mniHelp,
			this.tspSeparatorHelp,
			this.btnInsert,
			this.btnPochlubSe});
			this.tlbMainMenu.Name = "tlbMainMenu";
			// 
			// btnEditBack
			// 
			this.btnEditBack.Image = global::Zendavio.Phobo.Properties.Resources.mainBar_bookEdit;
			resources.ApplyResources(this.btnEditBack, "btnEditBack");
			this.btnEditBack.ImageHot = global::Zendavio.Phobo.Properties.Resources.mainBar_bookEdit_hover;
			this.btnEditBack.ImagePressed = global::Zendavio.Phobo.Properties.Resources.mainBar_bookEdit_down;
			this.btnEditBack.Margin = new System.Windows.Forms.Padding(0, 1, 30, 0);
			this.btnEditBack.Name = "btnEditBack";
			this.btnEditBack.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.btnEditBack.ShowBorder = false;
			this.btnEditBack.Click += new System.EventHandler(this.btnEditBack_Click);
			// 
			// mniBook
			// 
			this.mniBook.LocationOffset = new System.Drawing.Point(0, 0);
			this.mniBook.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.mniBook.Name = "mniBook";
			this.mniBook.Padding = new System.Windows.Forms.Padding(4, 0, 14, 0);
			resources.ApplyResources(this.mniBook, "mniBook");
			// 
			// mniPhotos
			// 
			this.mniPhotos.LocationOffset = new System.Drawing.Point(0, 0);
			this.mniPhotos.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.mniPhotos.Name = "mniPhotos";
			this.mniPhotos.Padding = new System.Windows.Forms.Padding(4, 0, 15, 0);
			resources.ApplyResources(this.mniPhotos, "mniPhotos");
			// 
			// mniEditor
			// 
			this.mniEditor.DropDown = this.pumEditor;
			this.mniEditor.LocationOffset = new System.Drawing.Point(0, 0);
			this.mniEditor.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.mniEditor.Name = "mniEditor";
			this.mniEditor.Padding = new System.Windows.Forms.Padding(4, 0, 14, 0);
			resources.ApplyResources(this.mniEditor, "mniEditor");
			// 
			// pumEditor
			// 
			this.pumEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniUndo,
			this.mniRedo,
			this.mniSepUndo,
			this.mniInsert,
			this.toolStripSeparator13,
			this.mniLeftTemplate,
			this.mniRightTemplate,
			this.toolStripSeparator5,
			this.mniFirst,
			this.mniPrev,
			this.mniNext,
			this.mniLast,
			this.mniSeparator,
			this.mniPublicationsList,
			this.toolStripSeparator3,
			this.mniZoom2Fit,
			this.mniZoomIn,
			this.mniZoomOut,
			this.mniSepLockBackground,
			this.mniLockBackground});
			this.pumEditor.Name = "pumEditor";
			this.pumEditor.OwnerItem = this.mniEditor;
			resources.ApplyResources(this.pumEditor, "pumEditor");
			this.pumEditor.Opening += new System.ComponentModel.CancelEventHandler(this.pumEditor_Opening);
			// 
			// mniUndo
			// 
			resources.ApplyResources(this.mniUndo, "mniUndo");
			this.mniUndo.Name = "mniUndo";
			this.mniUndo.Click += new System.EventHandler(this.mniUndo_Click);
			// 
			// mniRedo
			// 
			this.mniRedo.Name = "mniRedo";
			resources.ApplyResources(this.mniRedo, "mniRedo");
			this.mniRedo.Click += new System.EventHandler(this.mniRedo_Click);
			// 
			// mniSepUndo
			// 
			this.mniSepUndo.Name = "mniSepUndo";
			resources.ApplyResources(this.mniSepUndo, "mniSepUndo");
			// 
			// mniInsert
			// 
			this.mniInsert.DropDown = this.pumInsert;
			this.mniInsert.Name = "mniInsert";
			resources.ApplyResources(this.mniInsert, "mniInsert");
			// 
			// pumInsert
			// 
			this.pumInsert.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniInsertText,
			this.mniInsertPicture,
			this.mniInsertRectangle,
			this.mniInsertLine});
			this.pumInsert.Name = "pumInsert";
			this.pumInsert.OwnerItem = this.btnInsert;
			resources.ApplyResources(this.pumInsert, "pumInsert");
			// 
			// mniInsertText
			// 
			this.mniInsertText.Image = global::Zendavio.Phobo.Properties.Resources.insertTxt;
			resources.ApplyResources(this.mniInsertText, "mniInsertText");
			this.mniInsertText.Name = "mniInsertText";
			this.mniInsertText.Click += new System.EventHandler(this.mniInsertText_Click);
			// 
			// mniInsertPicture
			// 
			this.mniInsertPicture.Image = global::Zendavio.Phobo.Properties.Resources.insertImg;
			resources.ApplyResources(this.mniInsertPicture, "mniInsertPicture");
			this.mniInsertPicture.Name = "mniInsertPicture";
			this.mniInsertPicture.Click += new System.EventHandler(this.mniInsertPicture_Click);
			// 
			// mniInsertRectangle
			// 
			this.mniInsertRectangle.Image = global::Zendavio.Phobo.Properties.Resources.insertRect;
			resources.ApplyResources(this.mniInsertRectangle, "mniInsertRectangle");
			this.mniInsertRectangle.Name = "mniInsertRectangle";
			this.mniInsertRectangle.Click += new System.EventHandler(this.mniInsertRect_Click);
			// 
			// mniInsertLine
			// 
			this.mniInsertLine.Image = global::Zendavio.Phobo.Properties.Resources.insertLine;
			resources.ApplyResources(this.mniInsertLine, "mniInsertLine");
			this.mniInsertLine.Name = "mniInsertLine";
			this.mniInsertLine.Click += new System.EventHandler(this.mniInsertLine_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
			// 
			// mniLeftTemplate
			// 
			this.mniLeftTemplate.Name = "mniLeftTemplate";
			resources.ApplyResources(this.mniLeftTemplate, "mniLeftTemplate");
			this.mniLeftTemplate.Click += new System.EventHandler(this.mniLeftTemplate_Click);
			// 
			// mniRightTemplate
			// 
			this.mniRightTemplate.Name = "mniRightTemplate";
			resources.ApplyResources(this.mniRightTemplate, "mniRightTemplate");
			this.mniRightTemplate.Click += new System.EventHandler(this.mniRightTemplate_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// mniFirst
			// 
			this.mniFirst.Name = "mniFirst";
			resources.ApplyResources(this.mniFirst, "mniFirst");
			this.mniFirst.Click += new System.EventHandler(this.mniFirst_Click);
			// 
			// mniPrev
			// 
			this.mniPrev.Name = "mniPrev";
			resources.ApplyResources(this.mniPrev, "mniPrev");
			this.mniPrev.Click += new System.EventHandler(this.mniPrev_Click);
			// 
			// mniNext
			// 
			this.mniNext.Name = "mniNext";
			resources.ApplyResources(this.mniNext, "mniNext");
			this.mniNext.Click += new System.EventHandler(this.mniNext_Click);
			// 
			// mniLast
			// 
			this.mniLast.Name = "mniLast";
			resources.ApplyResources(this.mniLast, "mniLast");
			this.mniLast.Click += new System.EventHandler(this.mniLast_Click);
			// 
			// mniSeparator
			// 
			this.mniSeparator.Name = "mniSeparator";
			resources.ApplyResources(this.mniSeparator, "mniSeparator");
			// 
			// mniPublicationsList
			// 
			this.mniPublicationsList.Name = "mniPublicationsList";
			resources.ApplyResources(this.mniPublicationsList, "mniPublicationsList");
			this.mniPublicationsList.Click += new System.EventHandler(this.mniPublicationsList_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// mniZoom2Fit
			// 
			this.mniZoom2Fit.Name = "mniZoom2Fit";
			resources.ApplyResources(this.mniZoom2Fit, "mniZoom2Fit");
			this.mniZoom2Fit.Click += new System.EventHandler(this.mniZoom2Fit_Click);
			// 
			// mniZoomIn
			// 
			this.mniZoomIn.Name = "mniZoomIn";
			resources.ApplyResources(this.mniZoomIn, "mniZoomIn");
			this.mniZoomIn.Click += new System.EventHandler(this.mniZoomIn_Click);
			// 
			// mniZoomOut
			// 
			this.mniZoomOut.Name = "mniZoomOut";
			resources.ApplyResources(this.mniZoomOut, "mniZoomOut");
			this.mniZoomOut.Click += new System.EventHandler(this.mniZoomOut_Click);
			// 
			// mniSepLockBackground
			// 
			this.mniSepLockBackground.Name = "mniSepLockBackground";
			resources.ApplyResources(this.mniSepLockBackground, "mniSepLockBackground");
			// 
			// mniLockBackground
			// 
			this.mniLockBackground.Name = "mniLockBackground";
			resources.ApplyResources(this.mniLockBackground, "mniLockBackground");
			this.mniLockBackground.Click += new System.EventHandler(this.mniLockBackground_Click);
			// 
			// mniStudio
			// 
			this.mniStudio.DropDown = this.pumStudio;
			this.mniStudio.LocationOffset = new System.Drawing.Point(0, 0);
			this.mniStudio.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.mniStudio.Name = "mniStudio";
			this.mniStudio.Padding = new System.Windows.Forms.Padding(4, 0, 14, 0);
			resources.ApplyResources(this.mniStudio, "mniStudio");
			// 
			// pumStudio
			// 
			this.pumStudio.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniOptions,
			this.mniDesigns,
			this.mniCheckForUpdates,
			this.mniSyncPublications,
			this.mniPublicationUpload});
			this.pumStudio.Name = "pumStudio";
			this.pumStudio.OwnerItem = this.mniStudio;
			resources.ApplyResources(this.pumStudio, "pumStudio");
			this.pumStudio.Opening += new System.ComponentModel.CancelEventHandler(this.pumStudio_Opening);
			// 
			// mniOptions
			// 
			this.mniOptions.Name = "mniOptions";
			resources.ApplyResources(this.mniOptions, "mniOptions");
			this.mniOptions.Click += new System.EventHandler(this.mniOptions_Click);
			// 
			// mniDesigns
			// 
			this.mniDesigns.Name = "mniDesigns";
			resources.ApplyResources(this.mniDesigns, "mniDesigns");
			this.mniDesigns.Click += new System.EventHandler(this.mniDesigns_Click);
			// 
			// mniCheckForUpdates
			// 
			this.mniCheckForUpdates.Name = "mniCheckForUpdates";
			resources.ApplyResources(this.mniCheckForUpdates, "mniCheckForUpdates");
			this.mniCheckForUpdates.Click += new System.EventHandler(this.mniCheckForUpdates_Click);
			// 
			// mniSyncPublications
			// 
			this.mniSyncPublications.Name = "mniSyncPublications";
			resources.ApplyResources(this.mniSyncPublications, "mniSyncPublications");
			this.mniSyncPublications.Click += new System.EventHandler(this.mniSyncPublications_Click);
			// 
			// mniPublicationUpload
			// 
			this.mniPublicationUpload.Name = "mniPublicationUpload";
			resources.ApplyResources(this.mniPublicationUpload, "mniPublicationUpload");
			this.mniPublicationUpload.Click += new System.EventHandler(this.mniPublicationUpload_Click);
			// 
			// btnNewBook
			// 
			this.btnNewBook.Image = global::Zendavio.Phobo.Properties.Resources.new_book;
			resources.ApplyResources(this.btnNewBook, "btnNewBook");
			this.btnNewBook.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnNewBook.Name = "btnNewBook";
			this.btnNewBook.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.btnNewBook.Click += new System.EventHandler(this.btnNewBook_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Image = global::Zendavio.Phobo.Properties.Resources.mainToolBar_preview;
			resources.ApplyResources(this.btnPreview, "btnPreview");
			this.btnPreview.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Padding = new System.Windows.Forms.Padding(6, 0, 4, 0);
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnOrder
			// 
			this.btnOrder.DropDown = this.pumOrder;
			this.btnOrder.Image = global::Zendavio.Phobo.Properties.Resources.order;
			resources.ApplyResources(this.btnOrder, "btnOrder");
			this.btnOrder.LocationOffset = new System.Drawing.Point(0, 0);
			this.btnOrder.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnOrder.Name = "btnOrder";
			this.btnOrder.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.btnOrder.ButtonClick += new System.EventHandler(this.btnOrder_Click);
			// 
			// pumOrder
			// 
			this.pumOrder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniStudioOrder,
			this.mniWebOrder});
			this.pumOrder.Name = "pumOrder";
			this.pumOrder.OwnerItem = this.btnOrder;
			resources.ApplyResources(this.pumOrder, "pumOrder");
			// 
			// mniStudioOrder
			// 
			resources.ApplyResources(this.mniStudioOrder, "mniStudioOrder");
			this.mniStudioOrder.Image = global::Zendavio.Phobo.Properties.Resources.order_4menu;
			this.mniStudioOrder.Name = "mniStudioOrder";
			this.mniStudioOrder.Click += new System.EventHandler(this.mniStudioOrder_Click);
			// 
			// mniWebOrder
			// 
			this.mniWebOrder.Image = global::Zendavio.Phobo.Properties.Resources.webOrder;
			resources.ApplyResources(this.mniWebOrder, "mniWebOrder");
			this.mniWebOrder.Name = "mniWebOrder";
			this.mniWebOrder.Click += new System.EventHandler(this.mniWebOrder_Click);
			// 
			// mniHelp
			// 
			this.mniHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mniHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mniHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mniAbout});
			this.mniHelp.Image = global::Zendavio.Phobo.Properties.Resources.help;
			resources.ApplyResources(this.mniHelp, "mniHelp");
			this.mniHelp.LocationOffset = new System.Drawing.Point(0, 0);
			this.mniHelp.Margin = new System.Windows.Forms.Padding(0, 1, 16, 0);
			this.mniHelp.Name = "mniHelp";
			this.mniHelp.Padding = new System.Windows.Forms.Padding(8, 0, 10, 0);
			// 
			// mniAbout
			// 
			this.mniAbout.Name = "mniAbout";
			resources.ApplyResources(this.mniAbout, "mniAbout");
			this.mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
			// 
			// tspSeparatorHelp
			// 
			this.tspSeparatorHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tspSeparatorHelp.Name = "tspSeparatorHelp";
			resources.ApplyResources(this.tspSeparatorHelp, "tspSeparatorHelp");
			// 
			// btnInsert
			// 
			this.btnInsert.DropDown = this.pumInsert;
			resources.ApplyResources(this.btnInsert, "btnInsert");
			this.btnInsert.LocationOffset = new System.Drawing.Point(0, 0);
			this.btnInsert.Margin = new System.Windows.Forms.Padding(0, 1, 8, 0);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Padding = new System.Windows.Forms.Padding(1, 0, 4, 0);
			this.btnInsert.ButtonClick += new System.EventHandler(this.btnInsert_ButtonClick);
			this.btnInsert.DropDownOpening += new System.EventHandler(this.btnInsert_DropDownOpening);
			// 
			// utlREndInitInvoker
			// 
			this.utlREndInitInvoker.Form = this;
			// 
			// frmMain
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tlbMainMenu);
			this.KeyPreview = true;
			this.MainMenuStrip = this.tlbMainMenu;
			this.Name = "frmMain";
			this.ShowInTaskbar = true;
			this.Activated += new System.EventHandler(this.frmMain_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.pumBook.ResumeLayout(false);
			this.pumInsertPicture.ResumeLayout(false);
			this.pumPochlubSe.ResumeLayout(false);
			this.pumPicture.ResumeLayout(false);
			this.tlbMainMenu.ResumeLayout(false);
			this.tlbMainMenu.PerformLayout();
			this.pumEditor.ResumeLayout(false);
			this.pumInsert.ResumeLayout(false);
			this.pumStudio.ResumeLayout(false);
			this.pumOrder.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utlREndInitInvoker)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.OpenFileDialog dlgOpenFile;
		private System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser;
		private System.Windows.Forms.MenuStrip tlbMainMenu;
		private RToolStripMenuItem mniBook;
		private RToolStripMenuItem mniPhotos;
		private global::RToolStripButton btnNewBook;
		private global::RToolStripSplitButton btnOrder;
		private RToolStripMenuItem mniHelp;
		private System.Windows.Forms.ToolStripMenuItem mniAbout;
		private global::RToolStripSeparator tspSeparatorHelp;
		private System.Windows.Forms.ToolStripMenuItem mniEditBook;
		private System.Windows.Forms.ToolStripMenuItem mniRenameBook;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mniOrder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mniAutoFlow;
		private System.Windows.Forms.ToolStripMenuItem mniUnplaceAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem mniChangeDesign;
		private System.Windows.Forms.ToolStripMenuItem mniChangeProduct;
		private System.Windows.Forms.ToolStripMenuItem mniSetMainVariant;
		private System.Windows.Forms.ToolStripMenuItem mniDeleteBook;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mniShowPreview;
		public System.Windows.Forms.ContextMenuStrip pumBook;
		private System.Windows.Forms.ToolStripMenuItem mniPicOpen;
		private System.Windows.Forms.ToolStripMenuItem mniPicOpenFolder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem mniPicRotateCW;
		private System.Windows.Forms.ToolStripMenuItem mniPicRotateCCW;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem mniPicDelete;
		private System.Windows.Forms.ToolStripMenuItem mniPicDuplicate;
		private System.Windows.Forms.ToolStripMenuItem mniPicShowInBook;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem mniPicProperties;
		public System.Windows.Forms.ContextMenuStrip pumPicture;
		private RToolStripMenuItem mniEditor;
		private RToolStripMenuItem mniStudio;
		private System.Windows.Forms.ContextMenuStrip pumEditor;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem mniFirst;
		private System.Windows.Forms.ToolStripMenuItem mniPrev;
		private System.Windows.Forms.ToolStripMenuItem mniNext;
		private System.Windows.Forms.ToolStripMenuItem mniLast;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mniZoom2Fit;
		private System.Windows.Forms.ToolStripMenuItem mniZoomIn;
		private System.Windows.Forms.ToolStripMenuItem mniZoomOut;
		private System.Windows.Forms.ToolStripMenuItem mniLeftTemplate;
		private System.Windows.Forms.ToolStripMenuItem mniRightTemplate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem mniCancelOrder;
		private System.Windows.Forms.ContextMenuStrip pumStudio;
		private System.Windows.Forms.ToolStripMenuItem mniCheckForUpdates;
		private System.Windows.Forms.ToolStripMenuItem mniOptions;
		private System.Windows.Forms.ToolStripMenuItem mniSyncPublications;
		private System.Windows.Forms.ToolStripMenuItem mniPublicationUpload;
		private System.Windows.Forms.ToolStripMenuItem mniInsertPictures;
		private System.Windows.Forms.ToolStripMenuItem mniPicFindMissing;
		private System.Windows.Forms.ToolStripMenuItem mniFindMissing;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem mniReOpenPublication;
		private System.Windows.Forms.ToolStripMenuItem mniNewBook;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem mniExit;
		private System.Windows.Forms.ToolStripMenuItem mniPublicationsList;
		private System.Windows.Forms.ToolStripSeparator mniSeparator;
		private global::RToolStripButton btnPreview;
		private System.Windows.Forms.ToolStripMenuItem mniFindMissing2;
		private Zendavio.Controls.REndInitInvoker utlREndInitInvoker;
		private global::RToolStripSplitButton btnInsert;
		private System.Windows.Forms.ToolStripMenuItem mniInsertText;
		private System.Windows.Forms.ToolStripMenuItem mniInsertPicture;
		private System.Windows.Forms.ToolStripMenuItem mniInsertRectangle;
		private System.Windows.Forms.ToolStripMenuItem mniInsertLine;
		private System.Windows.Forms.ToolStripMenuItem mniUndo;
		private System.Windows.Forms.ToolStripMenuItem mniRedo;
		private System.Windows.Forms.ToolStripSeparator mniSepUndo;
		private System.Windows.Forms.ToolStripSeparator mniSepLockBackground;
		private System.Windows.Forms.ToolStripMenuItem mniLockBackground;
		private global::RToolStripSplitButton btnInsertPictures;
		private System.Windows.Forms.ContextMenuStrip pumInsertPicture;
		private System.Windows.Forms.ToolStripMenuItem mniInsertFolder;
		private System.Windows.Forms.ToolStripMenuItem mniInsertRajce;
		private System.Windows.Forms.ToolStripMenuItem mniShowBookInfopanel;
		private global::RToolStripButton btnEditBack;
		private System.Windows.Forms.ToolStripMenuItem mniPublish;
		private System.Windows.Forms.ContextMenuStrip pumOrder;
		private System.Windows.Forms.ToolStripMenuItem mniWebOrder;
		private System.Windows.Forms.ToolStripMenuItem mniDesigns;
		private System.Windows.Forms.ToolStripMenuItem mniChangeFormat;
		private global::RToolStripSplitButton btnPochlubSe;
		private System.Windows.Forms.ContextMenuStrip pumPochlubSe;
		private System.Windows.Forms.ToolStripMenuItem mniShowPublished;
		private System.Windows.Forms.ToolStripMenuItem mniDeletePublished;
		private System.Windows.Forms.ToolStripMenuItem mniCreatePublished;
		private System.Windows.Forms.ToolStripMenuItem mniInsert;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem mniStudioOrder;
		private System.Windows.Forms.ToolStripMenuItem mniInsertPictureFile;
		public System.Windows.Forms.ContextMenuStrip pumInsert;
	}
}
