namespace Zendavio.Phobo.OrderWizardControls
{
	partial class ucOrderLogin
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucOrderLogin));
			this.lblLogin = new System.Windows.Forms.Label();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.chkStorePassword = new System.Windows.Forms.CheckBox();
			this.bvlLogin = new Controls.RBevel();
			this.lblRegistration = new System.Windows.Forms.LinkLabel();
			this.pnlInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
			this.pnlBanner.SuspendLayout();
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
			// lblHintDescription
			// 
			resources.ApplyResources(this.lblHintDescription, "lblHintDescription");
			// 
			// lblHint
			// 
			this.lblHint.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Click += new System.EventHandler(this.lblHint_Click);
			// 
			// pnlBanner
			// 
			resources.ApplyResources(this.pnlBanner, "pnlBanner");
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
			// chkStorePassword
			// 
			resources.ApplyResources(this.chkStorePassword, "chkStorePassword");
			this.chkStorePassword.Name = "chkStorePassword";
			this.chkStorePassword.UseVisualStyleBackColor = true;
			// 
			// bvlLogin
			// 
			this.bvlLogin.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
			this.bvlLogin.BevelType = Zendavio.Controls.BevelType.Framed;
			this.bvlLogin.Fade = Zendavio.Controls.FadeType.Both;
			this.bvlLogin.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
			resources.ApplyResources(this.bvlLogin, "bvlLogin");
			this.bvlLogin.Name = "bvlLogin";
			this.bvlLogin.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.bvlLogin.TabStop = false;
			// 
			// lblRegistration
			// 
			resources.ApplyResources(this.lblRegistration, "lblRegistration");
			this.lblRegistration.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(143)))), ((int)(((byte)(244)))));
			this.lblRegistration.Name = "lblRegistration";
			this.lblRegistration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRegistration_LinkClicked);
			// 
			// ucOrderLogin
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblRegistration);
			this.Controls.Add(this.bvlLogin);
			this.Controls.Add(this.chkStorePassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.edtPassword);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.edtLogin);
			this.Name = "ucOrderLogin";
			this.Controls.SetChildIndex(this.pnlBanner, 0);
			this.Controls.SetChildIndex(this.pnlInfo, 0);
			this.Controls.SetChildIndex(this.edtLogin, 0);
			this.Controls.SetChildIndex(this.lblLogin, 0);
			this.Controls.SetChildIndex(this.edtPassword, 0);
			this.Controls.SetChildIndex(this.lblPassword, 0);
			this.Controls.SetChildIndex(this.chkStorePassword, 0);
			this.Controls.SetChildIndex(this.bvlLogin, 0);
			this.Controls.SetChildIndex(this.lblRegistration, 0);
			this.pnlInfo.ResumeLayout(false);
			this.pnlInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
			this.pnlBanner.ResumeLayout(false);
			this.pnlBanner.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox edtPassword;
		private System.Windows.Forms.CheckBox chkStorePassword;
		private Controls.RBevel bvlLogin;
		private System.Windows.Forms.LinkLabel lblRegistration;
	}
}
