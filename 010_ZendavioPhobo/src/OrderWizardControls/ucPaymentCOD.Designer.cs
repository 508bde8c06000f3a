namespace Zendavio.Phobo.OrderWizardControls
{
    partial class ucPaymentCOD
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPaymentCOD));
            this.pnlConfirm = new System.Windows.Forms.Panel();
            this.wbrNote = new Zendavio.Controls.RWebBrowser();
            this.imgConfirm = new System.Windows.Forms.PictureBox();
            this.pnlConfirm2 = new System.Windows.Forms.Panel();
            this.wbrNote2 = new Zendavio.Controls.RWebBrowser();
            this.imgConfirm2 = new System.Windows.Forms.PictureBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.pnlConfirm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm)).BeginInit();
            this.pnlConfirm2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm2)).BeginInit();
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
            this.picHint.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_note;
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
            this.imgConfirm.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_check;
            resources.ApplyResources(this.imgConfirm, "imgConfirm");
            this.imgConfirm.Name = "imgConfirm";
            this.imgConfirm.TabStop = false;
            // 
            // pnlConfirm2
            // 
            this.pnlConfirm2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlConfirm2.Controls.Add(this.wbrNote2);
            this.pnlConfirm2.Controls.Add(this.imgConfirm2);
            resources.ApplyResources(this.pnlConfirm2, "pnlConfirm2");
            this.pnlConfirm2.Name = "pnlConfirm2";
            this.pnlConfirm2.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlConfirm2_Paint);
            // 
            // wbrNote2
            // 
            this.wbrNote2.AllowNavigation = false;
            this.wbrNote2.AllowWebBrowserDrop = false;
            this.wbrNote2.HTMLText = null;
            this.wbrNote2.IsEnabled = false;
            this.wbrNote2.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.wbrNote2, "wbrNote2");
            this.wbrNote2.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbrNote2.Name = "wbrNote2";
            this.wbrNote2.Readonly = true;
            this.wbrNote2.ScriptErrorsSuppressed = true;
            this.wbrNote2.ScrollBarsEnabled = false;
            // 
            // imgConfirm2
            // 
            this.imgConfirm2.Image = global::Zendavio.Phobo.Properties.Resources.checkOK_large;
            resources.ApplyResources(this.imgConfirm2, "imgConfirm2");
            this.imgConfirm2.Name = "imgConfirm2";
            this.imgConfirm2.TabStop = false;
            // 
            // ucPaymentCOD
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlConfirm2);
            this.Controls.Add(this.pnlConfirm);
            this.Name = "ucPaymentCOD";
            this.Load += new System.EventHandler(this.ucPaymentCOD_Load);
            this.Controls.SetChildIndex(this.pnlBanner, 0);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.Controls.SetChildIndex(this.pnlConfirm, 0);
            this.Controls.SetChildIndex(this.pnlConfirm2, 0);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.pnlConfirm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm)).EndInit();
            this.pnlConfirm2.ResumeLayout(false);
            this.pnlConfirm2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgConfirm2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlConfirm;
        private Zendavio.Controls.RWebBrowser wbrNote;
        protected System.Windows.Forms.PictureBox imgConfirm;
        private System.Windows.Forms.Panel pnlConfirm2;
        private Zendavio.Controls.RWebBrowser wbrNote2;
        protected System.Windows.Forms.PictureBox imgConfirm2;
    }
}
