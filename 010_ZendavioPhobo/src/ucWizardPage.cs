/*
 * Base page for the wizard dialogs: it lays out a white banner docked at the top and a hint panel
 * docked at the bottom, and offers four virtual hooks that are empty or return true, so a page
 * overrides only the steps it needs.
 */
using System.Windows.Forms;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Page of a frmCommonWizard: a banner on top (page name and description) and a hint area (tip icon, hint and its
    /// description) at the bottom, which the pages fill in their designers. The wizard calls
    /// SetPageData after showing the page, ValidatePage before moving on or finishing, and
    /// GetPageData before the page is removed.
    /// </summary>
    public class ucWizardPage : UserControl
    {
        /// <summary>
        /// Not assigned anywhere in this class; it stays null until outside code sets it.
        /// </summary>
        public frmCommonWizard WizardForm;

        public ucWizardPage()
        {
            InitializeComponent();
        }

        public virtual void SetPageData()
        {
        }

        public virtual void GetPageData()
        {
        }

        public virtual bool ValidatePage()
        {
            // Without an override, a page never blocks the wizard.
            return true;
        }

        public virtual void UpdateButtons()
        {
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlBanner = new System.Windows.Forms.Panel();
            this.lblPageName = new System.Windows.Forms.Label();
            this.lblPageDescription = new System.Windows.Forms.Label();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.picHint = new System.Windows.Forms.PictureBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.lblHintDescription = new System.Windows.Forms.Label();
            this.pnlBanner.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBanner
            // 
            this.pnlBanner.BackColor = System.Drawing.Color.White;
            this.pnlBanner.Controls.Add(this.lblPageDescription);
            this.pnlBanner.Controls.Add(this.lblPageName);
            this.pnlBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new System.Drawing.Size(480, 48);
            // 
            // lblPageName
            // 
            this.lblPageName.AutoSize = true;
            this.lblPageName.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblPageName.Location = new System.Drawing.Point(8, 8);
            this.lblPageName.Name = "lblPageName";
            // 
            // lblPageDescription
            // 
            this.lblPageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPageDescription.Location = new System.Drawing.Point(16, 26);
            this.lblPageDescription.Name = "lblPageDescription";
            this.lblPageDescription.Size = new System.Drawing.Size(456, 20);
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblHintDescription);
            this.pnlInfo.Controls.Add(this.lblHint);
            this.pnlInfo.Controls.Add(this.picHint);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(480, 64);
            // 
            // picHint
            // 
            this.picHint.Location = new System.Drawing.Point(8, 8);
            this.picHint.Name = "picHint";
            this.picHint.Size = new System.Drawing.Size(32, 32);
            this.picHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblHint.Location = new System.Drawing.Point(48, 8);
            this.lblHint.Name = "lblHint";
            // 
            // lblHintDescription
            // 
            this.lblHintDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHintDescription.Location = new System.Drawing.Point(48, 26);
            this.lblHintDescription.Name = "lblHintDescription";
            this.lblHintDescription.Size = new System.Drawing.Size(424, 34);
            // 
            // ucWizardPage
            // 
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlBanner);
            this.Name = "ucWizardPage";
            this.Size = new System.Drawing.Size(480, 360);
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.Panel pnlBanner;
        protected System.Windows.Forms.Label lblPageName;
        protected System.Windows.Forms.Label lblPageDescription;
        protected System.Windows.Forms.Panel pnlInfo;
        protected System.Windows.Forms.PictureBox picHint;
        protected System.Windows.Forms.Label lblHint;
        protected System.Windows.Forms.Label lblHintDescription;
        #endregion
    }
}
