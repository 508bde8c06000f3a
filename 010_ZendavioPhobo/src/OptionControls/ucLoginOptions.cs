/*
 * Option page for the login credentials held in an OptionContext. SetPageData fills the login, the
 * store-password check box and, only when storing is on, the password; GetPageData writes them
 * back and blanks the stored password when storing is off. Two buttons open the configured
 * registration and password-recovery URLs, and a test button checks the typed credentials through
 * CallaViaUtilities.CheckCredentials and reports success.
 */
using System;
using Zendavio.LorsaVan;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Controls;


namespace Zendavio.Phobo.OptionControls
{
  public class ucLoginOptions : ucOptionPage
  {
    private OptionContext fContext;

    public ucLoginOptions(OptionContext aContext)
    {
      InitializeComponent();
      fContext = aContext;
    }

    /// <summary>
    /// Leaves fContext null, so SetPageData and GetPageData need the constructor that takes a
    /// context.
    /// </summary>
    public ucLoginOptions()
    {
      InitializeComponent();
    }

    public override void SetPageData()
    {
      edtLogin.Text = fContext.Login;

      chkStorePassword.Checked = fContext.StorePassword;
      if (fContext.StorePassword)
      {
        edtPassword.Text = fContext.Password;
      }
    }

    public override void GetPageData()
    {
      fContext.Login = edtLogin.Text;

      fContext.StorePassword = chkStorePassword.Checked;
      if (fContext.StorePassword)
      {
        fContext.Password = edtPassword.Text;
      }
      else
      {
        // With storing turned off the context password becomes an empty string, so a password
        // saved earlier is not kept.
        fContext.Password = "";
      }
    }

    private void btnRecoveryPwd_Click(object sender, EventArgs e)
    {
      string vUrl = ApplicationConfig.Central_RecoveryPasswdUrl;
      // A link is opened only when its URL is configured; otherwise the click does nothing.
      if (vUrl != null)
      {
        WinFormsUtils.OpenUrl(vUrl);
      }
    }

    private void btnRegistration_Click(object sender, EventArgs e)
    {
      string vUrl = ApplicationConfig.Central_RegistrationUrl;
      if (vUrl != null)
      {
        WinFormsUtils.OpenUrl(vUrl);
      }
    }


    /// <summary>
    /// Tests the text in the boxes rather than the context, so unsaved edits can be checked; a
    /// success message appears only when login info comes back, and a null result shows nothing
    /// here.
    /// </summary>
    private void btnTest_Click(object sender, EventArgs e)
    {
      string vPassword = edtPassword.Text;
      string vLogin = edtLogin.Text;
      Zendavio.LorsaVan.PhoboWebService.LoginInfo vLoginInfo = CallaViaUtilities.CheckCredentials(
        vLogin,
        vPassword,
        null);
      if (vLoginInfo != null)
      {
        MessageBox.Show(Program.MainForm, Resources.ucLoginOptions_Success, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private CheckBox chkStorePassword;
    private Label lblRegistration;
    private Label lblRecoveryPwd;
    private Button btnRegistration;
    private Button btnRecoveryPwd;
    private Label lblPassword;
    private TextBox edtPassword;
    private Label lblLogin;
    private TextBox edtLogin;
    private Button btnTest;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoginOptions));
      this.chkStorePassword = new System.Windows.Forms.CheckBox();
      this.lblRegistration = new System.Windows.Forms.Label();
      this.lblRecoveryPwd = new System.Windows.Forms.Label();
      this.btnRegistration = new System.Windows.Forms.Button();
      this.btnRecoveryPwd = new System.Windows.Forms.Button();
      this.lblPassword = new System.Windows.Forms.Label();
      this.edtPassword = new System.Windows.Forms.TextBox();
      this.lblLogin = new System.Windows.Forms.Label();
      this.edtLogin = new System.Windows.Forms.TextBox();
      this.btnTest = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // chkStorePassword
      // 
      resources.ApplyResources(this.chkStorePassword, "chkStorePassword");
      this.chkStorePassword.Name = "chkStorePassword";
      this.chkStorePassword.UseVisualStyleBackColor = true;
      // 
      // lblRegistration
      // 
      resources.ApplyResources(this.lblRegistration, "lblRegistration");
      this.lblRegistration.Name = "lblRegistration";
      // 
      // lblRecoveryPwd
      // 
      resources.ApplyResources(this.lblRecoveryPwd, "lblRecoveryPwd");
      this.lblRecoveryPwd.Name = "lblRecoveryPwd";
      // 
      // btnRegistration
      // 
      resources.ApplyResources(this.btnRegistration, "btnRegistration");
      this.btnRegistration.Name = "btnRegistration";
      this.btnRegistration.UseVisualStyleBackColor = true;
      this.btnRegistration.Click += new System.EventHandler(this.btnRegistration_Click);
      // 
      // btnRecoveryPwd
      // 
      resources.ApplyResources(this.btnRecoveryPwd, "btnRecoveryPwd");
      this.btnRecoveryPwd.Name = "btnRecoveryPwd";
      this.btnRecoveryPwd.UseVisualStyleBackColor = true;
      this.btnRecoveryPwd.Click += new System.EventHandler(this.btnRecoveryPwd_Click);
      // 
      // lblPassword
      // 
      resources.ApplyResources(this.lblPassword, "lblPassword");
      this.lblPassword.Name = "lblPassword";
      // 
      // edtPassword
      // 
      resources.ApplyResources(this.edtPassword, "edtPassword");
      this.edtPassword.Name = "edtPassword";
      this.edtPassword.UseSystemPasswordChar = true;
      // 
      // lblLogin
      // 
      resources.ApplyResources(this.lblLogin, "lblLogin");
      this.lblLogin.Name = "lblLogin";
      // 
      // edtLogin
      // 
      resources.ApplyResources(this.edtLogin, "edtLogin");
      this.edtLogin.Name = "edtLogin";
      // 
      // btnTest
      // 
      resources.ApplyResources(this.btnTest, "btnTest");
      this.btnTest.Name = "btnTest";
      this.btnTest.UseVisualStyleBackColor = true;
      this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
      // 
      // ucLoginOptions
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.btnTest);
      this.Controls.Add(this.chkStorePassword);
      this.Controls.Add(this.lblRegistration);
      this.Controls.Add(this.lblRecoveryPwd);
      this.Controls.Add(this.btnRegistration);
      this.Controls.Add(this.btnRecoveryPwd);
      this.Controls.Add(this.lblPassword);
      this.Controls.Add(this.edtPassword);
      this.Controls.Add(this.lblLogin);
      this.Controls.Add(this.edtLogin);
      this.Name = "ucLoginOptions";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
