/*
 * Holds the one or two pages of a spread. It keeps the spread's position in its owning list and
 * copies that index into whichever pages it holds. It refreshes the picture state of both pages
 * from a single shared set of state info, which is read from the database when the caller does not
 * supply one.
 */
using Zendavio.Common;
using System.Windows;
using System.Collections.ObjectModel;
using Zendavio.Common.Data;
using System.ComponentModel;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo
{
	using static Zendavio.Phobo.BusLa.DatabaseAccess;

    /// <summary>
    /// Container of one or two pages (last multipage can have only one page)
    /// </summary>
    public class DataPublicationMultiPage
    {
        #region Private variables
        /// <summary>
        /// Backing value for MultipageIndex; pages assigned later receive this value through the
        /// LeftPage and RightPage setters.
        /// </summary>
        private int fMultiPageIndex;
        public DataPublicationPage fLeftPage;
        public DataPublicationPage fRightPage;
        #endregion

        #region Properties
        public DataPublicationMultiPageList OwnerList;

        public bool LastPage
        {
            // Needs OwnerList to be set; e.g. with 3 multipages in the owner list, only index 2 is
            // last.
            get { return MultipageIndex == OwnerList.Count - 1; }
        }
        public int MultipageIndex
        {
            get { return fMultiPageIndex; }
            set
            {
                // The field is stored first because the page assignments below read it back
                // through the MultipageIndex getter.
                fMultiPageIndex = value;
                if (LeftPage != null)
                    LeftPage.MultipageIndex = MultipageIndex;
                if (RightPage != null)
                    RightPage.MultipageIndex = MultipageIndex;
            }
        }
        public DataPublicationPage LeftPage
        {
            get { return fLeftPage; }
            // The setter dereferences the new value to pass on the index, so assigning null throws
            // NullReferenceException; the same applies to RightPage.
            set { fLeftPage = value; fLeftPage.MultipageIndex = MultipageIndex; }
        }
        public DataPublicationPage RightPage
        {
            get { return fRightPage; }
            set { fRightPage = value; fRightPage.MultipageIndex = MultipageIndex; }
        }
        #endregion

        #region Constructors
        public DataPublicationMultiPage(DataPublicationMultiPageList aOwnerList)
        {
            OwnerList = aOwnerList;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Forces reread of all infos
        /// </summary>
        public void ReInitInfos(Collection<EdPictureStateInfo> aPicturesStateInfo)
        {
            if (aPicturesStateInfo == null)
            {
                // Builds a comma-separated ID list with no leading comma: left 12 and right 13
                // give "12,13", a right page 13 alone gives "13".
                string lPageIDs = "";
                if (LeftPage != null)
                    lPageIDs = LeftPage.PageID.ToString();
                if (RightPage != null)
                {
                    if (lPageIDs != "")
                        lPageIDs += ",";
                    lPageIDs += RightPage.PageID.ToString();
                }
                // One database read covers both pages, and the same collection is handed to each
                // page below.
                aPicturesStateInfo = EdPictures.PicturesCache.ReadStateInfoFromDB(lPageIDs);
            }
            if (LeftPage != null)
                LeftPage.ReInitInfos(aPicturesStateInfo);
            if (RightPage != null)
                RightPage.ReInitInfos(aPicturesStateInfo);
        }
        #endregion
    }
}
