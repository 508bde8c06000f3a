/*
 * Shows a publication list beside the picture list of the selected publication, linked through
 * bsoPublicationList: when its current item changes, the picture list gets that publication and
 * the main form's toolbar is refreshed. A bottom toolbar rotates or removes the selected pictures
 * by handing them to Program.MainForm after its Can... checks, sets the tile size through a zoom
 * trackbar, and shows progress items that outside callers fill, show and hide. The splitter width
 * and the zoom value are read from the application config, and the splitter width is written back
 * there. InitVisuals is where the binding source gets the actual publication collection.
 */
using System;
using System.Collections.Generic;
using Zendavio.Controls;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.ToolStripControls;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.AlbumBrowserControls
{
  public class ucAlbumBrowser : RUserControl
  {
    /// <summary>
    /// Set when ActualizePicturesView runs while the control is hidden, so that
    /// CheckActualizePicturesView can repeat the refresh later.
    /// </summary>
    private bool needActualizePicturesView = false; //Events ungetriggert, während kein Bild zu sehen ist
    private System.ComponentModel.IContainer components;
    public BindingSource bsoPublicationList;
    public ucPublicationList ucoPublicationList;
    public ucAlbumPictureList ucoAlbumPictureList;
    private RSplitter splMain;
    private ToolStrip tlbBottom;
    private global::RToolStripButton btnRotateCCW;
    private global::RToolStripButton btnRotateCW;
    private global::RToolStripButton btnRemovePicture;
    private global::RToolStripSeparator sepDown1;
    private global::RToolStripButton btnMinus;
    private RToolStripRTrackBar traPictureZoom;
    private global::RToolStripButton btnPlus;
    private global::RToolStripSeparator sepDown2;
    private ToolStripLabel lblProgress;
    private global::RToolStripSeparator sepDown3;
    private ToolStripLabel lblThumbProgress;
    private RToolStripRProgressBar prbProgress;
    private global::RToolStripButton btnProgress;

    /// <summary>
    /// ueberschreiben des vorgegebenen Konstruktors
    /// </summary>
    public ucAlbumBrowser()
    {
      InitializeComponent();


      // Must follow InitializeComponent, because tlbBottom is created there.
      tlbBottom.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Bottom);
    }

    private void ucAlbumBrowser_Load(object sender, EventArgs e)
    {
      if (!DesignMode)
      {
        SetProgressVisible(false);
        SetThumbProgressVisible(false);
        if (CurrentPublication != null)
        {
          // Moves the list's focus to the binding source's current item, so the highlighted row
          // matches the publication being shown.
          ucoPublicationList.FocusPublication(CurrentPublication.ID);
        }
        ucoAlbumPictureList.Publication = CurrentPublication;
        // Falls back to a zoom of 160 when the picture list view has no stored "value" entry.
        int lZoom = ApplicationConfig.GetFormConfig(ucoAlbumPictureList.livPictures, "value", 160);
        traPictureZoom.TrackBar.Value = lZoom;
      }
    }

    /// <summary>
    /// The separator and label are toggled together, so no separator is left over when the label is
    /// hidden.
    /// </summary>
    public void SetThumbProgressVisible(bool aVisible)
    {
      sepDown3.Visible = aVisible;
      lblThumbProgress.Visible = aVisible;
    }

    public void ShowThumbProgress(string aMessage)
    {
      lblThumbProgress.Text = aMessage;
      SetThumbProgressVisible(true);
    }

    public void SetProgressVisible(bool aVisible)
    {
      sepDown2.Visible = aVisible;
      btnProgress.Visible = aVisible;
      prbProgress.Visible = aVisible;
      lblProgress.Visible = aVisible;
    }

    /// <summary>
    /// ProgressPercentage must lie between the bar's Minimum and Maximum, or setting Value throws.
    /// An Exception in UserState shows its message and turns the bar red. Any other non-null state
    /// shows its ToString(), and null clears the tooltip.
    /// </summary>
    public void SetProgress(System.ComponentModel.ProgressChangedEventArgs e)
    {
      prbProgress.ProgressBar.Value = e.ProgressPercentage;
      if (e.UserState is Exception)
      {
        prbProgress.ToolTipText = (e.UserState as Exception).Message;
        prbProgress.BackColor = System.Drawing.Color.Red;
      }
      else
      {
        if (e.UserState != null)
        {
          prbProgress.ToolTipText = e.UserState.ToString();
        }
        else
        {
          prbProgress.ToolTipText = "";
        }
      }
    }

    public void InitVisuals()
    {
      splMain.BackColor = ApplicationConfig.cBackgroundColor;
      // Uses the same "left_size" key that splMain_SplitterMoved saves, with 300 as the default
      // width.
      ucoPublicationList.Width = ApplicationConfig.GetFormConfig(splMain, "left_size", 300);
      ucoPublicationList.InitVisuals();
      ucoPublicationList.SetBtnMyBookSize();
      ucoAlbumPictureList.InitVisuals();
      if (!DesignMode)
      {
        bsoPublicationList.DataSource = PublicationList.GPublicationList.AllPublications;
        ucoPublicationList.SetPublicationsSort();
      }
    }

    private void bsoPublicationList_CurrentChanged(object sender, EventArgs e)
    {
      if (!DesignMode)
      {
        // The "as" cast yields null when there is no current item, which leaves the picture list
        // without a publication.
        ucoAlbumPictureList.Publication = (bsoPublicationList.Current as Publication);
        Program.MainForm.UpdateToolbar();
      }
    }

    /// <summary>
    /// Aktuell ausgewählte Publikation
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Publication CurrentPublication
    {
      get
      {
        // Returns null when the list has no current item. A hard cast throws if the item is not a
        // Publication.
        return (Publication)bsoPublicationList.Current;
      }
    }

    /// <summary>
    /// Einstiegspunkt für die ImageList
    /// </summary>
    public RListView ImageListView()
    {
      return ucoAlbumPictureList.livPictures;
    }

    private void splMain_SplitterMoved(object sender, SplitterEventArgs e)
    {
      ApplicationConfig.SetFormConfig(splMain, "left_size", ucoPublicationList.Width);
    }

    public void CheckActualizePicturesView()
    {
      if (needActualizePicturesView)
        ActualizePicturesView();
    }

    public void ActualizePicturesView()
    {
      // A hidden control only records that a refresh is pending. CurrentPublication must be
      // non-null here, or reading AlbumPictures throws.
      if (this.Visible == true)
      {
        ucoAlbumPictureList.SetPictureSort(CurrentPublication.AlbumPictures.AllPictures);
        needActualizePicturesView = false;
      }
      else
        needActualizePicturesView = true;
    }

    public void InvalidateAlbumPictures()
    {
      ucoAlbumPictureList.livPictures.Invalidate();
    }

    public void InvalidateAlbumPicture(int aOimID)
    {
      CallaViaUtilities.InvalidateAlbumPicture(aOimID, ucoAlbumPictureList.livPictures);
    }

    private void ucoPublicationList_Resize(object sender, EventArgs e)
    {
      Padding lMargin = btnRotateCCW.Margin;
      // Keeps the rotate buttons starting at the right edge of the publication list by setting the
      // left margin to the list's width. InitializeComponent starts this margin at 220.
      lMargin.Left = ucoPublicationList.Width;
      btnRotateCCW.Margin = lMargin;
    }

    public void CheckActualizeInfoPanel()
    {
      ucoAlbumPictureList.CheckActualizeInfoPanel();
    }

    public void ActualizeInfoPanel()
    {
      ucoAlbumPictureList.ActualizeInfoPanel();
    }

    private void btnRotateCCW_Click(object sender, EventArgs e)
    {
      // The final true selects counter-clockwise rotation; btnRotateCW passes false.
      if (Program.MainForm.CanRotateCCW(ImageListView()))
        Program.MainForm.RotateImages(CurrentPublication, CallaViaUtilities.GetSelectedPictures(ImageListView()), true);
    }

    private void btnRotateCW_Click(object sender, EventArgs e)
    {
      if (Program.MainForm.CanRotateCW(ImageListView()))
        Program.MainForm.RotateImages(CurrentPublication, CallaViaUtilities.GetSelectedPictures(ImageListView()), false);
    }

    private void btnRemovePicture_Click(object sender, EventArgs e)
    {
      if (Program.MainForm.CanRemovePicture(ImageListView()))
        Program.MainForm.DeleteImages(CurrentPublication, CallaViaUtilities.GetSelectedPictures(ImageListView()));
    }

    private void traPictureZoom_ValueChanged(object sender, EventArgs e)
    {
      ucoAlbumPictureList.SetTileSize(traPictureZoom.TrackBar.Value);
    }

    private void btnMinus_Click(object sender, EventArgs e)
    {
      // Steps by 5 and clamps to the trackbar's limits, for example 52 becomes Max(50, 47) = 50.
      traPictureZoom.TrackBar.Value = Math.Max(traPictureZoom.Minimum, traPictureZoom.TrackBar.Value - 5);
    }

    private void btnPlus_Click(object sender, EventArgs e)
    {
      traPictureZoom.TrackBar.Value = Math.Min(traPictureZoom.Maximum, traPictureZoom.TrackBar.Value + 5);
    }

    private void btnProgress_Click(object sender, EventArgs e)
    {
      CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.Standalone, null);
    }

    private void ucoAlbumPictureList_CtrlMouseWheel(object sender, MouseEventArgs e)
    {
      // Ctrl+wheel events from either list are forwarded to the trackbar, so zooming works without
      // touching the toolbar.
      traPictureZoom.TrackBar.DoMouseWheel(e);
    }

    private void ucoPublicationList_CtrlMouseWheel(object sender, MouseEventArgs e)
    {
      traPictureZoom.TrackBar.DoMouseWheel(e);
    }

    protected override void Dispose(bool disposing)
    {
      // components owns the binding source created in InitializeComponent.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while children are created and configured, then resumed at the end. The
    /// trackbar range of 50 to 320 set here bounds every zoom change.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAlbumBrowser));
      bsoPublicationList = new BindingSource(components);
      splMain = new RSplitter();
      ucoAlbumPictureList = new ucAlbumPictureList();
      ucoPublicationList = new ucPublicationList();
      tlbBottom = new ToolStrip();
      btnRotateCCW = new global::RToolStripButton();
      btnRotateCW = new global::RToolStripButton();
      btnRemovePicture = new global::RToolStripButton();
      sepDown1 = new global::RToolStripSeparator();
      btnMinus = new global::RToolStripButton();
      traPictureZoom = new RToolStripRTrackBar();
      btnPlus = new global::RToolStripButton();
      lblProgress = new ToolStripLabel();
      prbProgress = new RToolStripRProgressBar();
      btnProgress = new global::RToolStripButton();
      sepDown2 = new global::RToolStripSeparator();
      lblThumbProgress = new ToolStripLabel();
      sepDown3 = new global::RToolStripSeparator();
      ((System.ComponentModel.ISupportInitialize)bsoPublicationList).BeginInit();
      tlbBottom.SuspendLayout();
      SuspendLayout();
      // 
      // bsoPublicationList
      // 
      bsoPublicationList.DataSource = typeof(Zendavio.Phobo.BusLa.PublicationList);
      bsoPublicationList.CurrentChanged += new EventHandler(bsoPublicationList_CurrentChanged);
      // 
      // splMain
      // 
      resources.ApplyResources(splMain, "splMain");
      splMain.Name = "splMain";
      splMain.TabStop = false;
      splMain.SplitterMoved += new SplitterEventHandler(splMain_SplitterMoved);
      // 
      // ucoAlbumPictureList
      // 
      ucoAlbumPictureList.BackColor = System.Drawing.SystemColors.Window;
      resources.ApplyResources(ucoAlbumPictureList, "ucoAlbumPictureList");
      ucoAlbumPictureList.Name = "ucoAlbumPictureList";
      ucoAlbumPictureList.Publication = null;
      ucoAlbumPictureList.CtrlMouseWheel += new ucAlbumPictureList.CtrlMouseWheelEvent(ucoAlbumPictureList_CtrlMouseWheel);
      // 
      // ucoPublicationList
      // 
      ucoPublicationList.DataSource = bsoPublicationList;
      resources.ApplyResources(ucoPublicationList, "ucoPublicationList");
      ucoPublicationList.Name = "ucoPublicationList";
      ucoPublicationList.CtrlMouseWheel += new ucPublicationList.CtrlMouseWheelEvent(ucoPublicationList_CtrlMouseWheel);
      ucoPublicationList.Resize += new EventHandler(ucoPublicationList_Resize);
      // 
      // tlbBottom
      // 
      resources.ApplyResources(tlbBottom, "tlbBottom");
      tlbBottom.GripStyle = ToolStripGripStyle.Hidden;
      tlbBottom.ImageScalingSize = new System.Drawing.Size(28, 28);
      tlbBottom.Items.AddRange(new ToolStripItem[] {
        btnRotateCCW,
        btnRotateCW,
        btnRemovePicture,
        sepDown1,
        btnMinus,
        traPictureZoom,
        btnPlus,
        lblProgress,
        prbProgress,
        btnProgress,
        sepDown2,
        lblThumbProgress,
        sepDown3});
      tlbBottom.Name = "tlbBottom";
      tlbBottom.ShowItemToolTips = false;
      // 
      // btnRotateCCW
      // 
      btnRotateCCW.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnRotateCCW.Image = Resources.BtnRotateCCW;
      resources.ApplyResources(btnRotateCCW, "btnRotateCCW");
      btnRotateCCW.Margin = new Padding(220, 1, 0, 2);
      btnRotateCCW.Name = "btnRotateCCW";
      btnRotateCCW.Padding = new Padding(1, 0, 1, 0);
      btnRotateCCW.Click += new EventHandler(btnRotateCCW_Click);
      // 
      // btnRotateCW
      // 
      btnRotateCW.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnRotateCW.Image = Resources.BtnRotateCW;
      resources.ApplyResources(btnRotateCW, "btnRotateCW");
      btnRotateCW.Margin = new Padding(10, 1, 0, 2);
      btnRotateCW.Name = "btnRotateCW";
      btnRotateCW.Padding = new Padding(1, 0, 1, 0);
      btnRotateCW.Click += new EventHandler(btnRotateCW_Click);
      // 
      // btnRemovePicture
      // 
      btnRemovePicture.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnRemovePicture.Image = Resources.BtnDelete;
      resources.ApplyResources(btnRemovePicture, "btnRemovePicture");
      btnRemovePicture.Margin = new Padding(10, 1, 0, 2);
      btnRemovePicture.Name = "btnRemovePicture";
      btnRemovePicture.Padding = new Padding(1, 0, 1, 0);
      btnRemovePicture.Click += new EventHandler(btnRemovePicture_Click);
      // 
      // sepDown1
      // 
      sepDown1.Margin = new Padding(10, 0, 0, 0);
      sepDown1.Name = "sepDown1";
      resources.ApplyResources(sepDown1, "sepDown1");
      // 
      // btnMinus
      // 
      btnMinus.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnMinus.Image = Resources.minus;
      btnMinus.ImageHot = Resources.minus_sel;
      btnMinus.ImagePressed = Resources.minus_dwn;
      resources.ApplyResources(btnMinus, "btnMinus");
      btnMinus.Margin = new Padding(10, 5, 6, 6);
      btnMinus.Name = "btnMinus";
      btnMinus.Padding = new Padding(8, 0, 6, 0);
      btnMinus.ShowBorder = false;
      btnMinus.Click += new EventHandler(btnMinus_Click);
      // 
      // traPictureZoom
      // 
      traPictureZoom.BackColor = System.Drawing.Color.Transparent;
      traPictureZoom.Margin = new Padding(0, 4, 0, 4);
      traPictureZoom.Maximum = 320;
      traPictureZoom.Minimum = 50;
      traPictureZoom.Name = "traPictureZoom";
      resources.ApplyResources(traPictureZoom, "traPictureZoom");
      traPictureZoom.ValueChanged += new EventHandler(traPictureZoom_ValueChanged);
      // 
      // btnPlus
      // 
      btnPlus.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnPlus.Image = Resources.plus;
      btnPlus.ImageHot = Resources.plus_sel;
      btnPlus.ImagePressed = Resources.plus_dwn;
      resources.ApplyResources(btnPlus, "btnPlus");
      btnPlus.Margin = new Padding(6, 5, 8, 6);
      btnPlus.Name = "btnPlus";
      btnPlus.Padding = new Padding(6, 0, 8, 0);
      btnPlus.ShowBorder = false;
      btnPlus.Click += new EventHandler(btnPlus_Click);
      // 
      // lblProgress
      // 
      lblProgress.Alignment = ToolStripItemAlignment.Right;
      lblProgress.DisplayStyle = ToolStripItemDisplayStyle.Text;
      lblProgress.Margin = new Padding(5, 1, 5, 2);
      lblProgress.Name = "lblProgress";
      resources.ApplyResources(lblProgress, "lblProgress");
      // 
      // prbProgress
      // 
      prbProgress.Alignment = ToolStripItemAlignment.Right;
      resources.ApplyResources(prbProgress, "prbProgress");
      prbProgress.BackColor = System.Drawing.Color.Transparent;
      prbProgress.Name = "prbProgress";
      // 
      // btnProgress
      // 
      btnProgress.Alignment = ToolStripItemAlignment.Right;
      btnProgress.DisplayStyle = ToolStripItemDisplayStyle.Image;
      btnProgress.Image = Resources.progressbar_mini_arrow;
      resources.ApplyResources(btnProgress, "btnProgress");
      btnProgress.Margin = new Padding(0, 6, 0, 6);
      btnProgress.Name = "btnProgress";
      btnProgress.Padding = new Padding(0, 4, 0, 4);
      btnProgress.PreferredWidth = 15;
      btnProgress.Click += new EventHandler(btnProgress_Click);
      // 
      // sepDown2
      // 
      sepDown2.Alignment = ToolStripItemAlignment.Right;
      sepDown2.Margin = new Padding(0, 0, 2, 0);
      sepDown2.Name = "sepDown2";
      resources.ApplyResources(sepDown2, "sepDown2");
      // 
      // lblThumbProgress
      // 
      lblThumbProgress.Alignment = ToolStripItemAlignment.Right;
      lblThumbProgress.Image = Resources.worker;
      resources.ApplyResources(lblThumbProgress, "lblThumbProgress");
      lblThumbProgress.Name = "lblThumbProgress";
      // 
      // sepDown3
      // 
      sepDown3.Alignment = ToolStripItemAlignment.Right;
      sepDown3.Margin = new Padding(0, 0, 5, 0);
      sepDown3.Name = "sepDown3";
      resources.ApplyResources(sepDown3, "sepDown3");
      // 
      // ucAlbumBrowser
      // 
      Controls.Add(splMain);
      Controls.Add(ucoAlbumPictureList);
      Controls.Add(ucoPublicationList);
      Controls.Add(tlbBottom);
      Name = "ucAlbumBrowser";
      resources.ApplyResources(this, "$this");
      Load += new EventHandler(ucAlbumBrowser_Load);
      ((System.ComponentModel.ISupportInitialize)bsoPublicationList).EndInit();
      tlbBottom.ResumeLayout(false);
      tlbBottom.PerformLayout();
      ResumeLayout(false);
    }
  }
}
