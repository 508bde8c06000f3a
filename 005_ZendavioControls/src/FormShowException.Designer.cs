namespace Zendavio.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Zendavio.Controls.Properties;

    partial class FormShowException
    {
        #pragma warning disable 649

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Panel pnlStack;
        private System.Windows.Forms.Label lblWTF;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlHint;
        private System.Windows.Forms.LinkLabel lblHint;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnSendReport;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Panel pnlBottom;
        public System.Windows.Forms.TextBox txtReport;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormShowException));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSendReport = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.pnlHint = new System.Windows.Forms.Panel();
            this.lblHint = new System.Windows.Forms.LinkLabel();
            this.pnlStack = new System.Windows.Forms.Panel();
            this.txtReport = new System.Windows.Forms.TextBox();
            this.lblWTF = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pnlBottom.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlHint.SuspendLayout();
            this.pnlStack.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.pnlButtons);
            this.pnlBottom.Controls.Add(this.pnlHint);
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
            // 
            // btnSendReport
            // 
            resources.ApplyResources(this.btnSendReport, "btnSendReport");
            this.btnSendReport.Name = "btnSendReport";
            this.btnSendReport.UseVisualStyleBackColor = true;
            this.btnSendReport.Click += new System.EventHandler(this.btnSendReport_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSendReport);
            this.pnlButtons.Controls.Add(this.btnIgnore);
            this.pnlButtons.Controls.Add(this.btnAbort);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnIgnore
            // 
            resources.ApplyResources(this.btnIgnore, "btnIgnore");
            this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.UseVisualStyleBackColor = true;
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = true;
            // 
            // pnlHint
            // 
            this.pnlHint.Controls.Add(this.lblHint);
            resources.ApplyResources(this.pnlHint, "pnlHint");
            this.pnlHint.Name = "pnlHint";
            // 
            // lblHint
            // 
            this.lblHint.ActiveLinkColor = System.Drawing.Color.FromArgb(24, 143, 244);
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHint.LinkColor = System.Drawing.Color.FromArgb(24, 143, 244);
            this.lblHint.Name = "lblHint";
            this.lblHint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHint_LinkClicked);
            // 
            // pnlStack
            // 
            this.pnlStack.Controls.Add(this.txtReport);
            resources.ApplyResources(this.pnlStack, "pnlStack");
            this.pnlStack.Name = "pnlStack";
            // 
            // txtReport
            // 
            resources.ApplyResources(this.txtReport, "txtReport");
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            // 
            // lblWTF
            // 
            resources.ApplyResources(this.lblWTF, "lblWTF");
            this.lblWTF.Name = "lblWTF";
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnUpdate);
            this.pnlTop.Controls.Add(this.lblWTF);
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // FormShowException
            // 
            this.AcceptButton = this.btnAbort;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnIgnore;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlStack);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShowException";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormShowException_Load);
            this.pnlBottom.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlHint.ResumeLayout(false);
            this.pnlStack.ResumeLayout(false);
            this.pnlStack.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #pragma warning restore 649
    }
}
