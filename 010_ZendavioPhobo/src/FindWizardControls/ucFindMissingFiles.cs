/*
 * Wizard page where the user picks a folder, which is then searched (with its subfolders if
 * chosen) on a background worker for files named like pictures recorded as missing. SetPageData
 * fills the controls from the shared FindMissingContext, and GetPageData writes them back.
 * ValidatePage copies the input into the context and runs SearchDir under a progress dialog. Each
 * match writes the new path to the database and raises the entry's MatchLevel in the same context
 * that the report page reads afterwards.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Controls;

namespace Zendavio.Phobo.FindWizardControls {
  public partial class ucFindMissingFiles : ucWizardPage {

    /// <summary>
    /// Shared with the report page. The parameterless constructor leaves it null, and every page
    /// method here dereferences it.
    /// </summary>
    private FindMissingContext fContext;
    /// <summary>
    /// Set by SearchDir on the worker thread whenever an entry is updated. It is reset before each
    /// search and read after the progress dialog returns.
    /// </summary>
    private Boolean fHasMatch;

    #region Construction

    public ucFindMissingFiles() {
      InitializeComponent();
    }

    public ucFindMissingFiles(FindMissingContext aContext, frmCommonWizard aWizardForm) {
      InitializeComponent();
      fContext = aContext;
      WizardForm = aWizardForm;
    }

    #endregion

    #region ucWizardPage

    public override void SetPageData() {
      base.SetPageData();
      chkRecursive.Checked = fContext.Recursive;
      edtPath.Text = fContext.Path;
      StringBuilder lOutBuf;
      StringBuilder lInBuf;
      foreach (MissingFileInfo lInfo in fContext.MissingFiles) {
        // Each stored path is shortened by PathCompactPathEx with a limit of 70 into a
        // 260-character buffer so that long paths fit the list. The list shows the missing entries
        // in context order.
        lOutBuf = new StringBuilder(260);
        lInBuf = new StringBuilder(lInfo.OimFileName, 260);
        Win32.PathCompactPathEx(lOutBuf, lInBuf, 70, 0);
        lstMissingFiles.Items.Add(lOutBuf.ToString());
      }
    }

    public override void GetPageData() {
      base.GetPageData();
      fContext.Recursive = chkRecursive.Checked;
      fContext.Path = edtPath.Text;
    }

    /// <summary>
    /// Scans one directory and, when Recursive is set, its subdirectories depth first. Returns
    /// false only when cancellation is pending, which unwinds the whole recursion. An unreadable
    /// folder or file is reported as progress, with the exception as state, and skipped; the method
    /// returns true so the search goes on.
    /// </summary>
    private Boolean SearchDir(RDBDelegateWorker aWorker, DirectoryInfo aDirectory) {
      if (aWorker.CancellationPending) {
        return false;
      }	      
      aWorker.ReportProgress(0, aDirectory.FullName);
      String[] lFiles;
      try {
        lFiles = Directory.GetFiles(aDirectory.FullName);
      } catch (UnauthorizedAccessException ex) {
        aWorker.ReportProgress(0, ex);
        return true;
      } catch (IOException ex) {
        aWorker.ReportProgress(0, ex);
        return true;
      }
      
      foreach (String lPath in lFiles) {
	
        String lFileName = Path.GetFileName(lPath);

        //Search in missing files by filename (quick)
        MissingFileInfo lMissingInfo = null;
        // The cheap case-insensitive name comparison comes first, so only files whose name matches
        // some missing entry get hashed. Entries are compared by the file-name part of their
        // stored path: for example, C:\old\IMG_01.JPG matches img_01.jpg found in any folder.
        foreach (MissingFileInfo lInfo in fContext.MissingFiles) {
          if (String.Compare(lFileName, Path.GetFileName(lInfo.OimFileName), true) == 0) {
            lMissingInfo = lInfo;
            break;
          }
        }
	
        if (lMissingInfo != null) { //Match file name!	      
          String lMD5;
          try {
            lMD5 = FileUtils.CalculateFileHash(lPath);
          } catch (UnauthorizedAccessException ex) {
            aWorker.ReportProgress(0, ex);
            continue;
          } catch (IOException ex) {
            aWorker.ReportProgress(0, ex);
            continue;
          }		
          
          //Search by filename and then hash (limit search more)
          foreach (MissingFileInfo lInfo in fContext.MissingFiles) {
            // Stronger pass: every entry not yet at Hash that has the same name and a stored MD5
            // equal to this file's is pointed at this path and raised to Hash. A Name entry can be
            // upgraded here, which replaces its earlier path. Clearing lMissingInfo makes the
            // name-only pass below skip this file.
            if ((lInfo.MatchLevel < MissingFileMatchLevel.Hash)
                && (String.Compare(lFileName, Path.GetFileName(lInfo.OimFileName), true) == 0)
                && (lInfo.PicHiResMD5 == lMD5)) {
              //We can update missing file with majority match!
              DBClient.ThreadDBClient.AssignQueryCommandText("UpdateOfflineImageFilename");
              DBClient.ThreadDBClient.Query.Parameters.Add("picID", lInfo.PicID);
              DBClient.ThreadDBClient.Query.Parameters.Add("oimFileName", lPath);
              DBClient.ThreadDBClient.Query.Execute();
              lInfo.MatchLevel = MissingFileMatchLevel.Hash;
              fHasMatch = true;

              // do not re-process this one
              lMissingInfo = null;
            }
          }
	  
          //Search by filename (limit search more)
          if (lMissingInfo != null) {
            // Runs only when no entry matched by hash. Every entry still at None with this name
            // gets this path at Name level, so an entry already matched by name keeps its first
            // path. Example: if the stored hash differs from the file's, img_01.jpg becomes a Name
            // match.
            foreach (MissingFileInfo lInfo in fContext.MissingFiles) {
              if ((lInfo.MatchLevel < MissingFileMatchLevel.Name)
                  && (String.Compare(lFileName, Path.GetFileName(lInfo.OimFileName), true) == 0)) {
                //We can update missing file!
                DBClient.ThreadDBClient.AssignQueryCommandText("UpdateOfflineImageFilename");
                DBClient.ThreadDBClient.Query.Parameters.Add("picID", lInfo.PicID);
                DBClient.ThreadDBClient.Query.Parameters.Add("oimFileName", lPath);
                DBClient.ThreadDBClient.Query.Execute();
                lInfo.MatchLevel = MissingFileMatchLevel.Name;
                fHasMatch = true;
              }
            }
          }
        }
      }

      if (fContext.Recursive) {
        DirectoryInfo[] lSubDirs = aDirectory.GetDirectories();
        foreach (DirectoryInfo lSubDir in lSubDirs) {
          // A false result means cancellation, so it is passed straight up without scanning the
          // remaining siblings.
          if (!SearchDir(aWorker, lSubDir)) {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Runs the search when the user leaves the page. Returning false keeps the wizard on this
    /// page.
    /// </summary>
    public override Boolean ValidatePage() {
      if (String.IsNullOrEmpty(edtPath.Text)) {
        MessageBox.Show(WinFormsUtils.MainForm, Zendavio.Phobo.Properties.Resources.ucFindMissingFiles_MustEnterPath, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
        edtPath.Focus();
        return false;
      }
      if (!Directory.Exists(edtPath.Text)) {
        MessageBox.Show(WinFormsUtils.MainForm, Zendavio.Phobo.Properties.Resources.ucFindMissingFiles_PathNotExists, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
        edtPath.Focus();
        return false;
      }
      
      // Resetting keeps a previous search's result from being reused. Copying the edit fields into
      // the context before the worker starts lets the worker read fContext.Path instead of the
      // controls.
      fHasMatch = false;
      this.GetPageData();
      
      DBThreadDatabaseConnection lConnection = Zendavio.Phobo.BusLa.DatabaseAccess.GetConnectionParams(null);
      // Runs on the worker and returns false when the user cancelled during the scan.
      RDBDelegateWorkerDelegate lDelegate = delegate(RDBDelegateWorker aWorker) {
	  
        DirectoryInfo lDir = new DirectoryInfo(fContext.Path);
        SearchDir(aWorker, lDir);
	  
        if (aWorker.CancellationPending) {
          return false;
        }
        return true;
      };

      using (RDBDelegateWorker lRDBWorker = new RDBDelegateWorker(lConnection, lDelegate)) {
        lRDBWorker.WorkerReportsProgress = true;
        lRDBWorker.WorkerReportsStatusOnly = true;

        //Spustime
        if (!frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.ucFindMissingFiles_Searching, lRDBWorker)) {
          return false;
        }
        if (lRDBWorker.Error != null) {
          WinFormsUtils.LogAndShowException(lRDBWorker.Error);
          return false;
        }
        
      } //using
        

      // Any match marks the publication for checking and lets the wizard move on to the report.
      // With no match the user is told and stays on this page.
      if (fHasMatch) {
        Zendavio.Phobo.BusLa.ImageProcessing.AddPublicationToCheck(fContext.PubID);
      } else {
        MessageBox.Show(WinFormsUtils.MainForm, Zendavio.Phobo.Properties.Resources.ucFindMissingFiles_NoImagesFound, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      return fHasMatch;
    }
    #endregion

    #region Handlers

    private void btnSelectFolder_Click(object sender, EventArgs e) {
      using (FolderBrowserDialog lDialog = new FolderBrowserDialog()) {
        lDialog.ShowNewFolderButton = false;
        lDialog.Description = Zendavio.Phobo.Properties.Resources.ucFindMissingFiles_SelectFolder;
        // Starts the folder browser at the current path when one has been entered.
        if (!String.IsNullOrEmpty(edtPath.Text)) {
          lDialog.SelectedPath = edtPath.Text;
        }
        // A failure while opening the dialog is logged and shown instead of propagating.
        try {
          if (lDialog.ShowDialog(WinFormsUtils.MainForm) != DialogResult.OK) {
            return;
          }
        } catch (Exception ex) {
          ApplicationLog.Log(ex.Message);
          MessageBox.Show(WinFormsUtils.MainForm, String.Format(Zendavio.Phobo.Properties.Resources.ucSelectPictures_CannotOpenDir, ex.Message), Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        
        edtPath.Text = lDialog.SelectedPath;
      }
    }

    #endregion

  }

}
