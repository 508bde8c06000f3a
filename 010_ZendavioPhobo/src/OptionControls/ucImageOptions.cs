/*
 * Option page that copies three image-copy settings between an OptionContext and three check
 * boxes. Only the constructor taking a context sets fContext, which both data methods read.
 */
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.OptionControls
{
  /// <summary>
  /// Option page for copying inserted pictures into the cache and the warnings about it.
  /// </summary>
  public class ucImageOptions : ucOptionPage
  {
    private OptionContext fContext;

    public ucImageOptions(OptionContext aContext)
    {
      InitializeComponent();
      fContext = aContext;
    }

    public ucImageOptions()
    {
      InitializeComponent();
    }

    public override void SetPageData()
    {
      chkAllwaysCopyImages.Checked = fContext.AllwaysCopyImages;
      // The context stores the warnings as "don't show" flags while the boxes say "show", so each
      // value is inverted here and again in GetPageData; for example, DontShowImageCopyWarning
      // false gives a checked box.
      chkShowImageCopyWarning.Checked = !fContext.DontShowImageCopyWarning;
      chkShowImageCopyWarningRemovable.Checked = !fContext.DontShowImageCopyWarningRemovable;
    }

    public override void GetPageData()
    {
      fContext.AllwaysCopyImages = chkAllwaysCopyImages.Checked;
      fContext.DontShowImageCopyWarning = !chkShowImageCopyWarning.Checked;
      fContext.DontShowImageCopyWarningRemovable = !chkShowImageCopyWarningRemovable.Checked;
    }

    #region Component Designer generated code

    private CheckBox chkAllwaysCopyImages;
    private CheckBox chkShowImageCopyWarning;
    private CheckBox chkShowImageCopyWarningRemovable;

    private void InitializeComponent()
    {
      this.chkAllwaysCopyImages = new System.Windows.Forms.CheckBox();
      this.chkShowImageCopyWarning = new System.Windows.Forms.CheckBox();
      this.chkShowImageCopyWarningRemovable = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // chkAllwaysCopyImages
      // 
      this.chkAllwaysCopyImages.AutoSize = true;
      this.chkAllwaysCopyImages.Location = new System.Drawing.Point(12, 12);
      this.chkAllwaysCopyImages.Name = "chkAllwaysCopyImages";
      this.chkAllwaysCopyImages.Text = Resources.ucImageOptions_AllwaysCopyImages;
      // 
      // chkShowImageCopyWarning
      // 
      this.chkShowImageCopyWarning.AutoSize = true;
      this.chkShowImageCopyWarning.Location = new System.Drawing.Point(12, 40);
      this.chkShowImageCopyWarning.Name = "chkShowImageCopyWarning";
      this.chkShowImageCopyWarning.Text = Resources.ucImageOptions_ShowImageCopyWarning;
      // 
      // chkShowImageCopyWarningRemovable
      // 
      this.chkShowImageCopyWarningRemovable.AutoSize = true;
      this.chkShowImageCopyWarningRemovable.Location = new System.Drawing.Point(12, 68);
      this.chkShowImageCopyWarningRemovable.Name = "chkShowImageCopyWarningRemovable";
      this.chkShowImageCopyWarningRemovable.Text = Resources.ucImageOptions_ShowImageCopyWarningRemovable;
      // 
      // ucImageOptions
      // 
      this.Controls.Add(this.chkAllwaysCopyImages);
      this.Controls.Add(this.chkShowImageCopyWarning);
      this.Controls.Add(this.chkShowImageCopyWarningRemovable);
      this.Name = "ucImageOptions";
      this.Size = new System.Drawing.Size(400, 300);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
