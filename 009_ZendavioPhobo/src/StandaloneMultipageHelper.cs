/*
 * Provides the same multipage drawing context as MultipageHelper, backed by a StandaloneReader
 * instead of a loaded DataPublication. The reader is built from a publication ID or a design ID
 * and loads its data on first use. The public constructors set only the drawing mode and reader,
 * so callers set the page and cover values through SetPage before asking for page styles. Clones
 * share the reader, so its loaded data and caches are reused.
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
    public class StandaloneMultipageHelper : BrimeRel.IMultipageContext
    {
        /// <summary>
        /// Publication makes the reader query the publication row on first use; Design uses the ID
        /// directly as both cover and inner design with unit scales.
        /// </summary>
        public enum StandaloneType
        {
            Publication,
            Design
        }

        private bool fCoverPage;
        private EdCoordinateConvertor.enDrawingMode fDrawingMode;
        private int fPage1ID;
        private int? fPage1StyleID;
        private int? fPage2ID;
        private int? fPage2StyleID;
        /// <summary>
        /// Shared by every clone made from this instance.
        /// </summary>
        private StandaloneReader fPublicationReader;

        /// <summary>
        /// Equivalent to the three-argument constructor with StandaloneType.Publication.
        /// </summary>
        public StandaloneMultipageHelper(int aPublicationID, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            fDrawingMode = aDrawingMode;
            fPublicationReader = new StandaloneReader(aPublicationID, StandaloneType.Publication);
        }

        /// <summary>
        /// Until SetPage is called, fCoverPage is false, fPage1ID is 0 and both style IDs are null,
        /// so GetDesignStyleID(0) returns null.
        /// </summary>
        public StandaloneMultipageHelper(int aID, StandaloneType aStandaloneType, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            fDrawingMode = aDrawingMode;
            fPublicationReader = new StandaloneReader(aID, aStandaloneType);
        }

        private StandaloneMultipageHelper(bool aCoverPage, EdCoordinateConvertor.enDrawingMode aDrawingMode, StandaloneReader aPublicationReader, int aPage1ID, int? aPage1StyleID, int? aPage2ID, int? aPage2StyleID)
        {
            fCoverPage = aCoverPage;
            fDrawingMode = aDrawingMode;
            fPublicationReader = aPublicationReader;
            fPage1ID = aPage1ID;
            fPage1StyleID = aPage1StyleID;
            fPage2ID = aPage2ID;
            fPage2StyleID = aPage2StyleID;
        }

        public IMultipageContext CreateClone(EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            // Passes the same reader instance, not a new one, so the clone does not query the
            // database again.
            return new StandaloneMultipageHelper(fCoverPage, aDrawingMode, fPublicationReader, fPage1ID, fPage1StyleID, fPage2ID, fPage2StyleID);
        }

        /// <summary>
        /// Replaces both page entries and the cover flag; the drawing mode and reader stay as they
        /// were.
        /// </summary>
        public void SetPage(bool aCoverPage, int aPage1ID, int? aPage1StyleID, int? aPage2ID, int? aPage2StyleID)
        {
            fCoverPage = aCoverPage;
            fPage1ID = aPage1ID;
            fPage1StyleID = aPage1StyleID;
            fPage2ID = aPage2ID;
            fPage2StyleID = aPage2StyleID;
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
            return fPublicationReader.GetDesignTextStyleByXID(fCoverPage, aXID);
        }

        public int ShelfBackWidth
        {
            get { return fPublicationReader.ShelfBackWidth; }
        }

        public double ScaleFactorX
        {
            get { return fPublicationReader.GetScaleFactorX(CoverPage); }
        }

        public double ScaleFactorY
        {
            get { return fPublicationReader.GetScaleFactorY(CoverPage); }
        }

        public Color GetColor(int aDclID, int? aDstID)
        {
            return fPublicationReader.GetColor(fCoverPage, aDclID, aDstID);
        }

        public double SizeFactor
        {
            get
            {
                // For a design reader PaperSizeX is never set, so this returns 0.
                return fPublicationReader.SizeFactor();
            }
        }
        /// <summary>
        /// Same page-to-style matching as MultipageHelper: page 1 wins on equal IDs, and an unknown
        /// ID throws.
        /// </summary>
        public int? GetDesignStyleID(int aPageID)
        {
            if (aPageID == fPage1ID)
                return fPage1StyleID;
            else
                if (fPage2ID.HasValue && fPage2ID.Value == aPageID)
                    return fPage2StyleID;
                else
                    throw new ApplicationException("GetDesignStyleID - Wrong pageID");
        }
    }
}
