namespace Zendavio.Phobo
{
    partial class ucPublicationList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPublicationList));
            this.pumPublications = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniCreateBook = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniSortName = new System.Windows.Forms.ToolStripMenuItem();
            this.mniSortDate = new System.Windows.Forms.ToolStripMenuItem();
            this.mniSortState = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mniSortAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.tlbMyBook = new System.Windows.Forms.ToolStrip();
            this.livPublications = new Zendavio.Controls.RListView();
            this.colName = new Zendavio.Controls.RListViewColumnHeader();
            this.btnMyBooks = new global::RToolStripButton();
            this.pumPublications.SuspendLayout();
            this.tlbMyBook.SuspendLayout();
            this.SuspendLayout();
            // 
            // pumPublications
            // 
            this.pumPublications.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniCreateBook,
            this.toolStripSeparator1,
            this.mniSortName,
            this.mniSortDate,
            this.mniSortState,
            this.toolStripSeparator2,
            this.mniSortAsc});
            this.pumPublications.Name = "pumPublications";
            resources.ApplyResources(this.pumPublications, "pumPublications");
            this.pumPublications.Opening += new System.ComponentModel.CancelEventHandler(this.pumPublications_Opening);
            // 
            // mniCreateBook
            // 
            this.mniCreateBook.Name = "mniCreateBook";
            resources.ApplyResources(this.mniCreateBook, "mniCreateBook");
            this.mniCreateBook.Click += new System.EventHandler(this.mniCreateBook_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mniSortName
            // 
            this.mniSortName.Name = "mniSortName";
            resources.ApplyResources(this.mniSortName, "mniSortName");
            this.mniSortName.Click += new System.EventHandler(this.mniSortName_Click);
            // 
            // mniSortDate
            // 
            this.mniSortDate.Name = "mniSortDate";
            resources.ApplyResources(this.mniSortDate, "mniSortDate");
            this.mniSortDate.Click += new System.EventHandler(this.mniSortDate_Click);
            // 
            // mniSortState
            // 
            this.mniSortState.Name = "mniSortState";
            resources.ApplyResources(this.mniSortState, "mniSortState");
            this.mniSortState.Click += new System.EventHandler(this.mniSortState_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mniSortAsc
            // 
            this.mniSortAsc.Name = "mniSortAsc";
            resources.ApplyResources(this.mniSortAsc, "mniSortAsc");
            this.mniSortAsc.Click += new System.EventHandler(this.mniSortAsc_Click);
            // 
            // tlbMyBook
            // 
            resources.ApplyResources(this.tlbMyBook, "tlbMyBook");
            this.tlbMyBook.ContextMenuStrip = this.pumPublications;
            this.tlbMyBook.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnMyBooks});
            this.tlbMyBook.Name = "tlbMyBook";
            this.tlbMyBook.Resize += new System.EventHandler(this.tlbMyBook_Resize);
            // 
            // livPublications
            // 
            this.livPublications.AutoGenerateColumns = false;
            this.livPublications.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.livPublications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName});
            this.livPublications.ContextMenuStrip = this.pumPublications;
            this.livPublications.DataSource = null;
            resources.ApplyResources(this.livPublications, "livPublications");
            this.livPublications.DoubleBuffer = true;
            this.livPublications.ListViewItemRenderer = null;
            this.livPublications.MultiSelect = false;
            this.livPublications.Name = "livPublications";
            this.livPublications.OwnerDraw = true;
            this.livPublications.TileSize = new System.Drawing.Size(50, 50);
            this.livPublications.UseCompatibleStateImageBehavior = false;
            this.livPublications.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.livPublications_MouseDoubleClick);
            this.livPublications.Resize += new System.EventHandler(this.livPublications_Resize);
            this.livPublications.BindingContextChanged += new System.EventHandler(this.livPublications_BindingContextChanged);
            this.livPublications.MouseMove += new System.Windows.Forms.MouseEventHandler(this.livPublications_MouseMove);
            this.livPublications.MouseDown += new System.Windows.Forms.MouseEventHandler(this.livPublications_MouseDown);
            this.livPublications.KeyDown += new System.Windows.Forms.KeyEventHandler(this.livPublications_KeyDown);
            this.livPublications.MouseLeave += new System.EventHandler(this.livPublications_MouseLeave);
            // 
            // colName
            // 
            this.colName.PropertyName = "Name";
            resources.ApplyResources(this.colName, "colName");
            // 
            // btnMyBooks
            // 
            resources.ApplyResources(this.btnMyBooks, "btnMyBooks");
            this.btnMyBooks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMyBooks.Image = global::Zendavio.Phobo.Properties.Resources.tomasArrow;
            this.btnMyBooks.ImageHot = global::Zendavio.Phobo.Properties.Resources.tomasArrow_sel;
            this.btnMyBooks.ImagePressed = global::Zendavio.Phobo.Properties.Resources.tomasArrow_sel;
            this.btnMyBooks.Margin = new System.Windows.Forms.Padding(8, 1, 8, 2);
            this.btnMyBooks.Name = "btnMyBooks";
            this.btnMyBooks.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            // 
            // ucPublicationList
            // 
            this.Controls.Add(this.livPublications);
            this.Controls.Add(this.tlbMyBook);
            this.Name = "ucPublicationList";
            resources.ApplyResources(this, "$this");
            this.pumPublications.ResumeLayout(false);
            this.tlbMyBook.ResumeLayout(false);
            this.tlbMyBook.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Zendavio.Controls.RListView livPublications;
        private System.Windows.Forms.ContextMenuStrip pumPublications;
        private System.Windows.Forms.ToolStripMenuItem mniSortName;
        private System.Windows.Forms.ToolStripMenuItem mniSortDate;
        private Zendavio.Controls.RListViewColumnHeader colName;
        private System.Windows.Forms.ToolStripMenuItem mniSortState;
        private System.Windows.Forms.ToolStrip tlbMyBook;
        private global::RToolStripButton btnMyBooks;
        private System.Windows.Forms.ToolStripMenuItem mniCreateBook;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mniSortAsc;
    }
}
