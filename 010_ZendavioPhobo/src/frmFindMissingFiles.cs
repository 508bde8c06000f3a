/*
 * Entry point and form for the find-missing-files wizard. It loads the publication's missing
 * pictures from the database, builds the shared FindMissingContext and opens the generic wizard
 * with the search page followed by the report page. Once the report page is shown, the overrides
 * change the wizard's buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Common.Data;
using Zendavio.Phobo.FindWizardControls;

using PhoboBusLa = Zendavio.Phobo.BusLa;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo {
  public class frmFindMissingFiles : frmCommonWizard {

    private System.ComponentModel.IContainer components;

    public frmFindMissingFiles() {
      InitializeComponent();
    }

    /// <summary>
    /// Reads picID, stored path and hash for every missing file of the publication, converting the
    /// hash column with DBObjectToString. With no rows the user is told and no wizard opens. Path
    /// is left unset, so the search page starts with an empty folder and recursion switched on.
    /// </summary>
    static public void FindMissingFilesWizard(Int32 aPubID) {
      List<MissingFileInfo> lMissingFiles = new List<MissingFileInfo>();      
      
      DatabaseAccess.DBClient.AssignQueryCommandText("Select Missing Files");
      DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPubID);
      
      DatabaseAccess.DBClient.Query.Execute(delegate {
        using (System.Data.IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader()) {
          while (lReader.Read()) {
            MissingFileInfo lInfo = new MissingFileInfo();
            lInfo.PicID = (Int32)lReader["picID"];
            lInfo.OimFileName = (String)lReader["oimFileName"];
            lInfo.PicHiResMD5 = ConvertUtils.DBObjectToString(lReader["piCHiResMD5"]);
            lMissingFiles.Add(lInfo);
          }
        }
      });
      
      if (lMissingFiles.Count == 0) {
        MessageBox.Show(WinFormsUtils.MainForm, Zendavio.Phobo.Properties.Resources.frmFindMissingFiles_NoMissingFiles, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      FindMissingContext lContext = new FindMissingContext();
      lContext.PubID = aPubID;
      lContext.Recursive = true;
      lContext.MissingFiles = lMissingFiles.ToArray();

      List<Type> lSteps = new List<Type>();
      lSteps.Add(typeof(ucFindMissingFiles));
      lSteps.Add(typeof(ucFindMissingReport));

      frmCommonWizard.ShowDialog(typeof(frmFindMissingFiles), lSteps, lContext);
    }

    /// <summary>
    /// Back is disabled on the report page, because the search has already written its database
    /// updates.
    /// </summary>
    protected override Boolean OnCanPrev(Type aCurrType) {
      if (aCurrType == typeof(ucFindMissingReport)) {
        return false;
      }
      return base.OnCanPrev(aCurrType);
    }

    /// <summary>
    /// On the report page, Cancel is relabelled with the close text, since the wizard ends there.
    /// </summary>
    protected override String OnCancelText(Type aCurrType) {
      if (aCurrType == typeof(ucFindMissingReport)) {
        return Zendavio.Phobo.Properties.Resources.frmFindMissingFiles_Close;
      }
      return base.OnCancelText(aCurrType);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFindMissingFiles));
      this.SuspendLayout();
      // 
      // frmFindMissingFiles
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(477, 312);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "frmFindMissingFiles";
      this.Text = "Dohledání chybějících souborů";
      this.ResumeLayout(false);
    }
  }

}
