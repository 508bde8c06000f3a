/*
 * An album picture built from one database row: it holds identity, file data, the publication page
 * it is placed on and its rotation, and it builds rotated WPF thumbnails from a stored byte array,
 * with a GDI+ copy for WinForms drawing. Rows come in through Load and Read, while ReRead, Rotate
 * and the two duplicate methods run named queries through the shared DatabaseAccess.DBClient and
 * then read the row back. Rotation and page ID each keep a committed value and a pending New
 * value, and CommitPublicationPage copies pending into committed. Listeners are told of changes
 * only through Timestamp, which State, ThumbnailWPF and CommitPublicationPage increment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.SQL;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using System.Windows.Media.Imaging;
using Zendavio.BrimeRel;
using WPFUtils = Zendavio.Common.WPF.WPFUtils;
using System.Windows.Media;

namespace Zendavio.Phobo.BusLa
{
	#region class AlbumPicture

	[Serializable]
	public class AlbumPicture : INotifyPropertyChanged, IVirtualTilePanelDataItem
	{
		#region Properties

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// The argument is ignored: any change only increments Timestamp, whose setter raises
		/// PropertyChanged("Timestamp"), so listeners see that single property change whatever
		/// changed.
		/// </summary>
		private void DoNotifyPropertyChanged(string aInfo)
		{
			Timestamp++;
		}

		public int Index { get; private set; }

		private int picID;
		public int PicID
		{
			get { return picID; }
		}

		private int id;
		public int ID
		{
			get { return id; }
		}

		private enEdRotation rotation;
		public enEdRotation Rotation
		{
			get { return rotation; }
			// Setting the committed rotation also resets the pending one, so right after a read
			// there is no pending change.
			protected set
			{
				rotation = value;
				rotationNew = value;
			}
		}

		private enEdRotation rotationNew;
		public enEdRotation RotationNew
		{
			get { return rotationNew; }			 
			set { rotationNew = value; }
		}

     	private int? publicationPageID;
		public int? PublicationPageID
		{
			get { return publicationPageID; }
			// Like Rotation, setting the committed page also overwrites the pending page ID.
			protected set
			{
				publicationPageID = value;
				publicationPageIDNew = value;
			}
		}

		private int? publicationPageIDNew;
		public int? PublicationPageIDNew
		{
			get { return publicationPageIDNew; }
			set { publicationPageIDNew = value; }
		}

		/// <summary>
		/// Writes the backing fields directly, bypassing the protected setters, so both pending
		/// values become committed and Timestamp goes up once.
		/// </summary>
		public void CommitPublicationPage()
		{
			publicationPageID = publicationPageIDNew;
			rotation = rotationNew;
			DoNotifyPropertyChanged("");
		}
		
		private DateTime dateCreated;
		public DateTime DateCreated
		{
			get { return dateCreated; }
		}

		private string fileName;
		public string FileName
		{
			get { return fileName; }
		}

		private int hiresFileSize;
		public int HiResFileSize
		{
			get { return hiresFileSize; }
		}

		public string DisplayName
		{
			get
			{
				string result = Path.GetFileName(FileName);

				// Assumes a cached name has at least 33 characters, since String.Remove throws
				// when the count runs past the end.
				if (Cached == enOfflineImageCached.Yes)
					result = result.Remove(0, 33);

				return result;
			}
		}

		public string DisplayDate
		{
			get
			{
				return DateCreated.ToShortDateString() + " " + DateCreated.ToShortTimeString();
			}
		}

		public string DisplayPath
		{
			get
			{
				return Path.GetDirectoryName(FileName);
			}
		}

		public string DisplaySize
		{
			get
			{
				string str = ConvertUtils.SizeToHumanReadable(HiResFileSize) + " ";
				// The pixel size is appended only when both dimensions are known, giving for
				// example "(4000 x 3000)" after the file size.
				if (PixHeight != null)
				{
					if (PixWidth != null)
					{
						str += String.Format("({0:D} x {1:D})", PixWidth, PixHeight);
					}
				}

				return str;
			}
		}

		private enOfflineImageCached cached;
		public enOfflineImageCached Cached
		{
			get { return cached; }
		}

		private int? pixWidth;
		public int? PixWidth
		{
			get { return pixWidth; }
		}

		private int? pixHeight;
		public int? PixHeight
		{
			get { return pixHeight; }
		}

		private enOfflineImageState fState;
		public enOfflineImageState State
		{
			get { return fState; }
			set
			{
				fState = value;
				DoNotifyPropertyChanged("State");
			}
		}

		public bool IsPlaced
		{
			get { return PublicationPageID != null; }
		}

		public bool IsValid
		{
			get
			{
				// True only for these two states; every other state counts as not valid.
				return State == enOfflineImageState.mustCreateThumbnail || State == enOfflineImageState.mustCheckUpdate;
			}
		}

		private int customSortOrder = 0;
		public int CustomSortOrder
		{
			get
			{
				return customSortOrder;   
			}
			set
			{
				customSortOrder = value;
			}
		}

		#region ThumbnailWPF & acolytes
		/// <summary>
		/// Size limit for the mini thumbnail that each Read builds, and the size that ResetPainted
		/// restores.
		/// </summary>
		public static int cMiniThumbSize = 80;  //Size in pixels

		private BitmapSource fMiniThumbnailWPF;
		private BitmapSource fThumbnailWPF;
		public byte[] ThumbnailArray;
		public BitmapSource MiniThumbnailWPF
		{
			get { return fMiniThumbnailWPF; }
		}

		public BitmapSource ThumbnailWPF
		{
			get
			{
				// Falls back to the mini thumbnail until a full one is set; reads and writes take
				// the lock on this instance, the same lock used by DesiredThumbSize and
				// ResetPainted.
				lock (this)
				{
					return (fThumbnailWPF == null) ? fMiniThumbnailWPF : fThumbnailWPF;
				}
			}
			set
			{
				lock (this)
				{
					fThumbnailWPF = value;
				}
				DoNotifyPropertyChanged("ThumbnailWPF");
			}
		}

		// The WinForms lists draw the same thumbnail through GDI+; it is converted once per
		// thumbnail object.
		private object fThumbnailSource;
		private System.Drawing.Image fThumbnail;
		public System.Drawing.Image Thumbnail
		{
			get
			{
				BitmapSource lSource = ThumbnailWPF;
				// The cached GDI+ image is keyed by the reference of the current source, so the
				// PNG conversion is redone only when ThumbnailWPF returns a different object, for
				// example when a full thumbnail replaces the mini one.
				if (lSource != fThumbnailSource)
				{
					fThumbnail = lSource == null ? null : WPFUtils.ConvertToImage(lSource, WPFUtils.enTargetType.Png);
					fThumbnailSource = lSource;
				}
				return fThumbnail;
			}
		}

		/// <summary>
		/// The thumbnail's rectangle fitted into aBounds, turned by Rotation; centred in aBounds
		/// when aCenter is set.
		/// </summary>
		public System.Drawing.Rectangle GetImageRect(System.Drawing.Rectangle aBounds, bool aCenter)
		{
			System.Drawing.Image lThumbnail = Thumbnail;
			// A quarter turn inverts the ratio: a 120 x 80 thumbnail gives 80 / 120 ≈ 0.67 instead
			// of 1.5; Thumbnail must not be null here, which it is when no thumbnail bytes were
			// stored.
			double lAspectRatio = (Rotation == enEdRotation.ir90 || Rotation == enEdRotation.ir270) ?
				(double)lThumbnail.Height / lThumbnail.Width : (double)lThumbnail.Width / lThumbnail.Height;
			return DrawingUtils.GetFitRectangle(lAspectRatio, aBounds, aCenter);
		}

		public void DrawThumbnail(System.Drawing.Rectangle aImageRect, System.Drawing.Graphics aGraphics)
		{
			EdCommon.DrawImage(Thumbnail, Rotation, aImageRect, aGraphics);
		}
		#endregion

		// The pointer is over the picture's tile.
		public bool Hover;

		/// <summary>
		/// Returns the instance itself; set once in the constructor.
		/// </summary>
		public AlbumPicture This { get; private set; }

		/// <summary>
		/// A change counter rather than a time: each increment raises PropertyChanged for this
		/// property.
		/// </summary>
		private int fTimestamp;
		public int Timestamp
		{
			get { return fTimestamp; }
			private set
			{
				fTimestamp = value;
				NotifyPropertyChanged("Timestamp");
			}
		}

		#endregion

		#region Constructors
		public AlbumPicture()
		{
			This = this;
		}

		/// <summary>
		/// The row must carry every column that Read looks up.
		/// </summary>
		internal static AlbumPicture Load(DataRow aRow)		 
		{
			AlbumPicture record = new AlbumPicture();
			record.Read(aRow);
			return record;
		}

		private void Read(DataRow aRow)
		{
			dateCreated = Convert.ToDateTime(aRow["pichiResFileDate"]);
			picID = Convert.ToInt32(aRow["picID"]);
			id = Convert.ToInt32(aRow["oimID"]);
			fileName = Convert.ToString(aRow["oimFileName"]);
			hiresFileSize = Convert.ToInt32(aRow["pichiResFileSize"]);
			cached = (enOfflineImageCached)Enum.ToObject(typeof(enOfflineImageCached), aRow["oimCached"]);
			// Rotation and the thumbnail bytes must both be set before GenerateThumbnail runs
			// below, because it reads ThumbnailArray, pixWidth, pixHeight and Rotation.
			Rotation = (enEdRotation)Enum.ToObject(typeof(enEdRotation), aRow["oimRotation"]);
			State = (enOfflineImageState)Enum.ToObject(typeof(enOfflineImageState), aRow["oimState"]);

			PublicationPageID = ConvertUtils.DBObjectToInt32Nullable(aRow["ppgID"]);
			
			pixWidth = ConvertUtils.DBObjectToInt32Nullable(aRow["picWidth"]);
			pixHeight = ConvertUtils.DBObjectToInt32Nullable(aRow["picheight"]);


			object thumbImageblob = aRow["thuThumbFixed"];
			// A missing or DBNull blob leaves ThumbnailArray null, so the mini thumbnail below is
			// null too.
			if (thumbImageblob != null && !Convert.IsDBNull(thumbImageblob))
			{
				ThumbnailArray = (byte[])thumbImageblob;
			}
			else
			{
				ThumbnailArray = null;
			}
			CurrentThumbSize = cMiniThumbSize;
			fMiniThumbnailWPF = GenerateThumbnail(CurrentThumbSize);
			ThumbnailWPF = null;       //forces Led Tab view to reload

		}

		/// <summary>
		/// Queries by the current ID and reads each returned row; no rows leaves the object
		/// unchanged, and with several rows the last one wins.
		/// </summary>
		public void ReRead()
		{
			DataTable dt = new DataTable();
			DatabaseAccess.DBClient.AssignQueryCommandText("Select OfflineImage by ID");
			DatabaseAccess.DBClient.Query.Parameters.Add("oimID", ID);
			DatabaseAccess.DBClient.Query.ExecuteDataTable(dt);
			foreach (DataRow row in dt.Rows)
			{
				Read(row);
			}
		}

		public void ReRead(int aOimID)
		{
			// The ID must be set first because ReRead queries by it; the duplicate methods rely on
			// this to load a fresh object.
			id = aOimID;
			ReRead();
		}

		/// <summary>
		/// Refreshes only the state and the placement from a reader already positioned on a row;
		/// the page setter also discards any pending page ID.
		/// </summary>
		public void ReReadState(IDataReader aReader)
		{
			State = (enOfflineImageState)Enum.ToObject(typeof(enOfflineImageState), aReader["oimState"]);
			PublicationPageID = ConvertUtils.DBObjectToInt32Nullable(aReader["ppgID"]);
		}
		#endregion
		#region Thumbnail
		private int? fDesiredThumbSize;
		public int? DesiredThumbSize
		{
			get
			{
				int? result;
				lock (this)
				{
					result = fDesiredThumbSize;
				}
				return result;
			}
			set
			{
				lock (this)
				{
					fDesiredThumbSize = value;
				}
			}
		}

		public int CurrentThumbSize {get;set;} //Current Size
        
		/// <summary>
		/// Returns null when there are no thumbnail bytes; otherwise it decodes them within
		/// aLimitSize, turns the result by the committed Rotation and freezes it, which in WPF
		/// makes the bitmap read-only and usable from other threads.
		/// </summary>
		public BitmapSource GenerateThumbnail(int aLimitSize)
		{
			if (ThumbnailArray == null || ThumbnailArray.Length == 0)
			{
				return null;
			}

			BitmapSource result = new TransformedBitmap((BitmapSource)WPFUtils.DBObjectToImageWPF(ThumbnailArray, pixWidth, pixHeight, aLimitSize), new RotateTransform(GetAngle(Rotation)));
			result.Freeze();
			return result;
		}

		private int GetAngle(enEdRotation aRotation)
		{
			// Any value other than the three quarter-turn cases maps to 0 degrees.
			switch (aRotation)
			{
				case enEdRotation.ir90:
					return 90;
				case enEdRotation.ir180:
					return 180;
				case enEdRotation.ir270:
					return 270;
				default:
					return 0;
			}
		}
		#endregion

		/// <summary>
		/// Needs a non-null ThumbnailWPF; the thumbnail's aspect ratio, inverted for 90 or 270
		/// degrees, is fitted into aSize at the origin, and the bitmap is sized to that fitted
		/// rectangle.
		/// </summary>
		public System.Drawing.Bitmap GetDragBitmap(System.Drawing.Size aSize)
		{
			double AspectRatio;
			if (Rotation == enEdRotation.ir90 || Rotation == enEdRotation.ir270)
			{
				AspectRatio = (double)ThumbnailWPF.PixelHeight / ThumbnailWPF.PixelWidth;
			}
			else
			{
				AspectRatio = (double)ThumbnailWPF.PixelWidth / ThumbnailWPF.PixelHeight;
			}
			System.Drawing.Rectangle AreaFitted = DrawingUtils.GetFitRectangle(AspectRatio, new System.Drawing.Rectangle(System.Drawing.Point.Empty, aSize), false);
			System.Drawing.Bitmap bm = new System.Drawing.Bitmap(AreaFitted.Width, AreaFitted.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bm))
			{
				EdCommon.DrawImage(WPFUtils.ConvertToImage(ThumbnailWPF, WPFUtils.enTargetType.Png), Rotation, AreaFitted, gr);
			}
			return bm;
		}

		public void Rotate(bool aCCW)
		{
			// Pictures placed on a page cannot be rotated; the call returns silently.
			if (IsPlaced) return;

			if (aCCW)
			{
				// The new value is computed from the committed Rotation, not from a pending one.
				RotationNew = EdCommon.RotateCCW(Rotation);
			}
			else
			{
				RotationNew = EdCommon.RotateCW(Rotation);
			}
			DatabaseAccess.DBClient.AssignQueryCommandText("Update OfflineImage.oimRotation");
			DatabaseAccess.DBClient.Query.Parameters.Add("oimID", ID);
			DatabaseAccess.DBClient.Query.Parameters.Add("oimRotation", RotationNew);
			DatabaseAccess.DBClient.Query.Execute();
			// Reloading the row sets Rotation and RotationNew to the stored value and rebuilds the
			// mini thumbnail with the new angle.
			ReRead();
		}

		public static AlbumPicture DuplicateImage(int aOimID)
		{
			// A new identity and GUID are reserved before the copy query runs, and the returned
			// object is then loaded from the new row through ReRead(newId).
			int newId = DatabaseAccess.DBClient.Connection.GetIdentity("OfflineImages");
			Guid newGUID = Guid.NewGuid();

			DatabaseAccess.DBClient.AssignQueryCommandText("Duplicate OfflineImage");
			DatabaseAccess.DBClient.Query.Parameters.Add("oimIDSrc", "oimID", aOimID);          // From
			DatabaseAccess.DBClient.Query.Parameters.Add("oimID", newId);           // To
			DatabaseAccess.DBClient.Query.Parameters.Add("oimGUID", newGUID);

			DatabaseAccess.DBClient.Query.Execute();

			AlbumPicture picture = new AlbumPicture();
			picture.ReRead(newId);

			return picture;
		}

		/// <summary>
		/// Works like DuplicateImage but also passes the publication ID to its query.
		/// </summary>
		public static AlbumPicture DuplicateImageFrom(int aOimID, int aPubID)
		{
			int newId = DatabaseAccess.DBClient.Connection.GetIdentity("OfflineImages");
			Guid newGUID = Guid.NewGuid();

			DatabaseAccess.DBClient.AssignQueryCommandText("Duplicate OfflineImage from");
			DatabaseAccess.DBClient.Query.Parameters.Add("oimIDSrc", "oimID", aOimID);          // From
			DatabaseAccess.DBClient.Query.Parameters.Add("oimID", newId);           // To
			DatabaseAccess.DBClient.Query.Parameters.Add("oimGUID", newGUID);
			DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPubID);

			DatabaseAccess.DBClient.Query.Execute();

			AlbumPicture picture = new AlbumPicture();
			picture.ReRead(newId);

			return picture;
		}
		#region Painting
		/// <summary>
		/// Drops the full thumbnail and the desired size and restores the mini size; it writes the
		/// field directly, so, unlike the ThumbnailWPF setter, Timestamp does not change. The
		/// nested lock taken by DesiredThumbSize is re-entrant for the same thread.
		/// </summary>
		void IVirtualTilePanelDataItem.ResetPainted()
		{
			lock (this)
			{
				DesiredThumbSize = null;
				CurrentThumbSize = AlbumPicture.cMiniThumbSize;
				fThumbnailWPF = null;
			}
		}
		#endregion
	}

	#endregion
}
