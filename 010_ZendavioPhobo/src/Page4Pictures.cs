/*
 * A wizard page lets the user assemble a publication's pictures: add them from files, a folder or
 * the clipboard, reorder them by drag and drop, rotate, duplicate, delete and open them. The list
 * lives in PhoboSheet.PictureList, and livPictures is a virtual, owner-drawn list view that reads
 * items from it by index. Selection is kept twice, in the list view and in each picture's
 * Selected4 flag, and the selection handlers keep the two in step. The fSelectAll flag mutes that
 * syncing during bulk changes. UpdateData reloads the list from the database before the view and
 * counters are refreshed, and thumbnail threads post refreshes back to the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Phobo.Properties;
using Zendavio.Phobo.Wizard;
using Zendavio.Controls;

namespace Zendavio.Phobo
{
  /// <summary>
  /// Nastavení pro editaci pořadí obrázků (jejich zapnutí a vypnutí
  /// a rozmístění na stránku)
  /// </summary>
  [ToolboxItem(false)]
  public class Page4Pictures : WizPage
  {
    /// <summary>
    /// Sizing is built around a 120-pixel tile: spacing 120 + cIconSpacing = 124 in both
    /// directions, ImageList images 92 x 99, a scroll bar small change of 124, and a ScrollInfo
    /// built with 10, 31 (124/4), 62 (124/2) and the timer that drives hot-zone scrolling.
    /// </summary>
    public Page4Pictures(WizSheet aSheet) :
      base(aSheet)
    {
      // The short name is the class name, which is the same key mniSetPage0/mniSetPage7 pass to
      // SwitchToPage for other pages.
      WizPageData lData = new WizPageData(PageColor.Yellow, "4");
      lData.Label = Resources.Page4Pictures_Label;
      lData.ShortName = typeof(Page4Pictures).Name;
      this.PageData = lData;

      // One ListViewItem instance is reused for every RetrieveVirtualItem request, so it must
      // exist before InitializeComponent wires that event.
      fListViewItem = new ListViewItem();

      InitializeComponent();

      // Colors and fonts are applied after InitializeComponent so they override the designer and
      // resource values.
      Appearance.BackColor = WizColor.LightGray;
      Appearance.Options.UseBackColor = true;
      livPictures.BackColor = WizColor.LightGray;
      panelStatus.BackColor = WizColor.DarkGray;
      labelPictures.ForeColor = WizColor.White;
      labelPictures.Font = WizFont.Regular11;
      labelPicturesNum.ForeColor = WizColor.White;
      labelPicturesNum.Font = WizFont.Bold11;
      labelSelectedPics.ForeColor = WizColor.White;
      labelSelectedPics.Font = WizFont.Regular11;
      lblSelectedPicsCnt.ForeColor = WizColor.White;
      lblSelectedPicsCnt.Font = WizFont.Bold11;
      labelRequiredPics.ForeColor = WizColor.White;
      labelRequiredPics.Font = WizFont.Regular11;
      lblRequiredPicsCnt.ForeColor = WizColor.White;
      lblRequiredPicsCnt.Font = WizFont.Bold11;

      // Nastaví scroll bar na pravé hraně ListView
      livPictures.ShowVertScrollBar();

      // Šířka obrázku je shodná s tímto:
      int lSp = 120;
      // Nastaví rozsah o jeden miniobrázek
      sbarPictures.SmallChange = lSp + cIconSpacing;
      // Velikost obrázků ImageListu - potom se doplnu do správné velikosti
      lstLargeImages.ImageSize = new Size(lSp - 21 - 7, lSp - 21);
      // Miniobrázky jsou mezi sebou odděleny o jeden pixel širokou čarou
      livPictures.IconSpacing = new Size(lSp + cIconSpacing, lSp + cIconSpacing);
      // Barva insertion mark
      livPictures.InsertionMark.Color = Color.Green;
      // Zvýší šířku ListView o šířku scroll baru a smarotko
      livPictures.Width += SystemInformation.VerticalScrollBarWidth + 5;
      // Inicializace scroll info
      fScrollInfo = new ScrollInfo(10, sbarPictures.SmallChange / 4, sbarPictures.SmallChange / 2, tmrTimer);

      // The buttons are created once here, and ShowButtons only toggles their visibility by key.
      // The thumbnail event is raised from worker threads, and its handler marshals back to the UI
      // thread.
      AddButtons();
      ProcessingThreads.ThumbCreated += new ThreadProcessingThumbsNewItemNotify(ProcessingThreads_ThumbCreated);
    }

    protected internal override void UpdateSheet()
    {
      // The base update runs first, then the header gets this publication's texts and this page's
      // action menu.
      base.UpdateSheet();
      // Popisné informace u logo v hlavičce
      Sheet.TopPanel.SetDescriptionText(
        DataPublication.GPublication.ProductName,
        DataPublication.GPublication.ThemeName
      );
      // Nabídka v hlavičce
      Sheet.TopPanel.SetActionMenuStrip(mnuAction);
    }

    protected internal override void UpdateData()
    {
      // The list must be reloaded before RefreshPicturesView, which sets VirtualListSize from its
      // Count; the reverse order would size the view for stale data.
      PhoboSheet.PictureList.InitFromDB(DataPublication.GPublication.PublicationID);

      RefreshPicturesView();
      ShowButtons(PhoboSheet.PictureList.Count);
      InitRequiredCount();
      InvalidateStatusInfo();
    }

    protected internal override bool OnWizardNext()
    {
      // Moving on from this page is never blocked.
      return true;
    }

    #region Tlačítka

    /// <summary>
    /// Adds the insert button to the sheet's center button area and moves panelStatus out of this
    /// page into a center container there. SuspendLayout/ResumeLayout keep the page from
    /// relayouting between the remove and the add.
    /// </summary>
    private void AddButtons()
    {
      RDXButton lB;

      lB = Sheet.PageButtonArea.AddPageButton("Page4InsertPictures", Resources.Page4Pictures_InsertPicts, WizSheetButtonsPos.Center);
      lB.Click += new EventHandler(OnInsertPicturesClick);

      Panel lC = Sheet.PageButtonArea.AddCenterContainer("Page4Status");
      SuspendLayout();
      try
      {
        this.Controls.Remove(panelStatus);
        lC.Controls.Add(panelStatus);
        this.panelStatus.Dock = DockStyle.Right;
      }
      finally
      {
        ResumeLayout();
      }
    }

    private void ShowButtons(int nPictureCount)
    {
      // The insert button is hidden for read-only publications, and the status container is always
      // shown.
      Sheet.PageButtonArea.ShowPageButton("Page4InsertPictures", !DataPublication.GPublication.ReadOnly);
      Sheet.PageButtonArea.ShowPageButton("Page4Status", true);
      panelStatus.Show();
    }

    private void OnInsertFolderClick(object sender, EventArgs e)
    {
      // Only the top folder is searched for the *.jpg pattern, and subfolders are not included.
      // The file paths go to the sheet's image processing, which later raises ThumbCreated.
      DialogResult lRes = folderBrowserDialog.ShowDialog();
      if(lRes == DialogResult.OK)
      {
        string[] lFiles = Directory.GetFiles(folderBrowserDialog.SelectedPath, "*.jpg");
        ((PhoboSheet)Sheet).StartImageProcessing(lFiles);
      }
    }

    private void OnInsertPicturesClick(object sender, EventArgs e)
    {
      // All files chosen in the multiselect dialog go to the sheet's image processing in one call.
      DialogResult lRes = openFileDialog.ShowDialog();
      if(lRes == DialogResult.OK)
        ((PhoboSheet)Sheet).StartImageProcessing(openFileDialog.FileNames);
    }

    #endregion Tlačítka

    #region Status info

    public void InvalidateStatusInfo()
    {
      // Total count comes from the list, and the selected count from the Selected4 flags rather
      // than the list view, so the two must be kept in sync.
      labelPicturesNum.Text = PhoboSheet.PictureList.Count.ToString();
      lblSelectedPicsCnt.Text = PhoboSheet.PictureList.CountSelected4().ToString();
    }

    private void InitRequiredCount()
    {
      // Runs a named query for this publication and reads only the first row's PictureCount. When
      // no row comes back, the label keeps its previous text.
      DataCommon.DBClient.AssignQueryCommandText("Select Required pictures count");
      DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
      DataCommon.DBClient.Query.Execute(
        delegate()
        {
          using(IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
          {
            if(lReader.Read())
            {
              int lCount = Convert.ToInt32(lReader["PictureCount"]);
              lblRequiredPicsCnt.Text = lCount.ToString();
            }
          }
        }
      );
    }
    #endregion Status info

    #region Drag and drop

    private void ProcessingThreads_ThumbCreated(ThreadProcessingThumbs aSender, int aOimID)
    {
      // Post queues the refresh on the context captured by the processing thread, so the UI is
      // touched only on its thread. The picture ID is not used, and the whole view and counters
      // are refreshed.
      aSender.SyncContext.Post(delegate(object state)
      {
        RefreshPicturesView();
        InvalidateStatusInfo();
      }, null);
    }

    private void livPictures_DragEnter(object sender, DragEventArgs e)
    {
      // Read-only publications refuse every drop. Otherwise external data in a format the picture
      // list knows is a copy, an internal Collection<DataPicture> from ItemDrag is a move, and
      // anything else is refused. The page itself is wired to this handler too.
      if(DataPublication.GPublication.ReadOnly)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      if(PhoboSheet.PictureList.IsKnownClipboardFormat(e.Data))
        e.Effect = DragDropEffects.Copy;
      else if(e.Data.GetDataPresent(typeof(Collection<DataPicture>)))
        e.Effect = DragDropEffects.Move;
      else
        e.Effect = DragDropEffects.None;
    }

    private void livPictures_DragOver(object sender, DragEventArgs e)
    {
      if(DataPublication.GPublication.ReadOnly)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      // The top and bottom 32 pixels are hot zones. With a height of 400, Y below 32 scrolls up
      // and Y above 368 scrolls down, via tmrTimer_Tick, which reads fScrollInfo.Zone.
      Point lPt = livPictures.PointToClient(new Point(e.X, e.Y));
      if(lPt.Y < 32)
        fScrollInfo.Zone = HotZoneHit.Up;
      else if(lPt.Y > livPictures.Height - 32)
        fScrollInfo.Zone = HotZoneHit.Down;
      else
        fScrollInfo.Zone = HotZoneHit.None;
    }

    private void livPictures_DragLeave(object sender, EventArgs e)
    {
      // Clearing the zone stops the timer ticks from scrolling once the drag leaves the list.
      fScrollInfo.Zone = HotZoneHit.None;
    }

    private void livPictures_DragDrop(object sender, DragEventArgs e)
    {
      if(DataPublication.GPublication.ReadOnly)
        return;
      // The hot zone is reset first so scrolling stops even if the drop fails.
      fScrollInfo.Zone = HotZoneHit.None;
      try
      {
        Point lPt = livPictures.PointToClient(new Point(e.X, e.Y));
        ListViewItem lDrop = livPictures.GetItemAt(lPt.X, lPt.Y);
        // A drop on an item's left half inserts before it, and on its right half before the next
        // item, or at the end when it is the last one. With a 124-pixel item starting at X 0, the
        // half rectangle is 0 to 62, so a drop at X 80 targets the next item.
        if(lDrop != null)
        {
          Rectangle lR = livPictures.GetItemRect(lDrop.Index);
          lR.Width /= 2;
          if(!lR.Contains(lPt))
          {
            if(lDrop.Index + 1 < livPictures.Items.Count)
              lDrop = livPictures.Items[lDrop.Index + 1];
            else
              lDrop = null;
          }
        }
        else if(livPictures.Items.Count > 0)
        {
          // In a gap between tiles, the code probes 108 pixels to the right and inserts before the
          // item found there. Failing that, it probes 108 pixels to the left and inserts after
          // that item, or at the end. A null lDrop means append.
          int lOffset = 108;
          lDrop = livPictures.GetItemAt(lPt.X + lOffset, lPt.Y);
          if(lDrop == null)
          {
            lDrop = livPictures.GetItemAt(lPt.X - lOffset, lPt.Y);
            if(lDrop != null)
            {
              if(lDrop.Index + 1 < livPictures.Items.Count)
                lDrop = livPictures.Items[lDrop.Index + 1];
              else
                lDrop = null;
            }
          }
        }

        DataPicture lInsertBeforeItem = null;
        if(lDrop != null)
        {
          // The list index equals the view index because the view is virtual over the same list.
          lInsertBeforeItem = PhoboSheet.PictureList[lDrop.Index];
          // Pokud je pozice obsazena obrázkem, pak jej nebudu
          // vkládat na místo tohoto obrázku, ale až za posledního
          // následníka, který je obsazený, protože předpokládám,
          // že budu do layoutu vkládat další obrázek za tento.
          while(lInsertBeforeItem != null && lInsertBeforeItem.IsPlaced())
            lInsertBeforeItem = PhoboSheet.PictureList.GetNext(lInsertBeforeItem);
        }

        // External files are pasted through PasteFiles, which is not given the computed insertion
        // point. Only the internal move uses lInsertBeforeItem, where null places the pictures at
        // the end.
        if(PhoboSheet.PictureList.IsKnownClipboardFormat(e.Data))
          PhoboSheet.PictureList.PasteFiles((PhoboSheet)Sheet, e.Data);
        else if(e.Data.GetDataPresent(typeof(Collection<DataPicture>)))
        {
          Collection<DataPicture> lPictures =
            e.Data.GetData(typeof(Collection<DataPicture>)) as Collection<DataPicture>;
          PhoboSheet.PictureList.ReorderImages(lPictures, lInsertBeforeItem);
          // Zvolím ten, co se posunul
          livPictures.SelectedIndices.Clear();
          for(int i = 0; i < lPictures.Count; i++)
          {
            int lIndex = PhoboSheet.PictureList.FindID(lPictures[i].ID);
            if(lIndex != -1)
              livPictures.SelectedIndices.Add(lIndex);
          }
          RefreshPicturesView();
        }
      }
      catch(Exception ex)
      {
        // Any failure during the drop is logged and shown, and is not rethrown to the
        // drag-and-drop loop.
        ApplicationLog.LogAndShowException(ex);
      }
    }

    private void livPictures_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if(DataPublication.GPublication.ReadOnly)
        return;
      try
      {
        // The drag carries every picture whose Selected4 is set, in list order, not only the item
        // under the mouse. Nothing starts when no picture is flagged.
        Collection<DataPicture> lDragged = new Collection<DataPicture>();
        for(int i = 0; i < PhoboSheet.PictureList.Count; i++)
        {
          if(PhoboSheet.PictureList[i].Selected4)
            lDragged.Add(PhoboSheet.PictureList[i]);
        }
        if(lDragged.Count > 0)
          DoDragDrop(lDragged, DragDropEffects.Move);
      }
      catch(Exception ex)
      {
        ApplicationLog.LogAndShowException(ex);
      }
    }

    #endregion Drag and drop

    private void sbarPictures_Scroll(object sender, ScrollEventArgs e)
    {
      // The list view scrolls by a delta, so the target is the bar value minus the current
      // position. For example, a value of 500 at position 372 scrolls by 128 pixels.
      livPictures.Scroll(0, sbarPictures.Value - livPictures.ScrollPosY);
    }

    #region Práce s ListView

    private void RefreshPicturesView()
    {
      // A virtual list view knows only its item count, so the count is resynced and a repaint
      // forces items to be fetched and drawn again.
      livPictures.VirtualListSize = PhoboSheet.PictureList.Count;
      livPictures.Invalidate();
    }

    private void livPictures_DrawItem(object sender, DrawListViewItemEventArgs e)
    {
      // The index is checked because the list can shrink, for example after a delete or reload,
      // before the view has been resized.
      if(e.ItemIndex < PhoboSheet.PictureList.Count)
      {
        DataPicture lPicture = PhoboSheet.PictureList[e.ItemIndex];
        Page5PicturePos.DrawDataPictureListViewItem(livPictures, false, lPicture, 2, e);
      }
    }

    private void livPictures_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      // The tooltip format receives the file name, width, height, short date, short time and
      // folder of the picture's file, in that order. Out-of-range indices get a blanked item so
      // stale text from the shared instance is not shown.
      if(e.ItemIndex < PhoboSheet.PictureList.Count)
      {
        DataPicture lPicture = PhoboSheet.PictureList[e.ItemIndex];
        fListViewItem.Name = lPicture.Name;
        string lToolTip = string.Format(Resources.Page4PicturePos_ImageToolTip, 
          Path.GetFileName(lPicture.OimFileName),
          lPicture.PicWidth.ToString(), lPicture.PicHeight.ToString(),
          lPicture.PicDateTime.ToShortDateString(), lPicture.PicDateTime.ToShortTimeString(),
          Path.GetDirectoryName(lPicture.OimFileName));
        fListViewItem.ToolTipText = lToolTip;
      }
      else
      {
        fListViewItem.Name = "";
        fListViewItem.ToolTipText = "";
        fListViewItem.Selected = false;
      }
      e.Item = fListViewItem;
    }

    private void livPictures_ScrollBarThumbUpdate(object sender, EventArgs e)
    {
      // Keeps the separate scroll bar's thumb in step whenever the list view reports that its own
      // scroll position changed.
      livPictures.UpdateVScrollBar(sbarPictures);
    }

    private void livPictures_Resize(object sender, EventArgs e)
    {
      livPictures.Invalidate();
    }

    private void livPictures_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      // Per-item selection changes are mirrored into Selected4, except while fSelectAll marks a
      // bulk operation that sets the flags itself.
      if(!fSelectAll && e.ItemIndex < PhoboSheet.PictureList.Count)
      {
        PhoboSheet.PictureList[e.ItemIndex].Selected4 = e.IsSelected;
        InvalidateStatusInfo();
      }
    }

    private void livPictures_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
    {
      // Range events come for multi-item selection in virtual mode. A cleared range clears every
      // Selected4 flag and forgets the range. A selected range flags StartIndex through EndIndex
      // inclusive and remembers the end. If the healed focus item lies past that end, it is
      // selected again. For a range of 3 to 7 with focus healed at 9, item 9 stays selected.
      if(!e.IsSelected)       // Selection cleared
      {
        PhoboSheet.PictureList.ClearSelected4();
        fRangeDefined = false;
      }
      else
      {
        fRangeDefined = true;
        fRangeEnd = e.EndIndex;
        for(int i = e.StartIndex; i <= fRangeEnd; i++)
          PhoboSheet.PictureList[i].Selected4 = true;
        if(fHealSelection != -1 && fHealSelection > fRangeEnd)
        {
          livPictures.SelectedIndices.Add(fHealSelection);
          PhoboSheet.PictureList[fHealSelection].Selected4 = true;
        }
      }
      InvalidateStatusInfo();
    }

    private void livPictures_FocusChanged(object aSender, ListViewFocusedChangedEventArgs e)
    {
      // Pokud je aktuální fokus mimo změněné položky, vyhodím jej ze selection
      if(fHealSelection != -1 && fHealSelection > fRangeEnd)
      {
        livPictures.SelectedIndices.Remove(fHealSelection);
        PhoboSheet.PictureList[fHealSelection].Selected4 = false;
        InvalidateStatusInfo();
      }
      fHealSelection = -1;

      // Pokud je nový fokus mimo změněné položky, vložím jej do selection
      int lIndex = livPictures.FocusedItemIndex;
      if(lIndex != -1 && fRangeDefined && lIndex > fRangeEnd)
      {
        livPictures.SelectedIndices.Add(lIndex);
        PhoboSheet.PictureList[lIndex].Selected4 = true;
        fHealSelection = lIndex;
        InvalidateStatusInfo();
      }
    }

    #endregion Práce s ListView

    #region Timer

    /// <summary>
    /// Posouvá okno tak, že scrolluje podle toho v které hotzone
    /// se nachází připojený objekt.
    /// </summary>
    private void tmrTimer_Tick(object sender, EventArgs e)
    {
      // Each tick scrolls one ScrollInfo step, negative for up, and then updates the separate
      // scroll bar, which the list's own scroll notification does not cover here.
      if(fScrollInfo.Zone == HotZoneHit.Up)
      {
        livPictures.Scroll(0, -fScrollInfo.GetScrollStep());
        livPictures.UpdateVScrollBar(sbarPictures);
      }
      else if(fScrollInfo.Zone == HotZoneHit.Down)
      {
        livPictures.Scroll(0, fScrollInfo.GetScrollStep());
        livPictures.UpdateVScrollBar(sbarPictures);
      }
    }
    #endregion Timer

    #region Context menu

    private void livPictures_DoubleClick(object sender, EventArgs e)
    {
      // A double-click opens the focused picture, not necessarily every selected one.
      int lIndex = livPictures.FocusedItemIndex;
      if(lIndex != -1)
      {
        DataPicture lPicture = PhoboSheet.PictureList[lIndex];
        if(lPicture != null)
          lPicture.OpenInDefBrowser();
      }
    }

    private void mnuAction_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Item states are computed each time the menu opens: rotate and delete need a selection and
      // a writable publication, paste needs a known clipboard format, and the page buttons mirror
      // the sheet's Back and Next states. The click handlers check ReadOnly again on their own.
      bool lNotReadOnly = !DataPublication.GPublication.ReadOnly;
      mniInsertFolder.Enabled = lNotReadOnly;
      mniPaste.Enabled = lNotReadOnly && PhoboSheet.PictureList.IsKnownClipboardFormat(Clipboard.GetDataObject());
      mniInsertPictures.Enabled = lNotReadOnly;
      mniRotateCW.Enabled = lNotReadOnly && PhoboSheet.PictureList.CountSelected4() > 0;
      mniRotateCCW.Enabled = mniRotateCW.Enabled;
      mniDeleteImage.Enabled = mniRotateCW.Enabled;
      int lIndex = livPictures.FocusedItemIndex;
      mniDuplicateImage.Enabled = lIndex != -1 && PhoboSheet.PictureList.Count > 0;
      mniOpen.Enabled = lIndex != -1 && PhoboSheet.PictureList.Count > 0;
      mniPrevPage.Enabled = Sheet.ButtonState(WizButtonType.Back);
      mniNextPage.Enabled = Sheet.ButtonState(WizButtonType.Next);
    }

    private void mnuAction_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      // On close, every item is enabled again, so the states computed in Opening apply only while
      // the menu is open.
      mniInsertFolder.Enabled = true;
      mniPaste.Enabled = true;
      mniInsertPictures.Enabled = true;
      mniRotateCW.Enabled = true;
      mniRotateCCW.Enabled = true;
      mniDeleteImage.Enabled = true;
      mniDuplicateImage.Enabled = true;
      mniOpen.Enabled = true;
      mniPrevPage.Enabled = true;
      mniNextPage.Enabled = true;
    }

    private void mniInsertPictures_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
        OnInsertPicturesClick(sender, e);
    }

    private void mniInsertFolder_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
        OnInsertFolderClick(sender, e);
    }

    private void mniPaste_Click(object sender, EventArgs e)
    {
      // The clipboard format is checked again at click time because the clipboard may have changed
      // since the menu opened.
      if(!DataPublication.GPublication.ReadOnly && PhoboSheet.PictureList.IsKnownClipboardFormat(Clipboard.GetDataObject()))
        PhoboSheet.PictureList.PasteFiles((PhoboSheet)Sheet, Clipboard.GetDataObject());
    }

    private void mniRotateCW_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
      {
        // Rotates every picture flagged Selected4, in list order.
        livPictures.Invalidate();
        for(int i = 0; i < PhoboSheet.PictureList.Count; i++)
        {
          if(PhoboSheet.PictureList[i].Selected4)
            PhoboSheet.PictureList.RotateImageCW(PhoboSheet.PictureList[i]);
        }
      }
    }

    private void mniRotateCCW_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
      {
        livPictures.Invalidate();
        for(int i = 0; i < PhoboSheet.PictureList.Count; i++)
        {
          if(PhoboSheet.PictureList[i].Selected4)
            PhoboSheet.PictureList.RotateImageCCW(PhoboSheet.PictureList[i]);
        }
      }
    }

    private void mniDuplicate_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
      {
        int lIndex = livPictures.FocusedItemIndex;
        if(lIndex != -1)
        {
          DataPicture lPicture = PhoboSheet.PictureList[lIndex];
          // DuplicateImage returns the new picture's ID. After the refresh, its index is looked up
          // by that ID, and the view scrolls to it and focuses it.
          int lNewID = PhoboSheet.PictureList.DuplicateImage(lPicture);
          RefreshPicturesView();
          InvalidateStatusInfo();
          int lNewIndex = PhoboSheet.PictureList.FindID(lNewID);
          if(lNewIndex != -1)
          {
            livPictures.EnsureVisible(lNewIndex);
            livPictures.FocusItem(lNewIndex);
          }
        }
      }
    }

    private void mniDeleteImage_Click(object sender, EventArgs e)
    {
      if(!DataPublication.GPublication.ReadOnly)
      {
        // fSelectAll mutes ItemSelectionChanged while pictures are removed and the view selection
        // is cleared. The loop runs backwards so deleting an item does not shift unvisited
        // indices. With items 2 and 5 selected, deleting 5 first leaves 2 at index 2.
        fSelectAll = true;
        try
        {
          for(int i = PhoboSheet.PictureList.Count - 1; i >= 0; i--)
          {
            if(PhoboSheet.PictureList[i].Selected4)
              PhoboSheet.PictureList.DeleteImage(PhoboSheet.PictureList[i]);
          }
          fRangeDefined = false;
          fHealSelection = -1;
          livPictures.SelectedIndices.Clear();
        }
        finally
        {
          fSelectAll = false;
        }
        // Smazu z interniho pole vybranych a znovu zavolam selection event
        RefreshPicturesView();
        // After the view is resized, the focused item, if any, is selected again so the next
        // action has a target.
        int lIndex = livPictures.FocusedItemIndex;
        if(lIndex >= 0)
          livPictures.SelectedIndices.Add(lIndex);
        InvalidateStatusInfo();
      }
    }

    private void mniSelectAll_Click(object sender, EventArgs e)
    {
      // Flags and view selection are set together here, and fSelectAll keeps each Add from also
      // raising the per-item sync.
      fSelectAll = true;
      try
      {
        livPictures.SelectedIndices.Clear();
        for(int i = 0; i < PhoboSheet.PictureList.Count; i++)
        {
          PhoboSheet.PictureList[i].Selected4 = true;
          livPictures.SelectedIndices.Add(i);
        }
      }
      finally
      {
        fSelectAll = false;
      }
      InvalidateStatusInfo();
      livPictures.Invalidate();
    }

    private void mniOpen_Click(object sender, EventArgs e)
    {
      // Opens the focused picture, the same as a double-click.
      int lIndex = livPictures.FocusedItemIndex;
      if(lIndex != -1)
      {
        DataPicture lPicture = PhoboSheet.PictureList[lIndex];
        if(lPicture != null)
          lPicture.OpenInDefBrowser();
      }
    }

    private void mniSetPage0_Click(object sender, EventArgs e)
    {
      // Pages are addressed by their class name, matching the ShortName each page sets in its
      // constructor.
      Sheet.SwitchToPage(typeof(Page0Registration).Name);
    }

    private void mniSetPage7_Click(object sender, EventArgs e)
    {
      Sheet.SwitchToPage(typeof(Page7Shopping).Name);
    }

    private void mniPrevPage_Click(object sender, EventArgs e)
    {
      // Goes through the sheet's Back button so the sheet's own navigation rules apply.
      Sheet.PressButton(WizButtonType.Back);
    }

    private void mniNextPage_Click(object sender, EventArgs e)
    {
      Sheet.PressButton(WizButtonType.Next);
    }
    #endregion Context menu

    #region Designer
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns the image list, context menu and timer.
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page4Pictures));
      this.folderBrowserDialog = new FolderBrowserDialog();
      this.openFileDialog = new OpenFileDialog();
      this.panelStatus = new DevExpress.XtraEditors.PanelControl();
      this.lblRequiredPicsCnt = new DevExpress.XtraEditors.LabelControl();
      this.labelRequiredPics = new DevExpress.XtraEditors.LabelControl();
      this.lblSelectedPicsCnt = new DevExpress.XtraEditors.LabelControl();
      this.labelSelectedPics = new DevExpress.XtraEditors.LabelControl();
      this.labelPicturesNum = new DevExpress.XtraEditors.LabelControl();
      this.labelPictures = new DevExpress.XtraEditors.LabelControl();
      this.lstLargeImages = new System.Windows.Forms.ImageList(this.components);
      this.sbarPictures = new DevExpress.XtraEditors.VScrollBar();
      this.livPictures = new RListView();
      this.mnuAction = new RContextMenuStrip(this.components);
      this.mniInsertPictures = new ToolStripMenuItem();
      this.mniInsertFolder = new ToolStripMenuItem();
      this.mniPaste = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.mniRotateCW = new ToolStripMenuItem();
      this.mniRotateCCW = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.mniSelectAll = new ToolStripMenuItem();
      this.mniOpen = new ToolStripMenuItem();
      this.mniDuplicateImage = new ToolStripMenuItem();
      this.mniDeleteImage = new ToolStripMenuItem();
      this.mniGoTo = new ToolStripMenuItem();
      this.mniSetPage0 = new ToolStripMenuItem();
      this.mniSetPage7 = new ToolStripMenuItem();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.mniPrevPage = new ToolStripMenuItem();
      this.mniNextPage = new ToolStripMenuItem();
      this.tmrTimer = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
      this.panelStatus.SuspendLayout();
      this.mnuAction.SuspendLayout();
      this.SuspendLayout();
      // 
      // folderBrowserDialog
      // 
      resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
      this.folderBrowserDialog.ShowNewFolderButton = false;
      // 
      // openFileDialog
      // 
      this.openFileDialog.DefaultExt = "jpg";
      resources.ApplyResources(this.openFileDialog, "openFileDialog");
      this.openFileDialog.Multiselect = true;
      // 
      // panelStatus
      // 
      this.panelStatus.Appearance.BackColor = System.Drawing.SystemColors.Control;
      this.panelStatus.Appearance.Options.UseBackColor = true;
      this.panelStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelStatus.Controls.Add(this.lblRequiredPicsCnt);
      this.panelStatus.Controls.Add(this.labelRequiredPics);
      this.panelStatus.Controls.Add(this.lblSelectedPicsCnt);
      this.panelStatus.Controls.Add(this.labelSelectedPics);
      this.panelStatus.Controls.Add(this.labelPicturesNum);
      this.panelStatus.Controls.Add(this.labelPictures);
      resources.ApplyResources(this.panelStatus, "panelStatus");
      this.panelStatus.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.panelStatus.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelStatus.Name = "panelStatus";
      // 
      // lblRequiredPicsCnt
      // 
      resources.ApplyResources(this.lblRequiredPicsCnt, "lblRequiredPicsCnt");
      this.lblRequiredPicsCnt.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblRequiredPicsCnt.Appearance.Options.UseForeColor = true;
      this.lblRequiredPicsCnt.Name = "lblRequiredPicsCnt";
      // 
      // labelRequiredPics
      // 
      resources.ApplyResources(this.labelRequiredPics, "labelRequiredPics");
      this.labelRequiredPics.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelRequiredPics.Appearance.Options.UseForeColor = true;
      this.labelRequiredPics.Name = "labelRequiredPics";
      // 
      // lblSelectedPicsCnt
      // 
      resources.ApplyResources(this.lblSelectedPicsCnt, "lblSelectedPicsCnt");
      this.lblSelectedPicsCnt.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblSelectedPicsCnt.Appearance.Options.UseForeColor = true;
      this.lblSelectedPicsCnt.Name = "lblSelectedPicsCnt";
      // 
      // labelSelectedPics
      // 
      resources.ApplyResources(this.labelSelectedPics, "labelSelectedPics");
      this.labelSelectedPics.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelSelectedPics.Appearance.Options.UseForeColor = true;
      this.labelSelectedPics.Name = "labelSelectedPics";
      // 
      // labelPicturesNum
      // 
      resources.ApplyResources(this.labelPicturesNum, "labelPicturesNum");
      this.labelPicturesNum.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelPicturesNum.Appearance.Options.UseForeColor = true;
      this.labelPicturesNum.Name = "labelPicturesNum";
      // 
      // labelPictures
      // 
      resources.ApplyResources(this.labelPictures, "labelPictures");
      this.labelPictures.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelPictures.Appearance.Options.UseForeColor = true;
      this.labelPictures.Name = "labelPictures";
      // 
      // lstLargeImages
      // 
      this.lstLargeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      resources.ApplyResources(this.lstLargeImages, "lstLargeImages");
      this.lstLargeImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // sbarPictures
      // 
      resources.ApplyResources(this.sbarPictures, "sbarPictures");
      this.sbarPictures.Name = "sbarPictures";
      this.sbarPictures.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbarPictures_Scroll);
      // 
      // livPictures
      // 
      this.livPictures.AllowDrop = true;
      resources.ApplyResources(this.livPictures, "livPictures");
      this.livPictures.BackgroundImageTiled = true;
      this.livPictures.BorderStyle = BorderStyle.None;
      this.livPictures.DoubleBuffer = true;
      this.livPictures.LargeImageList = this.lstLargeImages;
      this.livPictures.Name = "livPictures";
      this.livPictures.OwnerDraw = true;
      this.livPictures.ShowItemToolTips = true;
      this.livPictures.UseCompatibleStateImageBehavior = false;
      this.livPictures.VirtualMode = true;
      this.livPictures.DragEnter += new System.Windows.Forms.DragEventHandler(this.livPictures_DragEnter);
      this.livPictures.DragDrop += new System.Windows.Forms.DragEventHandler(this.livPictures_DragDrop);
      this.livPictures.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.livPictures_DrawItem);
      this.livPictures.DoubleClick += new System.EventHandler(this.livPictures_DoubleClick);
      this.livPictures.Resize += new System.EventHandler(this.livPictures_Resize);
      this.livPictures.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.livPictures_VirtualItemsSelectionRangeChanged);
      this.livPictures.DragOver += new System.Windows.Forms.DragEventHandler(this.livPictures_DragOver);
      this.livPictures.DragLeave += new System.EventHandler(this.livPictures_DragLeave);
      this.livPictures.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.livPictures_RetrieveVirtualItem);
      this.livPictures.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.livPictures_ItemSelectionChanged);
      this.livPictures.ScrollBarThumbUpdate += new System.EventHandler(this.livPictures_ScrollBarThumbUpdate);
      this.livPictures.FocusChanged += new ListViewFocusedChangedEventHandler(this.livPictures_FocusChanged);
      this.livPictures.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.livPictures_ItemDrag);
      // 
      // mnuAction
      // 
      this.mnuAction.Items.AddRange(new ToolStripItem[] {
            this.mniInsertPictures,
            this.mniInsertFolder,
            this.mniPaste,
            this.toolStripSeparator1,
            this.mniRotateCW,
            this.mniRotateCCW,
            this.toolStripSeparator2,
            this.mniSelectAll,
            this.mniOpen,
            this.mniDuplicateImage,
            this.mniDeleteImage,
            this.mniGoTo});
      this.mnuAction.Name = "actionMenuStrip";
      resources.ApplyResources(this.mnuAction, "mnuAction");
      this.mnuAction.Closed += new ToolStripDropDownClosedEventHandler(this.mnuAction_Closed);
      this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler(this.mnuAction_Opening);
      // 
      // mniInsertPictures
      // 
      this.mniInsertPictures.Name = "mniInsertPictures";
      resources.ApplyResources(this.mniInsertPictures, "mniInsertPictures");
      this.mniInsertPictures.Click += new System.EventHandler(this.mniInsertPictures_Click);
      // 
      // mniInsertFolder
      // 
      this.mniInsertFolder.Name = "mniInsertFolder";
      resources.ApplyResources(this.mniInsertFolder, "mniInsertFolder");
      this.mniInsertFolder.Click += new System.EventHandler(this.mniInsertFolder_Click);
      // 
      // mniPaste
      // 
      this.mniPaste.Name = "mniPaste";
      resources.ApplyResources(this.mniPaste, "mniPaste");
      this.mniPaste.Click += new System.EventHandler(this.mniPaste_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // mniRotateCW
      // 
      this.mniRotateCW.Name = "mniRotateCW";
      resources.ApplyResources(this.mniRotateCW, "mniRotateCW");
      this.mniRotateCW.Click += new System.EventHandler(this.mniRotateCW_Click);
      // 
      // mniRotateCCW
      // 
      this.mniRotateCCW.Name = "mniRotateCCW";
      resources.ApplyResources(this.mniRotateCCW, "mniRotateCCW");
      this.mniRotateCCW.Click += new System.EventHandler(this.mniRotateCCW_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // mniSelectAll
      // 
      this.mniSelectAll.Name = "mniSelectAll";
      resources.ApplyResources(this.mniSelectAll, "mniSelectAll");
      this.mniSelectAll.Click += new System.EventHandler(this.mniSelectAll_Click);
      // 
      // mniOpen
      // 
      this.mniOpen.Name = "mniOpen";
      resources.ApplyResources(this.mniOpen, "mniOpen");
      this.mniOpen.Click += new System.EventHandler(this.mniOpen_Click);
      // 
      // mniDuplicateImage
      // 
      this.mniDuplicateImage.Name = "mniDuplicateImage";
      resources.ApplyResources(this.mniDuplicateImage, "mniDuplicateImage");
      this.mniDuplicateImage.Click += new System.EventHandler(this.mniDuplicate_Click);
      // 
      // mniDeleteImage
      // 
      this.mniDeleteImage.Name = "mniDeleteImage";
      resources.ApplyResources(this.mniDeleteImage, "mniDeleteImage");
      this.mniDeleteImage.Click += new System.EventHandler(this.mniDeleteImage_Click);
      // 
      // mniGoTo
      // 
      this.mniGoTo.DropDownItems.AddRange(new ToolStripItem[] {
            this.mniSetPage0,
            this.mniSetPage7,
            this.toolStripSeparator3,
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
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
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
      // tmrTimer
      // 
      this.tmrTimer.Interval = 150;
      this.tmrTimer.Tick += new System.EventHandler(this.tmrTimer_Tick);
      // 
      // Page4Pictures
      // 
      this.Controls.Add(this.sbarPictures);
      this.Controls.Add(this.panelStatus);
      this.Controls.Add(this.livPictures);
      this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.LookAndFeel.UseDefaultLookAndFeel = false;
      this.Name = "Page4Pictures";
      resources.ApplyResources(this, "$this");
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.livPictures_DragDrop);
      this.DragEnter += new System.Windows.Forms.DragEventHandler(this.livPictures_DragEnter);
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
      this.panelStatus.ResumeLayout(false);
      this.panelStatus.PerformLayout();
      this.mnuAction.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private IContainer components;
    private FolderBrowserDialog folderBrowserDialog;
    private OpenFileDialog openFileDialog;
    private DevExpress.XtraEditors.PanelControl panelStatus;
    private DevExpress.XtraEditors.LabelControl labelPictures;
    private DevExpress.XtraEditors.LabelControl labelSelectedPics;
    private DevExpress.XtraEditors.LabelControl labelPicturesNum;
    private DevExpress.XtraEditors.LabelControl lblSelectedPicsCnt;
    private DevExpress.XtraEditors.LabelControl labelRequiredPics;
    private DevExpress.XtraEditors.LabelControl lblRequiredPicsCnt;
    /// <summary>
    /// Virtual, owner-drawn list whose items come from PhoboSheet.PictureList by index.
    /// </summary>
    private RListView livPictures;
    private System.Windows.Forms.ImageList lstLargeImages;
    /// <summary>
    /// Separate vertical scroll bar, kept in sync with the list view in both directions.
    /// </summary>
    private DevExpress.XtraEditors.VScrollBar sbarPictures;
    private RContextMenuStrip mnuAction;
    private ToolStripMenuItem mniInsertPictures;
    private ToolStripMenuItem mniInsertFolder;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem mniRotateCW;
    private ToolStripMenuItem mniRotateCCW;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mniDeleteImage;
    private ToolStripMenuItem mniSelectAll;
    private ToolStripMenuItem mniGoTo;
    private ToolStripMenuItem mniSetPage0;

    /// <summary>
    /// Ticks every 150 ms and scrolls only while fScrollInfo.Zone is Up or Down.
    /// </summary>
    private System.Windows.Forms.Timer tmrTimer;
    private ToolStripMenuItem mniSetPage7;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem mniPrevPage;
    private ToolStripMenuItem mniNextPage;
    private ToolStripMenuItem mniPaste;
    #endregion Designer

    #region Private data

    /// <summary>
    /// Shared item returned for every virtual item request, and refilled on each call.
    /// </summary>
    private ListViewItem fListViewItem;

    /// <summary>
    /// True during bulk selection changes, so livPictures_ItemSelectionChanged leaves the Selected4
    /// flags alone.
    /// </summary>
    private bool fSelectAll = false;

    /// <summary>
    /// Bylo danou range definovano.
    /// </summary>
    private bool fRangeDefined = false;
    /// <summary>
    /// Last index of the most recent selected range. It is meaningful only while fRangeDefined is
    /// true.
    /// </summary>
    private int fRangeEnd;

    /// <summary>
    /// Aktualni focus, ktery je umisten pod fRangeEnd.
    /// </summary>
    private int fHealSelection = -1;

    /// <summary>
    /// Struktura používaná pro scrollování
    /// </summary>
    private ScrollInfo fScrollInfo;

    /// <summary>
    /// Gap in pixels added to the 120-pixel tile for spacing and for the scroll step.
    /// </summary>
    private const int cIconSpacing = 4;
    private const int cInnerFrame = 6;

    #endregion Private data
    private ToolStripMenuItem mniDuplicateImage;
    private ToolStripMenuItem mniOpen;
  }
}
