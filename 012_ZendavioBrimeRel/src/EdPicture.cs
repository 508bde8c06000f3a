/*
 * Loads pictures and their offline-image states through the thread's database client and rates
 * whether a picture's pixel size suits a target size. EdPictures is a dictionary of pictures keyed
 * by picture ID for one publication. GetPicture loads a missing picture on first request and keeps
 * it, and ReRead empties the dictionary when the publication changes. An EdPicture loads its row
 * with the "Read Picture" query and then its state rows with "Read Picture States".
 * StateInfoByOimID rereads the state rows once on a miss. GetDragBitmap draws the picture's WPF
 * image, rotated and fitted, into a new bitmap.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Data;
using static Zendavio.Common.Data.DBClient;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zendavio.Common.WPF;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using static Zendavio.Common.Data.DBQuery;
using System.Windows.Media.Imaging;

namespace Zendavio.BrimeRel
{
    public class EdPictures : Dictionary<int, EdPicture>
    {
        private int? fPubID;
        /// <summary>
        /// Thread-static, so each thread has its own value, which is null until something assigns
        /// it on that thread.
        /// </summary>
        [ThreadStatic]
        public static EdPictures PicturesCache;

        /// <summary>
        /// Returns null when the ID is not in the dictionary.
        /// </summary>
        public EdPicture TryGetPicture(int aPicID)
        {
            EdPicture lReader;
            this.TryGetValue(aPicID, out lReader);
            return lReader;
        }

        /// <summary>
        /// The picture is added only after ReRead finishes, so if a query throws, nothing is cached
        /// for that ID.
        /// </summary>
        public EdPicture GetPicture(int aPicID)
        {
            EdPicture lRet = TryGetPicture(aPicID);
            if (lRet == null)
            {
                lRet = new EdPicture(aPicID);
                lRet.ReRead();
                this.Add(aPicID, lRet);
            }
            return lRet;
        }

        public void ReRead(int? aPubID)
        {
            // The contents are kept only when both IDs are non-null and equal. For example, 5 then
            // 5 keeps the pictures, while 5 then null or null then null clears them.
            if (aPubID != null && fPubID != null && aPubID == fPubID)
            {
                return;
            }
            this.Clear ();
            fPubID = aPubID;
        }

        public EdPictures(int? aPubID)
        {
            fPubID = aPubID;
        }

        /// <summary>
        /// Keeps only entries that parse as integers. For example, " 3,x, 12" gives "3,12", and
        /// null or an empty string gives an empty result.
        /// </summary>
        private static string SanitizeIDList(string aIDs)
        {
            List<string> lIDs = new List<string>();
            foreach (string lID in (aIDs ?? "").Split(','))
            {
                int lValue;
                if (int.TryParse(lID.Trim(), out lValue))
                    lIDs.Add(lValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(",", lIDs);
        }

        /// <summary>
        /// Returns an empty collection without querying when there is no publication ID.
        /// </summary>
        public Collection<EdPictureStateInfo> ReadStateInfoFromDB(string aPageIDs)
        {
            Collection<EdPictureStateInfo> lResult = new Collection<EdPictureStateInfo>();
            if (fPubID == null)
            {
                return lResult;
            }
            string lWhereClause = "";
            // Only an exact empty string selects every state of the publication. Any other value
            // is filtered by page IDs.
            if (aPageIDs == "")
                lWhereClause = string.Format("pubID = {0}", fPubID);
            else
                lWhereClause = string.Format("ppgID in ({0})", SanitizeIDList(aPageIDs));
            ThreadDBClient.AssignQueryCommandText("Read Picture States", lWhereClause);
            // The reader is closed in the finally block and disposed by the using statement, so it
            // is released even if a row fails to load.
            ThreadDBClient.Query.Execute(delegate()
            {
                using (IDataReader lReader = ThreadDBClient.Query.ExecuteReader())
                {
                    try
                    {
                        while (lReader.Read())
                        {
                            EdPictureStateInfo lStateInfo = new EdPictureStateInfo();
                            lStateInfo.ReadFromReader(lReader);
                            lResult.Add(lStateInfo);
                        }
                    }
                    finally
                    {
                        lReader.Close();
                    }
                }
            });
            return lResult;
        }
    }

    public class EdPicture
    {
        /// <summary>
        /// Threshold on the per-mille ratio computed in IsValid. Below 7 the picture is rated
        /// insufficient, and below cAcceptableLimit it is rated acceptable.
        /// </summary>
        const int cInsufficientLimit = 7;

        private int fpicID;
        private enPicFileType fFileType;
        private enPicFileType fThumbFileType;
        private int fThumbHeight;
        private int fThumbWidth;
        /// <summary>
        /// Pixel size as stored, before rotation. GetProperSize swaps the two values for quarter
        /// turns.
        /// </summary>
        public int Height;
        public int Width;
        /// <summary>
        /// Built from the row's "thuThumb" column. GetDragBitmap needs it to be set.
        /// </summary>
        public BitmapImage ImageWPF;
        private Collection<EdPictureStateInfo> fStates;

        public EdPicture(int aPicID)
        {
            fpicID = aPicID;
            fStates = new Collection<EdPictureStateInfo>();
        }

        public System.Drawing.Size GetProperSize(enEdRotation aRotation)
        {
            // A 90 or 270 degree rotation swaps width and height.
            if (aRotation == enEdRotation.ir90 || aRotation == enEdRotation.ir270)
                return new Size(Height, Width);
            return new Size(Width, Height);
        }

        /// <summary>
        /// Rates the smaller of the two axis ratios, in thousandths of the target size, using
        /// integer division. For example, a 1200x900 picture against a target of 150000x100000
        /// gives 8 and 9, so the minimum is 8, which is rated Acceptable. The target's width and
        /// height must be non-zero.
        /// </summary>
        public enOfflineImageQuality IsValid(System.Drawing.Size aSize, enEdRotation aRotation)
        {
            Size lImageSize = GetProperSize(aRotation);
            // Font icons are rated sufficient before any division, so their size and the target
            // size are never checked.
            if (fFileType == enPicFileType.piftFontIcon)
            {
                return enOfflineImageQuality.Sufficient;
            }
            int lPctX = (lImageSize.Width * 1000) / aSize.Width;
            int lPctY = (lImageSize.Height * 1000) / aSize.Height;
            int lPct = Math.Min(lPctX, lPctY);
            if (lPct < cInsufficientLimit)
            {
                return enOfflineImageQuality.Insufficient;
            }
            if (lPct < cAcceptableLimit)
            {
                return enOfflineImageQuality.Acceptable;
            }
            return enOfflineImageQuality.Sufficient;
        }

        /// <summary>
        /// A static field, so changing it affects every later IsValid call in the process.
        /// </summary>
        public static int cAcceptableLimit = 9;

        #region ReRead

        /// <summary>
        /// If no row comes back, the fields keep their earlier values. The state rows are reread
        /// either way.
        /// </summary>
        public void ReRead()
        {
            ThreadDBClient.AssignQueryCommandText("Read Picture");
            ThreadDBClient.Query.Parameters.Add("picID", fpicID);
            ThreadDBClient.Query.Execute(delegate()
            {
                using (IDataReader lReader = ThreadDBClient.Query.ExecuteReader())
                {
                    try
                    {
                        if (lReader.Read())
                        {
                            ReadFromReader(lReader);
                        }
                    }
                    finally
                    {
                        lReader.Close();
                    }
                }
            });
            ReadPictureStates();   
        }

        /// <summary>
        /// Only a null thumbnail file type is mapped to 0. The other integer columns are cast
        /// directly, so they must not be null.
        /// </summary>
        public void ReadFromReader(IDataReader aReader)
        {
            fpicID = (int)aReader["picID"];
            fFileType = (enPicFileType)Enum.ToObject(typeof(enPicFileType), aReader["picFileType"]);
            fThumbFileType = aReader["picThumbFileType"] == DBNull.Value ? (enPicFileType)0 : (enPicFileType)Enum.ToObject(typeof(enPicFileType), aReader["picThumbFileType"]);
            Height = (int)aReader["PICHEIGHT"];
            Width = (int)aReader["picWidth"];
            fThumbHeight = (int)aReader["picThumbHeight"];
            fThumbWidth = (int)aReader["picThumbWidth"];           
            ImageWPF = Zendavio.Common.WPF.WPFUtils.DBObjectToImageWPF(aReader["thuThumb"]);
        }

        /// <summary>
        /// The list is cleared first, so it holds only the rows of this read.
        /// </summary>
        private void ReadPictureStates()
        {
            fStates.Clear();
            ThreadDBClient.AssignQueryCommandText("Read Picture States", "picID = " + fpicID.ToString());
            ThreadDBClient.Query.Execute(delegate()
            {
                using (IDataReader lReader = ThreadDBClient.Query.ExecuteReader())
                {
                    try
                    {
                        while (lReader.Read())
                        {
                            EdPictureStateInfo lStateInfo = new EdPictureStateInfo();
                            lStateInfo.ReadFromReader(lReader);
                            fStates.Add(lStateInfo);
                        }
                    }
                    finally
                    {
                        lReader.Close();
                    }
                }
            });
        }

        /// <summary>
        /// A miss costs one extra query. The result is null if the OimID is still absent after the
        /// reread.
        /// </summary>
        public EdPictureStateInfo StateInfoByOimID(int aOimID)
        {
            EdPictureStateInfo lStateInfo = GetStateInfoByOimID(aOimID);
            if (lStateInfo != null)
                return lStateInfo;
            ReadPictureStates();
            return GetStateInfoByOimID(aOimID);
        }

        /// <summary>
        /// Returns the first state with a matching OimID, or null.
        /// </summary>
        private EdPictureStateInfo GetStateInfoByOimID(int aOimID)
        {
            foreach (EdPictureStateInfo lStateInfo in fStates)
            {
                if (lStateInfo.OimID == aOimID)
                {
                    return lStateInfo;
                }
            }
            return null;
        }

        #endregion

        #region Drag Image

        /// <summary>
        /// The aspect ratio comes from the WPF image's pixel size and is inverted for 90 or 270
        /// degrees. The bitmap takes the size of the rectangle fitted inside aSize and is 24-bit
        /// RGB with no alpha.
        /// </summary>
        public System.Drawing.Bitmap GetDragBitmap(System.Drawing.Size aSize, enEdRotation aRotation)
        {
            double lPictureAspectRatio;

            if (aRotation == enEdRotation.ir90 || aRotation == enEdRotation.ir270)
                lPictureAspectRatio = (double)ImageWPF.PixelHeight / (double)ImageWPF.PixelWidth;
            else
                lPictureAspectRatio = (double)ImageWPF.PixelWidth / (double)ImageWPF.PixelHeight;

            Rectangle lDestPicRect = Zendavio.Common.DrawingUtils.GetFitRectangle(lPictureAspectRatio, new Rectangle(System.Drawing.Point.Empty, aSize), false);

            Bitmap lDragImage = new Bitmap(lDestPicRect.Width, lDestPicRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics lGraphics = Graphics.FromImage(lDragImage))
            {
                EdCommon.DrawImage(Zendavio.Common.WPF.WPFUtils.ConvertToImage(ImageWPF, Zendavio.Common.WPF.WPFUtils.enTargetType.Png), aRotation, lDestPicRect, lGraphics);
            }
            return lDragImage;
        }

        #endregion
    }

    /// <summary>
    /// Holds one row of the "Read Picture States" query. It is used both for a single picture's
    /// states and for a publication's or pages' states.
    /// </summary>
    public class EdPictureStateInfo
    {
        public int OimID;
        public int? PpgID;
        public enOfflineImageState OimState;
        public enOfflineImageQuality OimQuality;

        public void ReadFromReader(IDataReader aReader)
        {
            OimID = Convert.ToInt32(aReader["oimID"]);
            // Null when the page column is a database null.
            PpgID = Common.ConvertUtils.DBObjectToInt32Nullable(aReader["ppgID"]);
            OimState = (enOfflineImageState)Convert.ToInt32(aReader["oimState"]);
            int? lQuality = Common.ConvertUtils.DBObjectToInt32Nullable(aReader["oimQuality"]);
            // A null quality becomes the enum value 0.
            OimQuality = lQuality == null ? 0 : (enOfflineImageQuality)lQuality.Value;
        }
    }
}
