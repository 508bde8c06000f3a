/*
 * Moves image files through a database-backed import pipeline. InsertNewFiles records each
 * accepted file as a Picture row and an OfflineImages row, with a starting state that depends on
 * where the file came from. ProcessNewInsertedImages then copies temporary-folder files into the
 * user cache at once or wakes the copy thread, and wakes the thumbnail thread either way.
 * ProcessFileCopyToCache and ProcessCreateThumb each handle one pending row per call, so a caller
 * repeats them until they return false or null. Every query runs on the one shared DBClient query,
 * with its command text assigned before its parameters are added, and Init lazily builds the
 * single shared instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;

using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.Common;
using Zendavio.Phobo.PhoboWebService;

namespace Zendavio.Phobo
{
    /// <summary>
    /// A list of file-name strings that can be built from any enumerable or from a
    /// StringCollection.
    /// </summary>
    public sealed class ImageFileNamesList : List<String>
    {
        public ImageFileNamesList(IEnumerable<String> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Copies the strings one by one, in order, because StringCollection is not a generic
        /// IEnumerable of String.
        /// </summary>
        public ImageFileNamesList(System.Collections.Specialized.StringCollection collection)
        {
            foreach (String s in collection)
            {
                this.Add(s);
            }
        }
    }

    public sealed class ImageProcessing
    {
        public enum ImageSourceType
        {
            Link,
            RemovableMedia,
            TemporaryFolder,
            Unknown
        }

        /// <summary>
        /// Marked volatile so that the double-checked lock in Init never publishes a partly
        /// constructed instance to another thread.
        /// </summary>
        private static volatile ImageProcessing instance;
        private static object syncRoot = new Object();

        private readonly DBClient dbComponents;
        /// <summary>
        /// Not readonly because the UserIdentity property can replace it after construction.
        /// </summary>
        private Identity userIdentity;

        public ImageProcessing(DBClient aDBComponents, Identity aUserIdentity)
        {
            this.dbComponents = aDBComponents;
            this.userIdentity = aUserIdentity;
        }

        /// <summary>
        /// Returns null until Init has run.
        /// </summary>
        public static ImageProcessing GImageProcessing
        {
            get { return instance; }
        }


        /// <summary>
        /// Uses double-checked locking. The outer test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each building an
        /// instance. Later calls do nothing, even if DataCommon.DBClient or Config.UserIdentity has
        /// changed.
        /// </summary>
        public static void Init()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new ImageProcessing(DataCommon.DBClient, Config.UserIdentity);
                    }
                }
            }
        }


        /// <summary>
        /// Adds gurID to the current shared query, so the command text must already be assigned.
        /// Throws ArgumentException when no identity is set, instead of adding a parameter from a
        /// null identity.
        /// </summary>
        private void AddParameterUserIdentity()
        {
            if (this.userIdentity == null)
            {
                throw new ArgumentException("No UserIdentity assigned");
            }
            else
            {
                dbComponents.Query.Parameters.Add("gurID", this.userIdentity.GurID);
            }
        }

        /// <summary>
        /// Works in two phases. First it reads the file outside any transaction to get the hash,
        /// size, resolution and two thumbnails. Then it writes the results in one transaction. If
        /// the first phase fails, only the image state is changed.
        /// </summary>
        private void CreatePictureInformation(Int32 aOimID, Int32 aPicID, String aFileName)
        {
            String imageHash;
            MemoryStream lImageThumb = null;
            MemoryStream lImageThumbFixed = null;
            Int32 lThumbWidth = 0;
            Int32 lThumbHeight = 0;
            Int32 lThumbFixedWidth = 0;
            Int32 lThumbFixedHeight = 0;
            Int32 width = 0;
            Int32 height = 0;
            Single horizontalResolution = 0;
            Single verticalResolution = 0;

            try
            {
                // The hash is computed before the image is opened. If the file is missing or
                // unreadable, either call throws and control goes to the catch.
                imageHash = PictureUtils.CalculateHash(aFileName);
                // The using block releases the image before any database work, so the file is no
                // longer held open while the transaction runs.
                using (Image lImage = Image.FromFile(aFileName))
                {
                    width = lImage.Width;
                    height = lImage.Height;
                    horizontalResolution = lImage.HorizontalResolution;
                    verticalResolution = lImage.VerticalResolution;

                    // The maximum thumbnail height and the fixed thumbnail height are passed in.
                    // The out parameters return both streams and their actual sizes.
                    const int cThumbHeightMax = 300;
                    const Int32 cThumbFixedHeight = 108;
                    PictureUtils.CreatePictureThumb(lImage, cThumbHeightMax, cThumbFixedHeight, out lImageThumb, out lThumbWidth,
                                                    out lThumbHeight, out lImageThumbFixed, out lThumbFixedWidth,
                                                    out lThumbFixedHeight);
                }
            }
            catch // any error
            {
                // Any failure while hashing, loading or making thumbnails marks the row
                // ProcessingError and skips every Picture and thumbnail write.
                UpdateImageState(aOimID, enOfflineImageState.ProcessingError);
                return;
            }

            // The duplicate check, the picture update, the state change and the thumbnail insert
            // commit or fail together.
            this.dbComponents.Query.ExecuteInTransaction(delegate
            {
                // This check must run before UpdatePictureProcessed. InsertPicture stored no hash,
                // so this picture's own row cannot match the hash yet.
                this.dbComponents.AssignQueryCommandText("CheckDuplicateHash");
                this.dbComponents.Query.Parameters.Add("picHiResMD5", imageHash);

                Int32? lPicID = ConvertUtils.DBObjectToInt32Nullable(this.dbComponents.Query.ExecuteScalar());
                // A null scalar means no match, giving Processed. Any returned ID gives Duplicate.
                // Duplicates still have their dimensions and thumbnails stored below.
                enOfflineImageState lNewState =
                    lPicID == null ? enOfflineImageState.Processed : enOfflineImageState.Duplicate;

                this.dbComponents.AssignQueryCommandText("UpdatePictureProcessed");
                this.dbComponents.Query.Parameters.Add("picID", aPicID);
                this.dbComponents.Query.Parameters.Add("picWidth", width);
                this.dbComponents.Query.Parameters.Add("picHeight", height);
                this.dbComponents.Query.Parameters.Add("picResolutionX", horizontalResolution);
                this.dbComponents.Query.Parameters.Add("picResolutionY", verticalResolution);
                this.dbComponents.Query.Parameters.Add("picThumbHeight", lThumbHeight);
                this.dbComponents.Query.Parameters.Add("picThumbWidth", lThumbWidth);
                this.dbComponents.Query.Parameters.Add("picThumbFixedHeight", lThumbFixedHeight);
                this.dbComponents.Query.Parameters.Add("picThumbFixedWidth", lThumbFixedWidth);
                this.dbComponents.Query.Parameters.Add("picHiResMD5", imageHash);

                this.dbComponents.Query.Execute();

                // Called on the same shared query inside the delegate, so the state change belongs
                // to this unit of work.
                UpdateImageState(aOimID, lNewState);

                this.dbComponents.AssignQueryCommandText("InsertThumb");
                this.dbComponents.Query.Parameters.Add("picID", aPicID);
                // Thumbnails are stored as byte arrays, or as null when CreatePictureThumb
                // produced no stream.
                this.dbComponents.Query.Parameters.Add("thuThumb", lImageThumb != null ? lImageThumb.ToArray() : null);
                this.dbComponents.Query.Parameters.Add("thuThumbFixed",
                                                       lImageThumbFixed != null ? lImageThumbFixed.ToArray() : null);
                this.dbComponents.Query.Parameters.Add("relIDLocal", enReleaseID.None);
                this.dbComponents.Query.Execute();
            });

            // Runs only after the transaction returns; if it throws, the streams are not disposed
            // here. Both are null when no thumbnail was made.
            if (lImageThumb != null)
                lImageThumb.Dispose();
            if (lImageThumbFixed != null)
                lImageThumbFixed.Dispose();
        }

        /// <summary>
        /// Copies every row returned by SelectImagesForCopyToCache from its origin path into
        /// Config.UserCacheDirectory under its stored cache name. Any row whose copy or
        /// confirmation fails, or whose copied size differs, loses both of its database records.
        /// </summary>
        private void CopyFilesToCacheFromTemporary()
        {
            DataTable dataTable = new DataTable();

            this.dbComponents.AssignQueryCommandText("SelectImagesForCopyToCache");
            this.dbComponents.Query.ExecuteDataTable(dataTable);

            foreach (DataRow dr in dataTable.Rows)
            {
                int oimID = Convert.ToInt32(dr["oimID"]);
                int picID = Convert.ToInt32(dr["picID"]);
                string oimFileName = Convert.ToString(dr["oimFileName"]);
                string oimOriginFileName = Convert.ToString(dr["oimOriginFileName"]);
                long oimHiResFileSize = Convert.ToInt64(dr["piCHiResFileSize"]);
                DateTime oimHiResFileDate = Convert.ToDateTime(dr["piCHiResFileDate"]);

                string cacheFileName = Path.Combine(Config.UserCacheDirectory, oimFileName);
                bool copyOk = false;

                try
                {
                    // File.Copy is called without overwrite, so it throws if a file with the cache
                    // name already exists. That case also ends in the delete branch.
                    File.Copy(oimOriginFileName, cacheFileName);

                    FileInfo dstFileInfo = new FileInfo(cacheFileName);

                    this.dbComponents.AssignQueryCommandText("ConfirmCopyToCache");
                    this.dbComponents.Query.Parameters.Add("oimID", oimID);
                    this.dbComponents.Query.Parameters.Add("oimFileName", cacheFileName);
                    this.dbComponents.Query.Execute();

                    // The copy counts as good only if the cached file's length equals the recorded
                    // picHiResFileSize. A mismatch is detected after ConfirmCopyToCache has
                    // already run, and still leads to deletion.
                    copyOk = (dstFileInfo.Length == oimHiResFileSize);
                }
                catch (Exception ex)
                {
                    copyOk = false;
                    ApplicationLog.LogException(ex);
                }

                // If copy error, remove filerecord from OfflineImage and Picture Table
                if (copyOk == false)
                {
                    // Deletes the OfflineImages row before the Picture row whose picID it holds,
                    // both in one transaction.
                    this.dbComponents.Query.ExecuteInTransaction(delegate
                                                                     {
                                                                         this.dbComponents.AssignQueryCommandText("DeleteImage");
                                                                         this.dbComponents.Query.Parameters.Add("oimID", oimID);
                                                                         this.dbComponents.Query.Execute();

                                                                         this.dbComponents.AssignQueryCommandText("DeletePicture");
                                                                         this.dbComponents.Query.Parameters.Add("picID", picID);
                                                                         this.dbComponents.Query.Execute();

                                                                         // try to delete file (verily it is here, but nevemind)
                                                                         FileUtils.SafeDeleteFile(cacheFileName);
                                                                     });
                }

            }


        }

        /// <summary>
        /// Records each usable file and returns true if at least one accepted file came from the
        /// temporary folder. The caller uses that result to decide whether to copy the files now.
        /// </summary>
        private bool InsertNewFiles(ImageFileNamesList aList, int aPubID)
        {
            Boolean importFromTemporary = false;

            foreach (string fileName in aList)
            {
                Guid lImageGuid = Guid.NewGuid();
                // Builds the cache name from the GUID in N format (32 hex digits, no hyphens), an
                // underscore, and the original name and extension. For example, "D:\in\a.jpg"
                // becomes "<32 hex>_a.jpg", so two files with the same name never collide in the
                // cache.
                string lCacheImageFileName = String.Format("{0:N}_{1}{2}", lImageGuid,
                                                           Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName));

                DateTime lImageFileDate;
                long lImageFileSize;

                FileSourceType lSouceUploadType = FileUtils.QueryFileSourceType(fileName);
                // Files with an Unknown source, or whose date and size cannot be read, are skipped
                // and get no record at all.
                if ((lSouceUploadType == FileSourceType.Unknown) || !FileUtils.SafeQueryFileInformation(fileName,
                                                                              out lImageFileDate, out lImageFileSize))
                {
                    continue;
                }

                if (lSouceUploadType == FileSourceType.TemporaryFolder)
                {
                    importFromTemporary = true; // set flag that we will need to copy files to cache from temporary
                }

                enOfflineImageState lState;
                // The start state follows the source: TemporaryFolder gives Import, RemovableMedia
                // gives Copying, and anything else gives Checking. In that last case the file is
                // linked in place, so the origin path itself is stored as oimFileName.
                switch (lSouceUploadType)
                {
                    case FileSourceType.TemporaryFolder:
                        lState = enOfflineImageState.Import;
                        break;
                    case FileSourceType.RemovableMedia:
                        lState = enOfflineImageState.Copying;
                        break;
                    default:
                        lState = enOfflineImageState.Checking;
                        lCacheImageFileName = fileName; // store origin filename, SHOULD not be copied
                        break;
                }

                // add record to phobo to processing, have to be in transaction(need GUIDP key)
                this.dbComponents.Query.ExecuteInTransaction(delegate
                                                                 {
                                                                     Int32 picID =
                                                                         this.dbComponents.Connection.GetIdentity("Picture");
                                                                     // The identity from GetIdentity("Picture") is stored
                                                                     // negated. For example, 42 becomes picID -42, and
                                                                     // the same negative value is written into the
                                                                     // OfflineImages row below.
                                                                     picID = -picID;

                                                                     this.dbComponents.AssignQueryCommandText("InsertPicture");
                                                                     this.dbComponents.Query.Parameters.Add("picID", picID);
                                                                     this.dbComponents.Query.Parameters.Add("picFileType",
                                                                                                            enPicFileType.
                                                                                                                Original);
                                                                     this.dbComponents.Query.Parameters.Add("picColorType",
                                                                                                            enPicColorSpace.
                                                                                                                Undefined);
                                                                     this.dbComponents.Query.Parameters.Add("picHiResFileSize",
                                                                                                            lImageFileSize);
                                                                     this.dbComponents.Query.Parameters.Add("picHiResFileDate",
                                                                                                            lImageFileDate);
                                                                     // Added through dbComponents, the same query the
                                                                     // picture insert runs on.
                                                                     this.dbComponents.Query.Parameters.Add("relIDWWW", 1);
                                                                     this.dbComponents.Query.Execute();

                                                                     // The OfflineImages identity is used as it comes,
                                                                     // without negation.
                                                                     Int32 oimID =
                                                                         this.dbComponents.Connection.GetIdentity("OfflineImages");

                                                                     this.dbComponents.AssignQueryCommandText("InsertImageForProcessing");
                                                                     this.dbComponents.Query.Parameters.Add("oimID", oimID);
                                                                     this.dbComponents.Query.Parameters.Add("oimGUID", lImageGuid);
                                                                     this.dbComponents.Query.Parameters.Add("picID", picID);
                                                                     this.dbComponents.Query.Parameters.Add("oimState", lState);
                                                                     this.dbComponents.Query.Parameters.Add("oimFileName",
                                                                                                            lCacheImageFileName);
                                                                     this.dbComponents.Query.Parameters.Add(
                                                                         "oimOriginFileName", fileName);
                                                                     this.dbComponents.Query.Parameters.Add(
                                                                         "pubID", aPubID);
                                                                     this.dbComponents.Query.Execute();
                                                                 });
            }

            return importFromTemporary;
        }

        /// <summary>
        /// Sets oimState for one OfflineImages row through the shared query, without opening a
        /// transaction of its own.
        /// </summary>
        private void UpdateImageState(int aOimID, enOfflineImageState aState)
        {
            this.dbComponents.AssignQueryCommandText("UpdateImageState");
            this.dbComponents.Query.Parameters.Add("oimID", aOimID);
            this.dbComponents.Query.Parameters.Add("oimState", aState);
            this.dbComponents.Query.Execute();
        }

        /// <summary>
        /// Returns null only when no row is waiting. Otherwise it returns the oimID it handled,
        /// whether that row ended up Processed, Duplicate, Changed or ProcessingError.
        /// </summary>
        public Int32? ProcessCreateThumb()
        {
            DataTable dataTable = new DataTable();

            this.dbComponents.AssignQueryCommandText("SelectImageForThumbCreation");
            this.dbComponents.Query.ExecuteDataTable(dataTable, true, false);
            if (dataTable.Rows.Count == 0)
            {
                return null;
            }

            // Only the first returned row is handled per call.
            DataRow dr = dataTable.Rows[0];
            Int32 oimID = Convert.ToInt32(dr["oimID"]);
            Guid oimGuid = ConvertUtils.DBObjectToGuid(dr["oimGuid"]);
            Int32 picID = Convert.ToInt32(dr["picID"]);
            string oimFileName = Convert.ToString(dr["oimFileName"]);
            string oimOriginFileName = Convert.ToString(dr["oimOriginFileName"]);
            long oimHiResFileSize = Convert.ToInt64(dr["picHiResFileSize"]);
            DateTime oimHiResFileDate = Convert.ToDateTime(dr["picHiResFileDate"]);

            string phFileName;

            // Linked files are read where they are, after checking that their date and size still
            // match the recorded values. All other files are read from the cache directory under
            // their stored name.
            if (FileUtils.IsLinkedFile(oimFileName))
            {
                // if insert from removable media or From HD(link)
                if (!FileUtils.VerifyFile(oimFileName, oimHiResFileDate, oimHiResFileSize))
                {
                    // Linked source file is different from that linked
                    UpdateImageState(oimID, enOfflineImageState.Changed);
                    // A changed linked file is not processed, but its oimID is still returned, so
                    // a calling loop moves on to the next row.
                    return oimID;
                }

                phFileName = oimFileName;
            }
            else
            {
                phFileName = Path.Combine(Config.UserCacheDirectory, oimFileName);
            }

            CreatePictureInformation(oimID, picID, phFileName);

            return oimID;
        }

        /// <summary>
        /// Returns how many OfflineImages rows are in the given state, as reported by the
        /// StateRemainingCount scalar.
        /// </summary>
        public int StateRemainingCount(enOfflineImageState aState)
        {
            this.dbComponents.AssignQueryCommandText("StateRemainingCount");
            this.dbComponents.Query.Parameters.Add("oimState", aState);
            return Convert.ToInt32(this.dbComponents.Query.ExecuteScalar());
        }

        /// <summary>
        /// Returns false only when no row waits for copying. After handling one row it returns
        /// true, whatever the outcome.
        /// </summary>
        public bool ProcessFileCopyToCache()
        {
            DataTable dataTable = new DataTable();

            this.dbComponents.AssignQueryCommandText("SelectImageForCopyToCache");
            this.dbComponents.Query.ExecuteDataTable(dataTable, true, false);
            if (dataTable.Rows.Count == 0)
            {
                return false;
            }

            DataRow dr = dataTable.Rows[0];
            int oimID = Convert.ToInt32(dr["oimID"]);
            int picID = Convert.ToInt32(dr["picID"]);
            string oimFileName = Convert.ToString(dr["oimFileName"]);
            string oimOriginFileName = Convert.ToString(dr["oimOriginFileName"]);
            long oimHiResFileSize = Convert.ToInt64(dr["picHiResFileSize"]);
            DateTime oimHiResFileDate = Convert.ToDateTime(dr["picHiResFileDate"]);

            string cacheFileName = Path.Combine(Config.UserCacheDirectory, oimFileName);

            // The origin is copied only if its date and size still match the recorded values.
            // Otherwise the row is marked Changed and left uncopied.
            if (FileUtils.VerifyFile(oimOriginFileName, oimHiResFileDate, oimHiResFileSize))
            {
                try
                {
                    File.Copy(oimOriginFileName, cacheFileName);

                    this.dbComponents.AssignQueryCommandText("ConfirmCopyToCache");
                    this.dbComponents.Query.Parameters.Add("oimID", oimID);
                    this.dbComponents.Query.Parameters.Add("oimFileName", cacheFileName);
                    this.dbComponents.Query.Execute();
                }
                catch (SystemException)
                {
                    // A SystemException from File.Copy or from the confirm query marks the row
                    // NotCopied. ConfirmCopyToCache runs only after a successful copy.
                    UpdateImageState(oimID, enOfflineImageState.NotCopied);
                }
            }
            else
            {
                // File has changed
                UpdateImageState(oimID, enOfflineImageState.Changed);
            }

            return true;
        }


        public bool ProcessNewInsertedImages(String[] aFileNames, int aPubID)
        {
            // Wraps the array so that both overloads share the list-based path.
            return ProcessNewInsertedImages(new ImageFileNamesList(aFileNames), aPubID);
        }

        /// <summary>
        /// Returns true only when temporary-folder files were found and copied on the calling
        /// thread.
        /// </summary>
        internal bool ProcessNewInsertedImages(ImageFileNamesList aList, int aPubID)
        {
            if (InsertNewFiles(aList, aPubID))
            {
                // Temporary files are copied here, before the thumbnail thread is woken, so their
                // cache files exist by the time thumbnails are made.
                CopyFilesToCacheFromTemporary();
                ProcessingThreads.WakeupThumbsThread();

                return true;
            }
            else
            {
                // Without temporary files, the copy thread is woken for removable-media rows, and
                // the thumbnail thread for the rest.
                ProcessingThreads.WakeupCopyThread();
                ProcessingThreads.WakeupThumbsThread();
            }            

            return false;
        }


        // --- Properties ---

        public Identity UserIdentity
        {
            get { return this.userIdentity; }
            // Replacing the identity affects later AddParameterUserIdentity calls on this
            // instance.
            set { this.userIdentity = value; }
        }
    }
}
