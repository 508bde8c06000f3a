/*
 * Option page that copies four snapping settings between an OptionContext and its controls.
 * SetPageData fills the two check boxes and two spinners, and GetPageData writes them back.
 */
using System;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.OptionControls
{
  /// <summary>
  /// Option page for snapping in the publication editor.
  /// </summary>
  public class ucEditorOptions : ucOptionPage
  {
    private OptionContext fContext;

    public ucEditorOptions(OptionContext aContext)
    {
      InitializeComponent();
      fContext = aContext;
    }

    /// <summary>
    /// With this constructor fContext stays null; SetPageData and GetPageData read the context, so
    /// they must not be called on a page built this way.
    /// </summary>
    public ucEditorOptions()
    {
      InitializeComponent();
    }

    public override void SetPageData()
    {
      chkSnappingDefaultOn.Checked = fContext.SnappingDefaultOn;
      chkSnappingInSelectionSpace.Checked = fContext.SnappingInSelectionSpace;
      // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0 to 100 here, or 0
      // to 90 for the angle, so the context's values must lie in those ranges.
      edtSnappingSensitivity.Value = fContext.SnappingSensitivity;
      edtSnappingSensitivityAngle.Value = fContext.SnappingSensitivityAngle;
    }

    public override void GetPageData()
    {
      fContext.SnappingDefaultOn = chkSnappingDefaultOn.Checked;
      fContext.SnappingInSelectionSpace = chkSnappingInSelectionSpace.Checked;
      fContext.SnappingSensitivity = Convert.ToInt32(edtSnappingSensitivity.Value);
      fContext.SnappingSensitivityAngle = Convert.ToInt32(edtSnappingSensitivityAngle.Value);
    }

    #region Component Designer generated code

    private CheckBox chkSnappingDefaultOn;
    private CheckBox chkSnappingInSelectionSpace;
    private Label lblSnappingSensitivity;
    private NumericUpDown edtSnappingSensitivity;
    private Label lblSnappingSensitivityAngle;
    private NumericUpDown edtSnappingSensitivityAngle;

    private void InitializeComponent()
    {
      this.chkSnappingDefaultOn = new System.Windows.Forms.CheckBox();
      this.chkSnappingInSelectionSpace = new System.Windows.Forms.CheckBox();
      this.lblSnappingSensitivity = new System.Windows.Forms.Label();
      this.edtSnappingSensitivity = new System.Windows.Forms.NumericUpDown();
      this.lblSnappingSensitivityAngle = new System.Windows.Forms.Label();
      this.edtSnappingSensitivityAngle = new System.Windows.Forms.NumericUpDown();
      ((System.ComponentModel.ISupportInitialize)(this.edtSnappingSensitivity)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtSnappingSensitivityAngle)).BeginInit();
      this.SuspendLayout();
      // 
      // chkSnappingDefaultOn
      // 
      this.chkSnappingDefaultOn.AutoSize = true;
      this.chkSnappingDefaultOn.Location = new System.Drawing.Point(12, 12);
      this.chkSnappingDefaultOn.Name = "chkSnappingDefaultOn";
      this.chkSnappingDefaultOn.Text = Resources.ucEditorOptions_SnappingDefaultOn;
      // 
      // chkSnappingInSelectionSpace
      // 
      this.chkSnappingInSelectionSpace.AutoSize = true;
      this.chkSnappingInSelectionSpace.Location = new System.Drawing.Point(12, 40);
      this.chkSnappingInSelectionSpace.Name = "chkSnappingInSelectionSpace";
      this.chkSnappingInSelectionSpace.Text = Resources.ucEditorOptions_SnappingInSelectionSpace;
      // 
      // lblSnappingSensitivity
      // 
      this.lblSnappingSensitivity.AutoSize = true;
      this.lblSnappingSensitivity.Location = new System.Drawing.Point(12, 72);
      this.lblSnappingSensitivity.Name = "lblSnappingSensitivity";
      this.lblSnappingSensitivity.Text = Resources.ucEditorOptions_SnappingSensitivity;
      // 
      // edtSnappingSensitivity
      // 
      this.edtSnappingSensitivity.Location = new System.Drawing.Point(260, 70);
      this.edtSnappingSensitivity.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
      this.edtSnappingSensitivity.Name = "edtSnappingSensitivity";
      this.edtSnappingSensitivity.Size = new System.Drawing.Size(60, 20);
      // 
      // lblSnappingSensitivityAngle
      // 
      this.lblSnappingSensitivityAngle.AutoSize = true;
      this.lblSnappingSensitivityAngle.Location = new System.Drawing.Point(12, 100);
      this.lblSnappingSensitivityAngle.Name = "lblSnappingSensitivityAngle";
      this.lblSnappingSensitivityAngle.Text = Resources.ucEditorOptions_SnappingSensitivityAngle;
      // 
      // edtSnappingSensitivityAngle
      // 
      this.edtSnappingSensitivityAngle.Location = new System.Drawing.Point(260, 98);
      this.edtSnappingSensitivityAngle.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
      this.edtSnappingSensitivityAngle.Name = "edtSnappingSensitivityAngle";
      this.edtSnappingSensitivityAngle.Size = new System.Drawing.Size(60, 20);
      // 
      // ucEditorOptions
      // 
      this.Controls.Add(this.chkSnappingDefaultOn);
      this.Controls.Add(this.chkSnappingInSelectionSpace);
      this.Controls.Add(this.lblSnappingSensitivity);
      this.Controls.Add(this.edtSnappingSensitivity);
      this.Controls.Add(this.lblSnappingSensitivityAngle);
      this.Controls.Add(this.edtSnappingSensitivityAngle);
      this.Name = "ucEditorOptions";
      this.Size = new System.Drawing.Size(400, 300);
      ((System.ComponentModel.ISupportInitialize)(this.edtSnappingSensitivity)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtSnappingSensitivityAngle)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
