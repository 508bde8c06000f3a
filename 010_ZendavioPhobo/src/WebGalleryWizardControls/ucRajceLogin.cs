using System;
using System.ServiceModel;
using System.Windows.Forms;

using Zendavio.Controls;
using Zendavio.Phobo.Properties;
using Zendavio.Phobo.Rajce;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
	/// <summary>
	/// First page of the web-gallery wizard: signs in to the gallery and reads the account's
	/// albums, which the next page lists.
	/// </summary>
	public partial class ucRajceLogin : ucWizardPage
	{
		private RajceInfo fRajceInfo;

		public ucRajceLogin()
		{
			InitializeComponent();
		}

		public ucRajceLogin(RajceInfo aRajceInfo, frmCommonWizard aWizardForm)
		{
			InitializeComponent();
			fRajceInfo = aRajceInfo;
			WizardForm = aWizardForm;
			lblPageName.Text = Resources.ucRajceLogin_PageName;
			lblPageDescription.Text = Resources.ucRajceLogin_PageDescription;
			lblLogin.Text = Resources.ucRajceLogin_Login;
			lblPassword.Text = Resources.ucRajceLogin_Password;
		}

		public override void SetPageData()
		{
			base.SetPageData();
			edtLogin.Text = fRajceInfo.LoginUsername;
		}

		public override void GetPageData()
		{
			base.GetPageData();
			fRajceInfo.LoginUsername = edtLogin.Text;
		}

		/// <summary>
		/// Signs in and reads the albums in one worker run; a refused sign-in keeps the page.
		/// </summary>
		public override bool ValidatePage()
		{
			string lLogin = edtLogin.Text;
			string lPassword = edtPassword.Text;
			bool lRefused = false;
			RajceDelegateWorker lWorker = new RajceDelegateWorker(
				delegate(RajceDelegateWorker aWorker, RajceAPIPortTypeClient aServer)
				{
					string lFullName;
					ulong lUserID;
					try
					{
						fRajceInfo.Ticket = aServer.Login(lLogin, lPassword, out lFullName, out lUserID);
					}
					catch (FaultException ex)
					{
						// A wrong user name or password is told to the user, not shown as a
						// connection failure.
						if (ex.Code.Name == RajceInfo.RajceErrorCodeUserNotExists || ex.Code.Name == RajceInfo.RajceErrorCodeNoPermission)
						{
							lRefused = true;
							return false;
						}
						throw;
					}
					fRajceInfo.LoginFullname = lFullName;
					fRajceInfo.UserID = lUserID;
					fRajceInfo.Albums = aServer.GetAlbums(fRajceInfo.Ticket);
					return true;
				});
			if (frmProgress.ShowProgress(Resources.ucRajceLogin_SigningIn, lWorker))
				return true;
			if (lRefused)
				MessageBox.Show(WinFormsUtils.MainForm, Resources.ucRajceLogin_WrongLogin,
					Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
	}
}
