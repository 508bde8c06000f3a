/*
 * Hosts the wizard window that walks through the registration, products, design, pictures,
 * picture-position, view and shopping pages, and covers them with a waiting panel during long
 * work. Image import drives that panel from processing-thread callbacks, counting thumbnails
 * against the number of files handed in. Publication uploads start when the active page allows
 * them and the web access thread reports pending work. The sheet then hooks every
 * PublicationImagesUpload job and its tasks, sums their file sizes, and turns progress events into
 * speed and time-left text. Background notifications reach the UI thread through the context
 * captured on Load, and two flags stop a second run while one is active or after a cancel.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;

using Zendavio.Common;
using Zendavio.Common.NetTransfer;

using Zendavio.Phobo.Wizard;
using Zendavio.Phobo.NetTransfer;

namespace Zendavio.Phobo
{
  /// <summary>
  /// The static fields let other code reach the picture list and two of the pages without a sheet
  /// reference; the constructor overwrites them, so they follow the most recently built sheet.
  /// </summary>
  public class PhoboSheet : WizSheet
  {
    public static DataPicture.DataPictures PictureList;
    public static Page0Registration Page0;
    public static Page5PicturePos Page5;
    
    #region Publication Images' Upload Handling
    /// <summary>
    /// Set by a cancel, an error or a failed start, and blocks every later StartPublicationUploads
    /// until ResetUploadCanceled clears it.
    /// </summary>
    private bool uploadCanceled;
    /// <summary>
    /// True from StartPublicationUploads until the cancel handler, the last-job summary or a failed
    /// start clears it; keeps runs from overlapping.
    /// </summary>
    private bool uploading;
    /// <summary>
    /// Number of upload tasks counted at start; the uploaded and failed counters are raised by task
    /// events on the UI thread.
    /// </summary>
    private int uploadImagesCount;
    private int uploadImagesUploaded;
    private int uploadImagesFailed;
    /// <summary>
    /// Total is the sum of task file sizes; remaining drops by each finished task's size.
    /// </summary>
    private long uploadTotalSize;
    private long uploadRemainingSize;
    /// <summary>
    /// Snapshot from the last speed recalculation, used to measure bytes moved over at least three
    /// seconds.
    /// </summary>
    private DateTime lastShownProgressTime;
    private long lastShownRemainingSize;
    /// <summary>
    /// Cached results of that recalculation, shown unchanged between snapshots.
    /// </summary>
    private TimeSpan uploadTimeRemaining;
    private long uploadSpeed;

    /// <summary>
    /// Captures the UI synchronization context before subscribing, because every handler below
    /// marshals through it; the status panel is then set from the thread's current state.
    /// </summary>
    private void PhoboSheet_Load(object sender, EventArgs e)
    {
      syncContext = SynchronizationContext.Current;
      WebAccessThread.UploadsPending += new EventHandler(WebAccessThread_UploadsPending);
      WebAccessThread.StateChanged += new WebAccessThreadStateEventHandler(WebAccessThread_StatusChanged);
      WebAccessThread.TransferManager.Jobs.ItemRemoved += new EventHandler<ItemRemovedArgs<NetTransferJob>>(TransferJobRemoved);
      WebAccessThread.PublicationDataUploaded += new EventHandler(PublicationDataUploaded);
      UpdateWebStatusPanel(WebAccessThread.State);
    }

    private void PublicationDataUploaded(object sender, EventArgs e)
    {
      syncContext.Post((m) =>
      {
        ReinitializePublications();
      }, null);
    }

    private void WebAccessThread_UploadsPending(object sender, EventArgs e)
    {
      syncContext.Post((m) =>
      {
        // No page has been activated yet, so there is no page to ask whether uploads may start.
        if (activePage == null) return;
        // Same gate as OnPageChanged: the page must allow uploads and no run may be active or
        // cancelled.
        if (activePage.CanStartUploads && !uploadCanceled && !uploading)
        {
          StartPublicationUploads();
        }
      }, null);
    }

    /// <summary>
    /// Removes the failing job, latches the cancel flag so no run restarts by itself, and shows an
    /// error on the UI thread.
    /// </summary>
    private void PublicationUploadError(object sender, JobErrorArgs e)
    {
      WebAccessThread.TransferManager.Jobs.Remove(sender as NetTransferJob);
      uploadCanceled = true;
      string lMessageText = null;
      try
      {
        // Rethrowing lets the message be picked by exception type; both branches currently choose
        // the same resource text.
        throw e.Error;
      }
      catch (FileNotFoundException)
      {
        lMessageText = Zendavio.Phobo.Properties.Resources.PhoboSheet_PublicationUploadFailed;
      }
      catch
      {
        lMessageText = Zendavio.Phobo.Properties.Resources.PhoboSheet_PublicationUploadFailed;
      }
      if (!String.IsNullOrEmpty(lMessageText))
      {
        // Send, unlike Post, makes the calling thread wait until the modal box is dismissed.
        syncContext.Send((x) =>
        {
          MessageBox.Show(lMessageText);
        }, null);
      }
    }
    /// <summary>
    /// Cancel-button handler for an upload run, passed to ShowWaiting by StartPublicationUploads.
    /// </summary>
    private void PublicationUploadCancel(object sender, EventArgs e)
    {
      uploadCanceled = true;
      WebAccessThread.StopPublicationUploads();
      // Only job-level handlers are removed here; the task handlers hooked at start stay attached.
      foreach (NetTransferJob job in WebAccessThread.TransferManager.Jobs)
      {
        if (job is PublicationImagesUpload)
        {
          (job as PublicationImagesUpload).ProgressChanged -= new EventHandler<TransferProgressChangedArgs>(UploadProgressChanged);
          (job as PublicationImagesUpload).Error -= new EventHandler<JobErrorArgs>(PublicationUploadError);
        }
      }
      ReinitializePublications();
      HideWaiting();
      uploading = false;
    }

    /// <summary>
    /// Runs for every job leaving the transfer collection; only image-upload jobs are unhooked and
    /// counted.
    /// </summary>
    private void TransferJobRemoved(object sender, ItemRemovedArgs<NetTransferJob> e)
    {
      if (e.Item is PublicationImagesUpload)
      {
        (e.Item as PublicationImagesUpload).ProgressChanged -= new EventHandler<TransferProgressChangedArgs>(UploadProgressChanged);
        (e.Item as PublicationImagesUpload).Error -= new EventHandler<JobErrorArgs>(PublicationUploadError);
        // The summary appears once, when the removed job was the last PublicationImagesUpload left
        // in the collection.
        bool lLastUpload = true;
        foreach (NetTransferJob job in (sender as NetTransferJobCollection))
        {
          if (job is PublicationImagesUpload)
          {
            lLastUpload = false;
            break;
          }
        }
        if (lLastUpload)
        {
          syncContext.Post((qo) =>
          {
            // Any failed task shows an error with the not-uploaded count: 10 tasks with 7 finished
            // reports 3 of 10.
            if (uploadImagesFailed > 0)
            {
              MessageBox.Show(String.Format(Zendavio.Phobo.Properties.Resources.PhoboSheet_PublicationUploadError, uploadImagesCount - uploadImagesUploaded, uploadImagesCount), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
              MessageBox.Show(Zendavio.Phobo.Properties.Resources.PhoboSheet_PublicationUploadSuccess, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Whatever the outcome, publications reload, the status returns to Online and the run
            // flag clears so later pending uploads can start.
            ReinitializePublications();
            PageButtonArea.SetOnlineWebStatus(PhoboWebStatus.Online);
            HideWaiting();
            uploading = false;
          }, null);
        }
      }
    }

    private int CalculateUploadProgress()
    {
      int lCount = 0;
      int lProgress = 0;
      foreach (NetTransferJob job in WebAccessThread.TransferManager.Jobs)
      {
        if (job is PublicationImagesUpload)
        {
          lCount++;
          lProgress += job.Percentage;
        }
      }
      // Integer division truncates: jobs at 50 and 75 give 62; with no jobs the result is 0 rather
      // than a division by zero.
      return lCount > 0 ? lProgress / lCount : 0;
    }

    /// <summary>
    /// Shared by job and task progress events: jobs drive the main bar and the status area, tasks
    /// drive the second bar and the speed text.
    /// </summary>
    private void UploadProgressChanged(object sender, TransferProgressChangedArgs e)
    {
      if (sender is NetTransferJob)
      {
        syncContext.Post((qo) =>
        {
          int lImagePercents = CalculateUploadProgress();
          SetWaitingProgress(lImagePercents);
          PageButtonArea.SetOnlineWebStatus(PhoboWebStatus.Uploading, lImagePercents);
        }, null);
      }
      if (sender is NetTransferTask)
      {
        syncContext.Post((m) =>
        {
          SetWaitingProgress2(e.Percentage);
          TimeSpan lElapsed = DateTime.Now - lastShownProgressTime;
          // Bytes of unfinished tasks minus what the current task has sent, since
          // uploadRemainingSize only drops when a task finishes.
          long lRemaining = uploadRemainingSize - e.TransferedUnits;
          // Speed and time left refresh at most every three seconds so the figures do not jitter
          // between events.
          if (lElapsed.TotalSeconds >= 3.0)
          {
            long lBytes = lastShownRemainingSize - lRemaining;
            // Clamped to one byte so the speed is never zero or negative and the time-left
            // division stays finite.
            if (lBytes < 1)
              lBytes = 1;
            // Example: 10,000,000 bytes left at the last snapshot and 7,000,000 now, 3 s later,
            // gives 3,000,000 bytes moved, a speed of 1,000,000 B/s and 7 s left.
            uploadTimeRemaining = TimeSpan.FromSeconds(lRemaining
              / (lBytes / (DateTime.Now - lastShownProgressTime).TotalSeconds));
            uploadSpeed = (long)(lBytes / (DateTime.Now - lastShownProgressTime).TotalSeconds);
            lastShownRemainingSize = lRemaining;
            lastShownProgressTime = DateTime.Now;
          }
          // Shows the task in progress, one past the finished count, so after three finished tasks
          // it reads 4 of 10.
          SetWaitingMessage(FormatUploadProgressMessage(uploadImagesUploaded + 1,
            uploadImagesCount,
            uploadTotalSize - lRemaining, uploadTotalSize,
            uploadSpeed, uploadTimeRemaining));

          // Treats the sender as a WebSvcUploadTask, the only task type StartPublicationUploads
          // hooks.
          SetProgressMessage(String.Format("{0}   ({1} / {2})", Path.GetFileName((sender as WebSvcUploadTask).FileName),
            FileSizeToHumanReadable(e.TransferedUnits), FileSizeToHumanReadable(e.TotalUnits)));
        }, null);
      }
    }

    /// <summary>
    /// Shows the cancellable waiting panel and hands the files to image processing; a null or empty
    /// array does nothing.
    /// </summary>
    public void StartImageProcessing(string[] aFiles)
    {
      fImageProcessingCount = aFiles == null ? 0 : aFiles.GetLength(0);
      if (fImageProcessingCount > 0)
      {
        ShowWaiting(Zendavio.Phobo.Properties.Resources.Page4Pictures_ProcessingFiles, ProgressBarKind.Simple, btnCancelImageProcessing_Click);
        // The bar maximum becomes the file count, so progress in this mode is a number of files,
        // not a percentage.
        SetWaitingProgressMaximum(fImageProcessingCount);
        Zendavio.Phobo.ImageProcessing.GImageProcessing.ProcessNewInsertedImages(aFiles, DataPublication
          .GPublication.PublicationID);
      }
    }

    /// <summary>
    /// Disables the button so the cancel query goes out once, then asks the database client to
    /// cancel processing for the current publication.
    /// </summary>
    private void btnCancelImageProcessing_Click(object aSender, EventArgs e)
    {
      (aSender as SimpleButton).Enabled = false;
      DataCommon.DBClient.AssignQueryCommandText("Cancel ImageProcessing");
      DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
      DataCommon.DBClient.Query.Execute();
    }

    /// <summary>
    /// Example: 10 files with 3 remaining shows (7 / 10) and sets the bar to 7.
    /// </summary>
    private void ProcessingThreads_ThumbRemaining(ThreadProcessingThumbs aSender, int aRemaining)
    {
      aSender.SyncContext.Post((e) =>
      {
        // A zero count means the run ended or never started, so late notifications are ignored.
        if (fImageProcessingCount > 0)
        {
          SetWaitingMessage(String.Format("{0}   ({1} / {2})",
                                          Zendavio.Phobo.Properties.Resources.Page4Pictures_CreatingThumbs,
                                          fImageProcessingCount - aRemaining, fImageProcessingCount));
          SetWaitingProgress(fImageProcessingCount - aRemaining);
        }
      }, null);
    }

    private void ProcessingThreads_ThumbCreationFinished(object aSender, EventArgs e)
    {
      (aSender as ThreadProcessingThumbs).SyncContext.Post((m) =>
      {
        if (fImageProcessingCount > 0)
        {
          // Clearing the count before hiding the panel turns any later remaining notifications
          // into no-ops.
          fImageProcessingCount = 0;
          HideWaiting();
        }
      }, null);
    }

    /// <summary>
    /// Only swaps the message; copy progress does not move the bar.
    /// </summary>
    private void ProcessingThreads_CopyRemaining(ThreadProcessingCopy aSender, int aRemaining)
    {
      aSender.SyncContext.Post((e) =>
      {
        if (fImageProcessingCount > 0)
        {
          SetWaitingMessage(Zendavio.Phobo.Properties.Resources.Page4Pictures_CopyingFiles);
        }
      }, null);
    }

    /// <summary>
    /// Adds each new thumbnail's item to the shared picture list as soon as it exists.
    /// </summary>
    private void ProcessingThreads_ThumbCreated(ThreadProcessingThumbs aSender, int aOimID)
    {
      aSender.SyncContext.Post((e) =>
      {
        PictureList.InsertFile(aOimID);
      }, null);
    }

    public void ShowWaiting(string aMessage, ProgressBarKind aProgressBarKind)
    {
      ShowWaiting(aMessage, aProgressBarKind, null);
    }
    /// <summary>
    /// Replaces the main panel with the waiting panel; a null cancel handler hides and disables the
    /// cancel button.
    /// </summary>
    public void ShowWaiting(string aMessage, ProgressBarKind aProgressBarKind, EventHandler aCancelButtonClick)
    {
      cancelButtonClick = aCancelButtonClick;
      
      btnCancelWaiting.Visible = cancelButtonClick != null;
      btnCancelWaiting.Enabled = cancelButtonClick != null;
      labelWaitingMessage.Text = aMessage;
      labelProgress.Text = " ";
      progressBar.Position = 0;
      progressBar.Properties.Maximum = 100;
      // Simple shows one bar, Detailed shows both bars, Marquee shows only the marquee.
      progressBar.Visible = (aProgressBarKind != ProgressBarKind.Marquee);
      progressBar2.Position = 0;
      progressBar2.Properties.Maximum = 100;
      progressBar2.Visible = (aProgressBarKind == ProgressBarKind.Detailed);
      marqueeProgressBar.Visible = (aProgressBarKind == ProgressBarKind.Marquee);
      pnlWaiting.Dock = DockStyle.Fill;
      pnlWaiting.Visible = true;
      MainPanel.Visible = false;
      // Pumps messages so the panel paints before the caller starts blocking work.
      Application.DoEvents();
    }
    
    /// <summary>
    /// Also drops the cancel handler, so the button cannot fire into a finished operation.
    /// </summary>
    public void HideWaiting()
    {
      cancelButtonClick = null;
      pnlWaiting.Visible = false;
      MainPanel.Visible = true;
      Application.DoEvents();
    }
    
    public void SetWaitingMessage(string aMessage)
    {
      labelWaitingMessage.Text = aMessage;
    }

    public void SetWaitingProgressMaximum(int aMaximum)
    {
      progressBar.Properties.Maximum = aMaximum;
    }
    
    public void SetWaitingProgress(int aPercentage)
    {
      progressBar.Position = aPercentage;
    }

    public void SetWaitingProgress2Maximum(int aMaximum)
    {
      progressBar2.Properties.Maximum = aMaximum;
    }
    
    public void SetWaitingProgress2(int aPercentage)
    {
      progressBar2.Position = aPercentage;
    }
    
    public void SetProgressMessage(string aMessage)
    {
      labelProgress.Text = aMessage;
    }

    private void WebAccessThread_StatusChanged(WebAccessThread.ThreadState aStatus)
    {
      // Skipped once the form is disposed; otherwise the panel updates synchronously on the UI
      // thread.
      if (IsDisposed) return;
      syncContext.Send((state) =>
      {
        UpdateWebStatusPanel(aStatus);
      }, null);
    }


    private void UpdateWebStatusPanel(WebAccessThread.ThreadState threadStatus)
    {
      // AuthenticationFailed and Offline both map to Offline; every other state counts as Online.
      PhoboWebStatus newWebStatus = threadStatus == WebAccessThread.ThreadState.AuthenticationFailed ||
                                    threadStatus == WebAccessThread.ThreadState.Offline
                                     ? PhoboWebStatus.Offline
                                     : PhoboWebStatus.Online;

      PageButtonArea.SetOnlineWebStatus(newWebStatus);

      // The status control refreshes on every call, but the log records only real changes.
      if (prevWebStatus != newWebStatus)
      {
        ApplicationLog.Log("Change WebStatus to : {0}", newWebStatus.ToString());
        prevWebStatus = newWebStatus;
      }
    }

    /// <summary>
    /// Each step is taken above 900 units but divides by 1024, so 950 bytes prints as 0.93 kB and
    /// 1,500,000 bytes as 1.43 MB.
    /// </summary>
    private string FileSizeToHumanReadable(long aSize)
    {
      string lUnit = "B";
      double lSize = aSize;
      if (lSize > 900)
      {
        lUnit = "kB";
        lSize /= 1024;
        if (lSize > 900)
        {
          lUnit = "MB";
          lSize /= 1024;
          if (lSize > 900)
          {
            lUnit = "GB";
            lSize /= 1024;
          }
        }
      }
      // The N format gives two decimals and the current culture's separators.
      return String.Format("{0:N} {1}", lSize, lUnit);
    }
    #endregion

    /// <summary>
    /// Builds the controls, hides the waiting panel, hooks processing and name-box events, then
    /// adds the pages in wizard order.
    /// </summary>
    public PhoboSheet()
    {
      InitializeComponent();
      SuspendLayout();
      try
      {
        HideWaiting();
        // The icon depends on whether the OS reports theme support.
        if (OSFeature.Feature.IsPresent(OSFeature.Themes))
        {
          this.Icon = Zendavio.Phobo.Properties.Resources.FormIconRGBA;
        }
        else
        {
          this.Icon = Zendavio.Phobo.Properties.Resources.FormIcon256;
        }
        WizardButtons = WizButtonType.Right | WizButtonType.Prev | WizButtonType.Next;
        pnlWaiting.BackColor = WizColor.LightGray;
        pnlWaitingBottom.BackColor = WizColor.DarkGray;
        TopPanel.PublicationNameControl.KeyDown += new KeyEventHandler(PublicationNameControl_KeyDown);
        TopPanel.PublicationNameControl.Leave += new EventHandler(PublicationNameControl_Leave);
      }
      finally
      {
        ResumeLayout();
      }
      // A new picture list replaces the static one before the pages are built.
      PictureList = new DataPicture.DataPictures();
      ProcessingThreads.ThumbCreationFinished += new EventHandler(ProcessingThreads_ThumbCreationFinished);
      ProcessingThreads.ThumbRemaining += new ThreadProcessingThumbsRemainingNotify(ProcessingThreads_ThumbRemaining);
      ProcessingThreads.CopyRemaining += new ThreadProcessingCopyRemainingNotify(ProcessingThreads_CopyRemaining);
      ProcessingThreads.ThumbCreated += new ThreadProcessingThumbsNewItemNotify(ProcessingThreads_ThumbCreated);

      // Page0 and Page5 are also kept in static fields; the other pages are reachable only through
      // the wizard.
      Page0 = new Page0Registration(this);
      AddNewPage(Page0);
      AddNewPage(new Page2Products(this));
      AddNewPage(new Page3Design(this));
      AddNewPage(new Page4Pictures(this));
      Page5 = new Page5PicturePos(this);
      AddNewPage(Page5);
      AddNewPage(new Page6View(this));
      AddNewPage(new Page7Shopping(this));
    }

    private void PhoboSheet_Shown(object sender, EventArgs e)
    {
      if (FormSplashScreen.Instance != null)
      {
        FormSplashScreen.Instance.Close();
      }
    }

    /// <summary>
    /// Forwards to whichever operation last called ShowWaiting with a handler.
    /// </summary>
    private void btnCancelWaiting_Click(object sender, EventArgs e)
    {
      if (cancelButtonClick != null)
      {
        cancelButtonClick(sender, new EventArgs());
      }
    }

    private void PublicationNameControl_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.Enter)
      {
        // Marking Enter handled keeps it from reaching the form; the name change is applied just
        // as on leaving the box.
        e.Handled = true;
        if (Page0 != null)
        {
          Page0.ProcessPublicationNameChanged();
        }
      }
    }

    private void PublicationNameControl_Leave(object sender, EventArgs e)
    {
      if (Page0 != null)
      {
        Page0.ProcessPublicationNameChanged();
      }
    }
    
    public void ReinitializePublications()
    {
      if (Page0 != null)
      {
        Page0.ReinitializePublications();
      }
    }

    protected override bool ProcessCmdKey(ref Message aMsg, Keys aKeyData)
    {
      bool lResult = false;
      // Menu shortcuts are tried first, but not while the waiting panel covers the pages;
      // unhandled keys go to the base form.
      if (TopPanel.ActionMenuStrip != null && !pnlWaiting.Visible)
      {
        lResult = TopPanel.ActionMenuStrip.ProcessCmdKey(ref aMsg, aKeyData);
      }
      if (!lResult)
      {
        lResult = base.ProcessCmdKey(ref aMsg, aKeyData);
      }
      return lResult;
    }

    /// <summary>
    /// Unhooks the web access events so the closed form stops receiving them; delegates for the
    /// same method and instance compare equal, so removal with new instances works.
    /// </summary>
    private void PhoboSheet_FormClosing(object sender, FormClosingEventArgs e)
    {
      WebAccessThread.UploadsPending -= new EventHandler(WebAccessThread_UploadsPending);
      WebAccessThread.PublicationDataUploaded -= new EventHandler(PublicationDataUploaded);
      WebAccessThread.StateChanged -= new WebAccessThreadStateEventHandler(WebAccessThread_StatusChanged);
      WebAccessThread.TransferManager.Jobs.ItemRemoved -= new EventHandler<ItemRemovedArgs<NetTransferJob>>(TransferJobRemoved);
    }

    protected override void OnPageChanged(WizPage aActivePage)
    {
      base.OnPageChanged(aActivePage);
      activePage = aActivePage;
      // Entering an upload-capable page starts a run if uploads are pending and the user has not
      // cancelled.
      if (aActivePage.CanStartUploads && !uploadCanceled && WebAccessThread.IsPublicationUploadPending())
      {
        StartPublicationUploads();
      }
    }

    private string FormatUploadProgressMessage(int aPicUploaded, int aPicTotal,
                                               long aSizeUploaded, long aSizeTotal,
                                               long aSpeed, TimeSpan aTimeLeft)
    {
      // The time left is passed as a DateTime built from the span's ticks, for the resource's
      // format string.
      return String.Format(Zendavio.Phobo.Properties.Resources.PhoboSheet_UploadingPublicationData,
        aPicUploaded, aPicTotal,
        FileSizeToHumanReadable(aSizeUploaded), FileSizeToHumanReadable(aSizeTotal),
        FileSizeToHumanReadable(aSpeed), new DateTime(aTimeLeft.Ticks));
    }

    /// <summary>
    /// Resets the counters, hooks every image-upload job and its tasks, then shows the detailed
    /// panel and asks the web thread to start.
    /// </summary>
    public void StartPublicationUploads()
    {
      if (uploadCanceled || uploading)
      {
        return;
      }
      uploading = true;
      uploadImagesCount = 0;
      uploadImagesUploaded = 0;
      uploadImagesFailed = 0;
      uploadTotalSize = 0;
      uploadTimeRemaining = TimeSpan.Zero;
      uploadSpeed = 0;

      // Each task adds one image and its file size; tasks are hooked for progress, completion and
      // failure.
      foreach (NetTransferJob job in WebAccessThread.TransferManager.Jobs)
      {
        if (job is PublicationImagesUpload)
        {
          (job as PublicationImagesUpload).ProgressChanged += new EventHandler<TransferProgressChangedArgs>(UploadProgressChanged);
          (job as PublicationImagesUpload).Error += new EventHandler<JobErrorArgs>(PublicationUploadError);
          foreach (WebSvcUploadTask task in job.Tasks)
          {
            uploadImagesCount++;
            uploadTotalSize += task.FileSize;
            task.ProgressChanged += new EventHandler<TransferProgressChangedArgs>(UploadProgressChanged);
            task.Finished += new EventHandler(ImageUploadFinished);
            task.Failed += new EventHandler<TaskFailedArgs>(ImageUploadFailed);
          }
        }
      }

      // Opens the speed measurement window at the full total.
      lastShownProgressTime = DateTime.Now;
      uploadRemainingSize = uploadTotalSize;
      lastShownRemainingSize = uploadTotalSize;

      ShowWaiting(FormatUploadProgressMessage(1, uploadImagesCount, 0, uploadTotalSize, uploadSpeed, uploadTimeRemaining)
        , ProgressBarKind.Detailed, PublicationUploadCancel);
      
      // If the thread refuses to start, the run is marked cancelled, so no retry happens until
      // ResetUploadCanceled.
      if (!WebAccessThread.StartPublicationUploads())
      {
        uploadCanceled = true;
        uploading = false;
        HideWaiting();
      }
    }

    /// <summary>
    /// Counted on the UI thread, like the other counters.
    /// </summary>
    private void ImageUploadFailed(object sender, TaskFailedArgs e)
    {
      syncContext.Post((m) =>
      {
        uploadImagesFailed++;
      }, null);
    }

    private void ImageUploadFinished(object sender, EventArgs e)
    {
      syncContext.Post((m) =>
      {
        uploadImagesUploaded++;
        // Lowers the remaining bytes by the finished file's size, keeping the progress baseline in
        // step with finished files.
        uploadRemainingSize -= (sender as WebSvcUploadTask).FileSize;
      }, null);
    }
    
    /// <summary>
    /// Clears the cancel latch so the next page change or pending notice can start uploads again.
    /// </summary>
    public void ResetUploadCanceled()
    {
      uploadCanceled = false;
    }
    
    /// <summary>
    /// Last status written to the log.
    /// </summary>
    private PhoboWebStatus prevWebStatus;

    /// <summary>
    /// Captured in Load and null before it, so the handlers rely on Load having run.
    /// </summary>
    private SynchronizationContext syncContext;
    /// <summary>
    /// Handler the cancel button forwards to; set by ShowWaiting, cleared by HideWaiting.
    /// </summary>
    private EventHandler cancelButtonClick;
    private WizPage activePage = null;

    /// <summary>
    /// Files in the current image run; zero when none is active.
    /// </summary>
    private int fImageProcessingCount;

    private System.ComponentModel.IContainer components = null;
    private Panel pnlWaiting;
    private SimpleButton btnCancelWaiting;
    private PictureBox pictureBox1;
    private Panel pnlWaitingBottom;
    private Panel panel1;
    private MarqueeProgressBarControl marqueeProgressBar;
    private LabelControl labelWaitingMessage;
    private ProgressBarControl progressBar;
    private LabelControl labelProgress;
    private ProgressBarControl progressBar2;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: waiting panel with message, progress bars, picture and a bottom bar holding
    /// the cancel button, plus the form's load, shown and closing events.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoboSheet));
      this.pnlWaiting = new Panel();
      this.panel1 = new Panel();
      this.labelWaitingMessage = new LabelControl();
      this.marqueeProgressBar = new MarqueeProgressBarControl();
      this.progressBar = new ProgressBarControl();
      this.labelProgress = new LabelControl();
      this.progressBar2 = new ProgressBarControl();
      this.pictureBox1 = new PictureBox();
      this.pnlWaitingBottom = new Panel();
      this.btnCancelWaiting = new SimpleButton();
      this.pnlWaiting.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.progressBar2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.pnlWaitingBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlWaiting
      // 
      this.pnlWaiting.BackColor = Color.Black;
      this.pnlWaiting.Controls.Add(this.panel1);
      this.pnlWaiting.Controls.Add(this.pictureBox1);
      this.pnlWaiting.Controls.Add(this.pnlWaitingBottom);
      resources.ApplyResources(this.pnlWaiting, "pnlWaiting");
      this.pnlWaiting.Name = "pnlWaiting";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.labelWaitingMessage);
      this.panel1.Controls.Add(this.marqueeProgressBar);
      this.panel1.Controls.Add(this.progressBar);
      this.panel1.Controls.Add(this.labelProgress);
      this.panel1.Controls.Add(this.progressBar2);
      this.panel1.Name = "panel1";
      // 
      // labelWaitingMessage
      // 
      this.labelWaitingMessage.Appearance.ForeColor = Color.White;
      this.labelWaitingMessage.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this.labelWaitingMessage, "labelWaitingMessage");
      this.labelWaitingMessage.Name = "labelWaitingMessage";
      // 
      // marqueeProgressBar
      // 
      resources.ApplyResources(this.marqueeProgressBar, "marqueeProgressBar");
      this.marqueeProgressBar.Name = "marqueeProgressBar";
      // 
      // progressBar
      // 
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.Name = "progressBar";
      // 
      // labelProgress
      // 
      this.labelProgress.Appearance.ForeColor = Color.White;
      this.labelProgress.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this.labelProgress, "labelProgress");
      this.labelProgress.Name = "labelProgress";
      // 
      // progressBar2
      // 
      resources.ApplyResources(this.progressBar2, "progressBar2");
      this.progressBar2.Name = "progressBar2";
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Image = Zendavio.Phobo.Properties.Resources.HeySmileTransparent;
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // pnlWaitingBottom
      // 
      this.pnlWaitingBottom.BackColor = Color.FromArgb(48, 48, 48);
      this.pnlWaitingBottom.Controls.Add(this.btnCancelWaiting);
      resources.ApplyResources(this.pnlWaitingBottom, "pnlWaitingBottom");
      this.pnlWaitingBottom.Name = "pnlWaitingBottom";
      // 
      // btnCancelWaiting
      // 
      resources.ApplyResources(this.btnCancelWaiting, "btnCancelWaiting");
      this.btnCancelWaiting.Name = "btnCancelWaiting";
      this.btnCancelWaiting.Click += new EventHandler(this.btnCancelWaiting_Click);
      // 
      // PhoboSheet
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.pnlWaiting);
      this.Name = "PhoboSheet";
      this.WindowState = FormWindowState.Maximized;
      this.Shown += new EventHandler(this.PhoboSheet_Shown);
      this.FormClosing += new FormClosingEventHandler(this.PhoboSheet_FormClosing);
      this.Load += new EventHandler(this.PhoboSheet_Load);
      this.Controls.SetChildIndex(this.pnlWaiting, 0);
      this.pnlWaiting.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.progressBar2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.pnlWaitingBottom.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
