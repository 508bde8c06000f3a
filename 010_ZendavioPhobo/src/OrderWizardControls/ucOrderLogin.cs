/*
 * Implements a wizard page that asks for web account credentials, checks them against the web
 * service and then uses the resulting login data. SetPageData fills the fields from locally stored
 * credentials, and GetPageData writes them back. ValidatePage does the remote check. Its branch
 * depends on the constructor: the order constructor sets fOrderInfo so account and price data are
 * copied into the order, while the context constructor sets fLoginContext so a publication sync
 * runs, followed by the requested action. The parameterless constructor sets neither field.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.Phobo.OrderWizardControls
{
	/// <summary>
	/// Carries the requested action into the page. Once the credentials pass, ValidatePage fills it
	/// with the lowercased login and the password as typed.
	/// </summary>
	public class LoginContext
	{
		private LoginContextAction fAction;
		public LoginContextAction Action { get { return fAction; } }
		public string Login;
		public string Password;

		public LoginContext(LoginContextAction aAction)
		{
			fAction = aAction;
		}
	}

	public partial class ucOrderLogin : ucWizardPage
	{
		public ucOrderLogin()
		{
			InitializeComponent();
		}

		public ucOrderLogin(frmCommonWizard aWizardForm)
			: this()	// innen csak azért nem hívjuk az InitializeComponent-et, hogy ne kelljen lökdösni az összes grafikus elemet
		{
			this.WizardForm = aWizardForm;
			// These values override the 254 and 212 grey levels set in InitializeComponent.
			bvlLogin.HighlightColor = System.Drawing.Color.FromArgb(255, 255, 255);
			bvlLogin.ShadowColor = System.Drawing.Color.FromArgb(210, 210, 210);
			String lFullText = Zendavio.Phobo.Properties.Resources.ucOrderLogin_LabelRegistration;
			// The link starts where the "{0" placeholder sits and spans the parameter's length, so
			// only the inserted text is clickable. For example, "See {0}" with the parameter
			// "here" gives LinkArea(4, 4).
			int lPos = lFullText.IndexOf("{0");
			// If the resource has no placeholder, the label is cleared and the constructor stops,
			// so no link is shown.
			if (lPos == -1)
			{
				this.lblRegistration.Text = "";
				return;
			}
			this.lblRegistration.Text = String.Format(lFullText, Zendavio.Phobo.Properties.Resources.ucOrderLogin_LabelRegistration_Param);
			this.lblRegistration.LinkArea = new LinkArea(lPos, Zendavio.Phobo.Properties.Resources.ucOrderLogin_LabelRegistration_Param.Length);
		}


		public ucOrderLogin(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
			: this(aWizardForm)
		{
			fOrderInfo = aOrderInfo;
		}

		public ucOrderLogin(LoginContext aLoginContext, frmCommonWizard aWizardForm)
			: this(aWizardForm)
		{
			fLoginContext = aLoginContext;
		}

		#region ucWizardPage Members

		public override void SetPageData()
		{
			base.SetPageData();
			// The login is filled whenever stored credentials exist. The password and check box
			// are set only when StorePassword was chosen; otherwise they keep their designer
			// state.
			if (ApplicationConfig.Local.WebCredentials != null)
			{
				this.edtLogin.Text = ApplicationConfig.Local.WebCredentials.Email;
				if (ApplicationConfig.Local.WebCredentials.StorePassword)
				{
					this.edtPassword.Text = ApplicationConfig.Local.WebCredentials.Password;
					this.chkStorePassword.Checked = true;
				}
			}
		}

		public override void GetPageData()
		{
			base.GetPageData();
			// The local configuration is saved only when StoreWebCredentials reports true.
			if (ApplicationConfig.StoreWebCredentials(edtLogin.Text, chkStorePassword.Checked, edtPassword.Text))
				ApplicationConfig.LocalUpdate();
		}

		public override bool ValidatePage()
		{
			String lPassword = edtPassword.Text;
			String lLogin = edtLogin.Text;

			// Captured here on the calling thread and passed into both callbacks for
			// SelectPublicationsStates.
			SynchronizationContext lSyncContext = SynchronizationContext.Current;
			// Starts as true, so a failed login or an absent order leaves it untouched; only the
			// sync inside the callback can turn it false.
			bool lSyncPublicationSuccess = true;
			LoginInfo lLoginInfo = CallaViaUtilities.CheckCredentials(lLogin, lPassword,
				delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService, LoginInfo aLoginInfo)
				{
					// The subject table is fetched at most once per order because of the
					// SubjectReaded guard. Countries and the full price set are fetched again on
					// every validation.
					if (aLoginInfo != null && fOrderInfo != null)
					{
						if (!fOrderInfo.SubjectReaded && aLoginInfo.SubID != null)
						{
							fOrderInfo.SubjectData = aWebService.GetSubjectTable(aLoginInfo.SubID.Value);
							fOrderInfo.SubjectReaded = true;
						}
						fOrderInfo.CountryData = aWebService.GetCountryTable();
						fOrderInfo.PriceInfo = aWebService.GetFullPriceSet(fOrderInfo.Publication.ProID.Value, aLoginInfo.DomID,
							aLoginInfo.SubID.Value, aLoginInfo.RealizationDate, aLoginInfo.CrcID, fOrderInfo.Publication.PvaID.Value);

						aWorker.ReportProgress(0, Zendavio.Phobo.Properties.Resources.ucOrderLogin_SyncPublicationList);
						lSyncPublicationSuccess = PublicationUpload.SaveAllPublicationsData(aWebService, aWorker, lLogin, lPassword);
						CallaViaUtilities.SelectPublicationsStates(lSyncContext, aWebService);
						return true;
					}
					return true;
				});

			// A failed sync rejects the page before the login result is examined.
			if (!lSyncPublicationSuccess)
			{
				MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.ucOrderLogin_SyncPublicationFailure,
								Zendavio.Phobo.Properties.Resources.frmMain_SyncPublications, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (lLoginInfo != null && fOrderInfo != null)
			{
				// An account with no subject rows is refused even though the login succeeded.
				if (fOrderInfo.SubjectData.Rows.Count == 0)
				{
					MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.ucOrderLogin_NoSubject, 
									Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				fOrderInfo.SubID = lLoginInfo.SubID.Value;
				fOrderInfo.Dealer = lLoginInfo.Dealer;
				fOrderInfo.OfiID = lLoginInfo.OfiID;
				fOrderInfo.DomID = lLoginInfo.DomID;
				fOrderInfo.CrcID = lLoginInfo.CrcID;
				fOrderInfo.CrcShortName = lLoginInfo.CrcShortName;
				fOrderInfo.CrcInvRoundCode = lLoginInfo.CrcInvRoundCode;
				fOrderInfo.NoTransFeeLimit = lLoginInfo.NoTransFeeLimit;
				fOrderInfo.CODLimit = lLoginInfo.CODLimit;
				fOrderInfo.CanCOD = lLoginInfo.CanCOD;
				fOrderInfo.Alias = lLoginInfo.Alias;
				fOrderInfo.RealizationDate= lLoginInfo.RealizationDate;
				// The login is stored lowercased and the password exactly as typed.
				fOrderInfo.Login = edtLogin.Text.ToLower();
				fOrderInfo.Password = edtPassword.Text;

				return true;
			}

			if (lLoginInfo != null && fLoginContext != null)
			{
				fLoginContext.Login = edtLogin.Text.ToLower();
				fLoginContext.Password = edtPassword.Text;

				// The sync runs in its own worker shown through frmProgress. Its result decides
				// the message and the return value for each action.
				using (WebServiceDBDelegateWorker lSyncWorker = new WebServiceDBDelegateWorker(
					delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
					{
						if (!PublicationUpload.SaveAllPublicationsData(aWebService, aWorker, fLoginContext.Login, fLoginContext.Password))
							return false;

						CallaViaUtilities.SelectPublicationsStates(lSyncContext, aWebService);
						return true;
					}))
				{

					bool lSyncSuccess = frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_SyncPublications, lSyncWorker);
					// Any action other than these two falls through to return false.
					switch (fLoginContext.Action)
					{
						case LoginContextAction.OrderOnline:
							if (!lSyncSuccess)
							{
								MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.ucOrderLogin_SyncPublicationFailure,
												Zendavio.Phobo.Properties.Resources.frmMain_SyncPublications, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							}
							CallaViaUtilities.OrderOnline(fLoginContext.Login, fLoginContext.Password);
							return true;

						case LoginContextAction.SyncPublications:
							if (lSyncSuccess)
							{
								MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_SyncPublicationSuccess,
												Zendavio.Phobo.Properties.Resources.frmMain_SyncPublications, MessageBoxButtons.OK,
												MessageBoxIcon.Information);
								return true;
							}
							MessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.ucOrderLogin_SyncPublicationFailure,
											Zendavio.Phobo.Properties.Resources.frmMain_SyncPublications, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
					}
					return false;
				}
			}

			// Reached when the login failed or when neither an order nor a login context was
			// given.
			return false;
		}
		#endregion
		
		private void lblHint_Click(object sender, EventArgs e)
		{
			string lUrl = ApplicationConfig.Central_RecoveryPasswdUrl;

			// The link does nothing when no recovery URL is configured.
			if (lUrl != null)
				Zendavio.Controls.WinFormsUtils.OpenUrl(lUrl);
		}

		private void lblRegistration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string lUrl = ApplicationConfig.Central_RegistrationUrl;

			// The link does nothing when no registration URL is configured.
			if (lUrl != null)
				Zendavio.Controls.WinFormsUtils.OpenUrl(lUrl);
		}

		/// <summary>
		/// Both fields stay null unless one of the two longer constructors sets them.
		/// </summary>
		OrderInfoType fOrderInfo = null;
		LoginContext fLoginContext = null;
	}
}
