namespace Zendavio.Phobo
{
    partial class frmEditText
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditText));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblHint = new System.Windows.Forms.Label();
            this.txtText = new System.Windows.Forms.TextBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblUsedTexts = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lstUnplacedTexts = new System.Windows.Forms.ListBox();
            this.pumList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mniDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.splTop = new Zendavio.Controls.RSplitter();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pumList.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblHint);
            this.pnlTop.Controls.Add(this.txtText);
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblHint.Name = "lblHint";
            // 
            // txtText
            // 
            this.txtText.AcceptsReturn = true;
            resources.ApplyResources(this.txtText, "txtText");
            this.txtText.Name = "txtText";
            this.txtText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtText_KeyDown);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblUsedTexts);
            this.pnlBottom.Controls.Add(this.pnlButtons);
            this.pnlBottom.Controls.Add(this.lstUnplacedTexts);
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
            // 
            // lblUsedTexts
            // 
            resources.ApplyResources(this.lblUsedTexts, "lblUsedTexts");
            this.lblUsedTexts.Name = "lblUsedTexts";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lstUnplacedTexts
            // 
            resources.ApplyResources(this.lstUnplacedTexts, "lstUnplacedTexts");
            this.lstUnplacedTexts.ContextMenuStrip = this.pumList;
            this.lstUnplacedTexts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstUnplacedTexts.Name = "lstUnplacedTexts";
            this.lstUnplacedTexts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstUnplacedTexts_MouseDoubleClick);
            this.lstUnplacedTexts.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstUnplacedTexts_DrawItem);
            this.lstUnplacedTexts.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lstUnplacedTexts_MeasureItem);
            this.lstUnplacedTexts.SelectedIndexChanged += new System.EventHandler(this.lstUnplacedTexts_SelectedIndexChanged);
            this.lstUnplacedTexts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstUnplacedTexts_MouseDown);
            // 
            // pumList
            // 
            this.pumList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniDelete,
            this.mniDeleteAll});
            this.pumList.Name = "pumList";
            resources.ApplyResources(this.pumList, "pumList");
            this.pumList.Opening += new System.ComponentModel.CancelEventHandler(this.pumList_Opening);
            // 
            // mniDelete
            // 
            this.mniDelete.Name = "mniDelete";
            resources.ApplyResources(this.mniDelete, "mniDelete");
            this.mniDelete.Click += new System.EventHandler(this.mniDelete_Click);
            // 
            // mniDeleteAll
            // 
            this.mniDeleteAll.Name = "mniDeleteAll";
            resources.ApplyResources(this.mniDeleteAll, "mniDeleteAll");
            this.mniDeleteAll.Click += new System.EventHandler(this.mniDeleteAll_Click);
            // 
            // splTop
            // 
            resources.ApplyResources(this.splTop, "splTop");
            this.splTop.Name = "splTop";
            this.splTop.TabStop = false;
            // 
            // frmEditText
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splTop);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmEditText";
            this.Load += new System.EventHandler(this.frmEditText_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEditText_FormClosed);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pumList.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblHint;
        private Zendavio.Controls.RSplitter splTop;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListBox lstUnplacedTexts;
        private System.Windows.Forms.Label lblUsedTexts;
        private System.Windows.Forms.ContextMenuStrip pumList;
        private System.Windows.Forms.ToolStripMenuItem mniDelete;
        private System.Windows.Forms.ToolStripMenuItem mniDeleteAll;

    }
}
