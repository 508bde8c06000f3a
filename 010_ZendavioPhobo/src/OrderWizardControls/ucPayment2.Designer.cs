namespace Zendavio.Phobo.OrderWizardControls
{
    partial class ucPayment2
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPayment2));
            this.pnlConfirm = new System.Windows.Forms.Panel();
            this.wbrNote = new Zendavio.Controls.RWebBrowser();
            this.imgConfirm = new System.Windows.Forms.PictureBox();
            this.rBevel1 = new Zendavio.Controls.RBevel();
            this.rBevel2 = new Zendavio.Controls.RBevel();
            this.rBevel3 = new Zendavio.Controls.RBevel();
            this.lblPayPal = new System.Windows.Forms.Label();
            this.btnPayPal = new System.Windows.Forms.Button();
            this.btnPayCard = new System.Windows.Forms.Button();
            this.btnPayTransfer = new System.Windows.Forms.Button();
            this.lblPayCard = new System.Windows.Forms.Label();
            this.lblPayTransfer = new System.Windows.Forms.Label();
            this.picPayPal = new System.Windows.Forms.PictureBox();
            this.picPayCard = new System.Windows.Forms.PictureBox();
            this.picPayTransfer = new System.Windows.Forms.PictureBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.pnlConfirm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayPal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayTransfer)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPageName
            // 
            resources.ApplyResources(this.lblPageName, "lblPageName");
            // 
            // lblPageDescription
            // 
            resources.ApplyResources(this.lblPageDescription, "lblPageDescription");
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            // 
            // picHint
            // 
            this.picHint.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_tip;
            // 
            // lblHintDescription
            // 
            resources.ApplyResources(this.lblHintDescription, "lblHintDescription");
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            // 
            // pnlBanner
            // 
            resources.ApplyResources(this.pnlBanner, "pnlBanner");
            // 
            // pnlConfirm
            // 
            this.pnlConfirm.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlConfirm.Controls.Add(this.wbrNote);
            this.pnlConfirm.Controls.Add(this.imgConfirm);
            resources.ApplyResources(this.pnlConfirm, "pnlConfirm");
            this.pnlConfirm.Name = "pnlConfirm";
            this.pnlConfirm.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlConfirm_Paint);
            // 
            // wbrNote
            // 
            this.wbrNote.AllowNavigation = false;
            this.wbrNote.AllowWebBrowserDrop = false;
            this.wbrNote.HTMLText = null;
            this.wbrNote.IsEnabled = false;
            this.wbrNote.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.wbrNote, "wbrNote");
            this.wbrNote.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbrNote.Name = "wbrNote";
            this.wbrNote.Readonly = true;
            this.wbrNote.ScriptErrorsSuppressed = true;
            this.wbrNote.ScrollBarsEnabled = false;
            // 
            // imgConfirm
            // 
            this.imgConfirm.Image = global::Zendavio.Phobo.Properties.Resources.checkOK_large;
            resources.ApplyResources(this.imgConfirm, "imgConfirm");
            this.imgConfirm.Name = "imgConfirm";
            this.imgConfirm.TabStop = false;
            // 
            // rBevel1
            // 
            this.rBevel1.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
            this.rBevel1.BevelType = Zendavio.Controls.BevelType.LeftLine;
            this.rBevel1.Fade = Zendavio.Controls.FadeType.FadeBoth;
            this.rBevel1.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.rBevel1, "rBevel1");
            this.rBevel1.Name = "rBevel1";
            this.rBevel1.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
            this.rBevel1.TabStop = false;
            // 
            // rBevel2
            // 
            this.rBevel2.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
            this.rBevel2.BevelType = Zendavio.Controls.BevelType.LeftLine;
            this.rBevel2.Fade = Zendavio.Controls.FadeType.FadeBoth;
            this.rBevel2.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.rBevel2, "rBevel2");
            this.rBevel2.Name = "rBevel2";
            this.rBevel2.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
            this.rBevel2.TabStop = false;
            // 
            // rBevel3
            // 
            this.rBevel3.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
            this.rBevel3.BevelType = Zendavio.Controls.BevelType.LeftLine;
            this.rBevel3.Fade = Zendavio.Controls.FadeType.FadeBoth;
            this.rBevel3.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.rBevel3, "rBevel3");
            this.rBevel3.Name = "rBevel3";
            this.rBevel3.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
            this.rBevel3.TabStop = false;
            // 
            // lblPayPal
            // 
            resources.ApplyResources(this.lblPayPal, "lblPayPal");
            this.lblPayPal.ForeColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.lblPayPal.Name = "lblPayPal";
            // 
            // btnPayPal
            // 
            resources.ApplyResources(this.btnPayPal, "btnPayPal");
            this.btnPayPal.MinimumSize = new System.Drawing.Size(130, 33);
            this.btnPayPal.Name = "btnPayPal";
            this.btnPayPal.UseVisualStyleBackColor = true;
            this.btnPayPal.Click += new System.EventHandler(this.btnPayPal_Click);
            // 
            // btnPayCard
            // 
            resources.ApplyResources(this.btnPayCard, "btnPayCard");
            this.btnPayCard.MinimumSize = new System.Drawing.Size(130, 33);
            this.btnPayCard.Name = "btnPayCard";
            this.btnPayCard.UseVisualStyleBackColor = true;
            this.btnPayCard.Click += new System.EventHandler(this.btnPayCard_Click);
            // 
            // btnPayTransfer
            // 
            resources.ApplyResources(this.btnPayTransfer, "btnPayTransfer");
            this.btnPayTransfer.MinimumSize = new System.Drawing.Size(130, 33);
            this.btnPayTransfer.Name = "btnPayTransfer";
            this.btnPayTransfer.UseVisualStyleBackColor = true;
            this.btnPayTransfer.Click += new System.EventHandler(this.btnPayTransfer_Click);
            // 
            // lblPayCard
            // 
            resources.ApplyResources(this.lblPayCard, "lblPayCard");
            this.lblPayCard.ForeColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.lblPayCard.Name = "lblPayCard";
            // 
            // lblPayTransfer
            // 
            resources.ApplyResources(this.lblPayTransfer, "lblPayTransfer");
            this.lblPayTransfer.ForeColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.lblPayTransfer.Name = "lblPayTransfer";
            // 
            // picPayPal
            // 
            this.picPayPal.Image = global::Zendavio.Phobo.Properties.Resources.paypal;
            resources.ApplyResources(this.picPayPal, "picPayPal");
            this.picPayPal.Name = "picPayPal";
            this.picPayPal.TabStop = false;
            // 
            // picPayCard
            // 
            this.picPayCard.Image = global::Zendavio.Phobo.Properties.Resources.visa_MC_AE;
            resources.ApplyResources(this.picPayCard, "picPayCard");
            this.picPayCard.Name = "picPayCard";
            this.picPayCard.TabStop = false;
            // 
            // picPayTransfer
            // 
            this.picPayTransfer.Image = global::Zendavio.Phobo.Properties.Resources.bankTransfer;
            resources.ApplyResources(this.picPayTransfer, "picPayTransfer");
            this.picPayTransfer.Name = "picPayTransfer";
            this.picPayTransfer.TabStop = false;
            // 
            // ucPayment2
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.picPayTransfer);
            this.Controls.Add(this.picPayCard);
            this.Controls.Add(this.picPayPal);
            this.Controls.Add(this.btnPayTransfer);
            this.Controls.Add(this.btnPayCard);
            this.Controls.Add(this.btnPayPal);
            this.Controls.Add(this.lblPayTransfer);
            this.Controls.Add(this.lblPayCard);
            this.Controls.Add(this.lblPayPal);
            this.Controls.Add(this.rBevel3);
            this.Controls.Add(this.rBevel2);
            this.Controls.Add(this.rBevel1);
            this.Controls.Add(this.pnlConfirm);
            this.Name = "ucPayment2";
            this.Load += new System.EventHandler(this.ucPayment2_Load);
            this.Controls.SetChildIndex(this.pnlBanner, 0);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.Controls.SetChildIndex(this.pnlConfirm, 0);
            this.Controls.SetChildIndex(this.rBevel1, 0);
            this.Controls.SetChildIndex(this.rBevel2, 0);
            this.Controls.SetChildIndex(this.rBevel3, 0);
            this.Controls.SetChildIndex(this.lblPayPal, 0);
            this.Controls.SetChildIndex(this.lblPayCard, 0);
            this.Controls.SetChildIndex(this.lblPayTransfer, 0);
            this.Controls.SetChildIndex(this.btnPayPal, 0);
            this.Controls.SetChildIndex(this.btnPayCard, 0);
            this.Controls.SetChildIndex(this.btnPayTransfer, 0);
            this.Controls.SetChildIndex(this.picPayPal, 0);
            this.Controls.SetChildIndex(this.picPayCard, 0);
            this.Controls.SetChildIndex(this.picPayTransfer, 0);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.pnlConfirm.ResumeLayout(false);
            this.pnlConfirm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayPal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPayTransfer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlConfirm;
        private Zendavio.Controls.RWebBrowser wbrNote;
        protected System.Windows.Forms.PictureBox imgConfirm;
        private Zendavio.Controls.RBevel rBevel1;
        private Zendavio.Controls.RBevel rBevel2;
        private Zendavio.Controls.RBevel rBevel3;
        private System.Windows.Forms.Label lblPayPal;
        private System.Windows.Forms.Button btnPayPal;
        private System.Windows.Forms.Button btnPayCard;
        private System.Windows.Forms.Button btnPayTransfer;
        private System.Windows.Forms.Label lblPayCard;
        private System.Windows.Forms.Label lblPayTransfer;
        protected System.Windows.Forms.PictureBox picPayPal;
        protected System.Windows.Forms.PictureBox picPayCard;
        protected System.Windows.Forms.PictureBox picPayTransfer;
    }
}
