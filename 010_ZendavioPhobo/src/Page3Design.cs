/*
 * Lets the user pick a theme from a horizontally scrolled, owner-drawn virtual list and shows the
 * chosen theme's pictures. When the wizard moves forward, it checks whether design packages must
 * be downloaded and installed before the publication is saved. UpdateData fills the list from the
 * shared DataCommon.ThemeList, and selection or double-click writes the theme into
 * DataPublication.GPublication. OnWizardNext weighs local design availability, remote connectivity
 * and client version, asks the user, then either saves at once or queues a DesignDownloadJob. Job
 * callbacks are posted through the SynchronizationContext captured in the constructor; a finished
 * download runs a BackgroundWorker that installs the packages, after which the publication is
 * saved and the next page is shown.
 */
namespace Zendavio.Phobo
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.IO;
  using System.Threading;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using Zendavio.Common.Data;
  using Zendavio.Common.NetTransfer;
  using Zendavio.Phobo.NetTransfer;
  using Zendavio.Phobo.Properties;
  using Zendavio.Phobo.Replication;
  using Zendavio.Phobo.Wizard;
  using Zendavio.SQL.Calroren;

  /// <summary>
  /// Page 3: design definition
  /// </summary>
  [ToolboxItem( false )]
  public partial class Page3Design : WizPage
  {
    /// <summary>
    /// Horizontal gap between icons, the picture's vertical offset inside an item, and the y
    /// coordinate where the theme name is drawn. cTextTopOffset is used as an absolute y, not
    /// relative to the item bounds.
    /// </summary>
    private const int cIconSpacing = 4;
    private const int cTopOffset = 45;
    private const int cTextTopOffset = 15;

    /// <summary>
    /// Captured at construction. Download callbacks call Post on it without a null check, so the
    /// page is expected to be created on a thread that has a current context.
    /// </summary>
    private SynchronizationContext syncContext;
    /// <summary>
    /// One item object is handed back for every virtual item request; only its Name is updated.
    /// </summary>
    private ListViewItem fListViewItem;

    public Page3Design( WizSheet aSheet )
      : base( aSheet )
    {
      syncContext = SynchronizationContext.Current;
      PageData = new WizPageData( PageColor.None, "3" );
      PageData.Label = Resources.Page3Design_Label;
      PageData.ShortName = typeof( Page3Design ).Name;
      // Each construction replaces the shared theme list and picture collection with fresh
      // instances.
      DataCommon.ThemeList = new DataThemes();
      DataCommon.ThemePictures = new DataThemePictures();
      fListViewItem = new ListViewItem();

      // initialize components
      InitializeComponent();

      // colorize the page
      wizPictureList.BackColor = WizColor.LightGray;
      livThemes.BackColor = WizColor.DarkGray;

      // initialize theme listview
      livThemes.ShowHorzScrollBar();

      // With 130x155, images are scaled to 109x134 and icons are spaced 134x159. The scroll bar's
      // small change is 134, so one arrow click moves by exactly one item.
      int lImageWidth = 130;
      int lImageHeight = 155;

      sbarThemes.SmallChange = lImageWidth + cIconSpacing;
      lstLargeImages.ImageSize = new Size( lImageWidth - 21, lImageHeight - 21 );
      livThemes.IconSpacing = new Size( lImageWidth + cIconSpacing, lImageHeight + cIconSpacing );
    }

    /// <summary>
    /// Shows the product name in the top panel and hands this page's action menu to it.
    /// </summary>
    protected internal override void UpdateSheet()
    {
      base.UpdateSheet();

      Sheet.TopPanel.SetDescriptionText( DataPublication.GPublication.ProductName, null );
      Sheet.TopPanel.SetActionMenuStrip( mnuAction );
    }

    /// <summary>
    /// FillThemes may change the publication's theme through SetThemeData, so the pictures are
    /// loaded afterwards to match the chosen theme.
    /// </summary>
    protected internal override void UpdateData()
    {
      // display current themes
      FillThemes( DataPublication.GPublication.ProductID );
      
      // update label on the left up corner
      FillThemePictures();
    }

    #region Inner and Cover design installation/switch

    /// <summary>
    /// Returning true lets the wizard advance and false keeps this page. When a download is started
    /// it returns false, and the advance happens later through Sheet.SetNextPage once installation
    /// completes.
    /// </summary>
    protected internal override bool OnWizardNext()
    {
      // do we have a remote database
      bool lRemoteDatabase = WebAccessThread.State != WebAccessThread.ThreadState.Offline && WebAccessThread.State != WebAccessThread.ThreadState.Unknown;

      // get publication IDs
      int lDegIDInner = DataPublication.GPublication.DegIDInner;
      // A null cover ID means the publication has no cover design.
      int? lDegIDCover = DataPublication.GPublication.DegIDCover;
      // check if we're in read-only mode
      if ( DataPublication.GPublication.ReadOnly )
      {
        // Read-only publications advance without any design check or save.
        return true;
      }

      // theme change mode
      bool lAskBeforeChange = false;
      // The dialogs below are reached only when the publication's inner/cover pair matches some
      // theme in the list. If none matches, the page advances without saving.
      for ( int i = 0; i < DataCommon.ThemeList.Count; i++ )
      {
        if ( DataCommon.ThemeList[i].DegIDInner == lDegIDInner && DataCommon.ThemeList[i].DegIDCover == lDegIDCover )
        {
          lAskBeforeChange = true;
          break;
        }
      }

      // check if theme has been changed, so we don't have to do anything
      if ( !lAskBeforeChange )
      {
        return true;
      }


      // get local design state
      DesignAvailability lDesignStateInner = DataCommon.GetDesignAvailability( lDegIDInner );
      // With no cover, its state counts as Available, so it never adds to the missing or obsolete
      // flags or to the download list.
      DesignAvailability lDesignStateCover = DesignAvailability.Available;
      if ( lDegIDCover != null )
      {
        lDesignStateCover = DataCommon.GetDesignAvailability( (int)lDegIDCover );
      }

      // compute global design state
      bool lDesignNotAvailable = lDesignStateInner == DesignAvailability.NotAvailable || lDesignStateCover == DesignAvailability.NotAvailable;
      bool lDesignObsolete = lDesignStateInner == DesignAvailability.Obsolete || lDesignStateCover == DesignAvailability.Obsolete;

      // check if client is obsolete
      bool lClientObsolete;
      // The client counts as obsolete when its database version differs from the remote one,
      // unless its description reports version 1000. An unknown remote version always counts as
      // obsolete.
      if ( WebAccessThread.RemoteDatabaseVersion != null )
      {
        lClientObsolete = DataCommon.DBClient.Connection.DatabaseVersion != (int)WebAccessThread.RemoteDatabaseVersion && DataCommon.DBClient.Connection.DatabaseDescription.DatabaseVersion != 1000;
      }
      else
      {
        lClientObsolete = true;
      }

      // theme change - ask to choose between "download", "offline", or "no change"
      PublicationChangeType lPublicationChangeType = DataPublication.GPublication.GetPublicationChangeType( DataPublication.GPublication.PublicationID, DataPublication.GPublication.DegIDInner, DataPublication.GPublication.DegIDCover );
      // Becomes true only through a user answer in the cases below.
      bool lDownloadDesign = false;
      // Change types other than None, Insert and Change skip every dialog and fall through to the
      // save path.
      switch ( lPublicationChangeType )
      {
        // None never blocks. It only offers an update when online, the design is obsolete and the
        // client is current.
        case PublicationChangeType.None:
          if ( lRemoteDatabase )
          {
            if ( lDesignObsolete )
            {
              if ( lClientObsolete )
              {
                ShowMessageBoxInformation( Resources.Page3Design_DesignUpdateAvailableClientObsoleteInfo, MessageBoxButtons.OK );
              }
              else
              {
                DialogResult lAnswer = ShowMessageBoxQuestion( Resources.Page3Design_DesignUpdateAvailable, MessageBoxButtons.YesNo );
                lDownloadDesign = lAnswer == DialogResult.Yes;
              }
            }
          }
          break;

        // Insert blocks when a design is missing offline, or missing online with an obsolete
        // client. Online with a current client, OK downloads and Cancel stays. Obsolete designs:
        // with an obsolete client, Yes continues without download; otherwise Yes downloads, No
        // continues, Cancel stays.
        case PublicationChangeType.Insert:
          if ( !lRemoteDatabase )
          {
            if ( lDesignNotAvailable )
            {
              ShowMessageBoxError( Resources.Page3Design_DesignNotAvailableOffline, MessageBoxButtons.OK );
              return false;
            }
          }
          else
          {
            if ( lDesignNotAvailable )
            {
              if ( lClientObsolete )
              {
                ShowMessageBoxInformation( Resources.Page3Design_DesignNotAvailableClientObsolete );
                return false;
              }
              else
              {
                DialogResult lAnswer = ShowMessageBoxQuestion( Resources.Page3Design_DesignNotAvailableOnline, MessageBoxButtons.OKCancel );
                if ( lAnswer == DialogResult.OK )
                {
                  lDownloadDesign = true;
                }
                else
                {
                  // cancel dialog for continuing
                  return false;
                }
              }
            }
            else
            {
              if ( lDesignObsolete )
              {
                if ( lClientObsolete )
                {
                  DialogResult lAnswer = ShowMessageBoxInformation( Resources.Page3Design_DesignUpdateAvailableClientObsolete, MessageBoxButtons.YesNo );
                  if ( lAnswer != DialogResult.Yes )
                  {
                    return false;
                  }
                }
                else
                {
                  DialogResult lAnswer = ShowMessageBoxQuestion( Resources.Page3Design_DesignUpdateAvailable, MessageBoxButtons.YesNoCancel );
                  if ( lAnswer == DialogResult.Yes )
                  {
                    lDownloadDesign = true;
                  }
                  else if ( lAnswer == DialogResult.Cancel )
                  {
                    return false;
                  }
                }
              }
            }
          }
          break;

        // Change offline with a missing design resets the publication and advances without calling
        // StoreStepChanges.
        case PublicationChangeType.Change:
          if ( !lRemoteDatabase )
          {
            if ( lDesignNotAvailable )
            {
              ShowMessageBoxError( Resources.Page3Design_DesignNotAvailableOfflineUpdate, MessageBoxButtons.OK );
              DataPublication.GPublication.ReInitPublication();
              return true;
            }
          }
          else
          {
            // affichage d'une boite de dialogue 
            bool lDownloadButton;
            bool lDownloadEnabled;
            // Missing design: show the download button, enabled. Obsolete design: button hidden
            // but download enabled. Up to date: both off.
            if ( lDesignNotAvailable )
            {
              lDownloadButton = true;
              lDownloadEnabled = true;
            }
            else if ( lDesignObsolete )
            {
              lDownloadButton = false;
              lDownloadEnabled = true;
            }
            else
            {
              lDownloadButton = false;
              lDownloadEnabled = false;
            }

            // design not installed - and client obsolete - message 
            if ( lDownloadButton && lClientObsolete )
            {
              ShowMessageBoxInformation( Resources.Page3Design_DesignNotAvailableClientObsolete );
              return false;
            }

            // message has to be shown, design installed but client obsolete
            if ( lDownloadEnabled && lClientObsolete )
            {
              DialogResult lDialog = ShowMessageBoxInformation( Resources.Page3Design_DesignUpdateAvailableClientObsolete, MessageBoxButtons.YesNo );
              if ( lDialog != DialogResult.Yes )
              {
                return false;
              }
            }
            else
            {
              // Yes uses the dialog's download choice. No resets the publication and advances
              // without saving. Any other result stays on the page.
              using ( FormAskChangeDesign lDlg = new FormAskChangeDesign( lDownloadButton, lDownloadEnabled ) )
              {
                DialogResult lResult = lDlg.ShowDialog();
                if ( lResult == DialogResult.Yes )
                {
                  lDownloadDesign = lDlg.GetDownload();
                }
                else if ( lResult == DialogResult.No )
                {
                  // set the default values
                  DataPublication.GPublication.ReInitPublication();
                  return true;
                }
                else
                {
                  // in this case, we only cancel the dialog
                  return false;
                }
              }
            }
          }
          break;
      }

      //create the list of design download
      List<int> lDesignDownloadList = new List<int>();
      if ( lDownloadDesign )
      {
        if ( lDesignStateInner != DesignAvailability.Available )
        {
          lDesignDownloadList.Add( lDegIDInner );
        }

        if ( lDesignStateCover != DesignAvailability.Available )
        {
          lDesignDownloadList.Add( (int)lDegIDCover );
        }
      }

      //check if need to download new designs
      if ( lDesignDownloadList.Count > 0 )
      {
        // show waiting 
        ( Sheet as PhoboSheet ).ShowWaiting( Resources.Page3Design_DownloadingDesigns, ProgressBarKind.Simple );

        // create a temporary directory for the downloaded files
        string lDownloadPath = string.Format( "{0}{1}{2}{1}", Path.GetTempPath(), Path.DirectorySeparatorChar, Guid.NewGuid() );
        Directory.CreateDirectory( lDownloadPath );

        // create download job 
        DesignDownloadJob lDownloadJob = new DesignDownloadJob( lDesignDownloadList.ToArray(), lDownloadPath );
        // Handlers are attached before the job is added to the transfer manager, so events raised
        // once it is queued reach this page.
        lDownloadJob.Finished += new EventHandler( DesignDownloadFinished );
        lDownloadJob.Error += new EventHandler<JobErrorArgs>( DesignDownloadJobError );
        lDownloadJob.ProgressChanged += new EventHandler<TransferProgressChangedArgs>( DesignDownloadProgressChanged );
        WebAccessThread.TransferManager.Jobs.Add( lDownloadJob );
        // The page stays put; advancing is left to
        // backgroundWorkerInstallDesign_RunWorkerCompleted.
        return false;
      }
      else
      {
        // set wait cursor
        Cursor.Current = Cursors.WaitCursor;

        //update publication inside database
        StoreStepChanges();

        // set default cursor
        Cursor.Current = Cursors.Default;
        return true;
      }
    }

    /// <summary>
    /// Saves the global publication, then has the sheet reload its publications. Used on both the
    /// direct path and after installation.
    /// </summary>
    private void StoreStepChanges()
    {
      DataPublication.GPublication.SavePublication();
      ( (PhoboSheet)Sheet ).ReinitializePublications();
    }

    /// <summary>
    /// Forwards the job's percentage to the sheet's waiting progress bar on the captured context.
    /// </summary>
    private void DesignDownloadProgressChanged( object sender, TransferProgressChangedArgs e )
    {
      syncContext.Post( m => { ( Sheet as PhoboSheet ).SetWaitingProgress( e.Percentage ); }, null );
    }

    /// <summary>
    /// On failure the job is removed from the manager. The error message and hiding the waiting
    /// display are posted to the captured context, and the page stays where it is.
    /// </summary>
    private void DesignDownloadJobError( object sender, JobErrorArgs e )
    {
      DesignDownloadJob lJob = (DesignDownloadJob)sender;
      WebAccessThread.TransferManager.Jobs.Remove( lJob );

      syncContext.Post( x =>
      {
        // error occured, download failed
        ShowMessageBoxError( Resources.Page3Design_DownloadFailed );

        // hide waiting
        ( Sheet as PhoboSheet ).HideWaiting();
      }, null );
    }

    /// <summary>
    /// Removes the job, then on the captured context switches the waiting display to a marquee and
    /// starts installation with the job as argument. If RunWorkerAsync throws, for example because
    /// the worker is already busy, the waiting display is hidden and the exception rethrown.
    /// </summary>
    private void DesignDownloadFinished( object sender, EventArgs e )
    {
      DesignDownloadJob lJob = (DesignDownloadJob)sender;
      WebAccessThread.TransferManager.Jobs.Remove( lJob );

      syncContext.Post( m =>
      {
        // launches installation
        try
        {
          ( Sheet as PhoboSheet ).ShowWaiting( Resources.Page3Design_InstallingDesigns, ProgressBarKind.Marquee );
          backgroundWorkerInstallDesign.RunWorkerAsync( lJob );
        }
        catch
        {
          // hide waiting
          ( Sheet as PhoboSheet ).HideWaiting();
          throw;
        }
      }, null );
    }

    #endregion

    /// <summary>
    /// InitWithProduct returning true means the list was reloaded, so the virtual size must be
    /// reset. An unknown theme with ThemeID 0 falls back to the first theme. A nonzero ThemeID that
    /// is not found leaves nothing selected and the publication unchanged. An empty list selects
    /// nothing.
    /// </summary>
    private void FillThemes( int aProductID )
    {
      // if the product has not been initialized, or when the language is changed --> refresh list
      if ( DataCommon.ThemeList.InitWithProduct( DataPublication.GPublication.ProductID ) )
      {
        RefreshThemesView();
      }

      // get current theme, select first if not yet defined
      int lThemeIndex = DataCommon.ThemeList.FindID( DataPublication.GPublication.ThemeID );
      if ( !DataCommon.ThemeList.IsValidIndex( lThemeIndex ) && DataPublication.GPublication.ThemeID == 0 )
      {
        lThemeIndex = 0;
      }

      // fill selected theme data
      if ( DataCommon.ThemeList.IsValidIndex( lThemeIndex ) )
      {
        SelectItem( lThemeIndex );
        DataPublication.GPublication.SetThemeData( DataCommon.ThemeList[lThemeIndex] );
      }
    }

    /// <summary>
    /// Loads the pictures of the publication's current ThemeID into the shared collection and
    /// rebinds the picture list so it redraws.
    /// </summary>
    private void FillThemePictures()
    {
      wizPictureList.SetLabel( DataPublication.GPublication.ThemeName );
      DataCommon.ThemePictures.InitFromDB( DataPublication.GPublication.ThemeID );
      wizPictureList.Data = DataCommon.ThemePictures;
      wizPictureList.RefreshList();
    }

    /// <summary>
    /// Empties the label and the shared picture collection, then rebinds so the picture list shows
    /// nothing.
    /// </summary>
    private void ClearThemePictures()
    {
      wizPictureList.SetLabel( "" );
      DataCommon.ThemePictures.Clear();
      wizPictureList.Data = DataCommon.ThemePictures;
      wizPictureList.RefreshList();
    }

    #region Events Themes

    /// <summary>
    /// Scrolls by the difference between the bar and the list. For example, a bar value of 268 with
    /// ScrollPosX 134 scrolls 134 pixels right.
    /// </summary>
    private void sbarThemes_Scroll( object sender, ScrollEventArgs e )
    {
      livThemes.Scroll( sbarThemes.Value - livThemes.ScrollPosX, 0 );
    }

    /// <summary>
    /// In virtual mode the list knows only VirtualListSize, so it must equal the theme count before
    /// repainting.
    /// </summary>
    private void RefreshThemesView()
    {
      livThemes.VirtualListSize = DataCommon.ThemeList.Count;
      livThemes.Invalidate();
    }

    /// <summary>
    /// Highlighting follows the publication's ThemeID, not the list view's own selection state.
    /// </summary>
    private void livThemes_DrawItem( object sender, DrawListViewItemEventArgs e )
    {
      if ( DataCommon.ThemeList.IsValidIndex( e.ItemIndex ) )
      {
        // get current theme
        DataTheme lTheme = DataCommon.ThemeList[e.ItemIndex];

        using ( SolidBrush lBrushGreen = new SolidBrush( WizColor.TextGreen ) )
        using ( SolidBrush lBrushGray = new SolidBrush( WizColor.TextLightGray ) )
        {
          Rectangle lImageRect = e.Bounds;
          // Centers the picture horizontally in the item. For example, a 134-pixel bounds width
          // and a 109-pixel picture give an offset of 25/2 = 12 pixels.
          lImageRect.Offset( ( lImageRect.Width - lTheme.Picture.Size.Width ) / 2, cTopOffset );
          lImageRect.Size = lTheme.Picture.Size;

          // check selection
          bool lSelected = lTheme.ID == DataPublication.GPublication.ThemeID;

          // save state, to apply offset to graphics
          GraphicsState lSaveState = e.Graphics.Save();
          try
          {
            Point lLocation = new Point( lImageRect.Left, cTextTopOffset );
            if ( lSelected )
            {
              e.Graphics.DrawString( lTheme.Name, WizFont.Bold16, lBrushGreen, lLocation );
            }
            else
            {
              e.Graphics.DrawString( lTheme.Name, WizFont.Bold16, lBrushGray, lLocation );
            }

            e.Graphics.DrawImage( lTheme.Picture, lImageRect );

            // draw selection
            if ( lSelected )
            {
              // Draws a 3-pixel frame inside the picture's edges as four filled bars: left, right,
              // top, then bottom.
              int lLineWidth = 3;
              Rectangle lShape = lImageRect;

              lShape.Width = lLineWidth;
              e.Graphics.FillRectangle( lBrushGreen, lShape );
              lShape.X += lImageRect.Width - lLineWidth;
              e.Graphics.FillRectangle( lBrushGreen, lShape );

              lShape = lImageRect;
              lShape.Height = lLineWidth;
              e.Graphics.FillRectangle( lBrushGreen, lShape );
              lShape.Y += lImageRect.Height - lLineWidth;
              e.Graphics.FillRectangle( lBrushGreen, lShape );
            }
          }
          finally
          {
            // restore saved state
            e.Graphics.Restore( lSaveState );
          }
        }
      }
    }

    /// <summary>
    /// Out-of-range indexes still get an item, with an empty name, so the list always receives one.
    /// </summary>
    private void livThemes_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
    {
      if ( DataCommon.ThemeList.IsValidIndex( e.ItemIndex ) )
      {
        fListViewItem.Name = DataCommon.ThemeList[e.ItemIndex].Name;
      }
      else
      {
        fListViewItem.Name = "";
      }
      e.Item = fListViewItem;
    }

    /// <summary>
    /// Keeps the external DevExpress scroll bar in step after the list's own scroll position
    /// changes.
    /// </summary>
    private void livThemes_ScrollBarThumbUpdate( object sender, EventArgs e )
    {
      livThemes.UpdateHScrollBar( sbarThemes );
    }

    /// <summary>
    /// Deselection events are ignored; only a newly selected, valid index updates the theme and
    /// reloads its pictures.
    /// </summary>
    private void livThemes_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e )
    {
      if ( DataPublication.GPublication.ReadOnly )
      {
        return;
      }

      if ( e.IsSelected && DataCommon.ThemeList.IsValidIndex( e.ItemIndex ) )
      {
        // set theme data
        DataPublication.GPublication.SetThemeData( DataCommon.ThemeList[e.ItemIndex] );

        // refresh theme picture
        FillThemePictures();
      }
    }

    /// <summary>
    /// Double-clicking a valid theme sets it and presses the sheet's Next button. It does not
    /// reload the picture list first.
    /// </summary>
    private void livThemes_MouseDoubleClick( object sender, MouseEventArgs e )
    {
      if ( DataPublication.GPublication.ReadOnly )
      {
        return;
      }

      // check if user has clicked on a valid item
      ListViewItem lItem = livThemes.GetItemAt( e.X, e.Y );
      if ( lItem != null && DataCommon.ThemeList.IsValidIndex( lItem.Index ) )
      {
        // set theme data
        DataPublication.GPublication.SetThemeData( DataCommon.ThemeList[lItem.Index] );

        // go next page
        Sheet.PressButton( WizButtonType.Next );
      }
    }

    #endregion

    /// <summary>
    /// Focus is cleared first. An index of -1 leaves nothing focused; any other index is scrolled
    /// into view and focused.
    /// </summary>
    private void SelectItem( int aIndex )
    {
      livThemes.FocusedItem = null;
      if ( aIndex != -1 )
      {
        livThemes.EnsureVisible( aIndex );
        livThemes.FocusItem( aIndex );
      }
    }

    #region Background Worker Download

    /// <summary>
    /// Runs on the worker thread, so it builds its own connection from the client connection. Each
    /// package is installed in its own transaction, together with the UpdateLocalDesignRelease
    /// script, whose degID comes from the task's Tag. An exception stops the remaining tasks and
    /// reaches RunWorkerCompleted through e.Error.
    /// </summary>
    private void backgroundWorkerInstallDesign_DoWork( object sender, DoWorkEventArgs e )
    {
      DesignDownloadJob lDownloadJob = (DesignDownloadJob)e.Argument;
      try
      {
        // create a thread-specific connection and a query
        DBConnection lConnection = new DBConnection( DataCommon.DBClient.Connection );
        DBQuery lQuery = new DBQuery( lConnection );

        foreach ( WebClientDownloadTask lTask in lDownloadJob.Tasks )
        {
          // install the package - need a closure
          lQuery.ExecuteInTransaction( () =>
          {
            ReplicationPackage.Install( lTask.FileName, lConnection, false );
            lQuery.CommandText = DataCommon.DBClient.ScriptList.GetScript( "UpdateLocalDesignRelease" );
            lQuery.Parameters.Clear();
            lQuery.Parameters.Add( "degID", (int)lTask.Tag );
            lQuery.Execute();
          } );
        }
      }
      finally
      {
        // suppress temporary directory
        Directory.Delete( Path.GetDirectoryName( ( lDownloadJob.Tasks[0] as WebClientDownloadTask ).FileName ), true );
      }
    }

    /// <summary>
    /// A worker error is rethrown inside the try, so the waiting display is hidden in every case.
    /// On success, template PNGs are regenerated in a transaction, the publication is saved, and
    /// the sheet moves to the next page.
    /// </summary>
    private void backgroundWorkerInstallDesign_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
    {
      try
      {
        if ( e.Error != null )
        {
          throw e.Error;
        }

        // need to regenerate .png files - if anything has changed in a publication already downloaded
        DataCommon.DBClient.Query.ExecuteInTransaction( () =>
        {
          DataPublication.GPublication.GenerateTemplatesPNG();
        } );

        StoreStepChanges();
        Sheet.SetNextPage();
      }
      finally
      {
        ( Sheet as PhoboSheet ).HideWaiting();
      }
    }

    #endregion

    #region Page Actions Menu

    /// <summary>
    /// Prev and Next mirror the sheet's button states. The shopping-page entry is enabled only when
    /// the publication exists.
    /// </summary>
    private void mnuAction_Opening( object sender, CancelEventArgs e )
    {
      mniPrevPage.Enabled = Sheet.ButtonState( WizButtonType.Prev );
      mniNextPage.Enabled = Sheet.ButtonState( WizButtonType.Next );
      mniSetPage7.Enabled = DataPublication.ExistPublication( DataPublication.GPublication.PublicationID );
    }

    /// <summary>
    /// Re-enables all three items once the menu closes, undoing what mnuAction_Opening set.
    /// </summary>
    private void mnuAction_Closed( object sender, ToolStripDropDownClosedEventArgs e )
    {
      mniPrevPage.Enabled = true;
      mniNextPage.Enabled = true;
      mniSetPage7.Enabled = true;
    }

    /// <summary>
    /// Jumps straight to the registration page, identified by its type name.
    /// </summary>
    private void mniSetPage0_Click( object sender, EventArgs e )
    {
      Sheet.SwitchToPage( typeof( Page0Registration ).Name );
    }

    /// <summary>
    /// Checks existence again at click time before switching pages.
    /// </summary>
    private void mniSetPage7_Click( object sender, EventArgs e )
    {
      // only if publication exists in language
      if ( DataPublication.ExistPublication( DataPublication.GPublication.PublicationID ) )
      {
        Sheet.SwitchToPage( typeof( Page7Shopping ).Name );
      }
    }

    /// <summary>
    /// Acts the same as pressing the wizard's Prev button.
    /// </summary>
    private void mniPrevPage_Click( object sender, EventArgs e )
    {
      Sheet.PressButton( WizButtonType.Prev );
    }

    /// <summary>
    /// Acts the same as pressing Next, so OnWizardNext's checks still run.
    /// </summary>
    private void mniNextPage_Click( object sender, EventArgs e )
    {
      Sheet.PressButton( WizButtonType.Next );
    }

    #endregion
  }
}
