/*
 * Holds two unrelated types: a split button whose drop-down opens shifted by an adjustable offset,
 * and a progress form that adds a hint panel to frmProgress. The button adds LocationOffset to the
 * base drop-down location each time that location is read. Both form constructors build the hint
 * panel, and only the worker overload also sets the wizard background colour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Zendavio.Common;

[ToolStripItemDesignerAvailability(((ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)))]
[DesignerCategory("code")]
public class RToolStripSplitButton : ToolStripSplitButton {
    private Point fLocationOffset = Point.Empty;
    public Point LocationOffset {
        get {
            return this.fLocationOffset;
        }
        set {
            this.fLocationOffset = value;
        }
    }
    /// <summary>
    /// Point is a struct, so the offset shifts a local copy; with the default Point.Empty the
    /// drop-down stays where the base places it, and (0, -3) raises it 3 pixels.
    /// </summary>
    protected override Point DropDownLocation {
        get {
            Point location = base.DropDownLocation;
            location.Offset(this.fLocationOffset);
            return location;
        }
    }
}

namespace Zendavio.Phobo {
public class frmRajceProgress : frmProgress {
    // Required designer variable.
    private IContainer components = null;
    protected System.Windows.Forms.Panel pnlInfo;
    protected System.Windows.Forms.Label lblHint;
    protected System.Windows.Forms.Label lblHintDescription;
    protected System.Windows.Forms.PictureBox pictureBox1;
    public frmRajceProgress() :
            base() {
        this.InitializeComponent();
    }
    /// <summary>
    /// The caption and worker go to frmProgress first, then the hint panel is added on top of the
    /// base controls.
    /// </summary>
    public frmRajceProgress(string aCaptionText, RBackgroundWorker aWorker) :
            base(aCaptionText, aWorker) {
        this.InitializeComponent();

        // Set after InitializeComponent so it replaces the designer colour; the parameterless
        // constructor keeps that designer colour.
        this.BackColor = Zendavio.Phobo.Config.cWizardBackgroundColor;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRajceProgress));
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblHint = new System.Windows.Forms.Label();
            this.lblHintDescription = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.prbProgress, "prbProgress");
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this.btnBackground, "btnBackground");
            resources.ApplyResources(this.lblError, "lblError");
            this.pnlInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlInfo.Controls.Add(this.lblHint);
            this.pnlInfo.Controls.Add(this.lblHintDescription);
            this.pnlInfo.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.Name = "pnlInfo";
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.ForeColor = System.Drawing.Color.FromArgb(24, 143, 244);
            this.lblHint.Name = "lblHint";
            this.lblHintDescription.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            resources.ApplyResources(this.lblHintDescription, "lblHintDescription");
            this.lblHintDescription.Name = "lblHintDescription";
            this.pictureBox1.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_note;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlInfo);
            this.Name = "frmRajceProgress";
            this.Controls.SetChildIndex(this.btnBackground, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.prbProgress, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.lblError, 0);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
}
}
