/*
 * Holds one publication page as a data-bound object. ReadFromDataReader fills its fields from a
 * database row, ReadPagePicture loads the thumbnail, and ReInitInfos derives the placed-picture
 * state and the most severe warning from picture state records. Bound setters raise
 * PropertyChanged through a handler field updated without locks. ColorSum is computed from the
 * thumbnail on first read and cached; ReadPagePicture clears the cache, so ColorSum reflects a
 * newly loaded picture only when read after it.
 */
using System;
using System.ComponentModel;
using System.Data;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.BusLa;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;
using Zendavio.Common.ZLib;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Collections.ObjectModel;
using WPFUtils = Zendavio.Common.WPF.WPFUtils;

namespace Zendavio.Phobo
{
	/// <summary>
	/// Pages are data-bound, so changes to PageNumber, PictureWPF, PlacedPictures and PageWarning
	/// raise PropertyChanged. The later version's part of the program's page object: its PageID
	/// is the ID.
	/// </summary>
	public partial class DataPublicationPage : INotifyPropertyChanged
	{
		public int PageID
		{
			get { return ID; }
			set { ID = value; }
		}
		private PropertyChangedEventHandler _propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Combines the handler into a new delegate and stores it only if no other thread
			// changed the field in between, retrying otherwise, so concurrent subscriptions cannot
			// lose a handler.
			add
			{
				PropertyChangedEventHandler _old;
				PropertyChangedEventHandler _new;
				do
				{
					_old = _propertyChanged;
					_new = (PropertyChangedEventHandler)Delegate.Combine(_old, value);
				} while (System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, _new, _old) != _old);
			}
			remove
			{
				PropertyChangedEventHandler _old;
				PropertyChangedEventHandler _new;
				do
				{
					_old = _propertyChanged;
					_new = (PropertyChangedEventHandler)Delegate.Remove(_old, value);
				} while (System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, _new, _old) != _old);
			}
		}
		private void NotifyPropertyChanged(string info)
		{
			// Raises the event only when at least one handler is subscribed.
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		public int TextOverflowCount;
		private string fPageNumber;
		public string PageNumber
		{
			get { return fPageNumber; }
			set { fPageNumber = value; NotifyPropertyChanged("PageNumber"); }
		}
		public int MultipageIndex;
		public int PictureID;
		public int? DesignStyleID;
		public bool AutoVariants;
		// A BitmapImage; the field is an object so that the page loads where WPF does not.
		private object fPictureWPF;
		public BitmapImage PictureWPF
		{
			get { return (BitmapImage)fPictureWPF; }
			set { fPictureWPF = value; NotifyPropertyChanged("PictureWPF"); }
		}
		/// <summary>
		/// -1 marks "not yet computed"; CalcColorSum always stores 0 or an average of R+G+B sums,
		/// which lies between 0 and 765 and is never -1.
		/// </summary>
		private int fColorSum = -1;
		public int ColorSum
		{
			get
			{
				if (fColorSum == -1)
				{
					CalcColorSum();
				}
				return fColorSum;
			}
		}

		/// <summary>
		/// Averages R+G+B over a strip four pixels wide, sampling about every eighth row. Example,
		/// 100x80 image: after inflating, the rectangle runs from 1 to 99 across and from 1 to 79
		/// down, with a row step of 78/8=9, giving rows 1,10,…,73. Columns are 1–4 by default,
		/// 95–98 for RIGHT pages, and 48–51 for covers. That makes j=36 samples.
		/// </summary>
		public void CalcColorSum()
		{
			if (PictureWPF == null)
			{
				fColorSum = 0;
			}
			else
			{
				using (Image image = WPFUtils.ConvertToImage(PictureWPF, WPFUtils.enTargetType.RGB_32))
				{
					using (Bitmap bmp = new Bitmap(image))
					{
						Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
						// Shrinking by one pixel keeps the samples off the border; because Right
						// is exclusive, Right-4 selects the last four columns inside.
						rc.Inflate(-1, -1);
						int r = 0;
						int j = 0;
						int left = rc.Left;
						if (this.LeftRight == enPageTemplateSuitable.RIGHT)
						{
							left = rc.Right - 4;
						}
						// Checked after the RIGHT case, so a cover page uses the middle strip even
						// when it is also a right page.
						if (this.Suitable == enPageTemplateSuitable.COVER || this.CoverPage)
						{
							left = (rc.Left + rc.Right) / 2 - 2;
						}
						for (int i = left; i < left + 4; i++)
						{
							for (int l = rc.Top; l < rc.Bottom; l += rc.Height / 8)
							{
								Color c = bmp.GetPixel(i, l);
								r += c.R + c.G + c.B;
								j++;
							}
						}
						fColorSum = r / j;
					}
				}
			}
		}

		public void ReadFromDataReader(IDataReader aReader)
		{
			this.PageID = Convert.ToInt32(aReader["ppgID"]);
			this.PositionOrder = Convert.ToInt32(aReader["ppgPositionOrder"]);
			LeftRight = (enPageTemplateSuitable)Convert.ToInt32(aReader["ppgLeftRight"]);
			PictureCount = Convert.ToInt32(aReader["ppgPictureCount"]);
			LowQualityPictureCount = Convert.ToInt32(aReader["ppgLowQualityPictCount"]);
			TextOverflowCount = Convert.ToInt32(aReader["ppgOverflowTextCount"]);
			Suitable = (enPageTemplateSuitable)Convert.ToInt32(aReader["ppgSuitable"]);
			Inteligence = (enPageTemplateInteligence)Convert.ToInt32(aReader["ppgInteligence"]);
			CoverPage = Convert.ToBoolean(aReader["ppgCover"]);

			// Title pages carry no template, picture or XML values; the fields are reset to
			// defaults so values from an earlier read do not remain.
			if (this.Suitable != enPageTemplateSuitable.TITLE)
			{
				Xml = (Byte[])(ZLib.DecompressDBData(aReader["ppgXML"]));
				PageTemplateID = Convert.ToInt32(aReader["pgtID"]);
				PictureID = Convert.ToInt32(aReader["picID"]);
				// A database null becomes a null DesignStyleID rather than a conversion.
				DesignStyleID = aReader["dstID"] == DBNull.Value ? (int?)null : Convert.ToInt32(aReader["dstID"]);
				AutoVariants = Convert.ToInt32(aReader["ppgAutoVariants"]) != 0;
			}
			else
			{
				Xml = null;
				PageTemplateID = 0;
				PictureID = 0;
				DesignStyleID = null;
				AutoVariants = false;
			}
		}

		public void ReadPagePicture()
		{
			DatabaseAccess.DBClient.AssignQueryCommandText("Read PictureThumb");
			DatabaseAccess.DBClient.Query.Parameters.Add("picID", PictureID);
			using (var reader = DatabaseAccess.DBClient.Query.ExecuteReader())
			{
				// Resetting the cache before PictureWPF changes makes the next ColorSum read
				// recompute from the new thumbnail or, if no row is found, from null (giving 0).
				fColorSum = -1;
				if (reader.Read())
				{
					PictureWPF = WPFUtils.DBObjectToImageWPF(reader["thuThumb"]);
				}
				else
				{
					PictureWPF = null;
				}
			}
		}

		private enPlacedPictures fPlacedPictures;
		public enPlacedPictures PlacedPictures
		{
			get { return fPlacedPictures; }
			set { fPlacedPictures = value; NotifyPropertyChanged("PlacedPictures"); }
		}
		private enPageWarning fPageWarning;
		public enPageWarning PageWarning
		{
			get { return fPageWarning; }
			set { fPageWarning = value; NotifyPropertyChanged("PageWarning"); }
		}
		public enum enPlacedPictures
		{ NoPositions, No, Yes };
		/// <summary>
		/// Declaration order is the severity order used by GetMaxWarning; the aliases share values
		/// with the earlier members, so they compare equal to them.
		/// </summary>
		public enum enPageWarning
		{ None, AcceptableQuality, InsufficientQuality, TextOverflow, SourceDiffers, SourceError,
		  // the names of the warning icons: low resolution for the thumbnail or for the print,
		  // changed and missing source files
		  DpiThumbnail = AcceptableQuality, DpiPublication = InsufficientQuality, Changed = SourceDiffers, Missing = SourceError };

		public void ReInitInfos(Collection<EdPictureStateInfo> aPictureStateInfo)
		{
			// A page without picture positions gets NoPositions whatever the state records say;
			// otherwise it gets Yes if any record belongs to this page.
			if (this.PictureCount == 0)
			{
				PlacedPictures = enPlacedPictures.NoPositions;
			}
			else
			{
				bool lPictureCanBePlaced = false;
				foreach (EdPictureStateInfo info in aPictureStateInfo)
				{
					if (info.PpgID.HasValue && info.PpgID == this.PageID)
					{
						lPictureCanBePlaced = true;
						break;
					}
				}
				PlacedPictures = lPictureCanBePlaced ? enPlacedPictures.Yes : enPlacedPictures.No;
			}
			{
				// Each finding is merged by taking the higher enum value. Example: an
				// acceptable-quality picture plus text overflow yields TextOverflow.
				enPageWarning lNewWarning = enPageWarning.None;
				foreach (EdPictureStateInfo info in aPictureStateInfo)
				{
					if (info.PpgID.HasValue && info.PpgID == this.PageID)
					{
						// OfflineOriginalExists and ImgServiceReady raise nothing; SourceDifferent
						// gives SourceDiffers, and any other state gives SourceError.
						if (info.OimState != enOfflineImageState.OfflineOriginalExists && info.OimState != enOfflineImageState.ImgServiceReady)
						{
							if (info.OimState == enOfflineImageState.SourceDifferent)
							{
								lNewWarning = GetMaxWarning(lNewWarning, enPageWarning.SourceDiffers);
							}
							else
							{
								lNewWarning = GetMaxWarning(lNewWarning, enPageWarning.SourceError);
							}
						}
						// High quality adds nothing, and any quality other than Acceptable or
						// Insufficient adds nothing either.
						if (info.OimQuality != enOfflineImageQuality.High)
						{
							if (info.OimQuality == enOfflineImageQuality.Acceptable)
							{
								lNewWarning = GetMaxWarning(lNewWarning, enPageWarning.AcceptableQuality);
							}
							else if (info.OimQuality == enOfflineImageQuality.Insufficient)
							{
								lNewWarning = GetMaxWarning(lNewWarning, enPageWarning.InsufficientQuality);
							}
						}
					}
				}
				// This check sits outside the record loop, so text overflow is reported even on
				// pages with no pictures.
				if (TextOverflowCount > 0)
				{
					lNewWarning = GetMaxWarning(lNewWarning, enPageWarning.TextOverflow);
				}
				PageWarning = lNewWarning;
			}
		}

		/// <summary>
		/// Compares by underlying integer value, so the result depends on the enum's declaration
		/// order.
		/// </summary>
		public static enPageWarning GetMaxWarning(enPageWarning aWarning1, enPageWarning aWarning2)
		{
			return (enPageWarning)Math.Max((int)aWarning1, (int)aWarning2);
		}
	}
}
