/*
 * Registers newly added image files for background processing, stages them in a per-publication
 * cache, and builds picture metadata and thumbnails in the database. ProcessNewInsertedImages
 * writes an OfflineImages row plus a Picture row for each usable file, then signals the copy and
 * thumbnail worker threads through their wake-up events. The workers hand their thread objects in
 * through the setter properties, and drain the shared publication, re-thumb and restart queues
 * with the Get methods; all of this shared state is guarded by one lock object.
 * CreatePictureInformation runs inside one snapshot transaction to read the image, encode two
 * thumbnails and write dimensions, hash, rotation and thumb blobs. The extension classes read
 * frame validity, alpha and EXIF orientation from WPF decoders and System.Drawing images.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using System.Data;
using System.Windows;
using System.Threading;
using System.Windows.Media;

using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.Common.Data;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using ApplicationConfig = Zendavio.Phobo.Config;
using System.Drawing;
using System.Drawing.Imaging;

namespace Zendavio.Phobo.BusLa
{
	/// <summary>
	/// ImageProcessing processes new inserted images (offline images).
	/// </summary>
	/// <remarks>
	/// The following method must be called, when new images are inserted:
	/// - ProcessNewInsertedImages
	/// </remarks>
	public static class ImageProcessing
	{
		public static volatile EventHandler ProcessingStarted;
		public static volatile EventHandler<ImageProcessingTaskFinishedArgs> TaskCreationFinished;
		public static volatile EventHandler<TaskFailedArgs> TaskCreationFailed;

		static ThreadProcessingCopy fCopyThread;
		static ThreadProcessingThumb fThumbThread;
		static ThreadProcessingReThumb fReThumbThread;
		/// <summary>
		/// Single lock guarding the three thread references, both queues and the restart flag
		/// below; every accessor in this class takes it, so a worker's drain and a producer's add
		/// never interleave.
		/// </summary>
		private static object fLockObject = new object();
		static List<int> fPublicationsToCheck = new List<int>();
		static List<Tuple<AlbumPicture, int>> fThumbsToRecreate = new List<Tuple<AlbumPicture, int>>();
		static bool fRestartImageProcessing;

		/// <summary>
		/// GetUniqueCacheFileName returns a file name for cache.
		/// </summary>
		/// <param name="aFileName">file name without leading path</param>
		/// <param name="aOimID">OfflineImages.oimID</param>
		/// <param name="aPubID">Publications.pubID</param>
		public static string GetUniqueCacheFileName(string aFileName, int aOimID, int aPubID)
		{
			string lTestFileName;
			// Probes candidate names in UserCacheDirectory/<pubID>/ with counter 1, 2, 3 and so
			// on, returning the first path that does not exist yet; nothing is created or reserved
			// here, so the caller must create the file itself.
			for (int n = 1; ; n++)
			{
				lTestFileName = Path.Combine(
					ApplicationConfig.UserCacheDirectory,
					Path.Combine(aPubID.ToString(),
						string.Format(Zendavio.Phobo.BusLa.Properties.Resources.ImageProcessing_CacheCopyFileName,
							Path.GetFileNameWithoutExtension(aFileName),
							Path.GetExtension(aFileName),
							n)));
				if (!File.Exists(lTestFileName)) return lTestFileName;
			}
		}

		/// <summary>
		/// GetCacheFreeSpace returns the free space of the cache directory.
		/// </summary>
		public static ulong GetCacheFreeSpace()
		{
			// The cache directory is created first so the free-space query has an existing
			// directory to inspect, even on first use.
			Directory.CreateDirectory(ApplicationConfig.UserCacheDirectory);
			return FileUtils.GetDirectoryFreeSpace(ApplicationConfig.UserCacheDirectory);
		}
		
		/// <summary>
		/// GetNewFilesSize get copied file count and size of image files, which are not yet inserted.
		/// </summary>
		/// <param name="aFiles">filenames with full path</param>
		/// <param name="aCount">gets count of copied files (OfflineImageCopied.No is returned)</param>
		/// <param name="aSize">gets total size of all copied files (OfflineImageCopied.No is returned)</param>
		/// <returns>
		/// OfflineImageCopied.FixedDisk, if at least one file is on a fixed disk and all permanent
		/// images should be copied.
		/// aSize contains the total size.
		/// returns OfflineImageCopied.Removable, if at least one file is an removable
		/// aSize contains the size of removables only.
		/// </returns>
		public static OfflineImageCopied GetNewFilesSize(string[] aFiles, out int aCount, out long aSize)
		{
			// Only the last file that matches a case decides the result, because lRet is
			// overwritten on each hit: a removable file followed by a fixed-disk file under
			// AllwaysCopyImages gives FixedDisk, while the reverse order gives Removable.
			OfflineImageCopied lRet = OfflineImageCopied.No;
			aSize = 0;
			aCount = 0;
			FileSourceType lFileSrc;
			DateTime lImageFileDate;
			long lImageFileSize;
			foreach (string lFileName in aFiles)
			{
				lFileSrc = FileUtils.QueryFileSourceType(lFileName);
				// CD-ROM files and files whose size and date cannot be read are skipped entirely
				// and are not counted.
				if (lFileSrc == FileSourceType.CdRom ||
					!FileUtils.SafeQueryFileInformation(lFileName, out lImageFileDate, out lImageFileSize)) continue;
				// The count includes every remaining file, even fixed-disk files that are not
				// copied, while aSize only adds the files that will be copied; for example, a 2 MB
				// removable file plus a 5 MB fixed-disk file with AllwaysCopyImages off gives
				// count 2, size 2 MB and Removable.
				aCount++;
				switch (lFileSrc)
				{
					case FileSourceType.Removable:
						lRet = OfflineImageCopied.Removable;
						aSize += lImageFileSize;
						break;
					case FileSourceType.Network:
						lRet = OfflineImageCopied.Removable;
						aSize += lImageFileSize;
						break;
					default:
						if (ApplicationConfig.AllwaysCopyImages)
						{
							lRet = OfflineImageCopied.FixedDisk;
							aSize += lImageFileSize;
						}
						break;
				}
			}
			return lRet;
		}

		/// <summary>
		/// InsertNewFiles inserts new images for processing.
		/// </summary>
		/// <returns>
		/// OfflineImageCopied.FixedDisk, if at least one file is on a fixed disk and all permanent
		/// images should be copied.
		/// returns OfflineImageCopied.Removable, if at least one file is an removable
		/// </returns>
		static OfflineImageCopied InsertNewFiles(string[] aFiles, int aPubID)
		{
			OfflineImageCopied lRet = OfflineImageCopied.No;
			FileSourceType lFileSrc;
			FileInfo lCacheInfo;
			string lCacheImageFileName;
			DateTime lImageFileDate;
			long lImageFileSize;

			// Each file gets its own GUID and OfflineImages identity, and then a separate
			// transaction, so a failure on one file does not undo the rows already written for
			// earlier files.
			foreach (string lFileName in aFiles)
			{
				Guid lImageGuid = Guid.NewGuid();
				int lOimID = DatabaseAccess.DBClient.Connection.GetIdentity("OfflineImages");
				lFileSrc = FileUtils.QueryFileSourceType(lFileName);
				// The same skip rule as GetNewFilesSize applies, so the returned value matches the
				// earlier size estimate for the same file list.
				if (lFileSrc == FileSourceType.CdRom ||
					!FileUtils.SafeQueryFileInformation(lFileName, out lImageFileDate, out lImageFileSize)) continue;

				// Defaults used for fixed-disk files that are not copied: the row points at the
				// original full path, marked uncached and ReadyToProcess.
				enOfflineImageCached lCached = enOfflineImageCached.No;
				enOfflineImageState lState = enOfflineImageState.ReadyToProcess;

				switch (lFileSrc)
				{
					case FileSourceType.Removable:
						try
						{
							lRet = OfflineImageCopied.Removable;
							// Removable media are copied into the cache right away, and the row
							// then refers to the cached copy marked YesProcessed.
							lCacheImageFileName = GetUniqueCacheFileName(lFileName, lOimID, aPubID);
							Directory.CreateDirectory(Path.GetDirectoryName(lCacheImageFileName));
							File.Copy(lFileName, lCacheImageFileName);
							lCacheInfo = new FileInfo(lCacheImageFileName);
							// If the copy's length differs from the source size read above, the
							// partial copy is deleted and no database rows are written for this
							// file.
							if (lCacheInfo.Length != lImageFileSize)
							{
								FileUtils.SafeDeleteFile(lCacheImageFileName);
								continue;
							}
							lCached = enOfflineImageCached.YesProcessed;
						}
						catch (Exception ex)
						{
							// Any copy failure, such as a full disk or a removed medium, is logged
							// and the file is skipped without database rows.
							ApplicationLog.LogException(ex);
							continue;
						}
						break;
					case FileSourceType.Network:
						// on default, images are copied from removable and network
						lCacheImageFileName = Path.GetFileName(lFileName);
						lRet = OfflineImageCopied.Removable;
						lState = enOfflineImageState.Copied;
						break;
					default:
						if (ApplicationConfig.AllwaysCopyImages)
						{
							// With AllwaysCopyImages set, fixed-disk files are handled like
							// network files, storing only the bare name with state Copied.
							lCacheImageFileName = Path.GetFileName(lFileName);
							lRet = OfflineImageCopied.FixedDisk;
							lState = enOfflineImageState.Copied;
						}
						else
						{
							lCacheImageFileName = lFileName;
						}
						break;
				}
				DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate
					{
						int lPicID = DatabaseAccess.DBClient.Connection.GetIdentity("Picture");
						// The Picture row is inserted under the negated identity, and the
						// OfflineImages row below is linked to that same negated id.
						lPicID = -lPicID;
						DatabaseAccess.DBClient.AssignQueryCommandText("InsertPicture");
						DatabaseAccess.DBClient.Query.Parameters.Add("picID", lPicID);
						DatabaseAccess.DBClient.Query.Parameters.Add("picFileType", enPicFileType.Unknown);
						DatabaseAccess.DBClient.Query.Parameters.Add("picColorType", enPicColorSpace.RGB);
						DatabaseAccess.DBClient.Query.Parameters.Add("picHiResFileSize", lImageFileSize);
						DatabaseAccess.DBClient.Query.Parameters.Add("picHiResFileDate", lImageFileDate);
						DatabaseAccess.DBClient.Query.Parameters.Add("relIDWWW", 1); // no print on insert
						DatabaseAccess.DBClient.Query.Execute();

						DatabaseAccess.DBClient.AssignQueryCommandText("InsertImageForProcessing");
						DatabaseAccess.DBClient.Query.Parameters.Add("oimID", lOimID);
						DatabaseAccess.DBClient.Query.Parameters.Add("oimGUID", lImageGuid);
						DatabaseAccess.DBClient.Query.Parameters.Add("picID", lPicID);
						DatabaseAccess.DBClient.Query.Parameters.Add("oimState", lState);
						DatabaseAccess.DBClient.Query.Parameters.Add("oimCached", lCached);
						DatabaseAccess.DBClient.Query.Parameters.Add("oimFileName", lCacheImageFileName);
						DatabaseAccess.DBClient.Query.Parameters.Add("oimOriginFileName", lFileName);
						DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPubID);
						DatabaseAccess.DBClient.Query.Execute();
					});
			}
			return lRet;
		}

		/// <summary>
		/// CreatePictureInformation gets not cached file, reads all information and creates thumbnail. 
		/// Width,Height,Thumbs,ResolutionX,ResolutionY
		/// </summary>
		public static void CreatePictureInformation(int aOimID, int aPicID, string aFileName, enOfflineImageState aState)
		{
			string lImageHash;
			DateTime lPicHiResFileDate;
			long lPicHiResFileSize;
			ApplicationLog.Log(string.Format("Creating thumbnail of {0}", aFileName));
			MemoryStream lImageThumb = null;
			MemoryStream lImageThumbFixed = null;
			enPicFileType lThumbFileType = enPicFileType.Unknown;
			int lThumbWidth = 0;
			int lThumbHeight = 0;
			int lThumbFixedWidth = 0;
			int lThumbFixedHeight = 0;
			int lWidth = 0;
			int lHeight = 0;
			double lHorizontalResolution = 0;
			double lVerticalResolution = 0;
			ExifOrientation lOrientation = ExifOrientation.TopLeft;
			// Everything runs inside one snapshot-isolation transaction on the thread's own
			// client, so the reads of old width, height and hash and the later writes see one
			// consistent view.
			DBClient.ThreadDBClient.Query.ExecuteInTransaction(IsolationLevel.Snapshot, 5,
				delegate
				{
					DBClient.ThreadDBClient.AssignQueryCommandText("Lock OfflineImage");
					DBClient.ThreadDBClient.Query.Parameters.Add("oimID", aOimID);
					// Runs the "Lock OfflineImage" command for this oimID before any other read;
					// its scalar result is converted and then dropped.
					ConvertUtils.DBObjectToInt32Nullable(DBClient.ThreadDBClient.Query.ExecuteScalar());

					// get information about changes
					DBClient.ThreadDBClient.AssignQueryCommandText("SelectOldPictureWidth");
					DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
					int? lOldWidth = ConvertUtils.DBObjectToInt32Nullable(DBClient.ThreadDBClient.Query.ExecuteScalar());

					DBClient.ThreadDBClient.AssignQueryCommandText("SelectOldPictureHeight");
					DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
					int? lOldHeight = ConvertUtils.DBObjectToInt32Nullable(DBClient.ThreadDBClient.Query.ExecuteScalar());

					DBClient.ThreadDBClient.AssignQueryCommandText("SelectOldPictureHash");
					DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
					string lOldImageHash = ConvertUtils.DBObjectToString(DBClient.ThreadDBClient.Query.ExecuteScalar());
					try
					{
						// Metafiles are rejected on purpose by throwing, so they take the catch
						// path below and are marked NotSupported.
						if (String.Compare(Path.GetExtension(aFileName), ".emf", true) == 0 ||
							String.Compare(Path.GetExtension(aFileName), ".wmf", true) == 0)
						{
							throw new Exception();
						}
						FileUtils.SafeQueryFileInformation(aFileName, out lPicHiResFileDate, out lPicHiResFileSize);

						DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePictureFileInfo");
						DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
						DBClient.ThreadDBClient.Query.Parameters.Add("picHiResFileDate", lPicHiResFileDate);
						DBClient.ThreadDBClient.Query.Parameters.Add("picHiResFileSize", lPicHiResFileSize);
						DBClient.ThreadDBClient.Query.Execute();

						// The hash is computed from the file contents and later compared with the
						// stored hash, written as picHiResMD5, and passed to the duplicate check.
						lImageHash = FileUtils.CalculateFileHash(aFileName);

						using (FileStream lImageFile = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							BitmapDecoder lImageDecoder = BitmapDecoder.Create(lImageFile, BitmapCreateOptions.None, BitmapCacheOption.None);
							if (!lImageDecoder.IsValid())
							{
								throw new Exception("Bitmap contains no frames");
							}
							lWidth = lImageDecoder.Frames[0].PixelWidth;
							lHeight = lImageDecoder.Frames[0].PixelHeight;
							lOrientation = lImageDecoder.GetExifOrientation();

							if (lImageDecoder.HasAplha())
							{
								lThumbFileType = enPicFileType.PNG;
							}

							lHorizontalResolution = lImageDecoder.Frames[0].DpiX;
							lVerticalResolution = lImageDecoder.Frames[0].DpiY;
							// A DPI outside 0 to 32767 is replaced by 300, for example 65535
							// becomes 300, so that only that range is written as the resolution.
							if (lHorizontalResolution < 0 || lHorizontalResolution > 32767.0)
							{
								lHorizontalResolution = 300.0;
							}
							if (lVerticalResolution < 0 || lVerticalResolution > 32767.0)
							{
								lVerticalResolution = 300.0;
							}

							int lThumbSize = ApplicationConfig.GetThumbSize();
							int lThumbSizeFixed = ApplicationConfig.GetThumbSizeFixed();
							// A configured thumb size of 0 means the size comes from the database:
							// the real dimensions are stored first, because
							// SelectOptimizedOfflineImageThumbSize is run with this picID and the
							// fixed size.
							if (lThumbSize == 0)
							{
								DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePictureWidthHeight");
								DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
								DBClient.ThreadDBClient.Query.Parameters.Add("picWidth", lWidth);
								DBClient.ThreadDBClient.Query.Parameters.Add("picHeight", lHeight);
								DBClient.ThreadDBClient.Query.Execute();
								DBClient.ThreadDBClient.AssignQueryCommandText("SelectOptimizedOfflineImageThumbSize");
								DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
								DBClient.ThreadDBClient.Query.Parameters.Add("ThumbSizeFixed", DBTypes.LargeInt, lThumbSizeFixed);
								lThumbSize = (Int32)DBClient.ThreadDBClient.Query.ExecuteScalar();
							}
							// The main thumb is never smaller than the fixed thumb; for example,
							// size 200 with fixed size 300 gives 300.
							lThumbSize = Math.Max(lThumbSize, lThumbSizeFixed);

							// Create thumb
							lImageFile.Seek(0, SeekOrigin.Begin);
							BitmapImage lBitmapImage = new BitmapImage();
							lBitmapImage.BeginInit();
							lBitmapImage.StreamSource = lImageFile;
							if (!ApplicationConfig.GetUseColorProfiles())
							{
								lBitmapImage.CreateOptions |= BitmapCreateOptions.IgnoreColorProfile;
							}
							//no need to save large thumbs
							if (lWidth > lHeight)
							{
								lBitmapImage.DecodePixelWidth = lThumbSize;
							}
							else
							{ 
								lBitmapImage.DecodePixelHeight = lThumbSize;
							}
							lBitmapImage.EndInit();

							BitmapEncoder lEncoder;
							// PNG is chosen only when the source has an alpha channel, so
							// transparency survives; all other images are encoded as JPEG.
							if (lThumbFileType == enPicFileType.PNG)
							{
								lEncoder = new PngBitmapEncoder();
							}
							else
							{
								lEncoder = new JpegBitmapEncoder();
							}
							lEncoder.Frames.Add(BitmapFrame.Create(lBitmapImage));
							lImageThumb = new MemoryStream();
							lEncoder.Save(lImageThumb);
							lThumbWidth = lBitmapImage.PixelWidth;
							lThumbHeight = lBitmapImage.PixelHeight;

							// Create fixed size thumb
							lImageThumb.Seek(0, SeekOrigin.Begin);
							BitmapImage lBitmapImageFixed = new BitmapImage();
							lBitmapImageFixed.BeginInit();
							lBitmapImageFixed.StreamSource = lImageThumb;
							//no need to save large thumbs
							if (lWidth > lHeight)
							{
								lBitmapImageFixed.DecodePixelWidth = lThumbSizeFixed;
							}
							else
							{
								lBitmapImageFixed.DecodePixelHeight = lThumbSizeFixed;
							}
							lBitmapImageFixed.EndInit();

							if (lThumbFileType == enPicFileType.PNG)
							{
								lEncoder = new PngBitmapEncoder();
							}
							else
							{
								lEncoder = new JpegBitmapEncoder();
							}
							lEncoder.Frames.Add(BitmapFrame.Create(lBitmapImageFixed));
							lImageThumbFixed = new MemoryStream();
							lEncoder.Save(lImageThumbFixed);
							lThumbFixedWidth = lBitmapImageFixed.PixelWidth;
							lThumbFixedHeight = lBitmapImageFixed.PixelHeight;

						}
					}
					catch (System.Exception ex)
					{
						ApplicationLog.Log("ErrorGraphicFormat: " + ex.Message);
						DatabaseAccess.UpdateImageState(aOimID, enOfflineImageState.NotSupported);
						return;
					}
					// Unchanged contents turn a MovedFrom state into MovedTo before the state is
					// saved below.
					if (lImageHash == lOldImageHash)
					{
						if (aState == enOfflineImageState.MovedFrom)
						{
							aState = enOfflineImageState.MovedTo;
						}
					}

					// Rotation is reset from the EXIF orientation only for a first run with no
					// stored size, or when the pixel size changed; otherwise the stored rotation
					// is kept.
					if (lOldWidth == null ||
						lOldHeight == null ||
						lWidth != (int)lOldWidth ||
						lHeight != (int)lOldHeight)
					{
						// Create desired rotation
						// possibly a LandscapePortrait switch was changed
						enEdRotation lOrientationRotation = lOrientation.GetEdRotation();
						DBClient.ThreadDBClient.AssignQueryCommandText("ResetOfflineImageRotation");
						DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
						DBClient.ThreadDBClient.Query.Parameters.Add("oimRotation", lOrientationRotation);
						DBClient.ThreadDBClient.Query.Execute();
					}

					DBClient.ThreadDBClient.AssignQueryCommandText("CheckDuplicateHash");
					DBClient.ThreadDBClient.Query.Parameters.Add("picHiResMD5", lImageHash);
					int? lDuplicatePicID = ConvertUtils.DBObjectToInt32Nullable(DBClient.ThreadDBClient.Query.ExecuteScalar());

					// save the new thumb
					DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePictureProcessed");
					DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
					DBClient.ThreadDBClient.Query.Parameters.Add("picWidth", lWidth);
					DBClient.ThreadDBClient.Query.Parameters.Add("picHeight", lHeight);
					DBClient.ThreadDBClient.Query.Parameters.Add("picResolutionX", lHorizontalResolution);
					DBClient.ThreadDBClient.Query.Parameters.Add("picResolutionY", lVerticalResolution);
					DBClient.ThreadDBClient.Query.Parameters.Add("picThumbFileType", lThumbFileType);
					DBClient.ThreadDBClient.Query.Parameters.Add("picThumbHeight", lThumbHeight);
					DBClient.ThreadDBClient.Query.Parameters.Add("picThumbWidth", lThumbWidth);
					DBClient.ThreadDBClient.Query.Parameters.Add("picThumbFixedHeight", lThumbFixedHeight);
					DBClient.ThreadDBClient.Query.Parameters.Add("picThumbFixedWidth", lThumbFixedWidth);
					DBClient.ThreadDBClient.Query.Parameters.Add("picHiResMD5", lImageHash);
					DBClient.ThreadDBClient.Query.Execute();

					// The state is written after the picture data, within the same transaction as
					// the thumbs below.
					DatabaseAccess.UpdateImageState(aOimID, aState);

					DBClient.ThreadDBClient.AssignQueryCommandText("ExistsThumb");
					DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
					// A thumb row is updated when one exists for this picID and inserted
					// otherwise, so rerunning this method for the same picture replaces its blobs
					// instead of adding a second row.
					if (DBClient.ThreadDBClient.Query.ExecuteScalar() != null)
					{
						DBClient.ThreadDBClient.AssignQueryCommandText("UpdateThumb");
						DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
						DBClient.ThreadDBClient.Query.Parameters.Add("thuThumb", (lImageThumb == null) ? null : lImageThumb.ToArray());
						DBClient.ThreadDBClient.Query.Parameters.Add("thuThumbFixed", (lImageThumbFixed == null) ? null : lImageThumbFixed.ToArray());
						DBClient.ThreadDBClient.Query.Execute();
					}
					else
					{
						DBClient.ThreadDBClient.AssignQueryCommandText("InsertThumb");
						DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicID);
						DBClient.ThreadDBClient.Query.Parameters.Add("thuThumb", (lImageThumb == null) ? null : lImageThumb.ToArray());
						DBClient.ThreadDBClient.Query.Parameters.Add("thuThumbFixed", (lImageThumbFixed == null) ? null : lImageThumbFixed.ToArray());
						DBClient.ThreadDBClient.Query.Execute();
					}
				});
			// The thumb streams are disposed only after the transaction has copied them out with
			// ToArray, and also on the failure path, where they may still be null.
			if (lImageThumb != null) lImageThumb.Dispose();
			if (lImageThumbFixed != null) lImageThumbFixed.Dispose();
		}

		public static ThreadProcessingCopy CopyThread
		{
			set
			{
				// Setting the reference under the lock keeps it from changing while a Wakeup
				// method is checking it and signalling its event.
				lock (fLockObject)
				{
					fCopyThread = value;
				}
			}
		}

		public static ThreadProcessingThumb ThumbThread
		{
			set
			{
				lock (fLockObject)
				{
					fThumbThread = value;
				}
			}
		}

		public static ThreadProcessingReThumb ReThumbThread
		{
			set
			{
				lock (fLockObject)
				{
					fReThumbThread = value;
				}
			}
		}

		/* 
		 * **************************************************************************************
		 * ***  AddThumbToRecreate * GetThumbsToRecreate  *************************************
		 * **************************************************************************************
		 * */
		public static void AddThumbToRecreate(AlbumPicture aAlbumPicture, int aDesiredSize)
		{
			lock (fLockObject)
			{
				// WakeupReThumbThread takes the same lock again; Monitor locks are reentrant in
				// C#, so this nested call does not block.
				fThumbsToRecreate.Add(new Tuple<AlbumPicture,int>(aAlbumPicture, aDesiredSize));
				WakeupReThumbThread();
			}
		}

		public static Tuple<AlbumPicture,int>[] GetThumbsToRecreate()
		{
			lock (fLockObject)
			{
				// Copies and clears in one locked step, so each queued request goes to exactly one
				// caller and requests added afterwards wait for the next call; with an empty queue
				// an empty array is returned.
				Tuple<AlbumPicture,int>[] lThumbsToRecreate = fThumbsToRecreate.ToArray();
				fThumbsToRecreate.Clear();
				return lThumbsToRecreate;
			}
		}

		/* 
		 * **************************************************************************************
		 * ***  AddPublicationToCheck * GetPublicationsToCheck  *************************************
		 * **************************************************************************************
		 * */
		public static void AddPublicationToCheck(int aPubID)
		{
			lock (fLockObject)
			{
				fPublicationsToCheck.Add(aPubID);
				WakeupThumbThread();
			}
		}

		public static int[] GetPublicationsToCheck()
		{
			lock (fLockObject)
			{
				// Works like GetThumbsToRecreate; a publication added twice appears twice in the
				// returned array, because the list does not remove duplicates.
				int[] lPublicationsToCheck = fPublicationsToCheck.ToArray();
				fPublicationsToCheck.Clear();
				return lPublicationsToCheck;
			}
		}

		public static bool GetRestartImageProcessing()
		{
			lock (fLockObject)
			{
				// Reads and resets the flag together, so one RestartImageProcessing call is seen
				// by exactly one caller as true.
				bool lTmpReastartImageProcessing = fRestartImageProcessing;
				fRestartImageProcessing = false;
				return lTmpReastartImageProcessing;
			}
		}

		/* 
		 * **************************************************************************************
		 * ***  WakeupCopyThread * WakeupThumbThread  *************************************
		 * **************************************************************************************
		 * */
		public static void WakeupCopyThread()
		{
			lock (fLockObject)
			{
				// Before a worker has registered itself the reference is null and the wake-up is
				// silently dropped; the worker then only sees the new work when it next wakes.
				if (fCopyThread != null)
				{
					fCopyThread.WakeUpEvent.Set();
				}
			}
		}

		public static void WakeupThumbThread()
		{
			lock (fLockObject)
			{
				if (fThumbThread != null)
				{
					fThumbThread.WakeUpEvent.Set();
				}
			}
		}

		public static void WakeupReThumbThread()
		{
			lock (fLockObject)
			{
				if (fReThumbThread != null)
				{
					fReThumbThread.WakeUpEvent.Set();
				}
			}
		}

		public static void RestartImageProcessing()
		{
			lock (fLockObject)
			{
				// The flag is set before the thumb thread is woken, so the woken thread already
				// sees true when it calls GetRestartImageProcessing.
				fRestartImageProcessing = true;
				WakeupThumbThread();
			}
		}

		/// <summary>
		/// ProcessNewInsertedImages inserts new images in the system and awakes all objects.
		/// </summary>
		/// <param name="aFiles">
		/// aFiles contains all file names of the new inserted images with full path.
		/// </param>
		/// <param name="aPubID"> 
		/// aPubID contains the pubID of the files in aFiles.
		/// </param>
		/// <remarks>
		/// An exception is thrown if not all file names were inserted.
		/// </remarks>
		/// <returns>
		/// OfflineImageCopied.FixedDisk, if at least one file is on a fixed disk and all permanent
		/// images should be copied.
		/// returns OfflineImageCopied.Removable, if at least one file is an removable
		/// </returns>
		public static OfflineImageCopied ProcessNewInsertedImages(string[] aFiles, int aPubID)
		{
			// A null or empty list returns No without touching the database or waking any thread.
			if (aFiles == null || aFiles.Length == 0) return OfflineImageCopied.No;
			OfflineImageCopied lOfflineImageCopied = InsertNewFiles(aFiles, aPubID);
			// Both workers are woken only after the rows are committed by InsertNewFiles, so they
			// find the new rows when they query.
			WakeupCopyThread();
			WakeupThumbThread();
			return lOfflineImageCopied;
		}

		/// <summary>
		/// RemainingCount returns count of images which are not yet thumbs.
		/// </summary>
		/// <returns></returns>
		public static int RemainingCount()
		{
			int lReturn = 0;
			using (DataTable lTable = new DataTable())
			{
				DatabaseAccess.DBClient.AssignQueryCommandText("SelectRemainingCount");
				// Both configured thumb sizes are passed as parameters to SelectRemainingCount.
				DatabaseAccess.DBClient.Query.Parameters.Add("ThumbSize", DBTypes.LargeInt, ApplicationConfig.GetThumbSize());
				DatabaseAccess.DBClient.Query.Parameters.Add("ThumbSizeFixed", DBTypes.LargeInt, ApplicationConfig.GetThumbSizeFixed());
				DatabaseAccess.DBClient.Query.ExecuteDataTable(lTable);
				// The CNT column of every returned row is summed; when no rows come back the
				// result is 0.
				foreach (DataRow lRow in lTable.Rows)
				{
					lReturn += (int)lRow["CNT"];
				}
			}
			return lReturn;
		}
	}

	/// <summary>
	/// WPFBitmapExtension provides extension methods for BitmapDecoder.
	/// </summary>
	public static class WPFBitmapExtension
	{
		/// <summary>
		/// IsValid returns true if the frames in the image decoder are valid
		/// </summary>
		/// <param name="aImageDecoder"></param>
		/// <returns></returns>
		public static bool IsValid(this BitmapDecoder aImageDecoder)
		{
			// A decoder counts as valid only if it has at least one frame and the first frame is
			// not null; the other helpers here look only at frame 0.
			if (aImageDecoder.Frames.Count < 1) return false;
			if (aImageDecoder.Frames[0] == null) return false;
			return true;
		}

		/// <summary>
		/// HasAplha returns true if the image decoded has a alpha channel
		/// </summary>
		/// <param name="aImageDecoder"></param>
		/// <returns></returns>
		public static bool HasAplha(this BitmapDecoder aImageDecoder)
		{
			if (!IsValid(aImageDecoder)) return false;
			// Only these six formats count as having alpha; a Bgr32 or indexed frame, for example,
			// returns false.
			return (aImageDecoder.Frames[0].Format == PixelFormats.Bgra32 ||
				   aImageDecoder.Frames[0].Format == PixelFormats.Pbgra32 ||
				   aImageDecoder.Frames[0].Format == PixelFormats.Prgba128Float ||
				   aImageDecoder.Frames[0].Format == PixelFormats.Prgba64 ||
				   aImageDecoder.Frames[0].Format == PixelFormats.Rgba128Float ||
				   aImageDecoder.Frames[0].Format == PixelFormats.Rgba64);
		}

		/// <summary>
		/// GetExifOrientation returns Exif orientation from the image decoder.
		/// </summary>
		public static ExifOrientation GetExifOrientation(this BitmapDecoder aImageDecoder)
		{
			if (!IsValid(aImageDecoder)) return ExifOrientation.TopLeft;
			BitmapFrame lFrame = aImageDecoder.Frames[0];
			BitmapMetadata lMetadata = lFrame.Metadata as BitmapMetadata;
			if (lFrame.Metadata == null) return ExifOrientation.TopLeft;
			// Reads EXIF tag 274 (orientation) from the APP1 block through the WPF metadata query
			// language; a missing tag yields TopLeft.
			object lValue = lMetadata.GetQuery("/app1/ifd/exif:{ushort=274}");
			if (lValue == null) return ExifOrientation.TopLeft;
			// The value is cast without a range check, unlike the System.Drawing version below,
			// which maps anything outside 1..8 to TopLeft.
			return (ExifOrientation)Convert.ToUInt16(lValue);
		}
	}

	/// <summary>
	/// ImageExtension provides extension methods for Image.
	/// </summary>
	public static class ImageExtension
	{
		/// <summary>
		/// GetExifOrientation returns the rotation stored in an image.
		/// </summary>
		/// <param name="aImage"></param>
		/// <returns></returns>
		public static ExifOrientation GetExifOrientation(this System.Drawing.Image aImage)
		{
			// The first property with id 274 decides the result; an image without that property
			// gives TopLeft.
			foreach (PropertyItem lPropItem in aImage.PropertyItems)
			{
				if (lPropItem.Id == 274)
				{
					// contains the orientation (rotation) of the image, BYTE -> ushort a range 1..8 is valid
					if (lPropItem.Type == 3 && lPropItem.Len == 2)
					{
						// Returns 1..8 according to the Exif 2.2 specification: 
						// 1 = NU, 2 = H, 3 = 180, 4 = VF, 5 = 90 & VF,
						// 6 = 90, 7 = 90 & H, 8 = 270 where NU = no useful information,
						// H = Horizontal, V = Vertical and 90/180/270 = Clock-wise rotation in degrees
						if (lPropItem.Value[0] < 1 || lPropItem.Value[0] > 8)
						{
							return ExifOrientation.TopLeft;
						}
						return (ExifOrientation)lPropItem.Value[0];
					}
					else
					{
						return ExifOrientation.TopLeft;
					}
				}
			}
			return ExifOrientation.TopLeft;
		}

		public static enEdRotation GetEdRotation(this ExifOrientation aOrientation)
		{
			// Only the four pure rotations are mapped; the mirrored orientations and unknown
			// values fall back to irNone, so mirroring is not turned into a rotation.
			switch (aOrientation)
			{
				case ExifOrientation.TopLeft:
					return enEdRotation.irNone;
				case ExifOrientation.BottomRight:
					return enEdRotation.ir180;
				case ExifOrientation.RightTop:
					return enEdRotation.ir90;
				case ExifOrientation.LeftBottom:
					return enEdRotation.ir270;
				default:
					return enEdRotation.irNone;
			}
		}
	}
}
