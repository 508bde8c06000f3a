/*
 * Holds the pages of one publication, loaded by a database query, and gives each page a display
 * page number and a spread index that pairs a Left page with the Right page right after it.
 * ReadPages clears the list, fills it from the reader, calls ReadPagePicture on each page, then
 * sets page numbers and spread indexes. SortByPositionOrder repeats those two steps after a
 * reorder, so both depend on list order and on cover pages coming first. CommitNewValues moves
 * pending positions into PositionOrder without reordering or renumbering.
 */
using System;
using System.Collections.Generic;

namespace Zendavio.Phobo
{
  public class DataPublicationPageList : List<DataPublicationPage>
  {
    public void ReadPages(int aPublicationID)
    {
      this.Clear();
      BusLa.DatabaseAccess.DBClient.AssignQueryCommandText("Read PublicationPages");
      BusLa.DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPublicationID);
      BusLa.DatabaseAccess.DBClient.Query.Execute(delegate()
      {
        using (var lReader = BusLa.DatabaseAccess.DBClient.Query.ExecuteReader())
        {
          while (lReader.Read())
          {
            DataPublicationPage lDataPublicationPage = new DataPublicationPage();
            this.Add(lDataPublicationPage);

            lDataPublicationPage.ReadFromDataReader(lReader);
          }
        }
      });

      // This runs after the reader from the query has been disposed.
      for (int i = 0; i < this.Count; i++)
        this[i].ReadPagePicture();

      this.InitPageNumbers();

      this.InitMultipageIndex();
    }

    public void SortPages()
    {
      this.Sort(delegate(DataPublicationPage lPage1, DataPublicationPage lPage2)
      {
        // Sorts ascending by PositionOrder and leaves page numbers and spread indexes as they
        // were.
        return lPage1.PositionOrder - lPage2.PositionOrder;
      });
    }

    #region Page numbers

    private void InitPageNumbers()
    {
      int lCoverPages = this.CoverPages();

      // Covers get text labels from resources: one cover gets the single label, two covers get the
      // pair of labels, and more covers get the multi label with a 1-based suffix.
      if (lCoverPages == 1)
      {
        this[0].PageNumber = BusLa.Properties.Resources.CoverPageSingle;
      }
      else if (lCoverPages == 2)
      {
        this[0].PageNumber = BusLa.Properties.Resources.CoverPageDouble1;
        this[1].PageNumber = BusLa.Properties.Resources.CoverPageDouble2;
      }
      else if (lCoverPages > 2)
      {
        // Stops at the first non-cover page; if every page is a cover, the last one is relabelled
        // by the loop below.
        for (int i = 0; i < this.Count; i++)
        {
          if (!this[i].CoverPage)
            break;

          this[i].PageNumber = BusLa.Properties.Resources.CoverPageMulti + (i + 1).ToString();
        }
      }

      // Ostatni pages
      for (int i = lCoverPages; i < this.Count; i++)
      {
        // Numbers content pages from PositionOrder minus the cover count; for example, with two
        // covers, PositionOrder 3 gives "2".
        int lPageNumber = this[i].PositionOrder - lCoverPages + 1;
        this[i].PageNumber = lPageNumber.ToString();
      }
    }

    private void InitMultipageIndex()
    {
      int lIndex = 0;

      for (int i = 0; i < this.Count; i++)
      {
        this[i].MultipageIndex = lIndex;

        // The index goes up after every page except a Left page followed by a Right one, so the
        // two share an index; for example, the sides L,R,R,L,R get 0,0,1,2,2.
        if (i + 1 >= this.Count || this[i].LeftRight != Zendavio.SQL.Calroren.enPageTemplateSuitable.Left ||
          this[i + 1].LeftRight != Zendavio.SQL.Calroren.enPageTemplateSuitable.Right)
          lIndex++;
      }
    }

    public int MaxMultipageIndex()
    {
      int lResult = 0;

      foreach (DataPublicationPage lPage in this)
      {
        if (lPage.MultipageIndex > lResult)
          lResult = lPage.MultipageIndex;
      }

      return lResult;
    }

    public string PagePosString(int aMultipageIndex)
    {
      // The total after the slash leaves out cover pages.
      int lPageCount = this.Count - this.CoverPages();

      DataPublicationPage lLeftPage;
      DataPublicationPage lRightPage;
      this.GetBothPages(aMultipageIndex, out lLeftPage, out lRightPage);

      string lResult = "";
      if (lLeftPage != null && lLeftPage.PageNumber != null)
        lResult += lLeftPage.PageNumber;

      if (lRightPage != null && lRightPage.PageNumber != null)
      {
        // Joins both sides into text such as "3-4 / 10", or shows just one number when only one
        // side exists.
        if (lResult != "")
          lResult += "-";
        lResult += lRightPage.PageNumber;
      }

      lResult += " / " + lPageCount.ToString();

      return lResult;
    }

    // Vraci pocet titulnich stran
    public int CoverPages()
    {
      int lResult = 0;
      // The last page is never counted, so a list made only of covers reports Count-1, and an
      // empty list reports 0.
      for (int i = 0; i < this.Count - 1; i++)
      {
        if (this[i].CoverPage == false)
          break;

        lResult++;
      }

      return lResult;
    }

    public void GetBothPages(int aMultipageIndex, out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
    {
      // Any side other than Left goes to the right slot, and a later match replaces an earlier
      // one.
      aLeftPage = aRightPage = null;

      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].MultipageIndex == aMultipageIndex)
        {
          if (this[i].LeftRight == Zendavio.SQL.Calroren.enPageTemplateSuitable.Left)
            aLeftPage = this[i];
          else
            aRightPage = this[i];
        }
      }
    }

    public DataPublicationPage GetByID_Check(int aID)
    {
      DataPublicationPage lPage = this.GetByID(aID);
      if (lPage == null)
        throw new ApplicationException("GetByID - page not found");

      return lPage;
    }

    public DataPublicationPage GetByID(int aID)
    {
      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].PageID == aID)
          return this[i];
      }

      return null;
    }

    #endregion

    public void CommitNewValues()
    {
      foreach (DataPublicationPage lPage in this)
      {
        // Call SortByPositionOrder afterwards so the order, page numbers and spread indexes match
        // the new positions.
        lPage.PositionOrder = lPage.PositionOrder_NewValue;
      }
    }

    public void SortByPositionOrder()
    {
      this.Sort(delegate(DataPublicationPage lPublPage1, DataPublicationPage lPublPage2)
          {
            return lPublPage1.PositionOrder - lPublPage2.PositionOrder;
          });

      // Prenumerovat
      this.InitPageNumbers();

      this.InitMultipageIndex();
    }
  }
}
