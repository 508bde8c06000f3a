/*
 * Defines database hotfixes as ApplicationHotfix subclasses, each tagged with a DatabaseHotfix
 * attribute. Three of them throw HotfixObsoleteException instead of running. Some only forward to
 * base.Apply, and a few define no members at all. Hotfix_2070, Hotfix_2062 and Hotfix_2069 report
 * NeedDelay as true and regenerate stored template PNGs, page PNGs or cover page XML in a loop.
 * They report progress per item, free flow document memory after each item, and call base.Apply
 * last. PhoboApplicationHotfix holds the constant ID and name used by Hotfix_2's attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Zendavio.Common;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common.ZLib;
using Zendavio.Phobo.BusLa.Properties;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;
using System.Collections.ObjectModel;

namespace Zendavio.Phobo.BusLa
{
  public class PhoboApplicationHotfix
  {
    /// <summary>
    /// This ID and hotPhobo15To20Name are used together as the attribute arguments of Hotfix_2.
    /// </summary>
    public const int hotPhobo15To20 = -2;
    public const string hotPhobo15To20Name = "00150020XX";

    private static EdContainerMultiPage ReadPageFromDB(int aPpgID)
    {
      byte[] lXml = null;
      DatabaseAccess.DBClient.AssignQueryCommandText("HF2037 - Select PublicationPage.ppgXML");
      DatabaseAccess.DBClient.Query.Parameters.Add("ppgID", aPpgID);
      DatabaseAccess.DBClient.Query.Execute(delegate()
      {
        using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
        {
          while(lReader.Read())
            lXml = (byte[]) ZLib.DecompressDBData(lReader["ppgXML"]);
        }
      });
      EdXMLReader lReader2 = new EdXMLReader();
      EdContainerMultiPage lPage =
          (EdContainerMultiPage)lReader2.ReadXML(lXml);
      lPage.TagComponents(aPpgID);
      return lPage;
    }
  }

  /// <summary>
  /// Thrown by the Apply of obsolete hotfixes, carrying a resource message as its text.
  /// </summary>
  public class HotfixObsoleteException : Exception
  {
    public HotfixObsoleteException(string message)
      : base(message)
    {
    }
  }

  #region HF 2.0

  [DatabaseHotfix(2031, "20070922PK")]
  internal class Hotfix_2031 : ApplicationHotfix
  {
    /// <summary>
    /// Apply always throws, so this hotfix changes nothing; Hotfix_2037 and Hotfix_2040 behave the
    /// same way.
    /// </summary>
    public override void Apply(DBConnection aDBConnection)
    {
      throw new HotfixObsoleteException(Resources.ApplicationHotfix_ObsoleteInstalation);
    }
  }

  [DatabaseHotfix(2037, "20071026PK")]
  internal class Hotfix_2037 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      throw new HotfixObsoleteException(Resources.ApplicationHotfix_ObsoleteInstalation);
    }
  }

  [DatabaseHotfix(2040, "20071127PK")]
  internal class Hotfix_2040 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      throw new HotfixObsoleteException(Resources.ApplicationHotfix_ObsoleteInstalation);
    }
  }

  #endregion

  #region HF 2.2

  /// <summary>
  /// Overrides nothing, so all of its behaviour comes from ApplicationHotfix.
  /// </summary>
  [DatabaseHotfix(PhoboApplicationHotfix.hotPhobo15To20, PhoboApplicationHotfix.hotPhobo15To20Name)]
  public class Hotfix_2 : ApplicationHotfix
  {
  }

  #endregion

  #region HF 2.4

  [DatabaseHotfix(2048, "20081009PK")]
  internal class Hotfix_2048 : ApplicationHotfix
  {
    /// <summary>
    /// The override only forwards, so this hotfix behaves exactly as the base class.
    /// </summary>
    public override void Apply(DBConnection aDBConnection)
    {
      base.Apply(aDBConnection);
    }
  }

  #endregion

  #region HF 2.5

  [DatabaseHotfix(2070, "20090917PK")]
  internal class Hotfix_2070 : ApplicationHotfix
  {
    public override bool NeedDelay { get { return true; } }

    public override void Apply(DBConnection aDBConnection)
    {
      // These are parallel lists: index i pairs a template's pgtID with the degID read from the
      // same row.
      Collection<int> lPgtIDs = new Collection<int>();
      Collection<int> lDegIDs = new Collection<int>();  

      DatabaseAccess.DBClient.AssignQueryCommandText("HF2070 - Select all PageTemplate");
      DatabaseAccess.DBClient.Query.Execute(delegate()
      {
        using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
        {
          while(lReader.Read())
          {
            lPgtIDs.Add(Convert.ToInt32(lReader["pgtID"]));
            lDegIDs.Add(Convert.ToInt32(lReader["degID"]));
          }
        }
      });
      // One helper serves consecutive templates with the same degID. For degIDs 5, 5, 7 it is
      // built at i=0, reused at i=1 and rebuilt at i=2. The null check makes sure the first helper
      // is built even when the first degID equals the initial 0.
      StandaloneMultipageHelper lHelper = null;

      int lDesID = 0;
      for (int i = 0; i < lPgtIDs.Count; i++)
      {
        // Integer percentage. With 3 templates this reports 0, 33 and 66; the value 100 is sent
        // only after the loop.
        OnReportProgress(i * 100 / lPgtIDs.Count);
        int lPgtID = lPgtIDs[i];
        if (lHelper == null || lDesID != lDegIDs[i])
        {
          lDesID = lDegIDs[i];
          lHelper = new StandaloneMultipageHelper(lDesID, StandaloneMultipageHelper.StandaloneType.Design, EdCoordinateConvertor.enDrawingMode.enPng);
        }

        // Each template gets its own transaction.
        DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
        {
          DataPublication.UpdateTemplatePNGs(lPgtID, 84, lHelper);
        });

        DesignerWPFUtils.FreeFlowDocumentMemory();
      }
      OnReportProgress(100);
      base.Apply(aDBConnection);
    }
  }

  [DatabaseHotfix(2062, "20090723PK")]
  internal class Hotfix_2062 : ApplicationHotfix
  {
    public override bool NeedDelay { get { return true; } }

    public override void Apply(DBConnection aDBConnection)
    {
      // Every publication is loaded and processed in list order.
      PublicationList lPubList = Common.BusLa.BusinessObjectList<PublicationList, Publication>.Load();

      for (int i = 0; i < lPubList.Count; i++)
      {
        OnReportProgress(i * 100 / lPubList.Count);
        Publication lPub = lPubList[i];
        // Caches are initialised for each publication before that publication and its pages are
        // read.
        DataPublication.InitCaches(lPub.ID);
        DataPublication lDataPublication = new DataPublication();
        lDataPublication.ReadPublication(lPub);
        DataPublicationMultiPageList lDataPublicationMultiPageList = new DataPublicationMultiPageList();
        lDataPublicationMultiPageList.ReadMultiPages(lPub.ID);
        List<DataPublicationPage> lPages = lDataPublicationMultiPageList.CreatePageList();

        foreach (DataPublicationPage lPage in lPages)
        {
          // Info pages are not parsed or saved, but memory is still freed for them below.
          if (lPage.Suitable != SQL.Phobo.enPageTemplateSuitable.INFOPAGE)
          {
            EdXMLReader lReader = new EdXMLReader();
            EdContainerMultiPage lPublicationPage =
              (EdContainerMultiPage)lReader.ReadXML(lPage.Xml);
            lPublicationPage.TagComponents(lPage.PageID);

            MultipageHelper lMultipageHelper = new MultipageHelper(lPage.CoverPage, EdCoordinateConvertor.enDrawingMode.enScreen, lDataPublication, lPage.PageID, lPage.DesignStyleID, null, null);

            // UpdateOfflineImagesEx runs for every non-info page. LowQualityPictureCount is
            // checked only when that call returns false, and the PNG is saved if either condition
            // holds.
            if(
              DataPublication.UpdateOfflineImagesEx(lPage.PageID, lPublicationPage) ||
              lPage.LowQualityPictureCount != 0)
            {
              DataPublication.SavePublicationPagePNG(lPage.PageID, lPublicationPage, lMultipageHelper, 84);
            }
          }
          DesignerWPFUtils.FreeFlowDocumentMemory();
        }
      }
      OnReportProgress(100);
      base.Apply(aDBConnection);
    }
  }

  [DatabaseHotfix(2069, "20090915PK")]
  internal class Hotfix_2069 : ApplicationHotfix
  {
    public override bool NeedDelay { get { return true; } }

    public override void Apply(DBConnection aDBConnection)
    {
      PublicationList lPubList = Common.BusLa.BusinessObjectList<PublicationList, Publication>.Load();

      for (int i = 0; i < lPubList.Count; i++)
      {
        OnReportProgress(i * 100 / lPubList.Count);
        Publication lPub = lPubList[i];
        DataPublication.InitCaches(lPub.ID);
        DataPublication lDataPublication = new DataPublication();
        lDataPublication.ReadPublication(lPub);
        DataPublicationMultiPageList lDataPublicationMultiPageList = new DataPublicationMultiPageList();
        lDataPublicationMultiPageList.ReadMultiPages(lPub.ID);
        List<DataPublicationPage> lPages = lDataPublicationMultiPageList.CreatePageList();

        // Only the first page is handled, and only when it is a cover page. The Count check skips
        // publications that have no pages.
        if (lPages.Count > 0 && lPages[0].CoverPage)
        {
          DataPublicationPage lPage = lPages[0];
          EdXMLReader lReader = new EdXMLReader();
          EdContainerMultiPage lPublicationPage =
            (EdContainerMultiPage)lReader.ReadXML(lPage.Xml);
          lPublicationPage.TagComponents(lPage.PageID);

          MultipageHelper lMultipageHelper = new MultipageHelper(lPage.CoverPage, EdCoordinateConvertor.enDrawingMode.enScreen, lDataPublication, lPage.PageID, lPage.DesignStyleID, null, null);

          // Only the page XML is saved again here; no PNG is written.
          DataPublication.SavePublicationPageXML(lPage.PageID, lPublicationPage, lMultipageHelper);
          DesignerWPFUtils.FreeFlowDocumentMemory();
        }
      }
      OnReportProgress(100);
      base.Apply(aDBConnection);
    }
  }

  [DatabaseHotfix(1027, "20090625RK")]
  internal class Hotfix_1027 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      // Runs a single named command with no parameters through ThreadDBClient rather than
      // DatabaseAccess.DBClient.
      DBClient.ThreadDBClient.AssignQueryCommandText("HF1027 - Remove ofsEditableDuplicate");
      DBClient.ThreadDBClient.Query.Execute();
      base.Apply(aDBConnection);
    }
  }

  /// <summary>
  /// Has no members, so ApplicationHotfix supplies all of its behaviour.
  /// </summary>
  [DatabaseHotfix(2060, "20090717PK")]
  internal class Hotfix_2060 : ApplicationHotfix
  {
  }

  #endregion

  #region HF2.7
  [DatabaseHotfix(2077, "20100409PK")]
  internal class Hotfix_2077 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      // Only forwards to the base Apply.
      base.Apply(aDBConnection);
    }
  }
  #endregion
}
