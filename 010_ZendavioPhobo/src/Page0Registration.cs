/*
 * Lists the stored publications in a read-only grid and keeps the global current publication
 * (DataPublication.GPublication) and the top panel's name box in step with the chosen row. It also
 * creates, renames, hides and reopens publications through DBClient queries. The software update
 * starts from a button that is enabled when the web access thread raises UpdateAvailable. The
 * packages listed in WebAccessThread.Updates are downloaded into Config.UpdaterPath. They are then
 * either handed to an external updater before the application exits, or installed as a database
 * package on a background worker. Callbacks from other threads return to the UI thread through the
 * SynchronizationContext captured in the constructor, and CanStartUploads is false from the start
 * of an update until one of its ending paths sets it back.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Controls;
using Zendavio.Phobo;
using Zendavio.Phobo.NetTransfer;
using Zendavio.Phobo.Replication;
using Zendavio.Phobo.Wizard;
using Zendavio.Phobo.Customization;
using Zendavio.Phobo.Properties;
using Zendavio.SQL.Calroren;
using ICSharpCode.SharpZipLib.Zip;

namespace Zendavio.Phobo
{
   /// <summary>
   /// Summary description for Page0Registration.
   /// </summary>
   [ToolboxItem(false)]
   public class Page0Registration : WizPage
   {
      /// <summary>
      /// The publications shown in the grid. Row handles are used directly as indexes into this
      /// list, so grid rows match list items only while the grid keeps list order, which is why
      /// sorting is switched off on the view and its columns.
      /// </summary>
      private DataPublications m_publicationList;
      /// <summary>
      /// Sheet button added in AddButtons under the key "Page0UpdateSoftware". It is disabled while
      /// an update runs and enabled again only in OnUpdateAvailable.
      /// </summary>
      private RDXButton updateButton;
      /// <summary>
      /// Context of the thread that ran the sheet constructor. Callbacks from the web access and
      /// transfer threads use it to touch controls; the parameterless constructor leaves it null.
      /// </summary>
      private SynchronizationContext syncContext;
      #region Auto generated controls

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.PictureBox pictureWelcome;
      private DevExpress.XtraEditors.LabelControl labelArchive;
      private System.Windows.Forms.PictureBox pictureSmile;
      private DevExpress.XtraGrid.GridControl gridControl;
      private DevExpress.XtraGrid.Views.Grid.GridView gridView;
      private DevExpress.XtraGrid.Columns.GridColumn colName;
      private DevExpress.XtraGrid.Columns.GridColumn colDescription;
      private DevExpress.XtraGrid.Columns.GridColumn colDate;
      private RDXButton btnNewPublication;
      private RContextMenuStrip mnuAction;
      private ToolStripMenuItem mniNewPublication;
      private ToolStripSeparator toolStripSeparator1;
      private ToolStripMenuItem mniConfiguration;
      private BackgroundWorker backgroundWorkerApplyUpdates;
      private Panel panelMiddle;
      private ToolStripMenuItem mniGoTo;
      private ToolStripMenuItem mniSetPage7;
      private ToolStripSeparator toolStripSeparator2;
      private ToolStripMenuItem mniNextPage;
      private ToolStripSeparator toolStripSeparator3;
      private DevExpress.XtraGrid.Columns.GridColumn colState;
    private ToolStripMenuItem mniAbout;
    private ToolStripMenuItem mniDeletePublication;
    private ToolStripMenuItem mniReOpenPublication;
    private ToolStripMenuItem mniStartUploads;
    
    #endregion

      #region Construction and Destruction

      /// <summary>
      /// Builds the controls only: no page data, publication list, sheet button, event subscription
      /// or sync context is set up, so the handlers that use those need the sheet constructor.
      /// </summary>
      public Page0Registration()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();
      }

      /// <summary>
      /// Sets the page data and the empty publication list before InitializeComponent creates the
      /// controls, then styles the controls, adds the update button and subscribes to
      /// UpdateAvailable.
      /// </summary>
      public Page0Registration(WizSheet aSheet)
         : base(aSheet)
      {
         syncContext = SynchronizationContext.Current;
         PageData = new WizPageData(PageColor.RegistrationOrange, "0");
         PageData.Label = "";
         PageData.ShortName = typeof(Page0Registration).Name;
         // Stays empty until UpdateData first loads it from the database.
         m_publicationList = new DataPublications();

         // This call is required by the Windows Form Designer.
         InitializeComponent();

          SuspendLayout();

          // The finally makes ResumeLayout run even if styling, AddButtons or the subscription
          // throws, so layout is never left suspended.
          try
          {
              BackColor = WizColor.LightGray;

              pictureWelcome.Image = PhoboCustomData.WelcomePicture;
              pictureSmile.Image = PhoboCustomData.TopLogo;

              btnNewPublication.Font = WizFont.Bold16;
              btnNewPublication.ForeColor = WizColor.TextOrange;
              btnNewPublication.AutoSize();

              labelArchive.Font = WizFont.Bold11;
              labelArchive.ForeColor = WizColor.White;

              gridView.Appearance.Empty.BackColor = WizColor.LightGray;
              gridView.Appearance.Empty.Options.UseBackColor = true;
              // Odd rows show DarkGray because the designer sets EnableAppearanceOddRow; even rows
              // and the empty area keep the page's LightGray.
              gridView.Appearance.OddRow.BackColor = WizColor.DarkGray;
              gridView.Appearance.OddRow.Options.UseBackColor = true;
              gridView.Appearance.VertLine.BackColor = WizColor.DarkGray;
              gridView.Appearance.VertLine.Options.UseBackColor = true;

              fIsPublicationNameEditVisible = false;

              AddButtons();

              // The event may be raised off the UI thread, so OnUpdateAvailable only touches the
              // button through syncContext.
              WebAccessThread.UpdateAvailable += OnUpdateAvailable;
          }
          finally
          {
              ResumeLayout();
          }

         // Uploads are allowed from the start; OnUpdateSoftware clears this, and each ending path
         // of an update sets it back.
         CanStartUploads = true;

      }

      /// <summary>
      /// Send blocks the raising thread until the button is enabled on the UI thread. The download
      /// handlers use Post instead, which returns at once.
      /// </summary>
      void OnUpdateAvailable(object sender, EventArgs e)
      {
          syncContext.Send(delegate(object m)
          {
              updateButton.Enabled = true;
          },
              null);
      }

      #endregion

      #region GUI Events
      // GUI Events prekryte (override) v triede-rodicovy

      protected internal override void UpdateSheet()
      {
         // Only Next is offered on this page; the read-only marker and description are cleared,
         // and the page's action menu is handed to the top panel.
         Sheet.WizardButtons = WizButtonType.Next;
         Sheet.TopPanel.SetReadOnlyStatusVisibility(false);

         Sheet.TopPanel.SetDescriptionText(null, null);
          Sheet.TopPanel.SetActionMenuStrip(mnuAction);
      }

      protected internal override void UpdateData()
      {
          // Each data update reloads the list from the database without force. The update button
          // is shown only if an update is already known to be available.
          FillPublications(true, false);
          ShowButtons();
      }

      /// <summary>
      /// The page takes no part in the numbered page list, either for display or attachment.
      /// </summary>
      protected internal override bool VisibleNumList()
      {
         return false;
      }

      protected internal override bool AttachToNumList()
      {
         return false;
      }

      /// <summary>
      /// With an empty list, a new publication is created and made current so Next can go on. With
      /// a non-empty list, a PublicationID of -1 stops the move with a message asking for a
      /// selection.
      /// </summary>
      protected internal override bool OnWizardNext()
      {
         if (m_publicationList.IsEmpty())
            SetNewPublicationData();
         else if ( DataPublication.GPublication.PublicationID == -1 )
         {
            ShowMessageBoxStop(Resources.Page0Registration_Select1Publication);
            return false;
         }

         return true;
      }

      /// <summary>
      /// A publication already stored in the database goes on to Page5PicturePos. One that exists
      /// only in memory, such as a fresh one, returns an empty page name and puts focus on the name
      /// box.
      /// </summary>
      protected internal override string GetWizardNext()
      {
         if ( DataPublication.ExistPublication( DataPublication.GPublication.PublicationID ) )
            return typeof(Page5PicturePos).Name;

         PublicationNameControl.Focus();
         return "";
      }

      #endregion

      #region Methods

      /// <summary>
      /// ShowButtons refers to the button by the same "Page0UpdateSoftware" key, so the two strings
      /// must change together.
      /// </summary>
      private void AddButtons()
      {
          updateButton = Sheet.PageButtonArea.AddPageButton(
                "Page0UpdateSoftware",
                Resources.Page0Registration_UpdateSoftware,
                WizSheetButtonsPos.Top
                );
          updateButton.Click += OnUpdateSoftware;
      }

      private void ShowButtons()
      {
          // Visibility follows WebAccessThread.IsUpdateAvailable each time UpdateData runs.
          Sheet.PageButtonArea.ShowPageButton(
              "Page0UpdateSoftware",
              WebAccessThread.IsUpdateAvailable
              );
      }

      /// <summary>
      /// Reads both flags from the package list, checks write access to the program folder when
      /// admin rights are needed, and empties the updater folder. It then queues a download job;
      /// the job's Finished and Error events carry the flow on.
      /// </summary>
      private void OnUpdateSoftware(object sender, EventArgs e)
      {
          CanStartUploads = false;
          // check if the overwrite installation requires full rights.
          bool bUpdatesNeedAdminRights = WebAccessThread.Updates.SelectNodes("//Package[@NeedsAdminRights='true']").Count > 0;
          // Any Package element anywhere in the document counts: three packages with one
          // RequiresRestart='true' give a count of 1, so the flag is true. This flag rides on the
          // job's Tag.
          bool bUpdatesRequireRestart = WebAccessThread.Updates.SelectNodes("//Package[@RequiresRestart='true']").Count > 0;

          if (bUpdatesNeedAdminRights)
          {
              // Creating and then deleting a file beside the executable proves write access there.
              // Only UnauthorizedAccessException is caught, so other IO errors leave this handler.
              try // create a dummy file in the executables folder to check whether the user has sufficient rights.
              {
                  var dummyFile = File.Create(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "dummyfufu.vrr"));
                  dummyFile.Dispose();
                  File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "dummyfufu.vrr"));
              }
              catch (UnauthorizedAccessException)
              {
                  // On refusal nothing is downloaded, and uploads are allowed again before
                  // returning.
                  ShowMessageBoxError(Resources.Page0Registration_Updates_InsufficientRights);
                  CanStartUploads = true;
                  return;
              }
          }

          // Disabled before the waiting view appears so a second click cannot queue another job.
          // None of the ending paths below re-enables it.
          updateButton.Enabled = false;
          (Sheet as PhoboSheet).ShowWaiting(Resources.Page0Registration_DownloadingUpdates, ProgressBarKind.Simple);

          // prepare the updates folder and files
          if (Directory.Exists(Config.UpdaterPath))
          {
              // clear the update folder if it exists (probably after some failure in the update branch?)
              Directory.Delete(Config.UpdaterPath, true);
          }
          // The folder is recreated empty, with any earlier content removed recursively. Only this
          // job's files are then in it when archives are extracted and the folder is later
          // deleted.
          Directory.CreateDirectory(Config.UpdaterPath);
          
          // prepare the file download job
          UpdatesDownloadJob job = new UpdatesDownloadJob(WebAccessThread.Updates,
                                    Config.UpdaterPath);
          // These handlers are raised by the transfer manager, so each one posts its UI work
          // through syncContext.
          job.Finished += new EventHandler(UpdatesDownloadFinished);
          job.Error += new EventHandler<JobErrorArgs>(UpdatesDownloadError);
          job.ProgressChanged += new EventHandler<TransferProgressChangedArgs>(UpdatesDownloadProgressChanged);
          job.Tag = bUpdatesRequireRestart;  // will tell in the Finished event whether thea applicatin restart is needed
          // Queuing the job is the last step here; this method returns at once while the download
          // goes on.
          WebAccessThread.TransferManager.Jobs.Add(job);
          // the job will be started within the transfer manager thread
      }

      /// <summary>
      /// Post queues the progress update without blocking the transfer thread; e.Percentage is read
      /// when the delegate runs.
      /// </summary>
      void UpdatesDownloadProgressChanged(object sender, TransferProgressChangedArgs e)
      {
          syncContext.Post(delegate(object m) {
            (Sheet as PhoboSheet).SetWaitingProgress(e.Percentage);
          }, null);
      }

      /// <summary>
      /// Removes the failed job and deletes its target folder. The finally posts the warning, hides
      /// the waiting view and re-allows uploads whether or not the cast, removal or delete
      /// succeeds.
      /// </summary>
      void UpdatesDownloadError(object sender, EventArgs e)
      {
          UpdatesDownloadJob j = null;
          try
          {
              j = (UpdatesDownloadJob)sender;
              WebAccessThread.TransferManager.Jobs.Remove(j);
              Directory.Delete(j.TargetPath, true);

          }
          finally // don't let the exception arised to the TransferManager's context
          {
              syncContext.Post(delegate(object m)
              {
                  ShowMessageBoxWarning(Resources.Page0Registration_UpdatesDownloadFailed);
                  (Sheet as PhoboSheet).HideWaiting();
                  CanStartUploads = true;
              }, null);
          }
      }

      /// <summary>
      /// Everything runs on the UI thread through Post, and the waiting view switches to a marquee.
      /// In the restart case, every archive except basedata.zip is unpacked and deleted, both XML
      /// lists are saved, updater.exe is started and the application exits. Otherwise the job goes
      /// to backgroundWorkerApplyUpdates, which installs its first file.
      /// </summary>
      void UpdatesDownloadFinished(object sender, EventArgs e)
      {
          syncContext.Post(delegate(object m)
          {
              (Sheet as PhoboSheet).ShowWaiting(Resources.Page0Registration_InstallingUpdates,  ProgressBarKind.Marquee);

              try
              {
                  UpdatesDownloadJob job = (UpdatesDownloadJob)sender;
                  WebAccessThread.TransferManager.Jobs.Remove(job);
                  // Zip archives have been properly downloaded -> extract them
                  bool bNeedsRestart = (bool)job.Tag;

                  // The Tag holds the bool stored in OnUpdateSoftware, and the unboxing cast
                  // depends on that.
                  if (bNeedsRestart) // extract all archives (except basedata) and then run an external process (updater)
                  {
                      foreach (WebClientDownloadTask task in job.Tasks)
                      {
                          // Each task's Tag is the Package node it was made for; its Name
                          // attribute decides which archive stays packed.
                          XmlNode nPackage = (XmlNode)task.Tag;

                          if (nPackage.Attributes["Name"].Value != "basedata.zip")
                          {
                              FastZip zip = new FastZip();
                              // Without an UpdaterDir attribute an archive unpacks next to itself.
                              // With UpdaterDir="bin" it unpacks into a bin subfolder of the
                              // download folder.
                              string path = nPackage.Attributes["UpdaterDir"]==null ? Path.GetDirectoryName(task.FileName) :
                                  Path.Combine(Path.GetDirectoryName(task.FileName), nPackage.Attributes["UpdaterDir"].Value);

                              // Existing files are overwritten without a confirm callback, and the
                              // entries' stored date times are not restored.
                              zip.ExtractZip(task.FileName, path, FastZip.Overwrite.Always, null, "", "", false);
                              File.Delete(task.FileName);
                          }
                      }

                      // Both XML documents are written into the download folder beside the
                      // unpacked files before updater.exe is started there.
                      WebAccessThread.Updates.Save(Path.Combine(job.TargetPath, "Updates.xml"));
                      WebAccessThread.Packages.Save(Path.Combine(job.TargetPath, "PackageVersion.xml"));

                      // run the external updater process
                      // arguments: 
                      //    1. PID of this process
                      //    2. filepath of this application
                      //    3. client+dll versions file path - to be updated after installation
                      Process.Start(Path.Combine(job.TargetPath, "updater.exe"),
                          String.Format("{0} \"{1}\" \"{2}\"", 
                                Process.GetCurrentProcess().Id,
                                Application.ExecutablePath,
                                Config.PackagesFileName));

                      //  now close this application
                      Application.Exit();
                      // Application.Exit returns control here, so this return keeps the in-process
                      // install below from also being started.
                      return;
                  }

                  // only extract and apply the database update
                  backgroundWorkerApplyUpdates.RunWorkerAsync(job);
                  // the rest of the process is performed within the backgroundWorkerApplyUpdates thread
              }
              catch // refresh the UI when something has failed
              {
                  (Sheet as PhoboSheet).HideWaiting();
                  // The waiting view is hidden and uploads are re-allowed before the exception is
                  // rethrown from the posted delegate on the UI thread.
                  CanStartUploads = true;
                  throw;
              }

          }, null);
      }
      #endregion

      #region other


      

      /// <summary>
      /// The name box belongs to the sheet's top panel, not to this page; every read and write of
      /// the current name goes through it.
      /// </summary>
      protected DevExpress.XtraEditors.TextEdit PublicationNameControl
      {
         get { return Sheet.TopPanel.PublicationNameControl; }
      }

      /// <summary>
      /// uvolni aktualny zoznam publikacii (m_publicationList), znovu ho nacita z databazy
      /// a naplni grid tymito datami.
      /// </summary>
      internal void ReinitializePublications()
      {
         // Forced reload. Delete and reopen call this after changing the database, so the grid
         // shows the hidden or renumbered publication correctly.
         FillPublications(true, true);
      }

      /// <summary>
      /// When aInitFromDB is true, the list is reloaded first, with aUseForce choosing
      /// InitForceFromDB over InitFromDB. When it is false the current list is only rebound, as
      /// SetNewPublicationData does after inserting. The row of the current PublicationID is then
      /// selected and made current again.
      /// </summary>
      private void FillPublications(bool aInitFromDB, bool aUseForce)
      {
         if (aInitFromDB)
         {
             if (aUseForce)
                m_publicationList.InitForceFromDB(0, false);
             else
                m_publicationList.InitFromDB(0);
         }

         // Fill grid with form repository data
         gridView.BeginUpdate();

         // Rebinding between BeginUpdate and EndUpdate redraws the grid once rather than per
         // change.
         gridControl.DataSource = m_publicationList;
         gridControl.RefreshDataSource();

         gridView.EndUpdate();

         int indexToSelect = SetGridSelection(gridView, delegate { return m_publicationList.FindID(DataPublication.GPublication.PublicationID); } );
         // Only an index from 0 to Count-1 updates the global publication; any other result leaves
         // it as it was.
         if (indexToSelect > -1 && m_publicationList.Count > indexToSelect)
            SetGlobalPublicationData(m_publicationList[indexToSelect]);
      }

      private void SetGlobalPublicationData(DataPublicationItem aPubl)
      {
         SetGlobalPublicationData(aPubl.ID, aPubl.Name, aPubl.CurrentState);
      }

      /// <summary>
      /// ID, name and state are written first because GPublication.ReadOnly, which sets the name
      /// box's read-only flag, is read after them.
      /// </summary>
      private void SetGlobalPublicationData( int aPublID, string aPublName, enPublicationState aPublState )
      {
         DataPublication.GPublication.PublicationID = aPublID;
         DataPublication.GPublication.PublicationName = aPublName;
         DataPublication.GPublication.PublicationState = aPublState;

         PublicationNameControl.EditValue = DataPublication.GPublication.PublicationName;
         PublicationNameControl.Properties.ReadOnly = DataPublication.GPublication.ReadOnly;
      }

      #endregion

      #region GUI Events
            
      /// <summary>
      /// A new publication skips Page5PicturePos and goes straight to Page2Products, with focus on
      /// its name box.
      /// </summary>
      private void btnNewPublication_Click(object sender, System.EventArgs e)
      {
         SetNewPublicationData();
         Sheet.SwitchToPage(typeof(Page2Products).Name);
         PublicationNameControl.Focus();
      }

      /// <summary>
      /// vytvori novu publikaciu a nastavi ju ako aktualnu
      /// </summary>
      public void SetNewPublicationData()
      {
         // The new item goes only into this list, not the database. ExistPublication stays false
         // for it until it is stored elsewhere.
         int newPubID = DataPublication.GetNewPubID();
         DataPublicationItem dataPubl = new DataPublicationItem();
         dataPubl.Name = Resources.Page0Registration_UnnamedBook;
         dataPubl.ID = newPubID;
         dataPubl.CreatedTime = DateTime.Now;
         dataPubl.CurrentState = enPublicationState.Working;
         // Inserted at index 0, so it becomes the first grid row and existing row indexes shift by
         // one.
         m_publicationList.Insert(0, dataPubl);

         // Made current before the rebind, so FillPublications finds and selects its row by ID.
         SetGlobalPublicationData(dataPubl);

         FillPublications(false, false);

         // Product and theme are reset to 0 so the new publication carries none of the previous
         // one's choices.
         DataPublication.GPublication.ProductID = 0;
         DataPublication.GPublication.ThemeID = 0;
      }

      public void ProcessPublicationNameChanged()
      {
         // The name is trimmed, so " Summer " is checked and stored as "Summer".
         int aPubID = DataPublication.GPublication.PublicationID;
         string pubNewName = PublicationNameControl.EditValue.ToString().Trim();
         
         // Check validity
         if (!DataPublications.IsValidPublicationName(pubNewName))
         {
            // The message shows the pubName field size taken from the database description.
            string message = string.Format(Resources.Page0Registration_InvalidName, DataCommon.DBClient.Connection.DatabaseDescription["pubName"].FieldSize);
            ShowMessageBoxStop(message);
            PublicationNameControl.Focus();
            return;
         }

         // pubNewName is valid and hasn't been changed -> return
         if ( m_publicationList.ExistItem(aPubID, pubNewName) )
             return;

         if (aPubID >= -1 && aPubID <= 1)
            ApplicationLog.Log("Inkonzistentne data v Page0Registration:ProcessRenamePublication() -> aPubID == 0");

         // Ak publikacia existuje v DB ... nemusi/nebude existovat napr. pre newPubID
         if ( DataPublication.ExistPublication(aPubID) )
         {
            // Only a publication stored in the database is renamed through the
            // UpdatePublicationName query. A new one from SetNewPublicationData changes only in
            // memory.
            DataCommon.DBClient.AssignQueryCommandText("UpdatePublicationName");
            DataCommon.DBClient.Query.Parameters.Add("pubID", aPubID);
            DataCommon.DBClient.Query.Parameters.Add("pubName", pubNewName);
            DataCommon.DBClient.Query.Execute();
         }
         
         // Zmenime meno publikacie v zozname publikacii
         int index = m_publicationList.FindID(aPubID);
         // The list item is renamed and made current again, so the name box shows the trimmed
         // name.
         if ( index > -1 )
         {
             m_publicationList[index].Name = pubNewName;
             SetGlobalPublicationData(m_publicationList[index]);
         }
      }

      private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
      {
          // Each focus change makes the focused row's publication the current one.
          SetFocusedRowData(e.FocusedRowHandle);
      }

      /// <summary>
      /// Vyberie publikaciu pod kurzorom a prejde na dalsiu stranu
      /// </summary>
      private void gridControl_DoubleClick(object sender, System.EventArgs e)
      {
         // The row under the cursor is used first, then the focused row. A double click with
         // neither selects nothing and does not press Next.
         GridHitInfo hInfo = gridView.CalcHitInfo((sender as Control).PointToClient(Control.MousePosition));
         
          // VIEW
         if (hInfo.RowHandle >= 0) 
             SetFocusedRowData(hInfo.RowHandle);
         else if (gridView.FocusedRowHandle >=0)
             SetFocusedRowData(gridView.FocusedRowHandle);
         else
             return;

         Sheet.PressButton(WizButtonType.Next);
      }

      private void SetFocusedRowData(int aFocusedRowIndex)
      {
          // Handles that are not valid list indexes are ignored and leave the current publication
          // unchanged.
          if (m_publicationList.IsValidIndex(aFocusedRowIndex))
              SetGlobalPublicationData(m_publicationList[aFocusedRowIndex]);
      }

      /// <summary>
      /// Raised on the UI thread, because RunWorkerAsync was called there. An install error is
      /// rethrown after the finally resets the waiting view and uploads, and the cache is cleared
      /// only after a successful install.
      /// </summary>
      private void backgroundWorkerApplyUpdates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
          try
          {
              if (e.Error != null)
                  throw e.Error;

              DataCommon.ClearCache();
          }
          finally
          {
              (Sheet as PhoboSheet).HideWaiting();
              CanStartUploads = true;
          }
      }

      /// <summary>
      /// Installs only the first task's file, as a replication package over a new DBConnection
      /// built from the client's connection. The download folder is deleted in every case,
      /// including a failed install.
      /// </summary>
      private void backgroundWorkerApplyUpdates_DoWork(object sender, DoWorkEventArgs e)
      {
          UpdatesDownloadJob upd = (UpdatesDownloadJob)e.Argument;
          try
          {
              WebClientDownloadTask task = (WebClientDownloadTask)upd.Tasks[0];

              // aplikujeme 
              ReplicationPackage.Install(task.FileName, new DBConnection(DataCommon.DBClient.Connection));
          }
          finally
          {
              Directory.Delete(upd.TargetPath, true);
          }
      }

      // invalidates the IDs of publications that are currently in the publicationList, after new publ data was saved
      // in the DB.
      public void UpdatePublicationListIDs(Dictionary<int, int> aDictID2NewID)
      {
          // IDs found as keys are replaced by their values and others are kept. With {5: 42}, item
          // 5 becomes 42. Each item is looked up once, so {5: 6, 6: 7} turns 5 into 6, not 7.
          for (int i = 0; i < m_publicationList.Count; i++)
          {
              if (aDictID2NewID.ContainsKey(m_publicationList[i].ID))
                  m_publicationList[i].ID = aDictID2NewID[m_publicationList[i].ID];
          }
      }
      #endregion
      #region Actions menu

      /// <summary>
      /// Items are enabled from the current state each time the menu opens. Delete needs a
      /// non-empty list and a Working or Closed publication; reopen needs a non-empty list and a
      /// Closed one. Go to page 7 needs a stored publication, and start uploads needs pending
      /// uploads.
      /// </summary>
      private void mnuAction_Opening(object sender, System.ComponentModel.CancelEventArgs e)
      {
         mniNextPage.Enabled = Sheet.ButtonState(WizButtonType.Next);
         mniSetPage7.Enabled = DataPublication.ExistPublication(DataPublication.GPublication.PublicationID);

         enPublicationState state = DataPublication.GPublication.PublicationState;
         mniDeletePublication.Enabled = m_publicationList.Count > 0 && (state == enPublicationState.Working || state == enPublicationState.Closed);
         mniReOpenPublication.Enabled = m_publicationList.Count > 0 && state == enPublicationState.Closed;
         mniStartUploads.Enabled = WebAccessThread.IsPublicationUploadPending();
      }

      private void mnuAction_Closed(object sender, ToolStripDropDownClosedEventArgs e)
      {
         // Every item is enabled again once the menu closes; delete, reopen and go to page 7
         // recheck their own conditions when clicked.
         mniNextPage.Enabled = true;
         mniSetPage7.Enabled = true;
         mniDeletePublication.Enabled = true;
         mniReOpenPublication.Enabled = true;
         mniStartUploads.Enabled = true;
      }

      private void mniNewPublication_Click(object sender, System.EventArgs e)
      {
         // Same path as the page button: create a publication, then switch to Page2Products.
         btnNewPublication_Click(sender, e);
      }

      private void mniDeletePublication_Click(object sender, System.EventArgs e)
      {
         enPublicationState state = DataPublication.GPublication.PublicationState;
         if (m_publicationList.Count > 0 && (state == enPublicationState.Working || state == enPublicationState.Closed))
         {
            if (ShowMessageBoxQuestion(string.Format(Resources.Page0Registration_ConfirmDelete, DataPublication.GPublication.PublicationName, MessageBoxButtons.YesNo))!=DialogResult.Yes)
               return;
            
            // The publication is hidden by setting pubHidden to 1 rather than removed; the forced
            // reload then drops it from the grid.
            DataCommon.DBClient.AssignQueryCommandText("Set Publication.pubHidden");
            DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
            DataCommon.DBClient.Query.Parameters.Add("pubHidden", 1);
            DataCommon.DBClient.Query.Execute();

            ReinitializePublications();
         }
      }

      private void mniReOpenPublication_Click(object sender, EventArgs e)
      {
          enPublicationState state = DataPublication.GPublication.PublicationState;
          // Rechecked because the item is enabled again after the menu closes.
          if (m_publicationList.Count > 0 && state == enPublicationState.Closed)
          {
              if (ShowMessageBoxQuestion(string.Format(Resources.Page0Registration_ConfirmReOpen, DataPublication.GPublication.PublicationName, MessageBoxButtons.YesNo)) != DialogResult.Yes)
                  return;

              // create the dbquery in one transaction, making sure the replication packages are correct
              DataCommon.DBClient.Query.ExecuteInTransaction(
                  delegate
                  {
                      // get a new publication ID for the re-opened publication
                      int newPublicationID = DataPublication.GetNewPubID();
                      // re-write all the pubIDs to the new publ. id in the Publication's tables
                      DataCommon.DBClient.AssignQueryCommandText("ReOpen Publication");
                      // Inside one transaction a new ID is taken, the ReOpen Publication query
                      // moves the publication's rows to it, and the offline images query runs for
                      // the new ID. GPublication then takes that ID, so the forced reload selects
                      // the reopened row by it.
                      DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
                      DataCommon.DBClient.Query.Parameters.Add("pubIDNew", "pubID", newPublicationID);
                      DataCommon.DBClient.Query.Execute();

                      // set all offlineImages created for the new PublicationID to isDeleted = 0
                      DataCommon.DBClient.AssignQueryCommandText("ReOpen Publication.OfflineImages");
                      DataCommon.DBClient.Query.Parameters.Add("pubID", newPublicationID);
                      DataCommon.DBClient.Query.Execute();
                      
                      // re-open the publ. with new ID
                      DataPublication.GPublication.PublicationID = newPublicationID;
                  }
              );
              ReinitializePublications();
          }
      }

      private void mniConfiguration_Click(object sender, System.EventArgs e)
      {
         // Config.LocalUpdate runs after the options dialog returns.
         frmOptions.ShowAndApply();
         // The options apply at once; the program keeps them in Local.cfg from here.
         Config.LocalUpdate();
      }

      private void mniSetPage7_Click(object sender, System.EventArgs e)
      {
         // Checked again on click because closing the menu re-enables this item.
         if (DataPublication.ExistPublication(DataPublication.GPublication.PublicationID))
            Sheet.SwitchToPage(typeof(Page7Shopping).Name);
      }

      private void mniNextPage_Click(object sender, System.EventArgs e)
      {
         Sheet.PressButton(WizButtonType.Next);
      }

      private void mniAbout_Click(object sender, System.EventArgs e)
      {
         // The using block disposes the About form once its modal dialog closes.
         using (FormAbout form = new FormAbout())
            form.ShowDialog();
      }
      private void mniStartUploads_Click(object sender, System.EventArgs e)
      {
          (Sheet as PhoboSheet).ResetUploadCanceled();
          (Sheet as PhoboSheet).StartPublicationUploads();
      }
      
    #endregion
      #region Component Designer generated code
      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // components holds the container-created parts, such as mnuAction, and is disposed only
         // on explicit disposal; base.Dispose runs in both cases.
         if( disposing && components != null )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page0Registration));
          this.pictureWelcome = new System.Windows.Forms.PictureBox();
          this.labelArchive = new DevExpress.XtraEditors.LabelControl();
          this.pictureSmile = new System.Windows.Forms.PictureBox();
          this.gridControl = new DevExpress.XtraGrid.GridControl();
          this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
          this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
          this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
          this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
          this.colState = new DevExpress.XtraGrid.Columns.GridColumn();
          this.btnNewPublication = new Zendavio.Controls.RDXButton();
          this.mnuAction = new Zendavio.Controls.RContextMenuStrip(this.components);
          this.mniNewPublication = new System.Windows.Forms.ToolStripMenuItem();
          this.mniDeletePublication = new System.Windows.Forms.ToolStripMenuItem();
          this.mniReOpenPublication = new System.Windows.Forms.ToolStripMenuItem();
          this.mniStartUploads = new System.Windows.Forms.ToolStripMenuItem();
          this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
          this.mniGoTo = new System.Windows.Forms.ToolStripMenuItem();
          this.mniSetPage7 = new System.Windows.Forms.ToolStripMenuItem();
          this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
          this.mniNextPage = new System.Windows.Forms.ToolStripMenuItem();
          this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
          this.mniConfiguration = new System.Windows.Forms.ToolStripMenuItem();
          this.mniAbout = new System.Windows.Forms.ToolStripMenuItem();
          this.backgroundWorkerApplyUpdates = new System.ComponentModel.BackgroundWorker();
          this.panelMiddle = new System.Windows.Forms.Panel();
          ((System.ComponentModel.ISupportInitialize)(this.pictureWelcome)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.pictureSmile)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
          this.mnuAction.SuspendLayout();
          this.panelMiddle.SuspendLayout();
          this.SuspendLayout();
          resources.ApplyResources(this.pictureWelcome, "pictureWelcome");
          this.pictureWelcome.Name = "pictureWelcome";
          this.pictureWelcome.TabStop = false;
          resources.ApplyResources(this.labelArchive, "labelArchive");
          this.labelArchive.Name = "labelArchive";
          resources.ApplyResources(this.pictureSmile, "pictureSmile");
          this.pictureSmile.Name = "pictureSmile";
          this.pictureSmile.TabStop = false;
          resources.ApplyResources(this.gridControl, "gridControl");
          // 
          // gridControl.EmbeddedNavigator
          // 
          this.gridControl.EmbeddedNavigator.Name = "";
          this.gridControl.MainView = this.gridView;
          this.gridControl.Name = "gridControl";
          this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
          this.gridControl.DoubleClick += new System.EventHandler(this.gridControl_DoubleClick);
          // 
          // gridView
          // 
          this.gridView.Appearance.FocusedRow.BackColor = System.Drawing.Color.DimGray;
          this.gridView.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
          this.gridView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.LawnGreen;
          this.gridView.Appearance.FocusedRow.Options.UseBackColor = true;
          this.gridView.Appearance.FocusedRow.Options.UseFont = true;
          this.gridView.Appearance.FocusedRow.Options.UseForeColor = true;
          this.gridView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.DimGray;
          this.gridView.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
          this.gridView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.LawnGreen;
          this.gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
          this.gridView.Appearance.HideSelectionRow.Options.UseFont = true;
          this.gridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
          this.gridView.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
          this.gridView.Appearance.Row.Options.UseFont = true;
          this.gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDescription,
            this.colName,
            this.colDate,
            this.colState});
          this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
          this.gridView.GridControl = this.gridControl;
          this.gridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
          this.gridView.Name = "gridView";
          this.gridView.OptionsBehavior.AutoSelectAllInEditor = false;
          this.gridView.OptionsBehavior.Editable = false;
          this.gridView.OptionsCustomization.AllowSort = false;
          this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
          this.gridView.OptionsView.EnableAppearanceOddRow = true;
          this.gridView.OptionsView.ShowColumnHeaders = false;
          this.gridView.OptionsView.ShowDetailButtons = false;
          this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
          this.gridView.OptionsView.ShowGroupPanel = false;
          this.gridView.OptionsView.ShowHorzLines = false;
          this.gridView.OptionsView.ShowIndicator = false;
          this.gridView.OptionsView.ShowPreviewLines = false;
          this.gridView.RowHeight = 30;
          this.gridView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
          this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
          this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
          // 
          // colDescription
          // 
          resources.ApplyResources(this.colDescription, "colDescription");
          this.colDescription.FieldName = "ProductName";
          this.colDescription.MinWidth = 150;
          this.colDescription.Name = "colDescription";
          this.colDescription.OptionsColumn.AllowEdit = false;
          this.colDescription.OptionsColumn.AllowFocus = false;
          this.colDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
          this.colDescription.OptionsColumn.AllowIncrementalSearch = false;
          this.colDescription.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
          this.colDescription.OptionsColumn.AllowMove = false;
          this.colDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
          this.colDescription.OptionsColumn.FixedWidth = true;
          this.colDescription.OptionsColumn.ReadOnly = true;
          this.colDescription.OptionsColumn.ShowCaption = false;
          this.colDescription.OptionsColumn.ShowInCustomizationForm = false;
          // 
          // colName
          // 
          resources.ApplyResources(this.colName, "colName");
          this.colName.FieldName = "Name";
          this.colName.MinWidth = 100;
          this.colName.Name = "colName";
          this.colName.OptionsColumn.AllowEdit = false;
          this.colName.OptionsColumn.AllowFocus = false;
          this.colName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
          this.colName.OptionsColumn.AllowIncrementalSearch = false;
          this.colName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
          this.colName.OptionsColumn.AllowMove = false;
          this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
          this.colName.OptionsColumn.ReadOnly = true;
          this.colName.OptionsColumn.ShowCaption = false;
          this.colName.OptionsColumn.ShowInCustomizationForm = false;
          // 
          // colDate
          // 
          this.colDate.AppearanceCell.Options.UseTextOptions = true;
          this.colDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
          resources.ApplyResources(this.colDate, "colDate");
          this.colDate.FieldName = "CreatedTime";
          this.colDate.MinWidth = 100;
          this.colDate.Name = "colDate";
          this.colDate.OptionsColumn.AllowEdit = false;
          this.colDate.OptionsColumn.AllowFocus = false;
          this.colDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
          this.colDate.OptionsColumn.AllowIncrementalSearch = false;
          this.colDate.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
          this.colDate.OptionsColumn.AllowMove = false;
          this.colDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
          this.colDate.OptionsColumn.FixedWidth = true;
          this.colDate.OptionsColumn.ReadOnly = true;
          this.colDate.OptionsColumn.ShowCaption = false;
          this.colDate.OptionsColumn.ShowInCustomizationForm = false;
          // 
          // colState
          // 
          this.colState.AppearanceCell.Options.UseTextOptions = true;
          this.colState.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
          resources.ApplyResources(this.colState, "colState");
          this.colState.FieldName = "CurrentStateStr";
          this.colState.MinWidth = 100;
          this.colState.Name = "colState";
          this.colState.OptionsColumn.AllowEdit = false;
          this.colState.OptionsColumn.AllowFocus = false;
          this.colState.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
          this.colState.OptionsColumn.AllowIncrementalSearch = false;
          this.colState.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
          this.colState.OptionsColumn.AllowMove = false;
          this.colState.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
          this.colState.OptionsColumn.FixedWidth = true;
          this.colState.OptionsColumn.ReadOnly = true;
          this.colState.OptionsColumn.ShowCaption = false;
          this.colState.OptionsColumn.ShowInCustomizationForm = false;
          // 
          // btnNewPublication
          // 
          this.btnNewPublication.Appearance.Options.UseTextOptions = true;
          this.btnNewPublication.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
          this.btnNewPublication.Cursor = System.Windows.Forms.Cursors.Hand;
          this.btnNewPublication.Image = global::Zendavio.Phobo.Properties.Resources.buttonGreen;
          this.btnNewPublication.ImageDefaulted = null;
          this.btnNewPublication.ImageDisabled = null;
          this.btnNewPublication.ImageHot = null;
          this.btnNewPublication.ImageIndex = 0;
          this.btnNewPublication.ImageNormal = null;
          this.btnNewPublication.ImagePressed = null;
          resources.ApplyResources(this.btnNewPublication, "btnNewPublication");
          this.btnNewPublication.LookAndFeel.SkinName = "EmptyPhobo";
          this.btnNewPublication.LookAndFeel.UseDefaultLookAndFeel = false;
          this.btnNewPublication.Name = "btnNewPublication";
          this.btnNewPublication.Click += new System.EventHandler(this.btnNewPublication_Click);
          // 
          // mnuAction
          // 
          this.mnuAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniNewPublication,
            this.mniDeletePublication,
            this.mniReOpenPublication,
            this.mniStartUploads,
            this.toolStripSeparator1,
            this.mniGoTo,
            this.toolStripSeparator2,
            this.mniConfiguration,
            this.mniAbout});
          this.mnuAction.Name = "mnuAction";
          resources.ApplyResources(this.mnuAction, "mnuAction");
          this.mnuAction.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.mnuAction_Closed);
          this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler(this.mnuAction_Opening);
          // 
          // mniNewPublication
          // 
          this.mniNewPublication.Name = "mniNewPublication";
          resources.ApplyResources(this.mniNewPublication, "mniNewPublication");
          this.mniNewPublication.Click += new System.EventHandler(this.mniNewPublication_Click);
          // 
          // mniDeletePublication
          // 
          this.mniDeletePublication.Name = "mniDeletePublication";
          resources.ApplyResources(this.mniDeletePublication, "mniDeletePublication");
          this.mniDeletePublication.Click += new System.EventHandler(this.mniDeletePublication_Click);
          // 
          // mniReOpenPublication
          // 
          this.mniReOpenPublication.Name = "mniReOpenPublication";
          resources.ApplyResources(this.mniReOpenPublication, "mniReOpenPublication");
          this.mniReOpenPublication.Click += new System.EventHandler(this.mniReOpenPublication_Click);
          // 
          // mniStartUploads
          // 
          this.mniStartUploads.Name = "mniStartUploads";
          resources.ApplyResources(this.mniStartUploads, "mniStartUploads");
          this.mniStartUploads.Click += new System.EventHandler(this.mniStartUploads_Click);
          // 
          // toolStripSeparator1
          // 
          this.toolStripSeparator1.Name = "toolStripSeparator1";
          resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
          // 
          // mniGoTo
          // 
          this.mniGoTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniSetPage7,
            this.toolStripSeparator3,
            this.mniNextPage});
          this.mniGoTo.Name = "mniGoTo";
          resources.ApplyResources(this.mniGoTo, "mniGoTo");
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
          // mniNextPage
          // 
          this.mniNextPage.Name = "mniNextPage";
          resources.ApplyResources(this.mniNextPage, "mniNextPage");
          this.mniNextPage.Click += new System.EventHandler(this.mniNextPage_Click);
          // 
          // toolStripSeparator2
          // 
          this.toolStripSeparator2.Name = "toolStripSeparator2";
          resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
          // 
          // mniConfiguration
          // 
          this.mniConfiguration.Name = "mniConfiguration";
          resources.ApplyResources(this.mniConfiguration, "mniConfiguration");
          this.mniConfiguration.Click += new System.EventHandler(this.mniConfiguration_Click);
          // 
          // mniAbout
          // 
          this.mniAbout.Name = "mniAbout";
          resources.ApplyResources(this.mniAbout, "mniAbout");
          this.mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
          // 
          // backgroundWorkerApplyUpdates
          // 
          this.backgroundWorkerApplyUpdates.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerApplyUpdates_DoWork);
          this.backgroundWorkerApplyUpdates.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerApplyUpdates_RunWorkerCompleted);
          // 
          // panelMiddle
          // 
          this.panelMiddle.Controls.Add(this.labelArchive);
          this.panelMiddle.Controls.Add(this.btnNewPublication);
          this.panelMiddle.Controls.Add(this.gridControl);
          resources.ApplyResources(this.panelMiddle, "panelMiddle");
          this.panelMiddle.Name = "panelMiddle";
          // 
          // Page0Registration
          // 
          this.AllowDrop = true;
          this.Appearance.BackColor = System.Drawing.SystemColors.Control;
          this.Appearance.Options.UseBackColor = true;
          this.Controls.Add(this.panelMiddle);
          this.Controls.Add(this.pictureSmile);
          this.Controls.Add(this.pictureWelcome);
          this.Name = "Page0Registration";
          resources.ApplyResources(this, "$this");
          ((System.ComponentModel.ISupportInitialize)(this.pictureWelcome)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.pictureSmile)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
          this.mnuAction.ResumeLayout(false);
          this.panelMiddle.ResumeLayout(false);
          this.panelMiddle.PerformLayout();
          this.ResumeLayout(false);

      }
      #endregion

   }
}
