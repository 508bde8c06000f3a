using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Zendavio.Common.BusLa;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.BrimeRel;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.Properties;
using Zendavio.Controls;
using Zendavio.Windows.Forms;


namespace Zendavio.Phobo.NewPublicationWizardControls
{
	/// <summary>
	/// Common routines for various classes
	/// </summary>
	class DownloadDesignUtils 
  {

    /// <summary>
    /// Check the required design has the correct size for this product
    /// </summary>
    /// <param name="aProduct">The product for which to check</param>
    /// <param name="aTheID">The ID of the required design</param>
    /// <param name="aPageCount">The page count for this product</param>
    /// <returns>True if the design is available, else false</returns>
    public static bool CheckSize(Product aProduct, int? aTheID, int aPageCount)
    {
      BusLa.DataProductVariants ProductVariants = new BusLa.DataProductVariants();
      ProductVariants.ReRead(aProduct.ID);
      // -1 means the product has no variant with this page count, so no design check is done.
      if (ProductVariants.GetIndexByPageCount(aPageCount) != -1)
      {
        return CheckDesigns(aProduct, aTheID);
      }

      // Try to generate a message that is somewhat informative about what is happening to the user
      string PageCount = aPageCount.ToString();
      // Builds a comma-separated list of the available page counts, for example "8, 12, 16", for
      // the warning.
      string AvailVariants = "";
      for (int i = 0; i < ProductVariants.Count; i++)
      {
        if (AvailVariants != "")
        {
          AvailVariants += ", ";  // Add a separator if this is not the first
        }
        AvailVariants += ProductVariants[i].PvaPageCount.ToString();
      }
      MessageBox.Show(Program.MainForm, string.Format(Resources.ucSelectProductSize_NoVariant, PageCount, AvailVariants), Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      return false;
    }


    /// <summary>
    /// Check whether the design with the given design ID is available for the given product.
    /// If the design is not available, download & install it. If it is not the current design, download and install it.
    /// If it is available locally, see if it is the latest version and if not, download and install it.
    /// </summary>
    /// <param name="aProduct">The product for which to check</param>
    /// <param name="aTheID">The ID of the required design</param>
    /// <returns>True if the design is available, else false</returns>
    public static bool CheckDesigns(Product aProduct, int? aTheID)
    {
      if (aProduct == null || !aTheID.HasValue)
      {
        return false;
      }

      ProductTheme Theme = ProductTheme.ReadTheme(aProduct.ID, aTheID.Value);
      if (Theme == null)
      {
        MessageBox.Show(Program.MainForm, Resources.DownloadDesignUtils_NoDesignAvailable, Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Question);
        return false;
      }

      // Nothing is downloaded when the designs are present and at their current release.
      if (Theme.DesignsInstalled && Theme.DesignsActual)
      {
        return true;
      }

      List<DesignInfo> lDesignsToDownload = new List<DesignInfo>();
      AddThemeToDownload(Theme, lDesignsToDownload);

      bool Result = DownloadDesigns(lDesignsToDownload, true);
      // Runs after the download whether it succeeded or not.
      DataPublication.InitSystemCaches(); // Update system caches if needed
      return Result;
    }

    /// <summary>
    /// Check the given designs are available for all enabled products.
    /// </summary>
    /// <param name="aThemesToDownload">The different designs to check</param>
    /// <returns>True if the designs are available, else false</returns>
    public static bool CheckDesigns(Collection<ProductTheme> aThemesToDownload)
    {
      // An empty or null list counts as failure, not as "nothing to do".
      if (aThemesToDownload == null || aThemesToDownload.Count == 0)
      {
        return false;
      }
      List<DesignInfo> lDesignsToDownload = new List<DesignInfo>();

      BindableListCollectionView Products = ProductList.EnabledProducts;
      for (int i = 0; i < Products.Count; i++)
      {
        Product Product = (Product)Products.GetItemAt(i);
        List<ProductTheme> lProductThemes = ProductTheme.ReadThemes(Product.ID);
        for (int j = 0; j < lProductThemes.Count; j++)
        {
          int TheID = lProductThemes[j].ID;
          // A theme is queued once for each product it belongs to; AddDesignToDownload drops the
          // repeats by design ID.
          for (int k = 0; k < aThemesToDownload.Count; k++)
          {
            if (aThemesToDownload[k].ID == TheID)
            {
              AddThemeToDownload(lProductThemes[j], lDesignsToDownload);
            }
          }
        }
      }

      // Returns true without touching the server when every matching design is already current.
      if (lDesignsToDownload.Count > 0)
      {
        bool Result = DownloadDesigns(lDesignsToDownload, false);
        DataPublication.InitSystemCaches();

        return Result;
      }

      return true;
    }


    private static void AddThemeToDownload(ProductTheme aTheme, List<DesignInfo> aDesignsToDownload)
    {
      // Any difference between the local and current release, older or not, queues the current
      // release.
      if (aTheme.LocalRelease != aTheme.CurrentRelease)
      {
        AddDesignToDownload(aTheme.DesignID, aTheme.CurrentRelease, aDesignsToDownload);
      }

      // The cover design is optional; a null cover ID means no cover to check.
      if (aTheme.CoverDesignID != null && (aTheme.CoverLocalRelease != aTheme.CoverCurrentRelease))
      {
        AddDesignToDownload((int)aTheme.CoverDesignID, (int)aTheme.CoverCurrentRelease, aDesignsToDownload);
      }
    }

    private static void AddDesignToDownload(int aDegID, int aRelease, List<DesignInfo> aDesignsToDownload)
    {
      // The first request for a design ID wins; later ones are ignored even when they carry
      // another release.
      foreach (DesignInfo Info in aDesignsToDownload)
      {
        if (Info.DesignID == aDegID)
        {
          return;
        }
      }
      aDesignsToDownload.Add(new DesignInfo(aDegID, aRelease));
    }


    /* Determine the extent to which the given fonts are already installed on the local system. */
    private static void CheckRequiredFonts(ICollection<RequiredFontInfo> aRequiredFonts, ICollection<RequiredFontInfo> aMissingFonts)
    {
      // The missing list is cleared first so it never holds entries from an earlier scan; an empty
      // required list leaves it empty.
      aMissingFonts.Clear();
      if (!System.IO.File.Exists(ApplicationConfig.WPFFontsExeFileName))
      {
        throw new Exception(string.Format(Resources.frmProgressDesignFonts_WPFFontsNotInstalled, ApplicationConfig.WPFFontsExeFileName));
      }

      // Call the WPF Fonts utility
      System.Diagnostics.Process WPFFontsProcess = System.Diagnostics.Process.Start(ApplicationConfig.WPFFontsExeFileName, Common.StringUtils.QuotedString(ApplicationConfig.WPFFontsXmlFileName, '"') + " " + Common.StringUtils.QuotedString(ApplicationConfig.WPFFontsLogFileName, '"'));
      // The null check is inside the try, so when Start returns null the finally calls Close on a
      // null reference and that error replaces the intended message.
      try
      {
        if (WPFFontsProcess == null)
        {
          throw new Exception(string.Format(Resources.frmProgressDesignFonts_WPFFontsFailedToStart, ApplicationConfig.WPFFontsExeFileName));
        }
        WPFFontsProcess.WaitForExit();
        // On a non-zero exit the utility's log text becomes the exception message when the log
        // exists; otherwise the exit code is reported.
        if (WPFFontsProcess.ExitCode != 0)
        {
          if (System.IO.File.Exists(ApplicationConfig.WPFFontsLogFileName))
          {
            throw new Exception(System.IO.File.ReadAllText(ApplicationConfig.WPFFontsLogFileName));
          }
          else
          {
            throw new Exception(string.Format(Resources.frmProgressDesignFonts_WPFFontsFailedWithExitCode, ApplicationConfig.WPFFontsExeFileName, WPFFontsProcess.ExitCode));
          }
        }
      }
      finally
      {
        WPFFontsProcess.Close();
      }

      // Get a list of installed fonts
      if (!System.IO.File.Exists(ApplicationConfig.WPFFontsXmlFileName))
      {
        throw new Exception(string.Format(Resources.frmProgressDesignFonts_WPFFontsXMLFileNotCreated, ApplicationConfig.WPFFontsXmlFileName));
      }

      WPFFonts.WPFFonts WPFFonts;
      using (System.IO.FileStream WPFFontsFileStream = new System.IO.FileStream(ApplicationConfig.WPFFontsXmlFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
      {
        System.Xml.Serialization.XmlSerializer WPFFontsSerializer = new System.Xml.Serialization.XmlSerializer(typeof(WPFFonts.WPFFonts));
        WPFFonts = (WPFFonts.WPFFonts)WPFFontsSerializer.Deserialize(WPFFontsFileStream);
      }

      // Check for any fonts required, but not installed
      bool RequiredFontInstalled;
      // Verify each font used in the design
      foreach (LorsaVan.PhoboWebService.RequiredFontInfo RequiredFont in aRequiredFonts)
      {
        // Search the fonts on the user's computer to see whether the required font is installed
        RequiredFontInstalled = false;
        if (WPFFonts != null && WPFFonts.Items != null)
        {
          foreach (WPFFonts.WPFFontsWPFFont WPFFont in WPFFonts.Items)
          {
            // A font counts as installed only when family (case-insensitive), style, weight and
            // stretch all match one installed face; a family with only other faces still counts as
            // missing.
            if (String.Compare(WPFFont.Family, RequiredFont.WPFFamily, true) == 0
              && WPFFont.Style == RequiredFont.WPFStyle
              && WPFFont.Weight == RequiredFont.WPFWeight
              && WPFFont.Stretch == RequiredFont.WPFStretch)
            {
              RequiredFontInstalled = true;
              break;
            }
          }
        }
        // If this font is missing, add it to a list of fonts that will need to be installed.
        if (!RequiredFontInstalled)
        {
          aMissingFonts.Add(RequiredFont);
        }
      }
    }

    /// <summary>
    /// Check the fonts required for a design and download and install any missing ones
    /// </summary>
    public static bool InstallFonts(ICollection<LorsaVan.PhoboWebService.RequiredFontInfo> lRequiredFonts, ICollection<LorsaVan.PhoboWebService.RequiredFontInfo> aMissingFonts)
    {
      RSTADelegateWorker CheckWorker = new RSTADelegateWorker(Program.MainForm, delegate(RSTADelegateWorker aWorker)
                            {
                              aWorker.ReportProgress(0, new DownloadDesignEventArgs(DownloadDesignEventArgs.VisualState.Startup));  // Switch to correct visual state
                              DesignFontsEventArgs DesignFontsArgs = new DesignFontsEventArgs();
                              DesignFontsArgs.MissingFonts = aMissingFonts;
                              aWorker.ReportProgress(0, DesignFontsArgs);  // Initial set of design fonts

                              List<RequiredFontInfo> lProgressDesignMissingFonts = new List<RequiredFontInfo>();

                              // Fonts are rescanned only when some font change has been seen: if
                              // none has ever been recorded, the first pass trusts the
                              // missing-font list passed in and goes straight to waiting for a
                              // change.
                              bool FirstTime = System.Threading.Interlocked.Read(ref frmMain.AbsoluteFontChangeCount) == 0;
                              while (!(aWorker.CancellationPending))
                              {
                                if (!FirstTime)
                                {
                                  aWorker.ReportProgress(0, new DownloadDesignEventArgs(DownloadDesignEventArgs.VisualState.Checking));  // Switch to correct visual state

                                  CheckRequiredFonts(lRequiredFonts, lProgressDesignMissingFonts);  // Get a new list of the required fonts
                                  if (lProgressDesignMissingFonts.Count == 0)
                                  {
                                    aWorker.ReportProgress(0, new DownloadDesignEventArgs(DownloadDesignEventArgs.VisualState.Installed));  // Switch to correct visual state
                                  }
                                  else
                                  {
                                    aWorker.ReportProgress(0, new DownloadDesignEventArgs(DownloadDesignEventArgs.VisualState.Startup));  // Switch to correct visual state
                                  }

                                  DesignFontsArgs.MissingFonts = lProgressDesignMissingFonts;
                                  aWorker.ReportProgress(0, DesignFontsArgs);
                                }
                                else
                                {
                                  FirstTime = false;
                                }

                                do
                                {
                                  // Exchange reads and clears the counter in one step, so a change
                                  // that lands between the read and the reset is still counted;
                                  // any non-zero count ends the wait and triggers a rescan, 100 ms
                                  // at most after the change.
                                  int Changes = System.Threading.Interlocked.Exchange(ref frmMain.FontChangeCount, 0);  // Reset the changed font count
                                  if (Changes != 0)  // If detected fonts change, re-scan immediately
                                  {
                                    break;
                                  }
                                  System.Threading.Thread.Sleep(100);
                                } while (!(aWorker.CancellationPending));
                              }

                              // The loop leaves only on cancellation; the choice the user made
                              // comes back through the progress form, not through this return
                              // value.
                              return false;
                            });
      CheckWorker.WorkerReportsProgress = true;
      CheckWorker.WorkerReportsStatusOnly = true;

      // Set for the whole time the wait dialog is shown, and cleared in finally even if the dialog
      // throws, so the main form is never left in this mode.
      Program.MainForm.SetFontChangeFlagOnly = true;
      try
      {
        object RetVal = null;
        frmProgress.ShowProgress(Resources.frmProgressDesignFonts_WaitingForFontsInstallation, CheckWorker, false, typeof(frmProgressDesignFonts), ref RetVal);
        if (RetVal == null)
        {
          return false;
        }
        if ((ProgressDesignFontsResult)RetVal == ProgressDesignFontsResult.FontsOK)
        {
          // Once every font is found the application restarts; the false return keeps callers from
          // going on to install designs in this instance.
          Application.Restart();
          return false; // No further processing is required, the program will terminate
        }
        else if ((ProgressDesignFontsResult)RetVal == ProgressDesignFontsResult.Cancel)
        {
          // Cancelling means the user chooses to go on without the fonts, so the designs are still
          // downloaded.
          return true; // Continue processing, the design may be damaged if the user has installed it
        }
        return false;
      }
      finally
      {
        Program.MainForm.SetFontChangeFlagOnly = false;
      }
    }

    private static bool DownloadDesigns(List<DesignInfo> aDesignsToDownload, bool aConfirm)
    {
      // An empty list counts as success and shows no dialog.
      if (aDesignsToDownload.Count == 0)
      {
        return true;
      }

      List<int> lDegIDs = new List<int>(aDesignsToDownload.Count);
      foreach (DesignInfo Info in aDesignsToDownload)
      {
        lDegIDs.Add(Info.DesignID);
      }

      List<LorsaVan.PhoboWebService.RequiredFontInfo> lMissingFonts = new List<LorsaVan.PhoboWebService.RequiredFontInfo>();
      LorsaVan.PhoboWebService.RequiredFontInfo[] lRequiredFonts = null;
      WebServiceSTADBDelegateWorker FontWorker = new WebServiceSTADBDelegateWorker(Program.MainForm, delegate(WebServiceSTADBDelegateWorker aWorker, LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
                            {
                              // Runs inside the web service worker; required and missing fonts are
                              // returned through the captured locals lRequiredFonts and
                              // lMissingFonts.
                              lRequiredFonts = aWebService.GetRequiredFonts(lDegIDs.ToArray(), System.Globalization.CultureInfo.CurrentUICulture.ToString());
                              foreach (LorsaVan.PhoboWebService.RequiredFontInfo RequiredFont in lRequiredFonts)
                              {
                                if (!RFontFamily.FindFont(RFontFamily.SystemFonts, RequiredFont.WPFFamily, RequiredFont.WPFStyle, RequiredFont.WPFWeight, RequiredFont.WPFStretch))
                                {
                                  lMissingFonts.Add(RequiredFont);
                                }
                              }
                              aWebService.GetFontsURL(lMissingFonts.ToArray(), System.Globalization.CultureInfo.CurrentUICulture.ToString());
                              return true;
                            });
      if (!frmProgress.ShowProgress(Resources.frmMain_CheckForRequiredFonts, FontWorker))
      {
        return false;
      }
      // When fonts are missing the font dialog is shown instead of the confirmation prompt, and
      // going on past it counts as consent to download.
      if (lMissingFonts.Count != 0)
      {
        if (!InstallFonts(lRequiredFonts, lMissingFonts))
        {
          return false;
        }
      }
      else
      {
        // The confirmation is asked only for a single-product check (aConfirm true); the
        // multi-product check downloads without asking.
        if (aConfirm && (DialogResult.OK != MessageBox.Show(Program.MainForm, Resources.ucSelectProductTheme_MissingDesign, Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question)))
        {
          return false;
        }
      }

      // Takes the current synchronization context so the worker can report back on the UI thread
      // it was created from.
      DesignsUpdateWorker UpdateWorker = new DesignsUpdateWorker(aDesignsToDownload.ToArray(), new List<RequiredFontDownloadInfo>(), System.Threading.SynchronizationContext.Current);

      return frmProgress.ShowProgress(Resources.frmMain_DownloadingAndInstallingDesigns, UpdateWorker);
    }
  }

  /// <summary>
  /// How the wait for the design fonts ended (frmProgressDesignFonts): no fonts were missing, all
  /// were installed, or the user went on without them.
  /// </summary>
  public enum ProgressDesignFontsResult { NoFonts, FontsOK, Cancel }

  public class DesignFontsEventArgs : EventArgs
  {
    public ICollection<LorsaVan.PhoboWebService.RequiredFontInfo> MissingFonts;
  }

  public class DownloadDesignEventArgs : EventArgs
  {
    public enum VisualState { Startup, Checking, Installed };

    public VisualState State { get; private set; }

    public DownloadDesignEventArgs(VisualState aState)
    {
      State = aState;
    }
  }
}
