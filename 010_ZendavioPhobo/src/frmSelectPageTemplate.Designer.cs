using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zendavio.Controls;

namespace Zendavio.Phobo
{
    partial class frmSelectPageTemplate
    {
        private IContainer components = null;

        private GroupBox grpPictures;
        private TrackBar traPages;
        private Label lblDoublePage;
        private Label lblNoPicture;
        private GroupBox grpColorVariant;
        private RListView livTemplates;
        private Label lblTicks;
        private ComboBox cbxColors;
        protected Button btnOK;
        private Button btnCancel;
        private Panel pnlInfo;
        private Label lblSuitable;
        private Label lblVariant;
        private Label lblInteligence;
        private Label lblMirror;
        private Label lblName;

        //-----------------------------------------------------------------------------------------------------------------------
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSelectPageTemplate));
            this.grpPictures = new GroupBox();
            this.lblNoPicture = new Label();
            this.lblDoublePage = new Label();
            this.lblTicks = new Label();
            this.traPages = new TrackBar();
            this.grpColorVariant = new GroupBox();
            this.cbxColors = new ComboBox();
            this.livTemplates = new RListView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlInfo = new Panel();
            this.lblSuitable = new Label();
            this.lblVariant = new Label();
            this.lblInteligence = new Label();
            this.lblMirror = new Label();
            this.lblName = new Label();
            this.grpPictures.SuspendLayout();
            ((ISupportInitialize)(this.traPages)).BeginInit();
            this.grpColorVariant.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPictures
            // 
            this.grpPictures.Controls.Add(this.lblNoPicture);
            this.grpPictures.Controls.Add(this.lblDoublePage);
            this.grpPictures.Controls.Add(this.lblTicks);
            this.grpPictures.Controls.Add(this.traPages);
            this.grpPictures.ForeColor = Color.Black;
            resources.ApplyResources(this.grpPictures, "grpPictures");
            this.grpPictures.Name = "grpPictures";
            this.grpPictures.TabStop = false;
            // 
            // lblNoPicture
            // 
            resources.ApplyResources(this.lblNoPicture, "lblNoPicture");
            this.lblNoPicture.Name = "lblNoPicture";
            this.lblNoPicture.MouseClick += new MouseEventHandler(this.lblNoPicture_MouseClick);
            // 
            // lblDoublePage
            // 
            resources.ApplyResources(this.lblDoublePage, "lblDoublePage");
            this.lblDoublePage.Name = "lblDoublePage";
            this.lblDoublePage.MouseClick += new MouseEventHandler(this.lblDoublePage_MouseClick);
            // 
            // lblTicks
            // 
            resources.ApplyResources(this.lblTicks, "lblTicks");
            this.lblTicks.Name = "lblTicks";
            this.lblTicks.Paint += new PaintEventHandler(this.lblTicks_Paint);
            this.lblTicks.MouseClick += new MouseEventHandler(this.lblTicks_MouseClick);
            // 
            // traPages
            // 
            resources.ApplyResources(this.traPages, "traPages");
            this.traPages.LargeChange = 1;
            this.traPages.Maximum = 5;
            this.traPages.Name = "traPages";
            this.traPages.TickStyle = TickStyle.None;
            this.traPages.ValueChanged += new EventHandler(this.traPages_ValueChanged);
            // 
            // grpColorVariant
            // 
            this.grpColorVariant.Controls.Add(this.cbxColors);
            this.grpColorVariant.ForeColor = Color.Black;
            resources.ApplyResources(this.grpColorVariant, "grpColorVariant");
            this.grpColorVariant.Name = "grpColorVariant";
            this.grpColorVariant.TabStop = false;
            // 
            // cbxColors
            // 
            this.cbxColors.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbxColors.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxColors.FormattingEnabled = true;
            resources.ApplyResources(this.cbxColors, "cbxColors");
            this.cbxColors.Name = "cbxColors";
            this.cbxColors.DrawItem += new DrawItemEventHandler(this.cbxColors_DrawItem);
            this.cbxColors.SelectedIndexChanged += new EventHandler(this.cbxColors_SelectedIndexChanged);
            // 
            // livTemplates
            // 
            resources.ApplyResources(this.livTemplates, "livTemplates");
            this.livTemplates.DataSource = null;
            this.livTemplates.DoubleBuffer = true;
            this.livTemplates.ListViewItemRenderer = null;
            this.livTemplates.MultiSelect = false;
            this.livTemplates.Name = "livTemplates";
            this.livTemplates.OwnerDraw = true;
            this.livTemplates.TileSize = new Size(32, 32);
            this.livTemplates.UseCompatibleStateImageBehavior = false;
            this.livTemplates.View = View.Tile;
            this.livTemplates.SelectedIndexChanged += new EventHandler(this.livTemplates_SelectedIndexChanged);
            this.livTemplates.KeyPress += new KeyPressEventHandler(this.livTemplates_KeyPress);
            this.livTemplates.MouseDoubleClick += new MouseEventHandler(this.livTemplates_MouseDoubleClick);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.Controls.Add(this.lblSuitable);
            this.pnlInfo.Controls.Add(this.lblVariant);
            this.pnlInfo.Controls.Add(this.lblInteligence);
            this.pnlInfo.Controls.Add(this.lblMirror);
            this.pnlInfo.Controls.Add(this.lblName);
            this.pnlInfo.Name = "pnlInfo";
            // 
            // lblSuitable
            // 
            resources.ApplyResources(this.lblSuitable, "lblSuitable");
            this.lblSuitable.Name = "lblSuitable";
            // 
            // lblVariant
            // 
            resources.ApplyResources(this.lblVariant, "lblVariant");
            this.lblVariant.Name = "lblVariant";
            // 
            // lblInteligence
            // 
            resources.ApplyResources(this.lblInteligence, "lblInteligence");
            this.lblInteligence.Name = "lblInteligence";
            // 
            // lblMirror
            // 
            resources.ApplyResources(this.lblMirror, "lblMirror");
            this.lblMirror.Name = "lblMirror";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // frmSelectPageTemplate
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.livTemplates);
            this.Controls.Add(this.grpColorVariant);
            this.Controls.Add(this.grpPictures);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectPageTemplate";
            this.FormClosed += new FormClosedEventHandler(this.frmSelectPageTemplate_FormClosed);
            this.Load += new EventHandler(this.frmSelectPageTemplate_Load);
            this.grpPictures.ResumeLayout(false);
            this.grpPictures.PerformLayout();
            ((ISupportInitialize)(this.traPages)).EndInit();
            this.grpColorVariant.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
