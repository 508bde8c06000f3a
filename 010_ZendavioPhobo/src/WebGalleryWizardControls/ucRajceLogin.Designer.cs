namespace Zendavio.Phobo.WebGalleryWizardControls
{
	partial class ucRajceLogin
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
			this.lblLogin = new System.Windows.Forms.Label();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblLogin
			// 
			this.lblLogin.AutoSize = true;
			this.lblLogin.Location = new System.Drawing.Point(24, 80);
			this.lblLogin.Name = "lblLogin";
			this.lblLogin.TabIndex = 0;
			// 
			// edtLogin
			// 
			this.edtLogin.Location = new System.Drawing.Point(160, 77);
			this.edtLogin.Name = "edtLogin";
			this.edtLogin.Size = new System.Drawing.Size(220, 20);
			this.edtLogin.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(24, 112);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.TabIndex = 2;
			// 
			// edtPassword
			// 
			this.edtPassword.Location = new System.Drawing.Point(160, 109);
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Size = new System.Drawing.Size(220, 20);
			this.edtPassword.TabIndex = 3;
			this.edtPassword.UseSystemPasswordChar = true;
			// 
			// ucRajceLogin
			// 
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.edtLogin);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.edtPassword);
			this.Name = "ucRajceLogin";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox edtPassword;
	}
}
