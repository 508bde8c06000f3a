using System;
using System.Windows;
using System.Windows.Controls;

namespace Zendavio.Phobo
{
    partial class frmProgressDesignFonts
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgressDesignFonts));
            this.btnNoFonts = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblSubHeader = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.picSuccess = new System.Windows.Forms.PictureBox();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.lblSuccess = new System.Windows.Forms.Label();
            this.lblSuccessDescr = new System.Windows.Forms.Label();
            this.lblChecking = new System.Windows.Forms.Label();
            this.pnlFontList = new System.Windows.Forms.Panel();
            this.btn1 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // prbProgress
            // 
            resources.ApplyResources(this.prbProgress, "prbProgress");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            // 
            // btnBackground
            // 
            resources.ApplyResources(this.btnBackground, "btnBackground");
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "lblError");
            // 
            // btnNoFonts
            // 
            resources.ApplyResources(this.btnNoFonts, "btnNoFonts");
            this.btnNoFonts.Name = "btnNoFonts";
            this.btnNoFonts.UseVisualStyleBackColor = true;
            this.btnNoFonts.Click += new System.EventHandler(this.btnNoFonts_Click);
            // 
            // btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // lblSubHeader
            // 
            resources.ApplyResources(this.lblSubHeader, "lblSubHeader");
            this.lblSubHeader.Name = "lblSubHeader";
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.lblInfo.Name = "lblInfo";
            // 
            // picSuccess
            // 
            this.picSuccess.Image = Zendavio.Phobo.Properties.Resources.tipIcon_check;
            resources.ApplyResources(this.picSuccess, "picSuccess");
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.TabStop = false;
            // 
            // picInfo
            // 
            this.picInfo.Image = Zendavio.Phobo.Properties.Resources.tipIcon_note;
            resources.ApplyResources(this.picInfo, "picInfo");
            this.picInfo.Name = "picInfo";
            this.picInfo.TabStop = false;
            // 
            // lblSuccess
            // 
            resources.ApplyResources(this.lblSuccess, "lblSuccess");
            this.lblSuccess.Name = "lblSuccess";
            // 
            // lblSuccessDescr
            // 
            resources.ApplyResources(this.lblSuccessDescr, "lblSuccessDescr");
            this.lblSuccessDescr.Name = "lblSuccessDescr";
            // 
            // lblChecking
            // 
            resources.ApplyResources(this.lblChecking, "lblChecking");
            this.lblChecking.Name = "lblChecking";
            // 
            // pnlFontList
            // 
            resources.ApplyResources(this.pnlFontList, "pnlFontList");
            this.pnlFontList.Name = "pnlFontList";
            // 
            // btn1
            // 
            resources.ApplyResources(this.btn1, "btn1");
            this.btn1.Name = "btn1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // btn2
            // 
            resources.ApplyResources(this.btn2, "btn2");
            this.btn2.Name = "btn2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btn3
            // 
            resources.ApplyResources(this.btn3, "btn3");
            this.btn3.Name = "btn3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            // 
            // frmProgressDesignFonts
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.lblChecking);
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.picSuccess);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblSuccessDescr);
            this.Controls.Add(this.lblSubHeader);
            this.Controls.Add(this.lblSuccess);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnNoFonts);
            this.Controls.Add(this.pnlFontList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmProgressDesignFonts";
            this.Controls.SetChildIndex(this.pnlFontList, 0);
            this.Controls.SetChildIndex(this.btnNoFonts, 0);
            this.Controls.SetChildIndex(this.btnBackground, 0);
            this.Controls.SetChildIndex(this.prbProgress, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.lblError, 0);
            this.Controls.SetChildIndex(this.btnContinue, 0);
            this.Controls.SetChildIndex(this.lblHeader, 0);
            this.Controls.SetChildIndex(this.lblSuccess, 0);
            this.Controls.SetChildIndex(this.lblSubHeader, 0);
            this.Controls.SetChildIndex(this.lblSuccessDescr, 0);
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.picSuccess, 0);
            this.Controls.SetChildIndex(this.picInfo, 0);
            this.Controls.SetChildIndex(this.lblChecking, 0);
            this.Controls.SetChildIndex(this.btn1, 0);
            this.Controls.SetChildIndex(this.btn2, 0);
            this.Controls.SetChildIndex(this.btn3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnNoFonts;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblSubHeader;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picSuccess;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.Label lblSuccess;
        private System.Windows.Forms.Label lblSuccessDescr;
        private System.Windows.Forms.Label lblChecking;
        private System.Windows.Forms.Panel pnlFontList;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Button btn2;
        private System.Windows.Forms.Button btn3;

        
    }
}
