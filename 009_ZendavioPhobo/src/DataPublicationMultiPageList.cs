/*
 * Builds and holds a publication's spreads. ReadMultiPages reads the page rows, loads each page's
 * picture, pairs an Odd page with the Even page right after it into one spread, numbers the pages
 * and refreshes every spread's info. The lookup methods search the spreads by index or page ID,
 * and PagePosString and InnerPages turn the numbering into display text. CommitNewValues applies
 * pending position changes and renumbers. MultiPagesView is a view over this same list, so bound
 * UI follows additions and clears.
 */
using System;
using System.Collections.Generic;

using Zendavio.Common.BusLa;
using Zendavio.Controls;
using Zendavio.SQL.Calroren;
using System.Data;
using Zendavio.Common;
using Zendavio.BrimeRel;
using System.Windows.Data;
using Zendavio.Phobo.BusLa;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Zendavio.Phobo
{
    public class DataPublicationMultiPageList : BindingList<DataPublicationMultiPage>
    {
        #region fields
       
        

        /// <summary>
        /// CollectionViewSource pro rozpati
        /// </summary>
        // A CollectionViewSource; the field is an object so that the list loads where WPF does not.
        private object fMultiPages;

        #endregion

        #region properties

        /// <summary>
        /// Kolekce se vstupnimi informacemi
        /// </summary>
        public ICollectionView MultiPagesView
        {
            get { return ((CollectionViewSource)fMultiPages).View; }
        }

       

        #endregion

        
        public DataPublicationMultiPageList()
        {
           
           

            // The source is the list itself, so MultiPagesView reflects every Add and Clear made
            // here.
            fMultiPages = new CollectionViewSource
            {
                Source = this
            };
        }


        #region methods

        #region db manipulation

        /// <summary>
        /// Clears first, so afterwards the list holds only this publication's spreads.
        /// </summary>
        public void ReadMultiPages(int aPublicationID)
        {
            Clear();

            List<DataPublicationPage> lTmpList = new List<DataPublicationPage>();

            DatabaseAccess.DBClient.AssignQueryCommandText("Read PublicationPages");
            DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPublicationID);
            DatabaseAccess.DBClient.Query.Execute(() =>
                {
                    using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                    {
                        while (lReader.Read())
                        {
                            DataPublicationPage lPage = new DataPublicationPage();
                            lTmpList.Add(lPage);
                            lPage.ReadFromDataReader(lReader);
                        }
                    }
                });

            // Pictures are read only after the reader has been disposed, so these per-page reads
            // do not run while the shared query's reader is open.
            foreach(DataPublicationPage lPage in lTmpList)
            {
                lPage.ReadPagePicture();
            }


            int lMultipageIndex = 0;

            {
                DataPublicationMultiPage lMultiPage = new DataPublicationMultiPage(this);

                // Example with sides Even, Odd, Even, Odd: spread 0 holds only a right page,
                // spread 1 pairs the second and third pages, and spread 2 holds only a left page.
                // Indexes run from 0 without gaps.
                for (int i = 0; i < lTmpList.Count; i++)
                {
                    if (lTmpList[i].LeftRight == enPageTemplateSuitable.Odd)
                        lMultiPage.LeftPage = lTmpList[i];

                    if (lTmpList[i].LeftRight == enPageTemplateSuitable.Even)
                        lMultiPage.RightPage = lTmpList[i];

                    // Skipping the close keeps the spread open, so the next Even page fills its
                    // right side.
                    if (i + 1 < lTmpList.Count && lTmpList[i].LeftRight == enPageTemplateSuitable.Odd && lTmpList[i + 1].LeftRight == enPageTemplateSuitable.Even)
                        continue;

                    lMultiPage.MultipageIndex = lMultipageIndex;
                    Add(lMultiPage);
                    lMultipageIndex += 1;
                    // A fresh object for the next spread, so the one just added is not filled
                    // again.
                    lMultiPage = new DataPublicationMultiPage(this);
                }

                // Numbering needs all spreads in place. The baseline state info is read once and
                // shared with every spread.
                InitPageNumbers();

                Collection<EdPictureStateInfo>
                    lBaseline = EdPictures.PicturesCache.ReadStateInfoFromDB("");

                foreach (DataPublicationMultiPage lMultipage in this)
                {
                    lMultipage.ReInitInfos(lBaseline);
                }
            }
        }

        #endregion

        #region searching

        /// <summary>
        /// Returns null when no spread has that index.
        /// </summary>
        /// <summary>
        /// Index of the last spread, 0 for an empty list.
        /// </summary>
        public int MaxMultipageIndex()
        {
            int lResult = 0;
            foreach (DataPublicationMultiPage lMultiPage in this)
            {
                if (lMultiPage.MultipageIndex > lResult)
                    lResult = lMultiPage.MultipageIndex;
            }
            return lResult;
        }

        /// <summary>
        /// Returns the first spread with that index, or null.
        /// </summary>
        public DataPublicationMultiPage GetByMultipageIndex(int aMultipageIndex)
        {
            DataPublicationMultiPage lMPage = null;
            foreach (DataPublicationMultiPage lRec in this)
            {
                if (lRec.MultipageIndex == aMultipageIndex)
                {
                    lMPage = lRec;
                    break;
                }
            }
            return lMPage;
        }

        /// <summary>
        /// The left page is checked before the right; returns null when no spread holds the page.
        /// </summary>
        public DataPublicationMultiPage GetByPageID(int aID)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].LeftPage != null && this[i].LeftPage.PageID == aID)
                    return this[i];

                if (this[i].RightPage != null && this[i].RightPage.PageID == aID)
                    return this[i];
            }

            return null;
        }

        /// <summary>
        /// Same search as GetByPageID, but it returns the page itself and throws
        /// ApplicationException when none matches.
        /// </summary>
        public DataPublicationPage GetPageByID_Check(int aID)
        {
            DataPublicationPage lTmpPage = null;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].LeftPage != null && this[i].LeftPage.PageID == aID)
                {
                    lTmpPage = this[i].LeftPage;
                    break;
                }

                if (this[i].RightPage != null && this[i].RightPage.PageID == aID)
                {  
                    lTmpPage = this[i].RightPage;
                    break;
                }
            }

            if (lTmpPage == null)
                throw new ApplicationException("GetByID - page not found");

            return lTmpPage;
        }

        /// <summary>
        /// There is no break, so if several spreads share the index the last one wins; both outputs
        /// stay null when none matches.
        /// </summary>
        public void GetBothPages(int aMultipageIndex, out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
        {
            aLeftPage = aRightPage = null;

            for (int i = 0; i < Count; i++)
            {
                if (this[i].MultipageIndex == aMultipageIndex)
                {
                    aLeftPage = this[i].LeftPage;
                    aRightPage = this[i].RightPage;
                }
            }
        }

        /// <summary>
        /// The first spread is treated as the cover: only its right page is labelled, and only when
        /// it is a cover page, while its left page keeps its number. Every later page gets its
        /// PositionOrder as text because lFirstPageNumber is 1, so PositionOrder 7 gives "7".
        /// </summary>
        private void InitPageNumbers()
        {
            if (Count < 1)
                return;

            int lFirstPageNumber = 1;

            DataPublicationMultiPage lTmpPage = this[0];
            if (lTmpPage.RightPage != null && lTmpPage.RightPage.CoverPage)
            {
                lTmpPage.RightPage.PageNumber = BusLa.Properties.Resources.CoverPageSingle;
            }

            for (int i = 1; i < Count; i++)
            {
                lTmpPage = this[i];

                if (lTmpPage.LeftPage != null)
                    lTmpPage.LeftPage.PageNumber = 
                        (lTmpPage.LeftPage.PositionOrder - lFirstPageNumber + 1).ToString();

                if (lTmpPage.RightPage != null)
                    lTmpPage.RightPage.PageNumber = 
                        (lTmpPage.RightPage.PositionOrder - lFirstPageNumber + 1).ToString();
            }
        }

        #endregion

        /// <summary>
        /// An out-of-range index is ignored. Unlike ReadMultiPages, this passes no baseline.
        /// </summary>
        public void ReInitInfos(int aIndex)
        {
            if (aIndex >= 0 && aIndex < Count)
                this[aIndex].ReInitInfos(null);
        }

        /// <summary>
        /// Vrati pozici aktualniho rozpati ve formatu 01-02  / 36  nebo  0  / 34 (pocet obalovek)
        /// </summary>
        /// <returns></returns>
        public string PagePosString(int aMultipageIndex)
        {
            // An index at or past Count gives null.
            if (aMultipageIndex >= Count)
                return null;

            DataPublicationPage lLeftPage = this[aMultipageIndex].LeftPage;
            DataPublicationPage lRightPage = this[aMultipageIndex].RightPage;

            // Example: left "2", right "3" and 34 inner pages give "2-3 / 34". A spread with only
            // a numbered right page gives just that number before " / ".
            string lRetVal = "";

            if (lLeftPage != null && lLeftPage.PageNumber != null)
                lRetVal += lLeftPage.PageNumber;

            if (lRightPage != null && lRightPage.PageNumber != null)
            {
                if (lRetVal != "")
                    lRetVal += "-";

                lRetVal += lRightPage.PageNumber;
            }

            lRetVal += " / " + InnerPages().ToString();

            return lRetVal;
        }


        /// <summary>
        /// Vrati pocet pozic pro obsahovou cast
        /// </summary>
        /// <returns></returns>
        public int InnerPages()
        {
            // Counts every non-cover page on either side of every spread.
            int lRetVal = 0;

            foreach (DataPublicationMultiPage lPage in this)
            {
                if (lPage.LeftPage != null && !lPage.LeftPage.CoverPage)
                    lRetVal++;

                if (lPage.RightPage != null && !lPage.RightPage.CoverPage)
                    lRetVal++;
            }

            return lRetVal;
        }

        /// <summary>
        /// Prekopiruje zmenene hodnoty ze vsech _NewValue do puvodnich hodnot
        /// </summary>
        public void CommitNewValues()
        {
            // Copies each page's pending PositionOrder, then renumbers, so PageNumber follows the
            // committed order.
            foreach (DataPublicationMultiPage lMultipage in this)
            {
                if (lMultipage.LeftPage != null)
                    lMultipage.LeftPage.PositionOrder = lMultipage.LeftPage.PositionOrder_NewValue;
                
                if (lMultipage.RightPage != null)
                    lMultipage.RightPage.PositionOrder = lMultipage.RightPage.PositionOrder_NewValue;
            }

            InitPageNumbers();
        }

        /// <summary>
        /// From multipage to single list
        /// </summary>
        /// <returns></returns>
        public List<DataPublicationPage> CreatePageList()
        {
            // Flattens in spread order, left page before right, and skips empty sides.
            List<DataPublicationPage> lData = new List<DataPublicationPage>();

            for (int i = 0; i < Count; i++)
            {
                #region left page

                if (this[i].LeftPage != null)
                    lData.Add(this[i].LeftPage);

                #endregion

                #region right page

                if (this[i].RightPage != null)
                    lData.Add(this[i].RightPage);
                #endregion
            }

            return lData;
        }

        #endregion

    }
}
