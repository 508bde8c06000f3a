/*
 * Shows a publication's pages one at a time in a preview-mode editor as a wizard page. It offers
 * first, previous, next and last navigation, a timed slideshow, and a status strip with the page
 * position and a count of low-quality pictures. UpdateData reloads the publication's data for the
 * current publication ID and keeps the reader's page index unless the ID changed. Every page
 * change goes through SetPage, which refits the editor, recomputes which buttons are enabled and
 * rewrites the position label. The action menu copies the buttons' enabled state while it is open,
 * and its handlers route through the same button click methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Phobo.Wizard;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace Zendavio.Phobo
{
  [ToolboxItemAttribute(false)]
  public class Page6View : WizPage
  {
    /// <summary>
    /// Index into GPublicationPageList of the page on show. It is -1 when the list is empty, and
    /// SetPage is the only place that changes it.
    /// </summary>
    int fCurrPublPageIndex;
    /// <summary>
    /// ID of the publication whose data was last loaded. UpdateData compares the new ID with it to
    /// decide whether to rewind to the first page.
    /// </summary>
    int fPublicationID;

    private System.ComponentModel.IContainer components;
    private PublicationPageEditor publicationPageEditor;
    private PanelControl panelButtons;
    private LabelControl lblPagePos;
    private RDXButton btnFirst;
    private RDXButton btnPrev;
    private RDXButton btnPlay;
    private RDXButton btnLast;
    private RDXButton btnNext;
    private System.Windows.Forms.Timer timerPlaying;
    private PanelControl panelStatus;
    private PanelControl panelButtHelp;
    private PictureBox pictureLowQuality;
    private LabelControl labelBadPicturesNum;
    private LabelControl labelBadPictures;
    private RContextMenuStrip mnuAction;
    private ToolStripMenuItem mniGoTo;
    private ToolStripMenuItem mniSetPage0;
    private ToolStripMenuItem mniSetPage7;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem mniPrevPage;
    private ToolStripMenuItem mniNextPage;
    private LabelControl lblLowQualityReason;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mniFirstDoublePage;
    private ToolStripMenuItem mniPrevDoublePage;
    private ToolStripMenuItem mniNextDoublePage;
    private ToolStripMenuItem mniLastDoublePage;
    private ToolStripMenuItem mniPlay;

    public Page6View(WizSheet aSheet)
      : base(aSheet)
    {
      WizPageData aPageData = new WizPageData(PageColor.Color6, "6");
      aPageData.Label = Properties.Resources.Page6View_Label;
      aPageData.ShortName = typeof(Page6View).Name;
      PageData = aPageData;


      fCurrPublPageIndex = 0;
      fPublicationID = 0;

      InitializeComponent();

      this.BackColor = WizColor.LightGray;
      panelButtons.BackColor = WizColor.LightGray;
      panelStatus.BackColor = WizColor.DarkGray;
      labelBadPictures.Font = WizFont.Regular11;
      labelBadPictures.ForeColor = WizColor.White;
      labelBadPicturesNum.Font = WizFont.Regular11;
      labelBadPicturesNum.ForeColor = WizColor.White;
      lblPagePos.ForeColor = WizColor.White;
      lblPagePos.Font = WizFont.Regular11;
      lblLowQualityReason.Font = WizFont.Regular12;
      lblLowQualityReason.ForeColor = WizColor.TextLightGray;

      // Preview mode renders pages for viewing in this page rather than for the editing pages of
      // the wizard.
      publicationPageEditor.SetDrawingMode(Zendavio.BrimeRel.EdCoordinateConvertor.enDrawingMode.Preview);

      // Must follow InitializeComponent, because AddButtons moves panelStatus, which only exists
      // once the designer code has run.
      AddButtons();

      btnPlay.ToolTip = Properties.Resources.Page6View_StartPresentation;
    }

    /// <summary>
    /// Re-registers this page's action menu each time the sheet is updated, so the top panel shows
    /// this page's menu while it is current.
    /// </summary>
    protected internal override void UpdateSheet()
    {
      base.UpdateSheet();

      Sheet.TopPanel.SetActionMenuStrip(mnuAction);
    }

    protected internal override void UpdateData()
    {
      int aNewPublicationID = DataPublication.GPublication.PublicationID;

      // A different publication restarts at index 0. The same publication keeps the position from
      // the last visit.
      if (fPublicationID != aNewPublicationID)
      {
        fCurrPublPageIndex = 0;
      }

      fPublicationID = aNewPublicationID;

      // Reloads pictures, caches, the publication and its page list from the database for this ID.
      // These lists must be filled before SetPage and UpdateStatusInfo read them.
      PhoboSheet.PictureList.InitFromDB(fPublicationID);
      DataCommon.InitCaches(fPublicationID);
      DataPublication.GPublication.InitPublication(fPublicationID);
      DataPublication.GPublicationPageList.InitFromDBReader(DataCommon.DBClient, fPublicationID);

      if (DataPublication.GPublicationPageList.Count == 0)
      {
        // -1 marks that there is no page to show. The label and the button states are still
        // recomputed for it.
        SetPage(-1);
      }
      else
      {
        SetPage(fCurrPublPageIndex);
      }

      ShowButtons();
      UpdateStatusInfo();
    }


    /// <summary>
    /// Moves panelStatus out of this page into a center container of the sheet's shared button
    /// area. The key "Page6Status" must match the one ShowButtons uses.
    /// </summary>
    private void AddButtons()
    {

      Panel panelStatusCntr = Sheet.PageButtonArea.AddCenterContainer("Page6Status");

      SuspendLayout();
      try
      {
        // A control can have only one parent, so it is removed here before being added to the
        // container.
        Controls.Remove(panelStatus);
        panelStatusCntr.Controls.Add(panelStatus);
        panelStatus.Dock = DockStyle.Right;
      }
      finally
      {
        ResumeLayout(true);
      }

    }

    /// <summary>
    /// Makes the reparented status container visible again in the sheet's button area whenever the
    /// data is refreshed.
    /// </summary>
    private void ShowButtons()
    {
      Sheet.PageButtonArea.ShowPageButton("Page6Status", true);

      panelStatus.Show();
    }

    /// <summary>
    /// Order matters: the index is stored first, because RefreshEditor, SetButtonsVisibility and
    /// the label all read fCurrPublPageIndex.
    /// </summary>
    private void SetPage(int aPageIndex)
    {
      fCurrPublPageIndex = aPageIndex;

      RefreshEditor();


      SetButtonsVisibility();

      lblPagePos.Text = DataPublication.GPublicationPageList.PagePosStringByIndex(fCurrPublPageIndex) +
      " / " + DataPublication.GPublicationPageList.PagesString();
    }

    /// <summary>
    /// For a valid index, hands the page list and index to the editor, then stores on
    /// GPublication.Zoom the zoom that fits that page's CoverPage and calls ZoomView(1.0). Resize
    /// calls this too, so the fit is recomputed for the new size. The editor is always invalidated,
    /// children included, even when there is no page.
    /// </summary>
    private void RefreshEditor()
    {
      if (DataPublication.GPublicationPageList.IsValidIndex(fCurrPublPageIndex))
      {
        publicationPageEditor.PageChanged(DataPublication.GPublicationPageList, fCurrPublPageIndex);

        DataPublication.GPublication.Zoom = publicationPageEditor.GetFitPageZoom(DataPublication.GPublicationPageList[fCurrPublPageIndex].CoverPage);

        publicationPageEditor.ZoomView(1.0);
      }

      publicationPageEditor.Invalidate(true);
    }


    /// <summary>
    /// First and Prev share one state, and so do Next and Last. Example: on the first selectable
    /// page, the previous index is invalid, so both First and Prev are disabled. All four are
    /// disabled while the slideshow timer runs.
    /// </summary>
    private void SetButtonsVisibility()
    {
      int prevIndex = DataPublication.GPublicationPageList.GetPrevSelectablePageIndex(fCurrPublPageIndex);
      bool bValid = (DataPublication.GPublicationPageList.IsValidIndex(prevIndex)) && (!timerPlaying.Enabled);
      btnPrev.Enabled = bValid;
      btnFirst.Enabled = bValid;

      int nextIndex = DataPublication.GPublicationPageList.GetNextSelectablePageIndex(fCurrPublPageIndex);
      bValid = (DataPublication.GPublicationPageList.IsValidIndex(nextIndex)) && (!timerPlaying.Enabled);
      btnNext.Enabled = bValid;
      btnLast.Enabled = bValid;
    }

    /// <summary>
    /// Example: a count of 0 hides the icon and both labels, but the number text is still set to
    /// "0".
    /// </summary>
    public void InvalidateStatusInfo(int aBadPicturesCount)
    {
      pictureLowQuality.Visible = aBadPicturesCount > 0;
      labelBadPictures.Visible = aBadPicturesCount > 0;
      labelBadPicturesNum.Visible = aBadPicturesCount > 0;
      labelBadPicturesNum.Text = aBadPicturesCount.ToString();
    }

    /// <summary>
    /// Only the count of bad pictures is shown; the total picture count is not used.
    /// </summary>
    public void UpdateStatusInfo()
    {
      int aPicturesCount, aBadPicturesCount;
      DataPublication.GPublicationPageList.GetImageCountInfo(out aPicturesCount, out aBadPicturesCount);
      InvalidateStatusInfo(aBadPicturesCount);
    }


    private void btnFirst_Click(object sender, EventArgs e)
    {
      SetPage(DataPublication.GPublicationPageList.GetFirstSelectablePageIndex());
    }

    private void btnPrev_Click(object sender, EventArgs e)
    {
      int aNewIndex = DataPublication.GPublicationPageList.GetPrevSelectablePageIndex(fCurrPublPageIndex);
      if (DataPublication.GPublicationPageList.IsValidIndex(aNewIndex))
      {
        SetPage(aNewIndex);
      }

    }

    /// <summary>
    /// When starting, one tick runs first so the page advances at once instead of after the 3000 ms
    /// interval. That tick's SetPage sees the timer still off, so SetButtonsVisibility runs again
    /// afterwards to disable navigation.
    /// </summary>
    private void btnPlay_Click(object sender, EventArgs e)
    {
      if (timerPlaying.Enabled)
      {
        Stop();
      }
      else
      {
        timerPlaying_Tick(sender, e);
        Play();
      }

      SetButtonsVisibility();

    }

    private void btnNext_Click(object sender, EventArgs e)
    {

      int aNewIndex = DataPublication.GPublicationPageList.GetNextSelectablePageIndex(fCurrPublPageIndex);
      if (DataPublication.GPublicationPageList.IsValidIndex(aNewIndex))
      {
        SetPage(aNewIndex);
      }
    }

    private void btnLast_Click(object sender, EventArgs e)
    {
      SetPage(DataPublication.GPublicationPageList.GetLastSelectablePageIndex());
    }

    /// <summary>
    /// Starts the timer and swaps every state image and the tooltip of btnPlay to the stop set.
    /// </summary>
    void Play()
    {
      timerPlaying.Start();
      btnPlay.Image = Properties.Resources.buttonStopNormal;
      btnPlay.ImageDefaulted = Properties.Resources.buttonStopNormal;
      btnPlay.ImageDisabled = Properties.Resources.buttonStopDisabled;
      btnPlay.ImageHot = Properties.Resources.buttonStopHover;
      btnPlay.ImageNormal = Properties.Resources.buttonStopNormal;
      btnPlay.ImagePressed = Properties.Resources.buttonStopPressed;
      btnPlay.ToolTip = Properties.Resources.Page6View_StopPresentation;
    }


    /// <summary>
    /// Only acts while the timer runs, so OnVisibleChanged can call it when nothing is playing.
    /// </summary>
    void Stop()
    {
      if (timerPlaying.Enabled)
      {
        timerPlaying.Stop();
        btnPlay.Image = Properties.Resources.buttonPlayNormal;
        btnPlay.ImageDefaulted = Properties.Resources.buttonPlayNormal;
        btnPlay.ImageDisabled = Properties.Resources.buttonPlayDisabled;
        btnPlay.ImageHot = Properties.Resources.buttonPlayHover;
        btnPlay.ImageNormal = Properties.Resources.buttonPlayNormal;
        btnPlay.ImagePressed = Properties.Resources.buttonPlayPressed;
        btnPlay.ToolTip = Properties.Resources.Page6View_StartPresentation;
      }
    }

    private void OnResize(object sender, EventArgs e)
    {
      RefreshEditor();
    }


    /// <summary>
    /// Example: on the last selectable page, GetNextSelectablePageIndex returns -1, and the show
    /// wraps to index 0 rather than to the first selectable index.
    /// </summary>
    private void timerPlaying_Tick(object sender, EventArgs e)
    {
      int aNewIndex = DataPublication.GPublicationPageList.GetNextSelectablePageIndex(fCurrPublPageIndex);
      if (aNewIndex == -1)
      {
        aNewIndex = 0;
      }

      SetPage(aNewIndex);
    }

    /// <summary>
    /// Wired to the VisibleChanged event of both this page and the editor, so hiding either one
    /// ends a running slideshow and restores the button states.
    /// </summary>
    private void OnVisibleChanged(object sender, EventArgs e)
    {
      Stop();
      SetButtonsVisibility();

    }
    #region For PageManager

    /// <summary>
    /// Advances one page. If the slideshow is running, the timer is restarted so the next automatic
    /// step comes a full interval after this call.
    /// </summary>
    public void ProcessOnClick(object sender, EventArgs e)
    {
      timerPlaying_Tick(sender, e);

      if (timerPlaying.Enabled)
      {
        timerPlaying.Stop();
        timerPlaying.Start();
      }
    }

    #endregion


    #region MenuEvents
    /// <summary>
    /// Copies the current state of the sheet's Prev and Next buttons and of this page's navigation
    /// buttons onto the menu items just before the menu shows.
    /// </summary>
    private void mnuAction_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      mniPrevPage.Enabled = Sheet.ButtonState(WizButtonType.Prev);
      mniNextPage.Enabled = Sheet.ButtonState(WizButtonType.Next);
      mniFirstDoublePage.Enabled = btnFirst.Enabled;
      mniPrevDoublePage.Enabled = btnPrev.Enabled;
      mniNextDoublePage.Enabled = btnNext.Enabled;
      mniLastDoublePage.Enabled = btnLast.Enabled;
      mniPlay.Enabled = btnPlay.Enabled;
    }

    /// <summary>
    /// Re-enables every item after the menu closes; the next Opening recomputes their states.
    /// </summary>
    private void mnuAction_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      mniPrevPage.Enabled = true;
      mniNextPage.Enabled = true;
      mniFirstDoublePage.Enabled = true;
      mniPrevDoublePage.Enabled = true;
      mniNextDoublePage.Enabled = true;
      mniLastDoublePage.Enabled = true;
      mniPlay.Enabled = true;
    }


    /// <summary>
    /// Each menu handler checks the matching button's Enabled flag, so the menu cannot navigate
    /// where the button would not, for example during play.
    /// </summary>
    private void mniFirstDoublePage_Click(object sender, EventArgs e)
    {
      if (btnFirst.Enabled)
      {
        btnFirst_Click(sender, e);
      }
    }

    private void mniPrevDoublePage_Click(object sender, EventArgs e)
    {
      if (btnPrev.Enabled)
      {
        btnPrev_Click(sender, e);
      }
    }

    private void mniNextDoublePage_Click(object sender, EventArgs e)
    {
      if (btnNext.Enabled)
      {
        btnNext_Click(sender, e);
      }
    }

    private void mniLastDoublePage_Click(object sender, EventArgs e)
    {
      if (btnLast.Enabled)
      {
        btnLast_Click(sender, e);
      }
    }

    private void mniPlay_Click(object sender, EventArgs e)
    {
      if (btnPlay.Enabled)
      {
        btnPlay_Click(sender, e);
      }
    }

    /// <summary>
    /// Pages are addressed by type name, matching the ShortName convention this constructor sets
    /// from typeof(Page6View).Name.
    /// </summary>
    private void mniSetPage0_Click(object sender, EventArgs e)
    {
      Sheet.SwitchToPage(typeof(Page0Registration).Name);
    }

    private void mniSetPage7_Click(object sender, EventArgs e)
    {
      Sheet.SwitchToPage(typeof(Page7Shopping).Name);
    }

    /// <summary>
    /// Delegates to the sheet as if its own Prev button had been pressed.
    /// </summary>
    private void mniPrevPage_Click(object sender, EventArgs e)
    {
      Sheet.PressButton(WizButtonType.Prev);
    }

    private void mniNextPage_Click(object sender, EventArgs e)
    {
      Sheet.PressButton(WizButtonType.Next);
    }

    #endregion


    /// <summary>
    /// The components container owns timerPlaying and mnuAction, so disposing it releases both of
    /// them.
    /// </summary>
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
    /// Creates the controls and wires every event handler used above. The slideshow interval is set
    /// here to 3000 ms, and Resize and VisibleChanged are hooked to OnResize and OnVisibleChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page6View));
      this.panelButtons = new PanelControl();
      this.panelButtHelp = new PanelControl();
      this.btnPrev = new RDXButton();
      this.btnLast = new RDXButton();
      this.btnFirst = new RDXButton();
      this.btnNext = new RDXButton();
      this.btnPlay = new RDXButton();
      this.lblPagePos = new LabelControl();
      this.timerPlaying = new System.Windows.Forms.Timer(this.components);
      this.panelStatus = new PanelControl();
      this.pictureLowQuality = new PictureBox();
      this.labelBadPicturesNum = new LabelControl();
      this.labelBadPictures = new LabelControl();
      this.publicationPageEditor = new PublicationPageEditor();
      this.mnuAction = new RContextMenuStrip(this.components);
      this.mniFirstDoublePage = new ToolStripMenuItem();
      this.mniPrevDoublePage = new ToolStripMenuItem();
      this.mniNextDoublePage = new ToolStripMenuItem();
      this.mniLastDoublePage = new ToolStripMenuItem();
      this.mniPlay = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.mniGoTo = new ToolStripMenuItem();
      this.mniSetPage0 = new ToolStripMenuItem();
      this.mniSetPage7 = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.mniPrevPage = new ToolStripMenuItem();
      this.mniNextPage = new ToolStripMenuItem();
      this.lblLowQualityReason = new LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
      this.panelButtons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelButtHelp)).BeginInit();
      this.panelButtHelp.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
      this.panelStatus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureLowQuality)).BeginInit();
      this.mnuAction.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelButtons
      // 
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.BorderStyle = BorderStyles.NoBorder;
      this.panelButtons.Controls.Add(this.panelButtHelp);
      this.panelButtons.LookAndFeel.Style = LookAndFeelStyle.Flat;
      this.panelButtons.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelButtons.Name = "panelButtons";
      // 
      // panelButtHelp
      // 
      resources.ApplyResources(this.panelButtHelp, "panelButtHelp");
      this.panelButtHelp.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.panelButtHelp.Appearance.Options.UseBackColor = true;
      this.panelButtHelp.BorderStyle = BorderStyles.NoBorder;
      this.panelButtHelp.Controls.Add(this.btnPrev);
      this.panelButtHelp.Controls.Add(this.btnLast);
      this.panelButtHelp.Controls.Add(this.btnFirst);
      this.panelButtHelp.Controls.Add(this.btnNext);
      this.panelButtHelp.Controls.Add(this.btnPlay);
      this.panelButtHelp.LookAndFeel.Style = LookAndFeelStyle.Flat;
      this.panelButtHelp.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelButtHelp.Name = "panelButtHelp";
      // 
      // btnPrev
      // 
      resources.ApplyResources(this.btnPrev, "btnPrev");
      this.btnPrev.Image = Properties.Resources.buttonPrevNormal;
      this.btnPrev.ImageDefaulted = Properties.Resources.buttonPrevNormal;
      this.btnPrev.ImageDisabled = Properties.Resources.buttonPrevDisabled;
      this.btnPrev.ImageHot = Properties.Resources.buttonPrevHover;
      this.btnPrev.ImageNormal = Properties.Resources.buttonPrevNormal;
      this.btnPrev.ImagePressed = Properties.Resources.buttonPrevPressed;
      this.btnPrev.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnPrev.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnPrev.Name = "btnPrev";
      this.btnPrev.UseStateImages = true;
      this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
      // 
      // btnLast
      // 
      resources.ApplyResources(this.btnLast, "btnLast");
      this.btnLast.Image = Properties.Resources.buttonLastNormal;
      this.btnLast.ImageDefaulted = Properties.Resources.buttonLastNormal;
      this.btnLast.ImageDisabled = Properties.Resources.buttonLastDisabled;
      this.btnLast.ImageHot = Properties.Resources.buttonLastHover;
      this.btnLast.ImageNormal = Properties.Resources.buttonLastNormal;
      this.btnLast.ImagePressed = Properties.Resources.buttonLastPressed;
      this.btnLast.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnLast.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnLast.Name = "btnLast";
      this.btnLast.UseStateImages = true;
      this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
      // 
      // btnFirst
      // 
      resources.ApplyResources(this.btnFirst, "btnFirst");
      this.btnFirst.Image = Properties.Resources.buttonFirstNormal;
      this.btnFirst.ImageDefaulted = Properties.Resources.buttonFirstNormal;
      this.btnFirst.ImageDisabled = Properties.Resources.buttonFirstDisabled;
      this.btnFirst.ImageHot = Properties.Resources.buttonFirstHover;
      this.btnFirst.ImageNormal = Properties.Resources.buttonFirstNormal;
      this.btnFirst.ImagePressed = Properties.Resources.buttonFirstPressed;
      this.btnFirst.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnFirst.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnFirst.Name = "btnFirst";
      this.btnFirst.UseStateImages = true;
      this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
      // 
      // btnNext
      // 
      resources.ApplyResources(this.btnNext, "btnNext");
      this.btnNext.Image = Properties.Resources.buttonNextNormal;
      this.btnNext.ImageDefaulted = Properties.Resources.buttonNextNormal;
      this.btnNext.ImageDisabled = Properties.Resources.buttonNextDisabled;
      this.btnNext.ImageHot = Properties.Resources.buttonNextHover;
      this.btnNext.ImageNormal = Properties.Resources.buttonNextNormal;
      this.btnNext.ImagePressed = Properties.Resources.buttonNextPressed;
      this.btnNext.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnNext.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnNext.Name = "btnNext";
      this.btnNext.UseStateImages = true;
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // btnPlay
      // 
      resources.ApplyResources(this.btnPlay, "btnPlay");
      this.btnPlay.Image = Properties.Resources.buttonPlayNormal;
      this.btnPlay.ImageDefaulted = Properties.Resources.buttonPlayNormal;
      this.btnPlay.ImageDisabled = Properties.Resources.buttonPlayDisabled;
      this.btnPlay.ImageHot = Properties.Resources.buttonPlayHover;
      this.btnPlay.ImageNormal = Properties.Resources.buttonPlayNormal;
      this.btnPlay.ImagePressed = Properties.Resources.buttonPlayPressed;
      this.btnPlay.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnPlay.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnPlay.Name = "btnPlay";
      this.btnPlay.UseStateImages = true;
      this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
      // 
      // lblPagePos
      // 
      resources.ApplyResources(this.lblPagePos, "lblPagePos");
      this.lblPagePos.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblPagePos.Appearance.Options.UseForeColor = true;
      this.lblPagePos.Appearance.Options.UseTextOptions = true;
      this.lblPagePos.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
      this.lblPagePos.Name = "lblPagePos";
      // 
      // timerPlaying
      // 
      this.timerPlaying.Interval = 3000;
      this.timerPlaying.Tick += new System.EventHandler(this.timerPlaying_Tick);
      // 
      // panelStatus
      // 
      this.panelStatus.Appearance.BackColor = System.Drawing.SystemColors.Control;
      this.panelStatus.Appearance.Options.UseBackColor = true;
      this.panelStatus.BorderStyle = BorderStyles.NoBorder;
      this.panelStatus.Controls.Add(this.pictureLowQuality);
      this.panelStatus.Controls.Add(this.labelBadPicturesNum);
      this.panelStatus.Controls.Add(this.labelBadPictures);
      this.panelStatus.Controls.Add(this.lblPagePos);
      resources.ApplyResources(this.panelStatus, "panelStatus");
      this.panelStatus.LookAndFeel.Style = LookAndFeelStyle.Flat;
      this.panelStatus.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelStatus.Name = "panelStatus";
      // 
      // pictureLowQuality
      // 
      resources.ApplyResources(this.pictureLowQuality, "pictureLowQuality");
      this.pictureLowQuality.Image = Properties.Resources.lowQuality;
      this.pictureLowQuality.Name = "pictureLowQuality";
      this.pictureLowQuality.TabStop = false;
      // 
      // labelBadPicturesNum
      // 
      resources.ApplyResources(this.labelBadPicturesNum, "labelBadPicturesNum");
      this.labelBadPicturesNum.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelBadPicturesNum.Appearance.Options.UseForeColor = true;
      this.labelBadPicturesNum.Name = "labelBadPicturesNum";
      // 
      // labelBadPictures
      // 
      resources.ApplyResources(this.labelBadPictures, "labelBadPictures");
      this.labelBadPictures.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelBadPictures.Appearance.Options.UseForeColor = true;
      this.labelBadPictures.Name = "labelBadPictures";
      // 
      // publicationPageEditor
      // 
      this.publicationPageEditor.AllowDrop = true;
      resources.ApplyResources(this.publicationPageEditor, "publicationPageEditor");
      this.publicationPageEditor.Name = "publicationPageEditor";
      this.publicationPageEditor.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
      // 
      // mnuAction
      // 
      this.mnuAction.Items.AddRange(new ToolStripItem[] {
        this.mniFirstDoublePage,
        this.mniPrevDoublePage,
        this.mniNextDoublePage,
        this.mniLastDoublePage,
        this.mniPlay,
        this.toolStripSeparator2,
        this.mniGoTo});
      this.mnuAction.Name = "actionMenuStrip";
      resources.ApplyResources(this.mnuAction, "mnuAction");
      this.mnuAction.Closed += new ToolStripDropDownClosedEventHandler(this.mnuAction_Closed);
      this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler(this.mnuAction_Opening);
      // 
      // mniFirstDoublePage
      // 
      this.mniFirstDoublePage.Name = "mniFirstDoublePage";
      resources.ApplyResources(this.mniFirstDoublePage, "mniFirstDoublePage");
      this.mniFirstDoublePage.Click += new System.EventHandler(this.mniFirstDoublePage_Click);
      // 
      // mniPrevDoublePage
      // 
      this.mniPrevDoublePage.Name = "mniPrevDoublePage";
      resources.ApplyResources(this.mniPrevDoublePage, "mniPrevDoublePage");
      this.mniPrevDoublePage.Click += new System.EventHandler(this.mniPrevDoublePage_Click);
      // 
      // mniNextDoublePage
      // 
      this.mniNextDoublePage.Name = "mniNextDoublePage";
      resources.ApplyResources(this.mniNextDoublePage, "mniNextDoublePage");
      this.mniNextDoublePage.Click += new System.EventHandler(this.mniNextDoublePage_Click);
      // 
      // mniLastDoublePage
      // 
      this.mniLastDoublePage.Name = "mniLastDoublePage";
      resources.ApplyResources(this.mniLastDoublePage, "mniLastDoublePage");
      this.mniLastDoublePage.Click += new System.EventHandler(this.mniLastDoublePage_Click);
      // 
      // mniPlay
      // 
      this.mniPlay.Name = "mniPlay";
      resources.ApplyResources(this.mniPlay, "mniPlay");
      this.mniPlay.Click += new System.EventHandler(this.mniPlay_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // mniGoTo
      // 
      this.mniGoTo.DropDownItems.AddRange(new ToolStripItem[] {
        this.mniSetPage0,
        this.mniSetPage7,
        this.toolStripSeparator1,
        this.mniPrevPage,
        this.mniNextPage});
      this.mniGoTo.Name = "mniGoTo";
      resources.ApplyResources(this.mniGoTo, "mniGoTo");
      // 
      // mniSetPage0
      // 
      this.mniSetPage0.Name = "mniSetPage0";
      resources.ApplyResources(this.mniSetPage0, "mniSetPage0");
      this.mniSetPage0.Click += new System.EventHandler(this.mniSetPage0_Click);
      // 
      // mniSetPage7
      // 
      this.mniSetPage7.Name = "mniSetPage7";
      resources.ApplyResources(this.mniSetPage7, "mniSetPage7");
      this.mniSetPage7.Click += new System.EventHandler(this.mniSetPage7_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // mniPrevPage
      // 
      this.mniPrevPage.Name = "mniPrevPage";
      resources.ApplyResources(this.mniPrevPage, "mniPrevPage");
      this.mniPrevPage.Click += new System.EventHandler(this.mniPrevPage_Click);
      // 
      // mniNextPage
      // 
      this.mniNextPage.Name = "mniNextPage";
      resources.ApplyResources(this.mniNextPage, "mniNextPage");
      this.mniNextPage.Click += new System.EventHandler(this.mniNextPage_Click);
      // 
      // lblLowQualityReason
      // 
      resources.ApplyResources(this.lblLowQualityReason, "lblLowQualityReason");
      this.lblLowQualityReason.Name = "lblLowQualityReason";
      // 
      // Page6View
      // 
      this.Controls.Add(this.lblLowQualityReason);
      this.Controls.Add(this.panelStatus);
      this.Controls.Add(this.publicationPageEditor);
      this.Controls.Add(this.panelButtons);
      this.LookAndFeel.Style = LookAndFeelStyle.Flat;
      this.LookAndFeel.UseDefaultLookAndFeel = false;
      this.Name = "Page6View";
      resources.ApplyResources(this, "$this");
      this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
      this.Resize += new System.EventHandler(this.OnResize);
      ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
      this.panelButtons.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelButtHelp)).EndInit();
      this.panelButtHelp.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
      this.panelStatus.ResumeLayout(false);
      this.panelStatus.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureLowQuality)).EndInit();
      this.mnuAction.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion


  }
}
