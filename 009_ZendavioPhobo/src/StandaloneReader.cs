/*
 * Supplies publication layout values, colors and text styles for standalone rendering without a
 * loaded publication object. In publication mode, the first public access runs CheckInited, which
 * reads one publication row and fills the design IDs, sizes and scale factors. In design mode, the
 * constructor fills these at once with unit scales. Color and text style sets are created on first
 * request, separately for cover and inner designs, and cached.
 */
using Zendavio.Common;
using System;
using System.Windows;
using System.Windows.Media;
using System.Data;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;
    public class StandaloneReader
    {
        /// <summary>
        /// Becomes true in the constructor for design mode, or only after a publication row is
        /// read.
        /// </summary>
        private bool fInited;
        private int fPubID;

        /// <summary>
        /// Null when the database value is null, in which case ShelfBackWidth reports 5000; design
        /// mode sets it to 0.
        /// </summary>
        private int? fShelfBackWidth;

        private double fPaperScaleX;
        private double fPaperScaleY;
        private double fCoverScaleX;
        private double fCoverScaleY;

        private int fInternalDegIDInner;
        private int? fInternalDegIDCover;

        private DesignColors fCoverDesignColors;
        private DesignColors fInnerDesignColors;

        private DesignTextStyles fCoverDesignTextStyles;
        private DesignTextStyles fInnerDesignTextStyles;


        public int ShelfBackWidth
        {
            get
            {
                // CheckInited must run first so that a publication's value is loaded before the
                // null check.
                CheckInited();
                if (!fShelfBackWidth.HasValue)
                    return 5000;
                else
                    return fShelfBackWidth.Value;
            }
        }

        public int PaperSizeX { get; private set; }
        public int PaperSizeY { get; private set; }

        public int CoverSizeX { get; private set; }
        public int CoverSizeY { get; private set; }

        public double GetScaleFactorX(bool aCover)
        {
            CheckInited();
            if (aCover)
                return fCoverScaleX;
            else
                return fPaperScaleX;
        }

        public double GetScaleFactorY(bool aCover)
        {
            CheckInited();
            if (aCover)
                return fCoverScaleY;
            else
                return fPaperScaleY;
        }

        /// <summary>
        /// Calls CheckInited so the publication is loaded first; always 0 for a design reader.
        /// </summary>
        public double SizeFactor()
        {
            CheckInited();
            // E.g. a paper width of 210 is stored as PaperSizeX 210000, which gives 210000 /
            // 206000 ≈ 1.019.
            return PaperSizeX / 206000.0;
        }

        private int DegIDInner
        {
            // Reading these IDs triggers the load, so the lazy properties below get loaded values.
            get { CheckInited(); return fInternalDegIDInner; }
        }

        private int? DegIDCover
        {
            get { CheckInited(); return fInternalDegIDCover; }
        }

        public StandaloneReader(int aID, StandaloneMultipageHelper.StandaloneType aStandaloneType)
        {
            if (aStandaloneType == StandaloneMultipageHelper.StandaloneType.Publication)
            {
                // No database access yet; the row is read on first use through CheckInited.
                fPubID = aID;
                fInited = false;
            }
            else
            {
                // The design ID serves as both cover and inner design; PaperSizeX, PaperSizeY,
                // CoverSizeX and CoverSizeY stay 0.
                fInited = true;
                fInternalDegIDCover = aID;
                fInternalDegIDInner = aID;
                fShelfBackWidth = 0;
                fPaperScaleX = fPaperScaleY = fCoverScaleX = fCoverScaleY = 1.0;
            }
        }

        private void CheckInited()
        {
            if (!fInited)
            {
                // If no row is found, an exception is thrown and fInited stays false, so the next
                // access runs the query again.
                DBClient.AssignQueryCommandText("Read Publication");
                DBClient.Query.Parameters.Add("pubID", fPubID);
                DBClient.Query.Execute(() =>
                {
                    using (IDataReader r = DBClient.Query.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            fInited = true;
                            // degIDCover may be null; in that case the cover color and text style
                            // properties return null.
                            fInternalDegIDCover = ((int?)ConvertUtils.DBObjectToInt32Nullable(r["degIDCover"]));
                            fInternalDegIDInner = Convert.ToInt32(r["degIDInner"]);
                            fShelfBackWidth = ((int?)ConvertUtils.DBObjectToInt32Nullable(r["pvaBackSize"]));
                            // Sizes are multiplied by 1000, e.g. 210 becomes 210000.
                            PaperSizeX = Convert.ToInt32(r["proPaperSizeX"]) * 1000;
                            PaperSizeY = Convert.ToInt32(r["proPaperSizeY"]) * 1000;
                            CoverSizeX = Convert.ToInt32(r["proCoverSizeX"]) * 1000;
                            CoverSizeY = Convert.ToInt32(r["proCoverSizeY"]) * 1000;
                            // Scale is the publication size divided by the design page size, e.g.
                            // 210000 / 2100 = 100.
                            fPaperScaleX = ((double)PaperSizeX) / Convert.ToInt32(r["degPageWidth"]);
                            fPaperScaleY = ((double)PaperSizeY) / Convert.ToInt32(r["degPageHeight"]);
                            fCoverScaleX = ((double)CoverSizeX) / Convert.ToInt32(r["degcPageWidth"]);
                            fCoverScaleY = ((double)CoverSizeY) / Convert.ToInt32(r["degcPageHeight"]);
                        }
                        else
                            throw new System.ApplicationException("CheckInited - publication not found");
                    }
                });
            }
        }

        private DesignColors CoverDesignColors
        {
            get
            {
                // Reading DegIDCover runs CheckInited; the set is built once per reader and stays
                // null if there is no cover design.
                if (fCoverDesignColors == null && DegIDCover.HasValue)
                    fCoverDesignColors = new DesignColors(DegIDCover.Value);
                return fCoverDesignColors;
            }
        }

        private DesignColors InnerDesignColors
        {
            get
            {
                // Evaluating DegIDInner loads the publication if needed before the set is created.
                if (fInnerDesignColors == null)
                    fInnerDesignColors = new DesignColors(DegIDInner);
                return fInnerDesignColors;
            }
        }

        public Color GetColor(bool aCoverPage, int aDclID, int? aDstID)
        {
            if (aCoverPage)
                return CoverDesignColors.GetColor(aDclID, aDstID);
            else
                return InnerDesignColors.GetColor(aDclID, aDstID);
        }

        private DesignTextStyles CoverDesignTextStyles
        {
            get
            {
                // The cover scale fields are read directly, and they are loaded only because
                // DegIDCover.HasValue has already run CheckInited.
                if (fCoverDesignTextStyles == null && DegIDCover.HasValue)
                    fCoverDesignTextStyles = new DesignTextStyles(DegIDCover.Value, fCoverScaleX, fCoverScaleY);
                return fCoverDesignTextStyles;
            }
        }

        private DesignTextStyles InnerDesignTextStyles
        {
            get
            {
                // Arguments are evaluated left to right, so DegIDInner runs CheckInited before
                // fPaperScaleX and fPaperScaleY are read.
                if (fInnerDesignTextStyles == null)
                    fInnerDesignTextStyles = new DesignTextStyles(DegIDInner, fPaperScaleX, fPaperScaleY);
                return fInnerDesignTextStyles;
            }
        }


        public DesignTextStyle GetDesignTextStyleByXID(bool aCoverPage, int? aXID)
        {
            // The cover flag selects the cover or inner design's style set; the cover set is null
            // when the publication has no cover design.
            if (aCoverPage)
                return CoverDesignTextStyles.GetByXID(aXID);
            else
                return InnerDesignTextStyles.GetByXID(aXID);
        }
    }
}
