using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Controls;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo
{
    partial class frmOptions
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.pnlContent = new System.Windows.Forms.Panel();
            this.treOptions = new System.Windows.Forms.TreeView();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.rBevel1 = new Zendavio.Controls.RBevel();
            this.pnlBottomRight = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlContent.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlBottomRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.treOptions);
            resources.ApplyResources(this.pnlContent, "pnlContent");
            this.pnlContent.Name = "pnlContent";
            // 
            // treOptions
            // 
            resources.ApplyResources(this.treOptions, "treOptions");
            this.treOptions.Name = "treOptions";
            this.treOptions.ShowRootLines = false;
            this.treOptions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treOptions_AfterSelect);
            this.treOptions.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treOptions_BeforeSelect);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.rBevel1);
            this.pnlButtons.Controls.Add(this.pnlBottomRight);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // rBevel1
            // 
            resources.ApplyResources(this.rBevel1, "rBevel1");
            this.rBevel1.BevelStyle = Zendavio.Controls.BevelStyle.Flat;
            this.rBevel1.BevelType = Zendavio.Controls.BevelType.Line;
            this.rBevel1.Fade = Zendavio.Controls.FadeType.None;
            this.rBevel1.HighlightColor = System.Drawing.SystemColors.ButtonHighlight;
            this.rBevel1.Name = "rBevel1";
            this.rBevel1.ShadowColor = System.Drawing.SystemColors.ButtonShadow;
            this.rBevel1.TabStop = false;
            // 
            // pnlBottomRight
            // 
            this.pnlBottomRight.Controls.Add(this.btnOK);
            this.pnlBottomRight.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnlBottomRight, "pnlBottomRight");
            this.pnlBottomRight.Name = "pnlBottomRight";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmOptions
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.Load += new System.EventHandler(this.frmOptions_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOptions_FormClosing);
            this.pnlContent.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlBottomRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pnlContent;
        private Panel pnlButtons;
        private Panel pnlBottomRight;
        protected Button btnOK;
        private Button btnCancel;
        private TreeView treOptions;
        private RBevel rBevel1;
    }
}
