/*
 * Extends the progress dialog into a design-download screen that lists missing fonts and lets the
 * user continue, skip fonts or cancel. A progress report carrying a missing-font list rebuilds a
 * panel of clickable links. A report carrying a visual state switches which controls are shown and
 * which buttons work. The user's choice goes out through CustomResult, which ShowProgress reads
 * after the dialog closes. WPFResouces caches a WPF resource dictionary for each thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Phobo.NewPublicationWizardControls;
using ApplicationConfig = Zendavio.Phobo.Config;


namespace Zendavio.Phobo
{
    public partial class frmProgressDesignFonts : frmProgress
    {
        
        /// <summary>
        /// Starts true, so Continue refuses until a report arrives with an empty missing-font list.
        /// </summary>
        bool fIsFontsMissing = true;
        public frmProgressDesignFonts()
        {
            InitializeComponent();
        }

        public frmProgressDesignFonts(string aCaptionText, IRBackgroundWorker aWorker)
            : base(aCaptionText, aWorker)
        {
            // The base constructor already ran its own InitializeComponent and subscribed to the
            // worker. This call adds the derived controls, so a Cancel click reaches both classes'
            // handlers.
            InitializeComponent();
            this.BackColor = ApplicationConfig.cWizardBackgroundColor;
            // Puts the checking text where the success description sits; SetState never shows both
            // at once.
            lblChecking.Location = new Point(lblChecking.Location.X, lblSuccessDescr.Location.Y);
        }

        protected override void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is DesignFontsEventArgs)
            {
                pnlFontList.Controls.Clear();
                var arMissing = (e.UserState as DesignFontsEventArgs).MissingFonts;
                // An empty list means every font is present: the bar shows full, and skipping
                // fonts is disabled.
                if (arMissing.Count == 0)
                {
                    fIsFontsMissing = false;
                    btnNoFonts.Enabled = false;
                    prbProgress.Style = ProgressBarStyle.Blocks;
                    prbProgress.Value = 100;
                    return;
                }
                else
                    prbProgress.Style = ProgressBarStyle.Marquee;
                fIsFontsMissing = true;
                btnNoFonts.Enabled = true;
                // Each row is a 22x22 icon at x 0, raised 4 pixels, and a link at x 22. The offset
                // grows by the link height, so with a height of 23 the rows start at 0, 23 and 46.
                // Scrolling stays off while rows are added.
                int iYOffset = 0;
                pnlFontList.AutoScroll = false;
                foreach (var curr in arMissing)
                {
                    PictureBox dot = new PictureBox();
                    dot.Width = 22;
                    dot.Height = 22;
                    dot.Image = Properties.Resources.tipIcon_action;
                    dot.Location = new Point(0, iYOffset - 4);
                    pnlFontList.Controls.Add(dot);

                    var lblFont = new LinkLabel();
                    lblFont.Text = curr.DisplayName;
                    lblFont.Tag = curr;
                    lblFont.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel_LinkClicked);
                    lblFont.Location = new Point(22, iYOffset);
                    lblFont.LinkColor = Color.FromArgb(0, 163, 255);
                    pnlFontList.Controls.Add(lblFont);
                    iYOffset += lblFont.Height;
                }
                pnlFontList.AutoScroll = true;
                // A font-list report never reaches the base handler's bar and labels.
                return;
            }
            else if (e.UserState is DownloadDesignEventArgs)
            {
                SetState((e.UserState as DownloadDesignEventArgs).State);
            }
            base.Worker_ProgressChanged(sender, e);
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RequiredFontInfo details = ((LinkLabel)sender).Tag as RequiredFontInfo;
            string url = details.URL;
            if (url != null)
            {
                WinFormsUtils.OpenUrl(url);
            }
        }

        /// <summary>
        /// Every state-dependent control is hidden first, then the set for the given state is shown
        /// and the three buttons are set. A state not listed leaves everything hidden and the
        /// buttons unchanged.
        /// </summary>
        private void SetState(DownloadDesignEventArgs.VisualState aState)
        {
            lblSuccess.Visible = false;
            picSuccess.Visible = false;
            lblSuccessDescr.Visible = false;
            lblChecking.Visible = false;
            prbProgress.Visible = false;
            lblHeader.Visible = false;
            lblSubHeader.Visible = false;
            pnlFontList.Visible = false;
            picInfo.Visible = false;
            lblInfo.Visible = false;
            switch (aState)
            {
                case DownloadDesignEventArgs.VisualState.Startup:
                    lblHeader.Visible = true;
                    lblSubHeader.Visible = true;
                    pnlFontList.Visible = true;
                    picInfo.Visible = true;
                    lblInfo.Visible = true;
                    btnContinue.Enabled = true;
                    btnNoFonts.Enabled = true;
                    btnCancel.Enabled = true;
                    break;
                case DownloadDesignEventArgs.VisualState.Checking:
                    lblChecking.Visible = true;
                    prbProgress.Visible = true;
                    btnContinue.Enabled = false;
                    btnNoFonts.Enabled = false;
                    btnCancel.Enabled = false;
                    break;
                case DownloadDesignEventArgs.VisualState.Installed:
                    lblSuccess.Visible = true;
                    picSuccess.Visible = true;
                    lblSuccessDescr.Visible = true;
                    prbProgress.Visible = true;
                    btnContinue.Enabled = true;
                    btnNoFonts.Enabled = false;
                    btnCancel.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// CustomResult is set before Close so that ShowProgress reads it. If the worker is still
        /// busy, the base FormClosing defers the close until the worker completes.
        /// </summary>
        private void btnNoFonts_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            btnContinue.Enabled = false;
            btnNoFonts.Enabled = false;
            CustomResult = ProgressDesignFontsResult.NoFonts;
            Close();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            btnContinue.Enabled = false;
            btnNoFonts.Enabled = false;
            // With fonts still missing, all buttons stay disabled until a later Startup or
            // Installed state report enables them again.
            if (fIsFontsMissing)
            {
                MessageBox.Show(Program.MainForm,
                     Properties.Resources.frmProgressDesignFonts_FontsStillNotInstalled,
                     Zendavio.Controls.Properties.Resources.rsMessageBoxInformation,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                Interlocked.Increment(ref frmMain.FontChangeCount); //one more try for install
            }
            else
            {
                CustomResult = ProgressDesignFontsResult.FontsOK;
                Close();
            }
        }

        /// <summary>
        /// The base class's handler, also subscribed, requests cancellation, and the button's
        /// Cancel result starts the close.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            btnContinue.Enabled = false;
            btnNoFonts.Enabled = false;
        }

        /// <summary>
        /// Switches state directly, without a worker report.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            SetState(DownloadDesignEventArgs.VisualState.Startup);
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            SetState(DownloadDesignEventArgs.VisualState.Checking);
        }

        private void btn3_Click(object sender, EventArgs e)
        {
            SetState(DownloadDesignEventArgs.VisualState.Installed);
        }
    }

    internal class WPFResouces
    {
        /// <summary>
        /// With ThreadStatic, each thread loads and keeps its own dictionary on first access. If
        /// the loaded object is not a ResourceDictionary, the property returns null and tries again
        /// on the next access.
        /// </summary>
        [ThreadStatic]
        static private System.Windows.ResourceDictionary fResourceDictionary;
        static public System.Windows.ResourceDictionary ResourceDictionary
        {
            get
            {
                if (fResourceDictionary == null)
                {
                    fResourceDictionary = System.Windows.Application.LoadComponent(new Uri("CallaVia;component/Resources/ResourceDictionary.xaml", UriKind.Relative)) as System.Windows.ResourceDictionary;
                }
                return fResourceDictionary;
            }
        }
    }
}
