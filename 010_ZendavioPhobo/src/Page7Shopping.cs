/*
 * Wizard page where the user signs in with an email and password, checks the account against a web
 * service, and uploads the locally created publications, after which an order page opens in the
 * default browser. The constructor subscribes to state changes of the background web access
 * thread, and UpdateLoginStatus enables the login controls only while that thread is running and
 * the remote database version matches the local one. btnBasket_Click calls the service
 * synchronously on the UI thread, renumbers publication IDs, and then queues a
 * PublicationDataUpload job with the transfer manager. The job's progress, error and finish events
 * arrive off the UI thread and are marshalled back through the captured SynchronizationContext.
 * CanStartUploads is cleared when the basket button starts. It is set again by each early return,
 * by the catch blocks, and by the job's finish or error handler.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Security;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using System.Threading;

using Zendavio.Controls;
using Zendavio.Phobo.Wizard;
using Zendavio.Phobo.NetTransfer;
using Zendavio.Phobo.PhoboWebService;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.Serialization;
using CP = Zendavio.Common.ApplicationLog;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Kept out of the designer toolbox; the page has no parameterless constructor and must be
    /// built with a WizSheet.
    /// </summary>
    [ToolboxItem(false)]
    public class Page7Shopping : WizPage
    {
        /// <summary>
        /// UI context used by the web thread and upload handlers to reach the controls; the page
        /// must be constructed on the UI thread, or Current may be null and those handlers would
        /// fail.
        /// </summary>
        private SynchronizationContext syncContext;

        #region Constructor and initialization
        public Page7Shopping(WizSheet aSheet)
            : base(aSheet)
        {
            syncContext = SynchronizationContext.Current;

            // public page data
            PageData = new WizPageData(PageColor.WEB, "7");
            PageData.Label = Zendavio.Phobo.Properties.Resources.Page7Shopping_Label;
            // Uses the plain type name, the same form that the SwitchToPage calls in this file
            // pass.
            PageData.ShortName = typeof(Page7Shopping).Name;

            // In-class data
            WebAccessThread.StateChanged += new WebAccessThreadStateEventHandler(WebAccessThread_StatusChanged);

            // Creates the designer controls; the styling block below then replaces the designer's
            // red and grey panel colours and the fonts with WizColor and WizFont values.
            InitializeComponent();

            #region Appearance
            // Layout is suspended so that all font and colour changes are applied in one pass, and
            // finally makes sure ResumeLayout runs even if styling throws.
            this.SuspendLayout();
            try
            {
                panelTop.BackColor = WizColor.LightGray;
                panelBottom.BackColor = WizColor.DarkGray;

                lblTopAppeal.Font = WizFont.Regular12;
                lblTopAppeal.ForeColor = WizColor.TextLightGray;
                labelEmail.Font = WizFont.Regular12;
                labelEmail.ForeColor = WizColor.TextLightGray;
                pnlEmail.BackColor = WizColor.Shadow;
                edtEmail.Font = WizFont.Regular12;
                labelPassword.Font = WizFont.Regular12;
                labelPassword.ForeColor = WizColor.TextLightGray;
                edtPassword.Font = WizFont.Regular12;
                pnlPassword.BackColor = WizColor.Shadow;
                btnBasket.Font = WizFont.Bold16;
                btnBasket.ForeColor = WizColor.TextOrange;
                btnBasket.AutoSize();
                lblClientObsolete.Font = WizFont.Regular11;
                lblClientObsolete.ForeColor = WizColor.TextLightGray;
                // Stays hidden until UpdateLoginStatus finds a version mismatch.
                lblClientObsolete.Visible = false;

                lblForgottenPasswd.Font = WizFont.Regular12;
                lblForgottenPasswd.ForeColor = WizColor.TextLightGray;
                btnForgottenPasswd.Font = WizFont.Bold16;
                btnForgottenPasswd.ForeColor = WizColor.TextOrange;
                btnForgottenPasswd.AutoSize();

                lblDescription.Font = WizFont.Regular12;
                lblDescription.ForeColor = WizColor.TextLightGray;
                btnRegistration.Font = WizFont.Bold16;
                btnRegistration.ForeColor = WizColor.TextOrange;
                btnRegistration.AutoSize();

                // Registers the sheet-level button while layout is still suspended; ShowButtons in
                // UpdateData makes it visible on each refresh.
                AddButtons();
            }
            finally
            {
                ResumeLayout();
            }

            #endregion

            // Uploads are allowed from the start; btnBasket_Click clears this while a job is being
            // prepared or runs.
            CanStartUploads = true;
        }
        #endregion

        #region Updating

        /// <summary>
        /// Only the Prev wizard button is offered, and this page's action menu is installed in the
        /// sheet's top panel.
        /// </summary>
        protected internal override void UpdateSheet()
        {
            Sheet.WizardButtons = WizButtonType.Prev;
            Sheet.TopPanel.SetActionMenuStrip(mnuAction);
        }

        /// <summary>
        /// Refreshes button visibility, login state and remembered credentials. With no stored
        /// credentials the editors are left as they are, and the password is filled only when
        /// StorePassword is set.
        /// </summary>
        protected internal override void UpdateData()
        {
            ShowButtons();
            UpdateLoginStatus(WebAccessThread.State);

            if (Config.Local.WebCredentials != null)
            {
                edtEmail.Text = Config.Local.WebCredentials.Email;
                if (Config.Local.WebCredentials.StorePassword)
                {
                    edtPassword.Text = Config.Local.WebCredentials.Password;
                }
            }
        }

        protected internal override bool VisibleNumList()
        {
            return false;
        }

        /// <summary>
        /// Reads the thread's current State rather than the passed value. The email, password and
        /// basket controls are enabled only when that state is neither Offline nor Stopped, a
        /// remote version is known, and it equals the local connection's version; a local
        /// description version of 1000 passes the version test regardless. The obsolete-client
        /// label shows the opposite case. Example: remote 5, local 4, description 4, thread online
        /// gives disabled fields and a visible label.
        /// </summary>
        private void UpdateLoginStatus(WebAccessThread.ThreadState aStatus)
        {
            bool DatabaseReady;
            bool ShowClientObsolete;

            int? RemoteDatabaseVersion = WebAccessThread.RemoteDatabaseVersion;

            // While no remote version is known (null), both conditions are false, so the fields
            // stay disabled and the label hidden.
            DatabaseReady = WebAccessThread.State != WebAccessThread.ThreadState.Offline
                         && WebAccessThread.State != WebAccessThread.ThreadState.Stopped
                         && RemoteDatabaseVersion.HasValue
                         && (RemoteDatabaseVersion == DataCommon.DBClient.Connection.DatabaseVersion && RemoteDatabaseVersion.HasValue
                             || DataCommon.DBClient.Connection.DatabaseDescription.DatabaseVersion == 1000);
            edtEmail.Enabled = DatabaseReady;
            edtPassword.Enabled = DatabaseReady;
            btnBasket.Enabled = DatabaseReady;

            ShowClientObsolete = WebAccessThread.RemoteDatabaseVersion.HasValue
                      && WebAccessThread.RemoteDatabaseVersion != DataCommon.DBClient.Connection.DatabaseVersion
                      && DataCommon.DBClient.Connection.DatabaseDescription.DatabaseVersion != 1000;
            lblClientObsolete.Visible = ShowClientObsolete;
        }

        /// <summary>
        /// Raised on the web access thread. Send blocks that thread until the UI has applied the
        /// update, so the controls follow each state in order. The IsDisposed check stops updates
        /// to a page whose controls are already gone.
        /// </summary>
        private void WebAccessThread_StatusChanged(WebAccessThread.ThreadState aStatus)
        {
            if (this.IsDisposed) return;
            syncContext.Send(delegate(object state)
            {
                UpdateLoginStatus(aStatus);
            }, null);
        }

        /// <summary>
        /// Cancel handler of the marquee wait shown after a finished upload; it only hides the
        /// overlay.
        /// </summary>
        private void AwaitingOrderSubmissionCancelEvent(object sender, EventArgs e)
        {
            (this.Sheet as PhoboSheet).HideWaiting();
        }

        /// <summary>
        /// Post instead of Send lets the transfer thread carry on without waiting for the progress
        /// bar to repaint.
        /// </summary>
        private void PublicationUploadProgressChanged(object sender, Zendavio.Common.NetTransfer.TransferProgressChangedArgs e)
        {
            syncContext.Post(delegate(object m)
            {
                (this.Sheet as PhoboSheet).SetWaitingProgress(e.Percentage);
            }, null);
        }

        /// <summary>
        /// The job is removed from the transfer manager on the raising thread. Logging, the error
        /// message, hiding the wait and re-enabling uploads then happen on the UI thread.
        /// </summary>
        private void PublicationUploadError(object sender, Zendavio.Common.NetTransfer.JobErrorArgs e)
        {
            // The cast relies on sender being the job that btnBasket_Click subscribed.
            PublicationDataUpload lJob = (PublicationDataUpload)sender;

            WebAccessThread.TransferManager.Jobs.Remove(lJob);
            
            syncContext.Post(delegate(object m)
            {
                CP.LogException(e.Error);
                ShowMessageBoxError(Zendavio.Phobo.Properties.Resources.Page7Shopping_UploadFailed);
                (this.Sheet as PhoboSheet).HideWaiting();
                CanStartUploads = true;
            }, null);
        }

        /// <summary>
        /// On success, drops the job, opens the order page for the OrderInfo stored in Tag, and
        /// switches the sheet to a cancellable marquee wait. If anything throws, the wait is hidden
        /// and uploads are re-enabled before the exception is rethrown to the raiser.
        /// </summary>
        private void PublicationUploadFinished(object sender, EventArgs e)
        {
            try
            {
                PublicationDataUpload lJob = (PublicationDataUpload)sender;

                WebAccessThread.TransferManager.Jobs.Remove(lJob);

                OrderInfo lOrderInfo = (OrderInfo)lJob.Tag;

                // OrderUrl is a format string whose {0} receives the order domain and {1} the
                // order ticket.
                string lUrl = String.Format(Config.Central.OrderUrl, lOrderInfo.Domain, lOrderInfo.OrderTicket);
                if (lUrl != null)
                {
                    // Runs on the transfer thread; it only starts a browser process and touches no
                    // controls.
                    OpenUrl(lUrl);
                }
                
                syncContext.Post(delegate(object m)
                {
                    (this.Sheet as PhoboSheet).ShowWaiting(Zendavio.Phobo.Properties.Resources.Page7Shopping_AwaitingEshopOrders,
                        ProgressBarKind.Marquee, new EventHandler(AwaitingOrderSubmissionCancelEvent));
                    (this.Sheet as PhoboSheet).ResetUploadCanceled();
                    CanStartUploads = true;
                }, null);
            }
            catch
            {
                syncContext.Post(delegate(object kp)
                {
                    (this.Sheet as PhoboSheet).HideWaiting();
                    CanStartUploads = true;
                }, null);

                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// While this page is visible the web thread checks for orders at the short interval; when
        /// hidden it falls back to the long one.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            WebAccessThread.CheckForOrdersInterval = Visible ? WebAccessThread.ShortCheckForOrdersInterval : WebAccessThread.LongCheckForOrdersInterval;
            base.OnVisibleChanged(e);
        }

        #endregion

        #region Button management
        /// <summary>
        /// The key "Page7SwitchToStart" is also used by ShowButtons, so the two strings must match.
        /// </summary>
        private void AddButtons()
        {
            RDXButton lBtn;

            lBtn = Sheet.PageButtonArea.AddPageButton("Page7SwitchToStart", Zendavio.Phobo.Properties.Resources.Page7Shopping_NextNewBook, WizSheetButtonsPos.Right);
            lBtn.Click += new EventHandler(OnSwitchToStart);
        }

        private void ShowButtons()
        {
            Sheet.PageButtonArea.ShowPageButton("Page7SwitchToStart", true);
        }

        private void OnSwitchToStart(object sender, EventArgs e)
        {
            Sheet.SwitchToPage(typeof(Page0Registration).Name);
        }
        #endregion

        /// <summary>
        /// Checks the account, reallocates publication IDs and queues the upload. Every service
        /// call here blocks the UI thread. The job is built from GetCreatedPublications only after
        /// the current publication and the Page0 lists have been renumbered.
        /// </summary>
        private void btnBasket_Click(object sender, EventArgs e)
        {
            // Blocks further uploads until a failed check below, or an error, finish or exception
            // handler, sets it back.
            CanStartUploads = false;

            (this.Sheet as PhoboSheet).ShowWaiting(Zendavio.Phobo.Properties.Resources.Page7Shopping_UploadingPublicationHeaders,
                                                   ProgressBarKind.Simple);
            // Lets the wait overlay paint before the blocking service calls below.
            System.Windows.Forms.Application.DoEvents();

            try
            {
                PhoboWebService.PhoboWebService lWS = new PhoboWebService.PhoboWebService();
                lWS.Url = Config.Central.WebService.Url;
                lWS.WebUserAuthHeaderValue = new WebUserAuthHeader();
                // The email is lower-cased for each service call and for the upload, while
                // UpdateWebCredentials saves it as typed.
                lWS.WebUserAuthHeaderValue.Email = this.edtEmail.Text.ToLower();
                lWS.WebUserAuthHeaderValue.Password = this.edtPassword.Text;
                // A null result is reported with the wrong-email message, and no upload starts.
                OrderInfo lOrderInfo = lWS.GetOrderInfo();

                if (lOrderInfo == null)
                {
                    ShowMessageBoxError(Zendavio.Phobo.Properties.Resources.Page7Shopping_WrongEMail);
                    (Sheet as PhoboSheet).HideWaiting();
                    CanStartUploads = true;
                    return;
                }
                else if (!lOrderInfo.RegistrationComplete)
                {
                    // Sends the user to the registration-details page, built from the same domain
                    // and ticket, and starts no upload.
                    ShowMessageBoxError(Zendavio.Phobo.Properties.Resources.Page7Shopping_IncompleteRegistration);
                    string lCompleteRegistrationUrl = String.Format(Config.Central.RegistrationDetailsUrl, lOrderInfo.Domain, lOrderInfo.OrderTicket);
                    if (lCompleteRegistrationUrl != null)
                    {
                        OpenUrl(lCompleteRegistrationUrl);
                    }
                    (Sheet as PhoboSheet).HideWaiting();
                    CanStartUploads = true;
                    return;
                }

                // Maps old publication IDs to the public IDs the service allocated. Example: if
                // the current publication has ID 12 and the map holds 12→4031, it becomes 4031; an
                // ID not in the map keeps its value.
                System.Collections.Generic.Dictionary<int, int> lNewAssignedPubIDs = DataCommon.AllocatePublicPubIDs(lWS,
                        this.edtEmail.Text.ToLower(), this.edtPassword.Text);

                if (lNewAssignedPubIDs.ContainsKey(DataPublication.GPublication.PublicationID))
                    DataPublication.GPublication.PublicationID = lNewAssignedPubIDs[DataPublication.GPublication.PublicationID];

                // Fix all local publication lists to use proper publicationIDs
                PhoboSheet.Page0.UpdatePublicationListIDs(lNewAssignedPubIDs);

                PublicationDataUpload lJob =
                    new PublicationDataUpload(DataCommon.GetCreatedPublications(), this.edtEmail.Text.ToLower(),
                    this.edtPassword.Text, false);
                // Carries the order info to PublicationUploadFinished, which builds the order URL
                // from it.
                lJob.Tag = lOrderInfo;

                lJob.ProgressChanged += new EventHandler<Zendavio.Common.NetTransfer.TransferProgressChangedArgs>(PublicationUploadProgressChanged);
                lJob.Finished += new EventHandler(PublicationUploadFinished);
                lJob.Error += new EventHandler<Zendavio.Common.NetTransfer.JobErrorArgs>(PublicationUploadError);
                // From here the page waits for the job's Finished or Error event, and either of
                // them restores CanStartUploads.
                WebAccessThread.TransferManager.Jobs.Add(lJob);
            }
            catch
            {
                (this.Sheet as PhoboSheet).HideWaiting();
                // Any exception during the checks, allocation or job setup restores the wait
                // overlay and upload flag, and is then rethrown.
                CanStartUploads = true;
                throw;
            }
        }

        private void btnRegistration_Click(object sender, EventArgs e)
        {
            // A null URL leaves the click without effect.
            string lUrl = Config.Central_RegistrationUrl;
            if (lUrl != null)
            {
                OpenUrl(lUrl);
            }      
        }

        private void btnForgottenPasswd_Click(object sender, EventArgs e)
        {
            string lUrl = Config.Central_RecoveryPasswdUrl;
            if (lUrl != null)
            {
                OpenUrl(lUrl);
            }
        }

        #region ContextMenus
        #region Page menu
        /// <summary>
        /// The Prev item mirrors the sheet's Prev button while the menu is open; Closed re-enables
        /// it afterwards.
        /// </summary>
        private void mnuAction_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mniPrevPage.Enabled = Sheet.ButtonState(WizButtonType.Prev);
        }

        private void mnuAction_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            mniPrevPage.Enabled = true;
        }

        private void mniSetPage0_Click(object sender, EventArgs e)
        {
            Sheet.SwitchToPage(typeof(Page0Registration).Name);
        }

        private void mniPrevPage_Click(object sender, EventArgs e)
        {
            Sheet.PressButton(WizButtonType.Prev);
        }
        #endregion
        #endregion

        /// <summary>
        /// Saves only the email to local config, creating the credentials object on first use; the
        /// password is not written here. Both editors' Validated events call it, so leaving the
        /// password field also saves the email.
        /// </summary>
        private void UpdateWebCredentials()
        {
            if (Config.Local.WebCredentials == null)
            {
                Config.Local.WebCredentials = new LocalConfigWebCredentials();
            }

            Config.Local.WebCredentials.Email = edtEmail.Text;
            Config.LocalUpdate();
        }

        private void edtEmail_Validated(object sender, EventArgs e)
        {
            UpdateWebCredentials();
        }

        private void edtPassword_Validated(object sender, EventArgs e)
        {
            UpdateWebCredentials();
        }

        /// <summary>
        /// Reads the default command of the HTTP protocol from HKEY_CLASSES_ROOT, lower-cases it
        /// and strips quotes. Unless the result already ends in "exe", it cuts everything after the
        /// last ".exe". Example: "C:\Prog\b.exe" -url "%1" becomes c:\prog\b.exe. If the key is
        /// missing, OpenSubKey returns null and the exception reaches the caller; finally still
        /// closes any opened key.
        /// </summary>
        private string GetDefaultBrowserExecutable()
        {
            string lDefaultBrowser = string.Empty;
            RegistryKey lKey = null;

            try
            {
                lKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                lDefaultBrowser = lKey.GetValue(null).ToString().ToLower().Replace("\"", "");
                if (!lDefaultBrowser.EndsWith("exe"))
                    lDefaultBrowser = lDefaultBrowser.Substring(0, lDefaultBrowser.LastIndexOf(".exe") + 4);
            }
            finally
            {
                if (lKey != null) 
                    lKey.Close();
            }

            return lDefaultBrowser;
        }

        /// <summary>
        /// Starts the browser executable with the URL as its whole argument string and returns true
        /// when Process.Start returned a process; the callers here ignore the result.
        /// </summary>
        private bool OpenUrl(string aUrl)
        {
            ProcessStartInfo lProcessStartInfo = new ProcessStartInfo(GetDefaultBrowserExecutable(), aUrl);

            return Process.Start(lProcessStartInfo) != null;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelEmail;
        private DevExpress.XtraEditors.LabelControl labelPassword;
        private DevExpress.XtraEditors.TextEdit edtEmail;
        private DevExpress.XtraEditors.TextEdit edtPassword;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelTop;
        private DevExpress.XtraEditors.LabelControl lblTopAppeal;
        private Zendavio.Controls.RDXButton btnBasket;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private Zendavio.Controls.RDXButton btnRegistration;
        private System.Windows.Forms.Panel pnlEmail;
        private System.Windows.Forms.Panel pnlPassword;
        private DevExpress.XtraEditors.LabelControl lblClientObsolete;
        private Zendavio.Controls.RContextMenuStrip mnuAction;
        private System.Windows.Forms.ToolStripMenuItem mniGoTo;
        private System.Windows.Forms.ToolStripMenuItem mniSetPage0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mniPrevPage;
        private DevExpress.XtraEditors.LabelControl lblForgottenPasswd;
        private Zendavio.Controls.RDXButton btnForgottenPasswd;

        /// <summary>
        /// The designer container owns mnuAction, so it is disposed here with the page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated. Positions and texts come from the resource file via ApplyResources,
        /// and the constructor later overrides the colours of the four panels set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page7Shopping));
            this.labelEmail = new DevExpress.XtraEditors.LabelControl();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            this.edtEmail = new DevExpress.XtraEditors.TextEdit();
            this.edtPassword = new DevExpress.XtraEditors.TextEdit();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnForgottenPasswd = new Zendavio.Controls.RDXButton();
            this.lblForgottenPasswd = new DevExpress.XtraEditors.LabelControl();
            this.btnRegistration = new Zendavio.Controls.RDXButton();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblClientObsolete = new DevExpress.XtraEditors.LabelControl();
            this.pnlPassword = new System.Windows.Forms.Panel();
            this.pnlEmail = new System.Windows.Forms.Panel();
            this.btnBasket = new Zendavio.Controls.RDXButton();
            this.lblTopAppeal = new DevExpress.XtraEditors.LabelControl();
            this.mnuAction = new Zendavio.Controls.RContextMenuStrip(this.components);
            this.mniGoTo = new System.Windows.Forms.ToolStripMenuItem();
            this.mniSetPage0 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniPrevPage = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.edtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.pnlPassword.SuspendLayout();
            this.pnlEmail.SuspendLayout();
            this.mnuAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelEmail
            // 
            this.labelEmail.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelEmail.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.LookAndFeel.UseDefaultLookAndFeel = false;
            this.labelEmail.Name = "labelEmail";
            // 
            // labelPassword
            // 
            this.labelPassword.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelPassword.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // edtEmail
            // 
            this.edtEmail.EnterMoveNextControl = true;
            resources.ApplyResources(this.edtEmail, "edtEmail");
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtEmail.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.edtEmail.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.edtEmail.Validated += new System.EventHandler(this.edtEmail_Validated);
            // 
            // edtPassword
            // 
            resources.ApplyResources(this.edtPassword, "edtPassword");
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtPassword.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.edtPassword.Properties.PasswordChar = '*';
            this.edtPassword.Validated += new System.EventHandler(this.edtPassword_Validated);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelBottom.Controls.Add(this.btnForgottenPasswd);
            this.panelBottom.Controls.Add(this.lblForgottenPasswd);
            this.panelBottom.Controls.Add(this.btnRegistration);
            this.panelBottom.Controls.Add(this.lblDescription);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // btnForgottenPasswd
            // 
            this.btnForgottenPasswd.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
            this.btnForgottenPasswd.Appearance.Options.UseForeColor = true;
            this.btnForgottenPasswd.Appearance.Options.UseTextOptions = true;
            this.btnForgottenPasswd.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnForgottenPasswd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnForgottenPasswd.Image = global::Zendavio.Phobo.Properties.Resources.buttonGreen;
            this.btnForgottenPasswd.ImageDefaulted = null;
            this.btnForgottenPasswd.ImageDisabled = null;
            this.btnForgottenPasswd.ImageHot = null;
            this.btnForgottenPasswd.ImageNormal = null;
            this.btnForgottenPasswd.ImagePressed = null;
            resources.ApplyResources(this.btnForgottenPasswd, "btnForgottenPasswd");
            this.btnForgottenPasswd.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnForgottenPasswd.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnForgottenPasswd.Name = "btnForgottenPasswd";
            this.btnForgottenPasswd.Click += new System.EventHandler(this.btnForgottenPasswd_Click);
            // 
            // lblForgottenPasswd
            // 
            this.lblForgottenPasswd.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblForgottenPasswd.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblForgottenPasswd, "lblForgottenPasswd");
            this.lblForgottenPasswd.Name = "lblForgottenPasswd";
            // 
            // btnRegistration
            // 
            this.btnRegistration.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
            this.btnRegistration.Appearance.Options.UseForeColor = true;
            this.btnRegistration.Appearance.Options.UseTextOptions = true;
            this.btnRegistration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnRegistration.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRegistration.Image = global::Zendavio.Phobo.Properties.Resources.buttonGreen;
            this.btnRegistration.ImageDefaulted = null;
            this.btnRegistration.ImageDisabled = null;
            this.btnRegistration.ImageHot = null;
            this.btnRegistration.ImageNormal = null;
            this.btnRegistration.ImagePressed = null;
            resources.ApplyResources(this.btnRegistration, "btnRegistration");
            this.btnRegistration.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnRegistration.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRegistration.Name = "btnRegistration";
            this.btnRegistration.Click += new System.EventHandler(this.btnRegistration_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblDescription.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelTop.Controls.Add(this.lblClientObsolete);
            this.panelTop.Controls.Add(this.pnlPassword);
            this.panelTop.Controls.Add(this.pnlEmail);
            this.panelTop.Controls.Add(this.btnBasket);
            this.panelTop.Controls.Add(this.lblTopAppeal);
            this.panelTop.Controls.Add(this.labelEmail);
            this.panelTop.Controls.Add(this.labelPassword);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // lblClientObsolete
            // 
            this.lblClientObsolete.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblClientObsolete.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblClientObsolete, "lblClientObsolete");
            this.lblClientObsolete.Name = "lblClientObsolete";
            // 
            // pnlPassword
            // 
            this.pnlPassword.BackColor = System.Drawing.Color.Red;
            this.pnlPassword.Controls.Add(this.edtPassword);
            resources.ApplyResources(this.pnlPassword, "pnlPassword");
            this.pnlPassword.Name = "pnlPassword";
            // 
            // pnlEmail
            // 
            this.pnlEmail.BackColor = System.Drawing.Color.Red;
            this.pnlEmail.Controls.Add(this.edtEmail);
            resources.ApplyResources(this.pnlEmail, "pnlEmail");
            this.pnlEmail.Name = "pnlEmail";
            // 
            // btnBasket
            // 
            this.btnBasket.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
            this.btnBasket.Appearance.Options.UseForeColor = true;
            this.btnBasket.Appearance.Options.UseTextOptions = true;
            this.btnBasket.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnBasket.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBasket.Image = global::Zendavio.Phobo.Properties.Resources.buttonGreen;
            this.btnBasket.ImageDefaulted = null;
            this.btnBasket.ImageDisabled = null;
            this.btnBasket.ImageHot = null;
            this.btnBasket.ImageNormal = null;
            this.btnBasket.ImagePressed = null;
            resources.ApplyResources(this.btnBasket, "btnBasket");
            this.btnBasket.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnBasket.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnBasket.Name = "btnBasket";
            this.btnBasket.Click += new System.EventHandler(this.btnBasket_Click);
            // 
            // lblTopAppeal
            // 
            this.lblTopAppeal.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTopAppeal.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblTopAppeal, "lblTopAppeal");
            this.lblTopAppeal.Name = "lblTopAppeal";
            // 
            // mnuAction
            // 
            this.mnuAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniGoTo});
            this.mnuAction.Name = "actionMenuStrip";
            resources.ApplyResources(this.mnuAction, "mnuAction");
            this.mnuAction.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.mnuAction_Closed);
            this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler(this.mnuAction_Opening);
            // 
            // mniGoTo
            // 
            this.mniGoTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniSetPage0,
            this.toolStripSeparator1,
            this.mniPrevPage});
            this.mniGoTo.Name = "mniGoTo";
            resources.ApplyResources(this.mniGoTo, "mniGoTo");
            // 
            // mniSetPage0
            // 
            this.mniSetPage0.Name = "mniSetPage0";
            resources.ApplyResources(this.mniSetPage0, "mniSetPage0");
            this.mniSetPage0.Click += new System.EventHandler(this.mniSetPage0_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mniPrevPage
            // 
            this.mniPrevPage.Name = "mniPrevPage";
            resources.ApplyResources(this.mniPrevPage, "mniPrevPage");
            this.mniPrevPage.Click += new System.EventHandler(this.mniPrevPage_Click);
            // 
            // Page7Shopping
            // 
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Name = "Page7Shopping";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.edtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.pnlPassword.ResumeLayout(false);
            this.pnlEmail.ResumeLayout(false);
            this.mnuAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
