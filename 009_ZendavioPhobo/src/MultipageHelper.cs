/*
 * Supplies a drawing context for one or two pages of a loaded DataPublication. Cover and inner
 * settings are chosen by the fCoverPage flag for text styles, colors and scale factors. A design
 * style ID is kept for each page ID, can be looked up and overridden, and is rejected for any
 * other ID. CreateClone builds a copy that refers to the same publication with a different drawing
 * mode.
 */
using Zendavio.Common;
using System;
using System.Windows;
using System.Windows.Media;
using Zendavio.Common.Data;
using System.ComponentModel;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo
{
	using static Zendavio.Phobo.BusLa.DatabaseAccess;

    public class MultipageHelper : BrimeRel.IMultipageContext
    {
        private bool fCoverPage;
        private EdCoordinateConvertor.enDrawingMode fDrawingMode;
        private DataPublication fPublication;
        private int fPage1ID;
        private int? fPage1StyleID;
        /// <summary>
        /// Null when the multipage holds only one page; then only fPage1ID is accepted by the
        /// lookups.
        /// </summary>
        private int? fPage2ID;
        private int? fPage2StyleID;

        public MultipageHelper(bool aCoverPage, EdCoordinateConvertor.enDrawingMode aDrawingMode, DataPublication aPublication, int aPage1ID, int? aPage1StyleID, int? aPage2ID, int? aPage2StyleID)
        {
            fCoverPage = aCoverPage;
            fDrawingMode = aDrawingMode;
            fPublication = aPublication;
            fPage1ID = aPage1ID;
            fPage1StyleID = aPage1StyleID;
            fPage2ID = aPage2ID;
            fPage2StyleID = aPage2StyleID;
        }

        public IMultipageContext CreateClone(EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            // The clone refers to the same publication object, but the page and style values are
            // copied, so a later OverrideStyleID on the clone leaves this instance unchanged.
            return new MultipageHelper(fCoverPage, aDrawingMode, fPublication, fPage1ID, fPage1StyleID, fPage2ID, fPage2StyleID);
        }

        public bool CoverPage
        {
            get { return fCoverPage; }
        }

        public EdCoordinateConvertor.enDrawingMode DrawingMode
        {
            get { return fDrawingMode; }
        }

        public DesignTextStyle GetDesignTextStyleByXID(int? aXID)
        {
            // fCoverPage picks between the cover and inner text style sets of the publication.
            return fPublication.DesignTextStyles(fCoverPage).GetByXID(aXID);
        }

        public int ShelfBackWidth
        {
            get { return fPublication.ShelfBackWidth; }
        }

        public double ScaleFactorX
        {
            get { return fPublication.GetScaleFactorX(CoverPage); }
        }

        public double ScaleFactorY
        {
            get { return fPublication.GetScaleFactorY(CoverPage); }
        }

        public Color GetColor(int aDclID, int? aDstID)
        {
            return fPublication.DesignColors(fCoverPage).GetColor(aDclID, aDstID);
        }

        public double SizeFactor
        {
            get
            {
                return fPublication.GetSizeFactor();
            }
        }
        public int? GetDesignStyleID(int aPageID)
        {
            // Page 1 is checked first, so if both page IDs were equal, page 1's style would be
            // returned; an ID matching neither page throws.
            if (aPageID == fPage1ID)
                return fPage1StyleID;
            else
                if (fPage2ID.HasValue && fPage2ID.Value == aPageID)
                    return fPage2StyleID;
                else
                    throw new ApplicationException("GetDesignStyleID - Wrong pageID");
        }

        /// <summary>
        /// The same matching as GetDesignStyleID applies, so an unknown page ID throws instead of
        /// being ignored.
        /// </summary>
        public void OverrideStyleID(int aPageID, int? aStyleID)
        {
            if (aPageID == fPage1ID)
                fPage1StyleID = aStyleID;
            else
                if (fPage2ID.HasValue && fPage2ID.Value == aPageID)
                    fPage2StyleID = aStyleID;
                else
                    throw new ApplicationException("OverrideStyleID - Wrong pageID");
        }
    }
}
