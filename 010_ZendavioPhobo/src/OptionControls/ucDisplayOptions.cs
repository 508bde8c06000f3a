/*
 * An options page that binds a thumbnail-quality drop-down and a window-animation check box to an
 * OptionContext. SetPageData copies the context's values into the controls, and GetPageData copies
 * the controls back into the same context object.
 */
namespace Zendavio.Phobo.OptionControls
{
  /// <summary>
  /// Panel obsluhujici nastaveni vykresleni
  /// </summary>
  public class ucDisplayOptions: ucOptionPage
  {
    /// <summary>
    /// Context that both SetPageData and GetPageData read and write; only the constructor taking a
    /// context sets it.
    /// </summary>
    OptionContext fContext;
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="aContext">Datovy kontext</param>
    public ucDisplayOptions(OptionContext aContext): base()
    {
      InitializeComponent();
      fContext = aContext;
      // Clearing first leaves exactly three items. Their Add order fixes the mapping between item
      // index and stored enum value, so the first item is stored as 0 and the third as 2.
      this.cbxThumbQuality.Items.Clear();
      this.cbxThumbQuality.Items.Add(Zendavio.Phobo.Properties.Resources.ucDisplayOptions_ThumbQuality_Low);
      this.cbxThumbQuality.Items.Add(Zendavio.Phobo.Properties.Resources.ucDisplayOptions_ThumbQuality_Medium);
      this.cbxThumbQuality.Items.Add(Zendavio.Phobo.Properties.Resources.ucDisplayOptions_ThumbQuality_Optimized);
    }
    /// <summary>
    /// Konstruktor bez datoveho kontextu
    /// </summary>
    public ucDisplayOptions(): base()
    {
      InitializeComponent();
    }
    /// <summary>
    /// Nastavi data do komponent
    /// </summary>
    public override void SetPageData()
    {
      // The enum's integer value is used as the item index. A value outside 0 to 2 makes the
      // ComboBox throw ArgumentOutOfRangeException.
      this.cbxThumbQuality.SelectedIndex = (int)this.fContext.ThumbQuality;
      this.chkAnimateWindow.Checked = this.fContext.AnimateWindows;
    }
    /// <summary>
    /// Ziska data z komponent
    /// </summary>
    public override void GetPageData()
    {
      // The selected index is cast back to the enum unchanged. With no selection it is -1, so this
      // relies on SetPageData having selected an item first.
      this.fContext.ThumbQuality = 
        (Zendavio.Phobo.Config.DisplayThumbQuality)this.cbxThumbQuality.SelectedIndex;
      this.fContext.AnimateWindows = this.chkAnimateWindow.Checked;
    }
    /// <summary>
    /// Uvolnuje pouzite zdroje
    /// </summary>
    /// <param name="disposing">True muze zrusit managed objekty</param>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on an explicit Dispose, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Generovany kod
    /// <summary>
    /// Kontejner komponent
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Generovany kod. Inicializuje komponenty.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zendavio.Phobo.OptionControls.ucDisplayOptions));
      this.lblPictureQuality = new System.Windows.Forms.Label();
      this.cbxThumbQuality = new System.Windows.Forms.ComboBox();
      this.grpPublicationEditor = new System.Windows.Forms.GroupBox();
      this.grpGeneral = new System.Windows.Forms.GroupBox();
      this.chkAnimateWindow = new System.Windows.Forms.CheckBox();
      this.grpPublicationEditor.SuspendLayout();
      this.grpGeneral.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblPictureQuality
      // 
      resources.ApplyResources(this.lblPictureQuality, "lblPictureQuality");
      this.lblPictureQuality.Name = "lblPictureQuality";
      // 
      // cbxThumbQuality
      // 
      this.cbxThumbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxThumbQuality.FormattingEnabled = true;
      resources.ApplyResources(this.cbxThumbQuality, "cbxThumbQuality");
      this.cbxThumbQuality.Name = "cbxThumbQuality";
      this.tipToolTip.SetToolTip(this.cbxThumbQuality, resources.GetString("cbxThumbQuality.ToolTip"));
      // 
      // grpPublicationEditor
      // 
      this.grpPublicationEditor.Controls.Add(this.lblPictureQuality);
      this.grpPublicationEditor.Controls.Add(this.cbxThumbQuality);
      resources.ApplyResources(this.grpPublicationEditor, "grpPublicationEditor");
      this.grpPublicationEditor.Name = "grpPublicationEditor";
      this.grpPublicationEditor.TabStop = false;
      // 
      // grpGeneral
      // 
      this.grpGeneral.Controls.Add(this.chkAnimateWindow);
      resources.ApplyResources(this.grpGeneral, "grpGeneral");
      this.grpGeneral.Name = "grpGeneral";
      this.grpGeneral.TabStop = false;
      // 
      // chkAnimateWindow
      // 
      resources.ApplyResources(this.chkAnimateWindow, "chkAnimateWindow");
      this.chkAnimateWindow.Name = "chkAnimateWindow";
      this.chkAnimateWindow.UseVisualStyleBackColor = true;
      // 
      // ucDisplayOptions
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.grpGeneral);
      this.Controls.Add(this.grpPublicationEditor);
      this.Name = "ucDisplayOptions";
      this.grpPublicationEditor.ResumeLayout(false);
      this.grpPublicationEditor.PerformLayout();
      this.grpGeneral.ResumeLayout(false);
      this.grpGeneral.PerformLayout();
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Popisek volby kvality vykresleni miniatur
    /// </summary> 
    private System.Windows.Forms.Label lblPictureQuality;
    /// <summary>
    /// Ovládací prvek reprezentující volbu Kvality vykreslení miniatur
    /// </summary> 
    private System.Windows.Forms.ComboBox cbxThumbQuality;
    /// <summary>
    /// Ovládací prvek reprezentující Skupinu nastavení editace publikace
    /// </summary> 
    private System.Windows.Forms.GroupBox grpPublicationEditor;
    /// <summary>
    /// Ovládací prvek reprezentující Skupinu obecných nastavení
    /// </summary> 
    private System.Windows.Forms.GroupBox grpGeneral;
    /// <summary>
    /// Ovládací prvek reprezentující Možnost animace oken
    /// </summary> 
    private System.Windows.Forms.CheckBox chkAnimateWindow;
    #endregion
  }
}
