/*
 * Provides database hotfixes that repair stored publication pages, plus helpers that load and save
 * one page's layout. ReadPageFromDB fetches the compressed XML of a PublicationPage, parses it
 * into an EdContainerMultiPage and tags its components with the page ID. WritePageToDB serializes,
 * compresses and stores the page back. Each hotfix first collects IDs from one query and disposes
 * the reader, then runs further queries through the same shared DataCommon.DBClient.Query, and
 * calls base.Apply only after its own work. The 2037 and 2040 fixes walk publications, then their
 * pages, then the images whose picture ID is negative.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;

using static Zendavio.Phobo.DataPublication;
using static Zendavio.Phobo.DataPicture;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;

using ZLib = Zendavio.Common.ZLib.ZLib;

namespace Zendavio.Phobo
{
  internal class HfxUtils
  {
    public static EdContainerMultiPage ReadPageFromDB(int aPpgID)
    {
      byte[] lXml = null;

      DataCommon.DBClient.AssignQueryCommandText("HF2037 - Select PublicationPage.ppgXML");
      DataCommon.DBClient.Query.Parameters.Add("ppgID", aPpgID);

      DataCommon.DBClient.Query.Execute
      (
        delegate
        {
          using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
          {
            // If several rows come back, the last one's XML is used.
            while (lDataReader.Read())
            {
              lXml = (byte[]) ZLib.DecompressDBData(lDataReader["ppgXML"]);
            }
          }
        }
      );

      EdXMLReader lReader = new EdXMLReader();
      EdContainerMultiPage lMultiPage = (EdContainerMultiPage) lReader.ReadXML(lXml);

      lMultiPage.TagComponents(aPpgID);

      return lMultiPage;
    }

    public static void WritePageToDB(int aPpgID, EdContainerMultiPage aMultiPage)
    {
      // The page is serialized into memory first so the whole compressed blob can be passed as one
      // parameter.
      EdXMLWriter lWriter = new EdXMLWriter(aPpgID, 0);

      using (MemoryStream lMemoryStream = new MemoryStream())
      {
        lWriter.WriteXML(aMultiPage, lMemoryStream);

        DataCommon.DBClient.AssignQueryCommandText("Update PublicationPage.ppgXML");

        DataCommon.DBClient.Query.Parameters.Add("ppgID", aPpgID);
        DataCommon.DBClient.Query.Parameters.Add("ppgXML",
          (byte[]) ZLib.CompressData(lMemoryStream.ToArray()));
        DataCommon.DBClient.Query.Execute();
      }
    }
  }

  [DatabaseHotfixAttribute(2031, "20070922PK")]
  internal class Hotfix_2031 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      // The template select and the PNG regeneration share one transaction. The IDs are gathered
      // and the reader disposed before UpdateTemplatePNGs runs, so no reader is open on the shared
      // query while templates are processed.
      DataCommon.DBClient.Query.ExecuteInTransaction
      (
        delegate
        {
          System.Collections.ObjectModel.Collection<int> lPgtIDs = new System.Collections.ObjectModel.Collection<int>();

          DataCommon.DBClient.AssignQueryCommandText("HF2031 - Select all PageTemplate");
          DataCommon.DBClient.Query.Execute
          (
            delegate
            {
              using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
              {
                while (lDataReader.Read())
                {
                  lPgtIDs.Add(Convert.ToInt32(lDataReader["pgtID"]));
                }
              }
            }
          );

          DataCommon.InitCaches(0);

          foreach (int lPgtID in lPgtIDs)
          {
            // Each template is re-rendered at Config.cPublicationPagePixelHeight.
            GPublication.UpdateTemplatePNGs(lPgtID, Config.cPublicationPagePixelHeight);
          }
        }
      );

      base.Apply(aDBConnection);
    }
  }

  [DatabaseHotfixAttribute(2037, "20071026PK")]
  internal class Hotfix_2037 : ApplicationHotfix
  {
    public override void Apply(DBConnection aDBConnection)
    {
      // Unlike Hotfix_2031, this fix has no enclosing ExecuteInTransaction, so each update is
      // issued as soon as it is reached.
      System.Collections.ObjectModel.Collection<int> lPubIDs = new System.Collections.ObjectModel.Collection<int>();

      DataCommon.DBClient.AssignQueryCommandText("HF2037 - Select all Publication");
      DataCommon.DBClient.Query.Execute
      (
        delegate
        {
          using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
          {
            while (lDataReader.Read())
            {
              lPubIDs.Add(Convert.ToInt32(lDataReader["pubID"]));
            }
          }
        }
      );

      foreach (int lPubID in lPubIDs)
      {
        FixPublication(lPubID);
      }

      base.Apply(aDBConnection);
    }

    private void FixPublication(int aPubID)
    {
      // The publication and its caches are initialized before its pictures load. lMaxOrder is read
      // before any page is touched.
      GPublication.InitPublication(aPubID);
      DataCommon.InitCaches(aPubID);

      DataPictures lPictures = new DataPictures();
      lPictures.InitFromDB(aPubID);

      int lMaxOrder = lPictures.GetNewMaxOrder();

      System.Collections.ObjectModel.Collection<int> lPpgIDs = new System.Collections.ObjectModel.Collection<int>();

      DataCommon.DBClient.AssignQueryCommandText("HF2037 - Select all PublicationPage");

      DataCommon.DBClient.Query.Parameters.Add("pubID", aPubID);
      DataCommon.DBClient.Query.Execute
      (
        delegate
        {
          using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
          {
            while (lDataReader.Read())
            {
              lPpgIDs.Add(Convert.ToInt32(lDataReader["ppgID"]));
            }
          }
        }
      );

      // FixPublicationPage removes each picture it links to an image. After this loop, lPictures
      // holds only pictures that no page image claimed.
      foreach (int lPpgID in lPpgIDs)
      {
        FixPublicationPage(lPpgID, lPictures);
      }

      foreach (DataPicture lPicture in lPictures)
      {
        // Each leftover placed picture gets the next order value. For example, if GetNewMaxOrder
        // returns 10 and two such pictures remain, they receive 10 and 11.
        if (lPicture.IsPlaced())
        {
          DataCommon.DBClient.AssignQueryCommandText("HF2037 - Clear OfflineImage.ppgID");

          DataCommon.DBClient.Query.Parameters.Add("oimOrder", lMaxOrder);
          DataCommon.DBClient.Query.Parameters.Add("oimID", lPicture.ID);

          DataCommon.DBClient.Query.Execute();

          ++lMaxOrder;
        }
      }
    }

    private void FixPublicationPage(int aPpgID, DataPictures aPictureList)
    {
      EdContainerMultiPage lContainerMultiPage = HfxUtils.ReadPageFromDB(aPpgID);

      bool lWasChange = false;

      // Only this page's images with a negative ImageDataID are handled; all other images are left
      // as they are.
      foreach (EdPhoboImage lPhoboImage in lContainerMultiPage.GetPhoboImageListByPageID(aPpgID))
      {
        // check PicID
        if (lPhoboImage.ImageDataID.HasValue)
        {
          if (lPhoboImage.ImageDataID < 0)
          {
            // negative PicID
            int lPicID = lPhoboImage.ImageDataID.Value;

            // look up by PicID + ppgID
            DataPicture lPicture = aPictureList.GetByPicIDPpgID_Obsolete(lPicID, aPpgID);

            // When no picture matches, the image's data binding is dropped and the page counts as
            // changed.
            if (lPicture == null)
            {
              // clear invalid link
              lPhoboImage.ClearDatabinding();
              lWasChange = true;
            }
            else
            {
              // use OimID
              lPhoboImage.OimID = lPicture.ID;

              // sync image rotation
              if (lPicture.OimRotation != lPhoboImage.SourceRotation)
              {
                // When the rotations differ, the image's SourceRotation is copied into the offline
                // image record, so the page layout decides the rotation.
                DataCommon.DBClient.AssignQueryCommandText("HF2037 - Update OfflineImage.oimRotation");

                DataCommon.DBClient.Query.Parameters.Add("oimRotation", lPhoboImage.SourceRotation);
                DataCommon.DBClient.Query.Parameters.Add("oimID", lPicture.ID);

                DataCommon.DBClient.Query.Execute();
              }

              // Removing the matched picture keeps it out of the leftover ordering in
              // FixPublication.
              aPictureList.Remove(lPicture);
            }
          }
        }
      }

      // The page is written back in both branches, which persists the OimID links. Pages where a
      // link was cleared go through GPublication.SavePublicationPageXML, and the others through
      // WritePageToDB.
      if (lWasChange)
      {
        GPublication.SavePublicationPageXML(aPpgID, lContainerMultiPage);
      }
      else
      {
        HfxUtils.WritePageToDB(aPpgID, lContainerMultiPage);
      }
    }

    /// <summary>
    /// Nested as a private class inside Hotfix_2037. It refits images with negative picture IDs and
    /// rewrites only the pages where an image rectangle moved.
    /// </summary>
    [DatabaseHotfixAttribute(2040, "20071127PK")]
    private class Hotfix_2040 : ApplicationHotfix
    {
      public override void Apply(DBConnection aDBConnection)
      {
        System.Collections.ObjectModel.Collection<int> lPubIDs = new System.Collections.ObjectModel.Collection<int>();

        DataCommon.DBClient.AssignQueryCommandText("HF2040 - Select all Publication");
        DataCommon.DBClient.Query.Execute
        (
          delegate
          {
            using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
            {
              while (lDataReader.Read())
              {
                lPubIDs.Add(Convert.ToInt32(lDataReader["pubID"]));
              }
            }
          }
        );

        foreach (int lPubID in lPubIDs)
        {
          FixPublication(lPubID);
        }

        base.Apply(aDBConnection);
      }

      private void FixPublication(int aPubID)
      {
        GPublication.InitPublication(aPubID);
        // The publication and its caches are set up before any of its pages is read.
        DataCommon.InitCaches(aPubID);

        System.Collections.ObjectModel.Collection<int> lPpgIDs = new System.Collections.ObjectModel.Collection<int>();

        DataCommon.DBClient.AssignQueryCommandText("HF2040 - Select all PublicationPage");

        DataCommon.DBClient.Query.Parameters.Add("pubID", aPubID);
        DataCommon.DBClient.Query.Execute
        (
          delegate
          {
            using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
            {
              while (lDataReader.Read())
              {
                lPpgIDs.Add(Convert.ToInt32(lDataReader["ppgID"]));
              }
            }
          }
        );

        foreach (int lPpgID in lPpgIDs)
        {
          FixPublicationPage(lPpgID);
        }
      }

      private void FixPublicationPage(int aPpgID)
      {
        EdContainerMultiPage lMultiPage = HfxUtils.ReadPageFromDB(aPpgID);

        bool lWasChange = false;

        // This closure is passed to EnumComponents and sets the captured lWasChange flag, which is
        // checked after the enumeration returns.
        EdContainer.EnumComponent lEnumComponent = delegate(EdComponent aComponent)
        {
          if (aComponent is EdPhoboImage)
          {
            EdPhoboImage lPhoboImage = aComponent as EdPhoboImage;

            int? lPicID = lPhoboImage.ImageDataID;

            if (lPicID.HasValue)
            {
              if (lPicID < 0)  // negative PicID
              {
                EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lPicID.Value);

                // Images whose picture is not found in PicturesCache are skipped rather than
                // cleared.
                if (lPicture != null)
                {
                  Rectangle lOldImageRect = lPhoboImage.ImageRect.Bounds;

                  lPhoboImage.PerformFitting(lPicture, lPhoboImage.SourceRotation);

                  // Only a change in bounds counts. For example, (0,0,100,80) refitted to
                  // (0,5,100,70) marks the page, while an unchanged rectangle leaves it unwritten.
                  if (!lOldImageRect.Equals(lPhoboImage.ImageRect.Bounds))
                  {
                    lWasChange = true;
                  }
                }
              }
            }
          }
        };

        lMultiPage.EnumComponents(lEnumComponent);

        // Unlike Hotfix_2037, pages without a change are not rewritten.
        if (lWasChange)
        {
          HfxUtils.WritePageToDB(aPpgID, lMultiPage);
        }
      }
    }
  }
}
