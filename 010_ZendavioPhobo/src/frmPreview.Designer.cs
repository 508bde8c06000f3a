namespace Zendavio.Phobo
{
    partial class frmPreview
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreview));
            this.pnlPlaybar = new System.Windows.Forms.Panel();
            this.tlbPlayBar = new System.Windows.Forms.ToolStrip();
            this.btnSettings = new global::RToolStripDropDownButton();
            this.pumSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniHighSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mniMediumSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mniLowSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniLoop = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFirst = new global::RToolStripButton();
            this.btnPrev = new global::RToolStripButton();
            this.btnPlayPause = new global::RToolStripButton();
            this.btnNext = new global::RToolStripButton();
            this.btnLast = new global::RToolStripButton();
            this.btnClose = new global::RToolStripButton();
            this.tmrPreview = new System.Windows.Forms.Timer(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.wpfElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.wcoSpreadPreview = new Zendavio.Phobo.Preview.wcSpreadPreview();
            this.pnlPlaybar.SuspendLayout();
            this.tlbPlayBar.SuspendLayout();
            this.pumSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPlaybar
            // 
            this.pnlPlaybar.BackColor = System.Drawing.Color.White;
            this.pnlPlaybar.Controls.Add(this.tlbPlayBar);
            resources.ApplyResources(this.pnlPlaybar, "pnlPlaybar");
            this.pnlPlaybar.Name = "pnlPlaybar";
            // 
            // tlbPlayBar
            // 
            resources.ApplyResources(this.tlbPlayBar, "tlbPlayBar");
            this.tlbPlayBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSettings,
            this.btnFirst,
            this.btnPrev,
            this.btnPlayPause,
            this.btnNext,
            this.btnLast,
            this.btnClose});
            this.tlbPlayBar.Name = "tlbPlayBar";
            this.tlbPlayBar.ShowItemToolTips = false;
            // 
            // btnSettings
            // 
            this.btnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSettings.DropDown = this.pumSettings;
            this.btnSettings.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.AboveRight;
            this.btnSettings.Image = global::Zendavio.Phobo.Properties.Resources.play_sttngs;
            this.btnSettings.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_sttngs_sel;
            this.btnSettings.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_sttngs_dwn;
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Margin = new System.Windows.Forms.Padding(0, 13, 0, 13);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.ShowBorder = false;
            // 
            // pumSettings
            // 
            this.pumSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniHighSpeed,
            this.mniMediumSpeed,
            this.mniLowSpeed,
            this.toolStripSeparator1,
            this.mniLoop});
            this.pumSettings.Name = "pubSettings";
            this.pumSettings.OwnerItem = this.btnSettings;
            resources.ApplyResources(this.pumSettings, "pumSettings");
            this.pumSettings.Opening += new System.ComponentModel.CancelEventHandler(this.pubSettings_Opening);
            // 
            // mniHighSpeed
            // 
            this.mniHighSpeed.Name = "mniHighSpeed";
            resources.ApplyResources(this.mniHighSpeed, "mniHighSpeed");
            this.mniHighSpeed.Click += new System.EventHandler(this.mniHighSpeed_Click);
            // 
            // mniMediumSpeed
            // 
            this.mniMediumSpeed.Name = "mniMediumSpeed";
            resources.ApplyResources(this.mniMediumSpeed, "mniMediumSpeed");
            this.mniMediumSpeed.Click += new System.EventHandler(this.mniMediumSpeed_Click);
            // 
            // mniLowSpeed
            // 
            this.mniLowSpeed.Name = "mniLowSpeed";
            resources.ApplyResources(this.mniLowSpeed, "mniLowSpeed");
            this.mniLowSpeed.Click += new System.EventHandler(this.mniLowSpeed_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mniLoop
            // 
            this.mniLoop.Name = "mniLoop";
            resources.ApplyResources(this.mniLoop, "mniLoop");
            this.mniLoop.Click += new System.EventHandler(this.mniLoop_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFirst.Image = global::Zendavio.Phobo.Properties.Resources.play_first;
            this.btnFirst.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_first_sel;
            this.btnFirst.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_first_down;
            resources.ApplyResources(this.btnFirst, "btnFirst");
            this.btnFirst.Margin = new System.Windows.Forms.Padding(8, 12, -1, 12);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Padding = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.btnFirst.ShowBorder = false;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrev.Image = global::Zendavio.Phobo.Properties.Resources.play_prev;
            this.btnPrev.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_prev_sel;
            this.btnPrev.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_prev_dwn;
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.Margin = new System.Windows.Forms.Padding(0, 12, -1, 12);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.ShowBorder = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPlayPause.Image = global::Zendavio.Phobo.Properties.Resources.play_play;
            this.btnPlayPause.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_play_sel;
            this.btnPlayPause.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_play_dwn;
            resources.ApplyResources(this.btnPlayPause, "btnPlayPause");
            this.btnPlayPause.Margin = new System.Windows.Forms.Padding(0, 0, -1, 0);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.ShowBorder = false;
            this.btnPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
            // 
            // btnNext
            // 
            this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNext.Image = global::Zendavio.Phobo.Properties.Resources.play_next;
            this.btnNext.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_next_sel;
            this.btnNext.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_next_dwn;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Margin = new System.Windows.Forms.Padding(0, 12, -1, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.ShowBorder = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = global::Zendavio.Phobo.Properties.Resources.play_last;
            this.btnLast.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_last_sel;
            this.btnLast.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_last_down;
            resources.ApplyResources(this.btnLast, "btnLast");
            this.btnLast.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
            this.btnLast.Name = "btnLast";
            this.btnLast.ShowBorder = false;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnClose
            // 
            this.btnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClose.Image = global::Zendavio.Phobo.Properties.Resources.play_close;
            this.btnClose.ImageHot = global::Zendavio.Phobo.Properties.Resources.play_close_sel;
            this.btnClose.ImagePressed = global::Zendavio.Phobo.Properties.Resources.play_close_dwn;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Margin = new System.Windows.Forms.Padding(8, 13, 0, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tmrPreview
            // 
            this.tmrPreview.Interval = 1000;
            this.tmrPreview.Tick += new System.EventHandler(this.tmrPreview_Tick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // wpfElementHost
            // 
            resources.ApplyResources(this.wpfElementHost, "wpfElementHost");
            this.wpfElementHost.Name = "wpfElementHost";
            this.wpfElementHost.Child = this.wcoSpreadPreview;
            // 
            // frmPreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.wpfElementHost);
            this.Controls.Add(this.pnlPlaybar);
            this.KeyPreview = true;
            this.Name = "frmPreview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPreview_FormClosed);
            this.Load += new System.EventHandler(this.frmPreview_Load);
            this.pnlPlaybar.ResumeLayout(false);
            this.tlbPlayBar.ResumeLayout(false);
            this.tlbPlayBar.PerformLayout();
            this.pumSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlPlaybar;
        private System.Windows.Forms.Timer tmrPreview;
        private System.Windows.Forms.ToolStrip tlbPlayBar;
        private RToolStripButton btnFirst;
        private RToolStripButton btnPrev;
        private RToolStripButton btnPlayPause;
        private RToolStripButton btnNext;
        private RToolStripButton btnLast;
        private RToolStripButton btnClose;
        private System.Windows.Forms.ContextMenuStrip pumSettings;
        private System.Windows.Forms.ToolStripMenuItem mniHighSpeed;
        private System.Windows.Forms.ToolStripMenuItem mniMediumSpeed;
        private System.Windows.Forms.ToolStripMenuItem mniLowSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mniLoop;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private RToolStripDropDownButton btnSettings;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.Integration.ElementHost wpfElementHost;
        private Zendavio.Phobo.Preview.wcSpreadPreview wcoSpreadPreview;
    }
}
