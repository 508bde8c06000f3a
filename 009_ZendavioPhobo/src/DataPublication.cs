/*
 * Holds one publication's product sizes, design ids and design caches, and writes its pages, page
 * XML and thumbnails through the static shared DBClient. ReadPublication loads the sizes and
 * derives scale factors, after clearing the design caches so they are rebuilt from the new ids and
 * scales. InsertPublication writes the publication row and its picture inside
 * ExecuteInTransaction, then builds cover pages and inner pages from layout rows. Each generated
 * page is decompressed, scaled, possibly mirrored and styled, and then passed to SaveMultipageEx,
 * which stores compressed XML, overflow and image-quality counts and rendered thumbnails.
 * GenerateTemplatesPNG, UpdateTemplatePNGs and StoreTemplatePNG follow a separate path that
 * renders template thumbnails for every variant, style and mirror. Every query runs on the one
 * DBClient.Query: a named command is assigned, then its parameters are added, then it is executed,
 * and that order must be kept.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Configuration;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.ZLib;
using Zendavio.Phobo.BusLa;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
	using static Zendavio.Phobo.BusLa.DatabaseAccess;

	public partial class DataPublication
	{
		#region Static members
		
		/// <summary>
		/// ShelfBackWidth returns this value when the stored back width is null or not positive.
		/// </summary>
		public const int cDefaultShelfBackWidth = 5000;
		
		// The mode in which the editor's operations load and save stored spreads.
		public const EdCoordinateConvertor.enDrawingMode DrawingMode = EdCoordinateConvertor.enDrawingMode.SourceCoords;
		
		// The client the publication's data is read and written with.
		public static DBClient DBClient
		{
			// Static, so every DataPublication instance and every static method in this class
			// issue their queries on this one client and its single Query object.
			get { return DatabaseAccess.DBClient; }
		}
		
		/// <summary>
		/// Stays null until GPublicationMultiPageList is first read; after that every caller gets
		/// the same instance.
		/// </summary>
		private static DataPublicationMultiPageList fGPublicationMultiPageList;
		
		// Made on first use, as its view is WPF's.
		public static DataPublicationMultiPageList GPublicationMultiPageList
		{
			get { return fGPublicationMultiPageList ?? (fGPublicationMultiPageList = new DataPublicationMultiPageList()); }
		}
		
		// Initialize the caches.
		public static void InitCaches(int? aPublicationID)
		{
			// EdPictures
			if(EdPictures.PicturesCache == null) {
				// The first call creates the shared picture cache. Later calls reread it for the
				// given publication, and null is passed when rendering templates.
				EdPictures.PicturesCache = new EdPictures(aPublicationID);
			} else {
				EdPictures.PicturesCache.ReRead(aPublicationID);
			}
			
		}
		
		/// <summary>
		/// Takes no publication id, because the color and font caches are reread independently of
		/// any publication.
		/// </summary>
		public static void InitSystemCaches()
		{
			EdColor.ReReadCache();
			EdFont.ReReadCache();
		}
		
		// Fields
		private Publication fPublication = null;
		/// <summary>
		/// Set from pvaBackSize by ReadPublication. It stays null when that column is null or no
		/// publication has been read.
		/// </summary>
		private int? fShelfBackWidth = null;
		
		// Publication defaults
		public PublicationDefaults fDefaultValues = null;
		
		// Calculated by reading from DB
		private double fPaperScaleX = 0;
		/// <summary>
		/// Each factor is a product size divided by a design page size, and it stays 0 until
		/// ReadPublication reads a row. For example, proPaperSizeX 206 gives PaperSizeX 206000, and
		/// with degPageWidth 2060 this gives fPaperScaleX = 100.0.
		/// </summary>
		private double fPaperScaleY = 0;
		private double fCoverScaleX = 0;
		private double fCoverScaleY = 0;
		/// <summary>
		/// These six caches are built on demand by the private getters below from DegIDCover and
		/// DegIDInner, and ClearDesignDependentCaches resets all of them.
		/// </summary>
		private DesignColors fCoverDesignColors = null;
		private DesignColors fInnerDesignColors = null;
		private DesignDefaults fCoverDesignDefaults = null;
		private DesignDefaults fInnerDesignDefaults = null;
		private DesignTextStyles fCoverDesignTextStyles = null;
		private DesignTextStyles fInnerDesignTextStyles = null;
		
		#endregion Static members
		
		#region Properties
		
		// Properties
		public Product Product
		{
			// Null until ReadPublication has been given a publication.
			get { return fPublication == null ? null : fPublication.Product; }
		}
		
		public string Name
		{
			get { return fPublication == null ? null : fPublication.Name; }
		}
		
		public int ShelfBackWidth
		{
			get
			{
				// A null or non-positive stored width falls back to the default. For example,
				// pvaBackSize null gives 5000, 0 gives 5000, and 120 gives 120.
				if(fShelfBackWidth != null && fShelfBackWidth > 0) {
					return (int)fShelfBackWidth;
				} else {
					return cDefaultShelfBackWidth;
				}
			}
		}
		
		public bool ReadOnlyOrdered
		{
			// True only when the publication is both ReadOnly and in the Ordered state. It is
			// false when no publication has been read.
			get	{ return (fPublication == null ? false : fPublication.ReadOnly && fPublication.State == enPublicationState.Ordered); }
		}
		
		public AlbumPictureList AlbumPictures
		{
			get	{ return fPublication == null ? null : fPublication.AlbumPictures; }
		}
		
		public bool Changed { get; set; }
		
		public PublicationDefaults DefaultValues
		{
			get
			{
				// The defaults are read again when none are cached or when the cached object is
				// stamped with another publication's id. Switching publications through
				// ReadPublication therefore makes the next get reload them.
				if(fDefaultValues == null || fDefaultValues.PubID != PublicationID) {
					
					DBClient.AssignQueryCommandText("Read Publication defaults");
					DBClient.Query.Parameters.Add("pubID", PublicationID);
					
					DBClient.Query.Execute(delegate()
					{
						using (IDataReader lReader = DBClient.Query.ExecuteReader())
						{
							// A missing row or a NULL pubDefaults column skips deserialization.
							// The stored bytes are XML for PublicationDefaults, and the `as` cast
							// yields null if the result is of another type.
							if(lReader.Read() && lReader["pubDefaults"] != DBNull.Value) {
								XmlSerializer lXmlSerializer = new XmlSerializer(typeof(PublicationDefaults));
								Stream lXmlStream = new MemoryStream((byte[])lReader["pubDefaults"]);
								fDefaultValues = lXmlSerializer.Deserialize(lXmlStream) as PublicationDefaults;
							}
						}
					});
					
					// When fDefaultValues is still null after the query, an object with the
					// class's own defaults is used instead.
					if(fDefaultValues == null) { fDefaultValues = new PublicationDefaults(); }
					// Stamping the id makes the check above pass on later gets, so the query runs
					// once per publication id.
					fDefaultValues.PubID = PublicationID;
				}
				return fDefaultValues;
			}
		}
		
		public int PaperSizeX { get; private set; }
		public int PaperSizeY { get; private set; }
		public int CoverSizeX { get; private set; }
		public int CoverSizeY { get; private set; }
		
		/// <summary>
		/// Returns 0 until ReadPublication has read a row, because the scale fields start at 0.
		/// </summary>
		public double GetScaleFactorX(bool aCover)
		{
			if(aCover) {
				return fCoverScaleX; 
			} else {
				return fPaperScaleX;
			}
		}
		
		public double GetScaleFactorY(bool aCover)
		{
			if(aCover) {
				return fCoverScaleY;
			} else {
				return fPaperScaleY;
			}
		}
		
		public double GetSizeFactor()
		{
			// Scales relative to a paper width of 206000. For example, PaperSizeX 206000 gives 1.0
			// and 309000 gives 1.5; it is 0 before a publication is read.
			return (PaperSizeX / 206000.0);
		}
		
		/// <summary>
		/// The cover result is null for a publication without a cover design, because the cover
		/// getter only builds the object when DegIDCover has a value.
		/// </summary>
		public DesignColors DesignColors(bool aCover)
		{
			if(aCover) {
				return CoverDesignColors;
			} else {
				return InnerDesignColors;
			}
		}
		
		private DesignColors CoverDesignColors
		{
			get {
				// Without a cover design id, null is returned and the check is repeated on each
				// call, so nothing is cached.
				if(fCoverDesignColors == null && DegIDCover.HasValue) {
					fCoverDesignColors = new DesignColors((int)DegIDCover);
				}
				return fCoverDesignColors;
			}
		}
		
		private DesignColors InnerDesignColors
		{
			get {
				// The inner design id is not nullable, so the inner caches are always built on
				// first use.
				if(fInnerDesignColors == null) {
					fInnerDesignColors = new DesignColors(DegIDInner);
				}
				return fInnerDesignColors;
			}
		}
		
		public DesignDefaults DesignDefaults(bool aCover)
		{
			if(aCover) {
				return CoverDesignDefaults;
			} else {
				return InnerDesignDefaults;
			}
		}
		
		private DesignDefaults CoverDesignDefaults
		{
			get {
				if(fCoverDesignDefaults == null && DegIDCover.HasValue) {
					fCoverDesignDefaults = new DesignDefaults((int)DegIDCover);
				}
				return fCoverDesignDefaults;
			}
		}
		
		private DesignDefaults InnerDesignDefaults
		{
			get {
				if(fInnerDesignDefaults == null) {
					fInnerDesignDefaults = new DesignDefaults(DegIDInner);
				}
				return fInnerDesignDefaults;
			}
		}
		
		public DesignTextStyles DesignTextStyles(bool aCover)
		{
			if(aCover) {
				return CoverDesignTextStyles;
			} else {
				return InnerDesignTextStyles;
			}
		}
		
		private DesignTextStyles CoverDesignTextStyles
		{
			get {
				if(fCoverDesignTextStyles == null && DegIDCover.HasValue) {
					// The text styles capture the scale factors when they are built. They must
					// therefore be rebuilt after ReadPublication changes those factors, which the
					// cache clearing there ensures.
					fCoverDesignTextStyles = new DesignTextStyles((int)DegIDCover, fCoverScaleX, fCoverScaleY);
				}
				return fCoverDesignTextStyles;
			}
		}
		
		private DesignTextStyles InnerDesignTextStyles
		{
			get {
				if(fInnerDesignTextStyles == null) {
					fInnerDesignTextStyles = new DesignTextStyles(DegIDInner, fPaperScaleX, fPaperScaleY);
				}
				return fInnerDesignTextStyles;
			}
		}
		
		#endregion Properties
		#region Methods
		
		/// <summary>
		/// Dropping all six caches makes the next getter calls rebuild them from the current design
		/// ids and scale factors.
		/// </summary>
		private void ClearDesignDependentCaches()
		{
			fCoverDesignColors = null;
			fInnerDesignColors = null;
			fCoverDesignDefaults = null;
			fInnerDesignDefaults = null;
			fCoverDesignTextStyles = null;
			fInnerDesignTextStyles = null;
		}
		
		public void ReadPublication(Publication aPublication)
		{
			// The caches belong to the previous publication's designs and scales, so they are
			// cleared before the new ones are set.
			ClearDesignDependentCaches();
			
			fPublication = aPublication;
			// A null publication gives ID 0 and the Album type, and no query is run. PaperSizeX
			// and the scale factors then keep their previous values.
			PublicationID = (aPublication == null ? 0 : aPublication.ID);
			PublicationType = (aPublication == null ? enPublicationType.Album : aPublication.PublicationType);
			if(aPublication != null)
			{
				DBClient.AssignQueryCommandText("Read Publication");
				DBClient.Query.Parameters.Add("pubID", PublicationID);
				
				DBClient.Query.Execute(delegate()
				{
					using (IDataReader lReader = DBClient.Query.ExecuteReader())
					{
						// When no row is returned, every size, id and scale field keeps its
						// earlier value.
						if(lReader.Read())
						{
							DegIDInner = Convert.ToInt32(lReader["degIDInner"]);
							DegIDCover = ConvertUtils.DBObjectToInt32Nullable(lReader["degIDCover"]);
							fShelfBackWidth = ConvertUtils.DBObjectToInt32Nullable(lReader["pvaBackSize"]);
							
							// Product sizes from the database are multiplied by 1000, so 206
							// becomes 206000.
							PaperSizeX = Convert.ToInt32(lReader["proPaperSizeX"]) * 1000;
							PaperSizeY = Convert.ToInt32(lReader["proPaperSizeY"]) * 1000;
							CoverSizeX = Convert.ToInt32(lReader["proCoverSizeX"]) * 1000;
							CoverSizeY = Convert.ToInt32(lReader["proCoverSizeY"]) * 1000;
							
							// The cast to double makes this a floating division. A design page
							// width of 0 therefore yields Infinity rather than an exception.
							fPaperScaleX = (double)PaperSizeX / Convert.ToInt32(lReader["degPageWidth"]);
							fPaperScaleY = (double)PaperSizeY / Convert.ToInt32(lReader["degPageHeight"]);
							fCoverScaleX = (double)CoverSizeX / Convert.ToInt32(lReader["degcPageWidth"]);
							fCoverScaleY = (double)CoverSizeY / Convert.ToInt32(lReader["degcPageHeight"]);
						}
					}
				});
			}
		}
		
		/// <summary>
		/// The publication row, its picture and all generated pages are written within the one
		/// ExecuteInTransaction delegate. An exception such as a missing layout leaves the delegate
		/// part way through.
		/// </summary>
		public void InsertPublication(
			int aPublicationID, string aPublicationName, enPublicationType aPublicationType, int aProductID, int? aProductVariantID, 
			int aThemeID, int aDegIDInner, int? aDegIDCover, int aPublicationResolution, int aLanguage)
		{
			DBClient.Query.ExecuteInTransaction(delegate()
			{
				// The publication row is inserted first, because the picture and page rows written
				// next reference its id.
				DBClient.AssignQueryCommandText("InsertPublication");
				DBClient.Query.Parameters.Add("pubID", aPublicationID);
				DBClient.Query.Parameters.Add("pubName", aPublicationName);
				DBClient.Query.Parameters.Add("pubPublicationType", aPublicationType);
				DBClient.Query.Parameters.Add("proID", aProductID);
				DBClient.Query.Parameters.Add("pvaID", aProductVariantID);
				DBClient.Query.Parameters.Add("theID", aThemeID);
				DBClient.Query.Parameters.Add("degIDInner", aDegIDInner);
				DBClient.Query.Parameters.Add("degIDCover", aDegIDCover);
				DBClient.Query.Parameters.Add("pubResolution", aPublicationResolution);
				DBClient.Query.Parameters.Add("lngID", aLanguage);
				DBClient.Query.Execute();
				
				InsertPublicationPicture(aPublicationID);
				
				GenerateAllPublicationPages(aPublicationID, aProductID, aProductVariantID, aDegIDInner, aDegIDCover);
			});
		}
		
		public static void InsertPublicationPicture(int aPublicationID)
		{
			// Picture ids are taken from the identity generator and negated before use, as they
			// are for page thumbnails and template pictures.
			int lPicID = -DBClient.Connection.GetIdentity("Picture");
			
			// Insert Picture record
			DBClient.AssignQueryCommandText("INSERT Publication Picture");
			DBClient.Query.Parameters.Add("picID", lPicID);
			DBClient.Query.Parameters.Add("picParentID", aPublicationID);
			DBClient.Query.Execute();
			
			// Insert empty PicThumb record
			DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
			DBClient.Query.Parameters.Add("picID", lPicID);
			DBClient.Query.Execute();
		}
		
		private void GenerateAllPublicationPages(int aPublicationID, int aProductID, int? aProductVariantID, int aDegIDInner, int? aDegIDCover)
		{
			// The picture cache is pointed at the new publication, because UpdateOfflineImagesEx
			// looks pictures up in it while each generated page is saved.
			InitCaches(aPublicationID);
			
			// Find layout template and read all pages
			int lOrderIncrement = 0;
			
			// Nullable because GetInnerLayoutID returns null when no layout row matches, whereas
			// the cover lookup throws instead.
			int? lLayoutIDInner;
			int lLayoutIDCover;
			
			// One context serves every generated page, and GeneratePublicationPage repoints it
			// with SetPage for each page.
			StandaloneMultipageHelper lMultipageContext = new StandaloneMultipageHelper(aPublicationID, EdCoordinateConvertor.enDrawingMode.Editor);
			
			// The same DataTable is filled by the cover query and then by the inner query.
			DataTable lPageTable = new DataTable();
			
			if(aDegIDCover.HasValue)
			{
				lLayoutIDCover = GetCoverLayoutID((int)aDegIDCover, aProductID);
				
				DBClient.AssignQueryCommandText("Select LayoutPages info from");
				DBClient.Query.Parameters.Add("layID", lLayoutIDCover);
				DBClient.Query.Parameters.Add("lpgPositionOrder", 0);
				DBClient.Query.ExecuteDataTable(lPageTable);
				
				// The cover row count becomes the offset for inner page positions. For example,
				// with 2 cover rows an inner layout page at order 3 is stored at position 5.
				lOrderIncrement = lPageTable.Rows.Count;
				
				for(int i = 0; i < lPageTable.Rows.Count; i++)
				{
					// Cover pages get no offset and are flagged as cover.
					GeneratePublicationPage(aPublicationID, lPageTable.Rows[i], 0, true, lMultipageContext);
				}
			}
			
			lLayoutIDInner = GetInnerLayoutID(aDegIDInner, aProductID, aProductVariantID);
			// A missing inner layout throws after the publication row, its picture and any cover
			// pages have already been inserted in the running transaction.
			if(lLayoutIDInner == null)	{
				throw new ApplicationException("Source inner layout not found");
			}
			
			DBClient.AssignQueryCommandText("Select LayoutPages info from");
			DBClient.Query.Parameters.Add("layID", (int)lLayoutIDInner);
			DBClient.Query.Parameters.Add("lpgPositionOrder", 0);
			DBClient.Query.ExecuteDataTable(lPageTable);
			for(int i = 0; i < lPageTable.Rows.Count; i++)
			{
				GeneratePublicationPage(aPublicationID, lPageTable.Rows[i], lOrderIncrement, false, lMultipageContext);
			}
		}
		
		public int GeneratePublicationPage(int aPublicationID, DataRow aRow, int aOrderInc, bool aCover, StandaloneMultipageHelper aMultipageContext)
		{
			// The page id is used as given, while its thumbnail picture id is negated.
			int lPageID = DBClient.Connection.GetIdentity("PublicationPage");
			int lPageThumb = -DBClient.Connection.GetIdentity("Picture");
			
			// Insert picture
			DBClient.AssignQueryCommandText("INSERT PublicationPage Picture");
			DBClient.Query.Parameters.Add("picID", lPageThumb);
			DBClient.Query.Parameters.Add("picParentID", lPageID);
			DBClient.Query.Execute();
			
			// Insert empty thumb
			DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
			DBClient.Query.Parameters.Add("picID", lPageThumb);
			DBClient.Query.Execute();
			
			// A layout row without a page template produces a page with 0 pictures, NotUsed and
			// Defined, and no XML is generated for it below.
			bool lPageIsEmpty = (aRow["pgtID"] == DBNull.Value);
			int? lDstID = ConvertUtils.DBObjectToInt32Nullable(aRow["dstID"]);
			
			DBClient.AssignQueryCommandText("INSERT PublicationPage");
			DBClient.Query.Parameters.Add("ppgID", lPageID);
			DBClient.Query.Parameters.Add("pubID", aPublicationID);
			
			// The final position is the offset plus the layout position, for example 2 + 3 = 5.
			int lPositionOrder = aOrderInc + Convert.ToInt32(aRow["lpgPositionOrder"]);
			DBClient.Query.Parameters.Add("ppgPositionOrder", lPositionOrder);
			DBClient.Query.Parameters.Add("ppgLeftRight", aRow["lpgLeftRight"]);
			
			if(lPageIsEmpty) {
				DBClient.Query.Parameters.Add("ppgPictureCount", 0);
				DBClient.Query.Parameters.Add("ppgSuitable", enPageTemplateSuitable.NotUsed);
				DBClient.Query.Parameters.Add("ppgInteligence", enPageTemplateInteligence.Defined);
			} else {
				DBClient.Query.Parameters.Add("ppgPictureCount", aRow["pgtPictureCount"]);
				DBClient.Query.Parameters.Add("ppgSuitable", aRow["pgtSuitable"]);
				DBClient.Query.Parameters.Add("ppgInteligence", aRow["pgtInteligence"]);
			}
			
			DBClient.Query.Parameters.Add("picID", lPageThumb);
			DBClient.Query.Parameters.Add("pgtID", aRow["pgtID"]);
			// Convert.ToInt32 turns the bool into 1 for cover and 0 for inner.
			DBClient.Query.Parameters.Add("ppgCover", Convert.ToInt32(aCover));
			DBClient.Query.Parameters.Add("dstID", lDstID);
			// Generated pages start with auto variants on; SetPageAutoVariants changes this later.
			DBClient.Query.Parameters.Add("ppgAutoVariants", 1);
			DBClient.Query.Execute();
			
			// The shared context is repointed at this page before its scale factors and rendering
			// are used below.
			aMultipageContext.SetPage(aCover, lPageID, lDstID, null, null);
				
			// ppgXml
			if(!lPageIsEmpty) {
				// Template XML is stored compressed, so it is decompressed before being parsed
				// into a multipage.
				byte[] lXml = (byte[])ZLib.DecompressDBData(aRow["ptxXML"]);
				EdXMLReader lXmlReader = new EdXMLReader();
				EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lXml);
				// Tagging with the new page id lets GetMultipageData and SaveMultipageEx find this
				// page's components by that id.
				lMultiPage.TagComponents(lPageID);
				// The template's coordinates are scaled by the factors the context provides for
				// this page.
				lMultiPage.Scale(aMultipageContext.ScaleFactorX, aMultipageContext.ScaleFactorY);
				
				// Single pages are mirrored/shifted through the template (see also EdContainerMultipage.DuplicatePage). The first page is always shifted from the mean, 
				// the second page is not shifted at all. This way we can maintain relative positions of single pages inside of multipages.
				if(lMultiPage.Pages.Count == 1) {
					enPageTemplateSuitable lTemplateSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), aRow["pgtSuitable"]);
					enPageTemplateSuitable lOrderLeftRight = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), aRow["lpgLeftRight"]);
					// The template is mirrored when its fore side is opposite the side the page is
					// placed on. For example, ForeLeftBackRight placed Right is mirrored, while
					// the same template placed Left is not.
					if(lTemplateSuitable == enPageTemplateSuitable.ForeLeftBackRight && lOrderLeftRight == enPageTemplateSuitable.Right 
						|| lTemplateSuitable == enPageTemplateSuitable.ForeRightBackLeft && lOrderLeftRight == enPageTemplateSuitable.Left) {
						lMultiPage.MirrorPage();
					}
					// Only single-page templates receive fresh GUIDs here, after any mirroring.
					lMultiPage.AssignNewGuids();

					int lPagePosX;					
					// A Right placement gives +1 and anything else gives -1. The value is set on
					// the page and on every component except the multipage container itself.
					if(lOrderLeftRight == enPageTemplateSuitable.Right) {
						lPagePosX = 1;
					} else {
						lPagePosX = -1;
					}
					lMultiPage.Pages[0].PagePosX = lPagePosX;
					lMultiPage.EnumComponents(delegate(EdComponent aComponent) {
						if(aComponent != lMultiPage) {
							aComponent.PagePosX = lPagePosX;
						}
					});
				}
				
				// Set color style to the multipage.
				if(aRow["dstXID"] != DBNull.Value) {
					// A style is applied only when the layout row names a dstXID. The last
					// argument is true when the template has more than one page.
					lMultiPage.SetColorStyleByXID(lMultiPage.Pages[0], Convert.ToInt32(aRow["dstXID"]), (lMultiPage.Pages.Count > 1));
				}
				
				// With no second page id, only this page's XML, counts and thumbnails are written.
				SaveMultipageEx(lPageID, null, lMultiPage, aMultipageContext);
			}
			
			return lPageID;
		}
		
		/// <summary>
		/// When the product variant is null, the variant-free command is used. Only the first
		/// returned row counts, and null is returned when there is no row.
		/// </summary>
		public static int? GetInnerLayoutID(int aDegID, int aProID, int? aPvaID)
		{
			int? lLayID = null;
			
			if(aPvaID == null) {
				DBClient.AssignQueryCommandText("Get Inner LayoutID");
			} else {
				DBClient.AssignQueryCommandText("Get Inner LayoutID variant");
				// The variant parameter is added right after its command text is assigned and
				// before the shared degID and proID parameters.
				DBClient.Query.Parameters.Add("pvaID", (int)aPvaID);
			}
			
			DBClient.Query.Parameters.Add("degID", aDegID);
			DBClient.Query.Parameters.Add("proID", aProID);
			
			DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DBClient.Query.ExecuteReader())
				{
					if(lReader.Read()) {
						lLayID = Convert.ToInt32(lReader["layID"]);
					}
				}
			});
			
			return lLayID;
		}
		
		/// <summary>
		/// Unlike the inner lookup, a missing cover layout throws rather than returning null, so
		/// callers always get an id.
		/// </summary>
		public static int GetCoverLayoutID(int aDegID, int aProID)
		{
			int? lLayID = null;
			
			DBClient.AssignQueryCommandText("Get Cover LayoutID");
			DBClient.Query.Parameters.Add("degID", aDegID);
			DBClient.Query.Parameters.Add("proID", aProID);
			
			DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DBClient.Query.ExecuteReader())
				{
					if(lReader.Read()) {
						lLayID = Convert.ToInt32(lReader["layID"]);
					}
				}
			});
			
			if(lLayID == null) {
				throw new ApplicationException("Source cover layout not found");
			}
			
			return (int)lLayID;
		}
		
		// Change page position order
		public static void RehookPageOrder(DataPublicationPage aPage, int aNewPositionOrder)
		{
			// The page's new order is stored on the object first, and the query parameter then
			// reads it back from PositionOrder_NewValue.
			DBClient.AssignQueryCommandText("Reorder PublicationPage");
			DBClient.Query.Parameters.Add("ppgID", aPage.PageID);
			
			aPage.PositionOrder_NewValue = aNewPositionOrder;
			DBClient.Query.Parameters.Add("ppgPositionOrder", aPage.PositionOrder_NewValue);
			DBClient.Query.Execute();
		}
		
		public static byte[] GetMultipageData(int aPageID, EdContainerMultiPage aMultiPage)
		{
			aMultiPage.CheckPageID(aPageID);
			
			// The first page of the multipage is always treated as the left page for proper rendering of writers
			int lPageIndex = aMultiPage.PageIndexByPageID(aPageID);
			// Only the page at index 1 is written shifted left by the first page's width. For
			// example, a first page width of 206000 gives a shift of -206000, while index 0 gives
			// 0.
			int lMultipageShift = (lPageIndex == 1) ? -aMultiPage.Pages[0].Width : 0;
			
			EdXMLWriter lXmlWriter = new EdXMLWriter(aPageID, lMultipageShift);
			
			byte[] lXml;
			using(MemoryStream lStream = new MemoryStream())
			{
				lXmlWriter.WriteXML(aMultiPage, lStream);
				// The serialized XML is compressed with ZLib before it is returned for storage.
				lXml = ZLib.CompressData(lStream.ToArray());
			}
			
			return lXml;
		}
		
		/// <summary>
		/// For each given page id, this stores the XML, the overflow text count and the image
		/// qualities. It then renders a PNG for every page in the multipage, and stores cover
		/// thumbnails under the first id when the context is a cover.
		/// </summary>
		public static void SaveMultipageEx(int aPage1ID, int? aPage2ID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageHelper)
		{
			aMultiPage.CheckPageID(aPage1ID);
			if(aPage2ID != null) {
				aMultiPage.CheckPageID((int)aPage2ID);
			}
			
			// We always save XML of both pages
			DBClient.AssignQueryCommandText("Update PublicationPage.ppgXML");
			DBClient.Query.Parameters.Add("ppgID", aPage1ID);
			DBClient.Query.Parameters.Add("ppgXML", GetMultipageData(aPage1ID, aMultiPage));
			DBClient.Query.Execute();
			UpdateOverflowTextCount(aPage1ID, aMultiPage, aMultipageHelper);
			UpdateOfflineImagesEx(aPage1ID, aMultiPage);
			
			if(aPage2ID != null) {
				DBClient.AssignQueryCommandText("Update PublicationPage.ppgXML");
				DBClient.Query.Parameters.Add("ppgID", (int)aPage2ID);
				DBClient.Query.Parameters.Add("ppgXML", GetMultipageData((int)aPage2ID, aMultiPage));
				DBClient.Query.Execute();
				UpdateOverflowTextCount((int)aPage2ID, aMultiPage, aMultipageHelper);
				UpdateOfflineImagesEx((int)aPage2ID, aMultiPage);
			}
			
			// Store publication page PNG
			Canvas lViewPort = aMultiPage.PrepareViewPort(aMultipageHelper.CreateClone(EdCoordinateConvertor.enDrawingMode.PublicationPage));
			try {
				aMultiPage.SetViewPortSizeHeight(lViewPort, 84);
				// Every page of the multipage is rendered, including pages whose ids were not
				// passed in.
				for (int i = 0; i < aMultiPage.Pages.Count; i++) {
					int lPageID = aMultiPage.Pages[i].PageID;
					aMultiPage.FocusPage(lViewPort, lPageID);
					using (MemoryStream lJpgStream = new MemoryStream()) {
						Size lBitmapSize = aMultiPage.RenderToStream(lViewPort, lJpgStream, ImageFormat.Png);
						SavePublicationPagePNGStream(lPageID, lJpgStream, lBitmapSize);
					}
				}
			} finally {
				// The viewers are cleared even when rendering throws.
				DesignerWPFUtils.ClearAllViewers(lViewPort);
			}

			// Store cover thumbs
			if(aMultipageHelper.CoverPage) 	{
				// The cover is rendered twice in EditorFull mode, at heights 84 and 420. Each time
				// the focus offset is the returned height times ShelfBackWidth, and the 84 render
				// is stored as the fixed thumbnail.
				lViewPort = aMultiPage.PrepareViewPort(aMultipageHelper.CreateClone(EdCoordinateConvertor.enDrawingMode.EditorFull));
				double lHeight;
				try {
					lHeight = aMultiPage.SetViewPortSizeHeight(lViewPort, 84);
					aMultiPage.FocusCoverPage(lViewPort, lHeight * aMultipageHelper.ShelfBackWidth);
					using (MemoryStream lJpgStream = new MemoryStream()) {
						Size lBitmapSize = aMultiPage.RenderToStream(lViewPort, lJpgStream, ImageFormat.Jpeg);
						lHeight = aMultiPage.SetViewPortSizeHeight(lViewPort, 420);
						aMultiPage.FocusCoverPage(lViewPort, lHeight * aMultipageHelper.ShelfBackWidth);
						
						using (MemoryStream lJpgStream2 = new MemoryStream()) {
							Size lBitmapSize2 = aMultiPage.RenderToStream(lViewPort, lJpgStream2, ImageFormat.Jpeg);
							// Cover thumbnails are stored under aPage1ID only.
							StoreCoverThumbs(aPage1ID, lJpgStream, lBitmapSize, lJpgStream2, lBitmapSize2);
						}
					}
				} finally {
					DesignerWPFUtils.ClearAllViewers(lViewPort);
				}
			}
		}
		
		/// <summary>
		/// Performs the same two-size cover render as the cover block in SaveMultipageEx, and is
		/// used by SavePublicationPageXML.
		/// </summary>
		private static void SaveCoverThumbs(int aPageID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageHelper)
		{
			Canvas lViewPort = aMultiPage.PrepareViewPort(aMultipageHelper.CreateClone(EdCoordinateConvertor.enDrawingMode.EditorFull));
			double lHeight;
			try {
				lHeight = aMultiPage.SetViewPortSizeHeight(lViewPort, 84);
				aMultiPage.FocusCoverPage(lViewPort, lHeight * aMultipageHelper.ShelfBackWidth);
				using (MemoryStream lJpgStream = new MemoryStream()) {
					Size lBitmapSize = aMultiPage.RenderToStream(lViewPort, lJpgStream, ImageFormat.Jpeg);
					lHeight = aMultiPage.SetViewPortSizeHeight(lViewPort, 420);
					aMultiPage.FocusCoverPage(lViewPort, lHeight * aMultipageHelper.ShelfBackWidth);
					
					using (MemoryStream lJpgStream2 = new MemoryStream()) {
						Size lBitmapSize2 = aMultiPage.RenderToStream(lViewPort, lJpgStream2, ImageFormat.Jpeg);
						StoreCoverThumbs(aPageID, lJpgStream, lBitmapSize, lJpgStream2, lBitmapSize2);
					}
				}
			} finally {
				DesignerWPFUtils.ClearAllViewers(lViewPort);
			}
		}

		private static void StoreCoverThumbs(int aPageID, MemoryStream aFixedStream, Size aFixedSize, MemoryStream aStream, Size aSize) 
		{
			DBClient.AssignQueryCommandText("Get Publication PicID");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			// The picture is found through the page id. When no picture id comes back, nothing is
			// stored.
			int? lPicID = ConvertUtils.DBObjectToInt32Nullable(DBClient.Query.ExecuteScalar());
			if(lPicID != null) {
				DBClient.AssignQueryCommandText("Update Publication PicThumbs");
				DBClient.Query.Parameters.Add("picID", lPicID);
				// The 420-height render goes to thuThumb and the 84-height render to
				// thuThumbFixed, and their sizes go to the matching picture columns.
				DBClient.Query.Parameters.Add("thuThumb", aStream.ToArray());
				DBClient.Query.Execute();
				
				DBClient.AssignQueryCommandText("Update Publication PicThumbs fixed");
				DBClient.Query.Parameters.Add("picID", lPicID);
				DBClient.Query.Parameters.Add("thuThumbFixed", aFixedStream.ToArray());
				DBClient.Query.Execute();
				
				DBClient.AssignQueryCommandText("Update Publication Picture");
				DBClient.Query.Parameters.Add("picID", lPicID);
				DBClient.Query.Parameters.Add("picThumbHeight", aSize.Height);
				DBClient.Query.Parameters.Add("picThumbWidth", aSize.Width);
				DBClient.Query.Parameters.Add("picThumbFixedHeight", aFixedSize.Height);
				DBClient.Query.Parameters.Add("picThumbFixedWidth", aFixedSize.Width);
				DBClient.Query.Execute();
			}
		}
		
		/// <summary>
		/// A single-page save that writes the XML, then a PNG of height 84 rendered through
		/// WPFGetBitmap, then the overflow and image-quality counts, and finally the cover
		/// thumbnails when the context is a cover.
		/// </summary>
		public static void SavePublicationPageXML(int aPageID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext)
		{
			// Store XML
			DBClient.AssignQueryCommandText("Update PublicationPage.ppgXML");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			DBClient.Query.Parameters.Add("ppgXML", GetMultipageData(aPageID, aMultiPage));
			DBClient.Query.Execute();
			
			SavePublicationPagePNG(aPageID, aMultiPage, aMultipageContext, 84);
			UpdateOverflowTextCount(aPageID, aMultiPage, aMultipageContext);
			UpdateOfflineImagesEx(aPageID, aMultiPage);
			
			// Cover, store cover thumbs
			if(aMultipageContext.CoverPage) {
				SaveCoverThumbs(aPageID, aMultiPage, aMultipageContext);
			}
		}
		
		// Update PublicationPage.ppgAutoVariants
		public static void SetPageAutoVariants(int aPageID, bool aAutoVariants)
		{
			DBClient.AssignQueryCommandText("Update PublicationPage AutoVariants");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			// The bool is stored as 1 or 0.
			DBClient.Query.Parameters.Add("ppgAutoVariants", aAutoVariants ? 1 : 0);
			DBClient.Query.Execute();
		}
		
		public static void SavePublicationPagePNG(int aPageID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aPixHeight)
		{
			// Store PNG
			using (MemoryStream lPngStream = new MemoryStream())
			{
				// NOTE: Publication page always has image on source left, Designer and Full image on target
				//       always have image on target left
				Size lBitmapSize = aMultiPage.WPFGetBitmap(lPngStream, ImageFormat.Png, aPageID, aPixHeight, 
					aMultipageContext.CreateClone(EdCoordinateConvertor.enDrawingMode.PublicationPage));
				
				// The bitmap size returned by the render is stored with the bytes.
				SavePublicationPagePNGStream(aPageID, lPngStream, lBitmapSize);
			}
		}
		
		/// <summary>
		/// Both updates are keyed by page id: the first writes the picture dimensions and the
		/// second the thumbnail bytes.
		/// </summary>
		public static void SavePublicationPagePNGStream(int aPageID, MemoryStream aStream, Size aBitmapSize)
		{
			DBClient.AssignQueryCommandText("Update PublicationPage Picture");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			DBClient.Query.Parameters.Add("picThumbHeight", aBitmapSize.Height);
			DBClient.Query.Parameters.Add("picThumbWidth", aBitmapSize.Width);
			DBClient.Query.Execute();
			
			DBClient.AssignQueryCommandText("Update PublicationPage PicThumbs");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			DBClient.Query.Parameters.Add("thuThumb", aStream.ToArray());
			DBClient.Query.Execute();
		}
		
		// Generate page template PNG thumbs
		public static void GenerateTemplatesPNG(int aDesignID)
		{
			// All template ids are collected before any is processed, so the reader on the shared
			// query finishes before UpdateTemplatePNGs issues its own queries.
			Collection<int> lPgtIDs = new Collection<int>();
			DBClient.AssignQueryCommandText("Select design PageTemplate");
			DBClient.Query.Parameters.Add("degID", aDesignID);
			DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DBClient.Query.ExecuteReader())
				{
					while(lReader.Read()) {
						lPgtIDs.Add(Convert.ToInt32(lReader["pgtID"]));
					}
				}
			});
			
			// One design-wide context in PublicationPage drawing mode serves every template of the
			// design.
			StandaloneMultipageHelper lMultipageContext = new StandaloneMultipageHelper(aDesignID, StandaloneMultipageHelper.StandaloneType.Design, EdCoordinateConvertor.enDrawingMode.PublicationPage);
			foreach(int lPgtID in lPgtIDs) {
				UpdateTemplatePNGs(lPgtID, 84, lMultipageContext);
			}
		}
		
		// Update template thumbnails
		public static void UpdateTemplatePNGs(int aPgtID, int aPixHeight, StandaloneMultipageHelper aMultipageContext)
		{
			// We do not know XID options until the document is populated into a multipage so we store all options to the database. 
			// We store variants, styles, mirrored variants, mirrored styles. XID style options need to be computed after the multipage is populated.
			// For example number of variants: picture variants x XID variants x XID variants (for mirroring) x page mirrors (normal/mirrored).
			
			// NOTE: pictures are required for correct background rendering: we need to know the shape of the pictures
			// performance note: most of the background is the placeholder image
			InitCaches(null);
						
			// Read picture IDs related to current template
			Collection<int> lPicIDs = new Collection<int>();
			// The picture ids are read before the link rows are deleted, since they could no
			// longer be found through the template afterwards.
			DBClient.AssignQueryCommandText("GET PageTemplatePictures");
			DBClient.Query.Parameters.Add("pgtID", aPgtID);
			DBClient.Query.Execute(delegate() {
				using (IDataReader lReader = DBClient.Query.ExecuteReader()) {
					while(lReader.Read()) {
						lPicIDs.Add(Convert.ToInt32(lReader["picID"]));
					}
				}
			});

			// Delete old single page template thumbs
			DBClient.AssignQueryCommandText("DELETE PageTemplatePictures");
			DBClient.Query.Parameters.Add("pgtID", aPgtID);
			DBClient.Query.Execute();
			
			int i;
			for(i = 0; i < lPicIDs.Count; i++) {
				// Each picture's thumbnail row is deleted before the picture row itself.
				DBClient.AssignQueryCommandText("DELETE PicThumbs");
				DBClient.Query.Parameters.Add("picID", lPicIDs[i]);
				DBClient.Query.Execute();
				
				DBClient.AssignQueryCommandText("DELETE Picture");
				DBClient.Query.Parameters.Add("picID", lPicIDs[i]);
				DBClient.Query.Execute();
			}

			// Read page template
			int lDegID = 0;
			byte[] lTemplateXml = null;
			enPageTemplateSuitable lSuitable = default(enPageTemplateSuitable);
			enPageTemplateInteligence lInteligence = enPageTemplateInteligence.Defined;
			int lPictures = 0;
			DBClient.AssignQueryCommandText("Select PageTemplate info");
			DBClient.Query.Parameters.Add("pgtID", aPgtID);
			DBClient.Query.Execute(delegate() {
				using (IDataReader lReader = DBClient.Query.ExecuteReader()) {
					if(!lReader.Read()) {
						// A missing template throws here, after its old thumbnails have already
						// been deleted above.
						throw new ApplicationException(String.Format("Page template not found (ID ={0})", aPgtID));
					}
					lTemplateXml = (byte[])ZLib.DecompressDBData(lReader["ptxXML"]);
					lSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]);
					lInteligence = (enPageTemplateInteligence)Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtInteligence"]);
					lPictures = Convert.ToInt32(lReader["pgtPictureCount"]);
					lDegID = Convert.ToInt32(lReader["degID"]);
				}
			});
			
			EdXMLReader lXmlReader = new EdXMLReader();
			EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lTemplateXml);
			lMultiPage.TagComponents(aPgtID);
				
			// We have a list
			// Pictures => inteligence
			int lVariants = 0;
			// Variant count: Defined gives 1, Alternative gives pictures + 1, and All gives 2 to
			// the power of pictures. With 3 pictures these are 1, 4 and 8; any other value leaves
			// 0, so no thumbnails are made.
			switch(lInteligence) {
				case enPageTemplateInteligence.Defined:
					lVariants = 1;
					break;
				case enPageTemplateInteligence.Alternative:
					lVariants = lPictures + 1;
					break;
				case enPageTemplateInteligence.All:
					lVariants = (int)Math.Pow(2, lPictures);
					break;
			}
			
			// The first page's ColorVariants string is parsed as a comma-delimited list of XIDs.
			EdContainerPageItem lPage = lMultiPage.Pages[0];
			CommaDelimitedStringCollectionConverter lConverter = new CommaDelimitedStringCollectionConverter();
			CommaDelimitedStringCollection lPageColorVariants = (CommaDelimitedStringCollection)lConverter.ConvertFromString(lPage.ColorVariants);
		
			// Get design styles for the selected design template
			DesignStyles lStyles = new DesignStyles(lDegID);
			
			int lStyleDstXID;
			for (int lVariant = 0; lVariant < lVariants; lVariant++) {
				// A variant is only set when there are several, so a single-variant template
				// renders as stored.
				if(lVariants > 1) {
					lMultiPage.SetVariantToComponents(-1, lVariant);
				}
				// Without styles, one thumbnail is stored per variant with a null style; otherwise
				// one is stored per variant per style. For example, 4 variants and 2 styles give
				// 8, or 16 when the mirrored pass also runs.
				if(lStyles.Styles.Count == 0) {
					aMultipageContext.SetPage(false, aPgtID, null, null, null);
					StoreTemplatePNG(lMultiPage, aMultipageContext, aPixHeight, aPgtID, lVariant, null, 0);
				} else {
					for (int lStyle = 0; lStyle < lStyles.Styles.Count; lStyle++) {
						lStyleDstXID = lStyles.Styles[lStyle].DstXID;
						// A style is applied only when its XID is listed in the page's
						// ColorVariants. Otherwise the call is skipped, yet the thumbnail is still
						// stored under that style's DstID.
						if(lPageColorVariants.IndexOf(lStyleDstXID.ToString()) != -1) {
							lMultiPage.SetColorStyleByXID(lPage, lStyleDstXID, (lSuitable == enPageTemplateSuitable.BoardPage));
						}
						aMultipageContext.SetPage(false, aPgtID, lStyles.Styles[lStyle].DstID, null, null);
						StoreTemplatePNG(lMultiPage, aMultipageContext, aPixHeight, aPgtID, lVariant, lStyles.Styles[lStyle].DstID, 0);
					}
				}
			}
			
			// Only fore/back templates get the mirrored pass, stored with aMirror 1. MirrorPage is
			// applied once to the shared multipage before all its variants and styles.
			if(lSuitable == enPageTemplateSuitable.ForeLeftBackRight || lSuitable == enPageTemplateSuitable.ForeRightBackLeft) {
				lMultiPage.MirrorPage();
				
				for (int lVariant = 0; lVariant < lVariants; lVariant++) {
					if(lVariants > 1) {
						lMultiPage.SetVariantToComponents(-1, lVariant);
					}
					if(lStyles.Styles.Count == 0) {
						aMultipageContext.SetPage(false, aPgtID, null, null, null);
						StoreTemplatePNG(lMultiPage, aMultipageContext, aPixHeight, aPgtID, lVariant, null, 1);
					} else {
						for (int lStyle = 0; lStyle < lStyles.Styles.Count; lStyle++) {
							lStyleDstXID = lStyles.Styles[lStyle].DstXID;
							if(lPageColorVariants.IndexOf(lStyleDstXID.ToString()) != -1) {
								lMultiPage.SetColorStyleByXID(lPage, lStyleDstXID, (lSuitable == enPageTemplateSuitable.BoardPage));
							}
							aMultipageContext.SetPage(false, aPgtID, lStyles.Styles[lStyle].DstID, null, null);
							StoreTemplatePNG(lMultiPage, aMultipageContext, aPixHeight, aPgtID, lVariant, lStyles.Styles[lStyle].DstID, 1);
						}
					}
				}
			}
		}
		
		public static void StoreTemplatePNG(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aPixHeight, int aPgtID, int aVariant, int? aStyleID, int aMirror)
		{
			// Renders the whole multipage, since a null page id is passed, and inserts the
			// picture, its thumbnail and the link row carrying variant, style and mirror.
			int lPicID = -DBClient.Connection.GetIdentity("Picture");
			using (MemoryStream lPngStream = new MemoryStream())
			{
				Size lBitmapSize = aMultiPage.WPFGetBitmap(lPngStream, ImageFormat.Png, null, aPixHeight, aMultipageContext);
				
				DBClient.AssignQueryCommandText("INSERT PageTemplate Picture");
				DBClient.Query.Parameters.Add("picID", lPicID);
				DBClient.Query.Parameters.Add("picParentID", aPgtID);
				DBClient.Query.Parameters.Add("picThumbHeight", lBitmapSize.Height);
				DBClient.Query.Parameters.Add("picThumbWidth", lBitmapSize.Width);
				DBClient.Query.Execute();
				
				DBClient.AssignQueryCommandText("INSERT PageTemplate PicThumbs");
				DBClient.Query.Parameters.Add("picID", lPicID);
				DBClient.Query.Parameters.Add("thuThumb", lPngStream.ToArray());
				DBClient.Query.Execute();
				
				DBClient.AssignQueryCommandText("INSERT PageTemplatePictures");
				DBClient.Query.Parameters.Add("pgtID", aPgtID);
				DBClient.Query.Parameters.Add("dstID", aStyleID);
				DBClient.Query.Parameters.Add("ptpVariant", aVariant);
				DBClient.Query.Parameters.Add("ptpMirror", aMirror);
				DBClient.Query.Parameters.Add("picID", lPicID);
				DBClient.Query.Execute();
			}
		}
				
		// Update OfflineImages.oimQuality of the pictures placed on the page, for their placed size
		// and rotation, and the page's count of insufficient ones; true when a quality changed
		public static bool UpdateOfflineImagesEx(int aPageID, EdContainerMultiPage aMultiPage)
		{
			// Images lacking an OimID or ImageDataID, or missing from the picture cache, are
			// skipped and not counted.
			bool lChanged = false;
			int lLowQualityCount = 0;
			foreach(EdPhoboImage lPhoboImage in aMultiPage.GetPhoboImageListByPageID(aPageID)) {
				EdPicture lPicture = (lPhoboImage.OimID == null || lPhoboImage.ImageDataID == null) ? null : EdPictures.PicturesCache.GetPicture(lPhoboImage.ImageDataID.Value);
				if(lPicture == null) {
					continue;
				}
				// Quality is judged from the placed bounds and source rotation of the image.
				enOfflineImageQuality lQuality = lPicture.IsValid(lPhoboImage.ImageRect.Bounds.Size, lPhoboImage.SourceRotation);
				if(lQuality == enOfflineImageQuality.Insufficient) {
					lLowQualityCount++;
				}
				DBClient.AssignQueryCommandText("Select OfflineImage oimQuality");
				DBClient.Query.Parameters.Add("oimID", lPhoboImage.OimID.Value);
				// The quality is written only when it differs from the stored one. Because the
				// comparison is on a nullable int, a NULL stored quality also counts as different.
				if(ConvertUtils.DBObjectToInt32Nullable(DBClient.Query.ExecuteScalar()) != (int)lQuality) {
					DBClient.AssignQueryCommandText("Update OfflineImage oimQuality");
					DBClient.Query.Parameters.Add("oimID", lPhoboImage.OimID.Value);
					DBClient.Query.Parameters.Add("oimQuality", (int)lQuality);
					DBClient.Query.Execute();
					lChanged = true;
				}
			}
			
			// The low-quality count is always written, including 0 when no image qualifies.
			DBClient.AssignQueryCommandText("Update PublicationPage ppgLowQualityPictCount");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			DBClient.Query.Parameters.Add("ppgLowQualityPictCount", lLowQualityCount);
			DBClient.Query.Execute();
			
			return lChanged;
		}
		
		public static bool UpdateOverflowTextCount(int aPageID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageHelper)
		{
			// Counts the current TextOverflow flags without recomputing them.
			return UpdateOverflowTextCount(aPageID, aMultiPage, aMultipageHelper, false);
		}
		
		public static bool UpdateOverflowTextCount(int aPageID, EdContainerMultiPage aMultiPage, IMultipageContext aMultipageHelper, bool aUpdateXML)
		{
			// Update PhoboText overflow count
			int lTextOverflowCount = 0;
			List<EdPhoboText> lPhoboTexts = aMultiPage.GetPhoboTextsListByPageID(aPageID);
			foreach(EdPhoboText lPhoboText in lPhoboTexts) {
				if(aUpdateXML) {
					// With aUpdateXML set, each text recomputes its overflow with the helper
					// before it is counted.
					lPhoboText.UpdateOverflow(aMultipageHelper);
				}
				if(lPhoboText.TextOverflow) {
					lTextOverflowCount++;
				}
			}
			
			DBClient.AssignQueryCommandText("Update PublicationPage ppgOverflowTextCount");
			DBClient.Query.Parameters.Add("ppgID", aPageID);
			DBClient.Query.Parameters.Add("ppgOverflowTextCount", lTextOverflowCount);
			DBClient.Query.Execute();
			
			// True when at least one text on the page overflows.
			return (lTextOverflowCount != 0);
		}
		
		// Select best right page according to the picture counts
		public static int GetBestRightTemplate(int aPicCnt, int aDegID)
		{
			// Rows are scanned in returned order, and the scan stops at the first template with at
			// least aPicCnt pictures. If none reaches that count, the last row's id is kept. For
			// example, counts 1, 2, 4 with aPicCnt 3 or 5 both return the template with 4.
			int lPgtID = 0;
			int lPicCnt;
			
			DBClient.AssignQueryCommandText("Select right page PageTemplates");
			DBClient.Query.Parameters.Add("degID", aDegID);

			DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DBClient.Query.ExecuteReader())
				{
					while(lReader.Read())
					{
						lPgtID = Convert.ToInt32(lReader["pgtID"]);
						lPicCnt = Convert.ToInt32(lReader["pgtPictureCount"]);
						if(lPicCnt >= aPicCnt) {
							break;
						}
					}
				}
			});
			
			if(lPgtID != 0) {
				return lPgtID;
			}
			
			// Only reached when no row was read, or the kept id is 0.
			throw new ApplicationException("Page template for right page not found ");
		}
		
		/// <summary>
		/// Takes both pages at the index from the given list rather than from the global one.
		/// </summary>
		public static EdContainerMultiPage LoadMultiPage(int aMultipageIndex, DataPublicationMultiPageList aMultiPageList, EdCoordinateConvertor.enDrawingMode aDrawingMode)
		{
			DataPublicationPage lLeftPage = null, lRightPage = null;
			aMultiPageList.GetBothPages(aMultipageIndex, out lLeftPage, out lRightPage);
			return LoadMultiPage(lLeftPage, lRightPage, aDrawingMode);
		}
		
		public static EdContainerMultiPage LoadMultiPage(DataPublicationPage aLeftPage, DataPublicationPage aRightPage, EdCoordinateConvertor.enDrawingMode aDrawingMode)
		{
			DataPublicationPage lFirstPage, lSecondPage;
			GetFirstSecondPage(aLeftPage, aRightPage, out lFirstPage, out lSecondPage);
			// When both pages are null there is nothing to load, so null is returned.
			if(lFirstPage == null) { return null; }
			
			// Phobo only App! exclude empty content printing
			bool lSetupForPrinting = !lFirstPage.CoverPage && lSecondPage == null &&
				GPublication.PublicationType == enPublicationType.Album && aDrawingMode == EdCoordinateConvertor.enDrawingMode.EditorPrint;

			// Left page (or right if left is empty)
			EdXMLReader lXmlReader = new EdXMLReader();
			EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lFirstPage.Xml);
			lMultiPage.TagComponents(lFirstPage.PageID);
			
			// Phobo only App! exclude empty layouts
			lMultiPage.InitZZoneIfRequired();
			// Print setup applies only to a single non-cover Album page in EditorPrint mode. When
			// that page came from the right side, this first copy loses its components.
			if(lSetupForPrinting && aLeftPage == null)	{
				lMultiPage.Components.Clear();
			}
			
			// Phobo only App! set selected variants
			if(lSetupForPrinting) {
				// In print setup the same page is loaded again as the second page. For example,
				// only a left page L gives L followed by an emptied copy, and only a right page R
				// gives an emptied copy followed by R.
				lSecondPage = lFirstPage;
			}
			
			// Right page
			if(lSecondPage != null) {
				// A second page marked NotUsed is not added, so the result keeps only the first
				// page.
				if(lSecondPage.Suitable != enPageTemplateSuitable.NotUsed) {
					
					// Read page
					lXmlReader = new EdXMLReader();
					EdContainerMultiPage lMultiSecondPage = (EdContainerMultiPage)lXmlReader.ReadXML(lSecondPage.Xml);
					lMultiSecondPage.TagComponents(lSecondPage.PageID);

					// Phobo only App! exclude empty layouts
					lMultiSecondPage.InitZZoneIfRequired();
					if(lSetupForPrinting && aRightPage == null) {
						lMultiSecondPage.Components.Clear();
					}
					
					// The second page's components are merged into the first multipage.
					lMultiPage.AddMultiPage(lMultiSecondPage);
				}
			}
			
			// Barcode overlay from back page top left page 
			lMultiPage.BarCode2Overlay();
						
			// Init Z-orders of components
			lMultiPage.InitComponentsZOrder();
			// Returned after the barcode overlay and the Z-orders have been set up on the combined
			// multipage.
			return lMultiPage;
		}

		public static void GetFirstSecondPage(DataPublicationPage aLeftPage, DataPublicationPage aRightPage, out DataPublicationPage aFirstPage, out DataPublicationPage aSecondPage)
		{
			// A present left page gives (left, right). A missing left page gives (right, null),
			// and when both are null both outputs stay null.
			aFirstPage = null; aSecondPage = null;

			if(aLeftPage != null) {
				aFirstPage = aLeftPage;
				aSecondPage = aRightPage;
			} else {
				aFirstPage = aRightPage;
			}
		}
		
		// Points the album pictures placed on the page of the spread at that page, in the database
		// and in memory, after a change moved pictures between the spread's pages.
		public static void UpdatePlacedImagesPpgID(EdContainerMultiPage aMultiPage, int aPageID, AlbumPictureList aAlbumPictures)
		{
			foreach(EdPhoboImage lPhoboImage in aMultiPage.GetPhoboImageListByPageID(aPageID)) {
				// Only images with both ids and a negative ImageDataID are considered.
				if(lPhoboImage.OimID == null || lPhoboImage.ImageDataID == null || lPhoboImage.ImageDataID >= 0) {
					continue;
				}
				AlbumPicture lPicture = aAlbumPictures.FindByID(lPhoboImage.OimID.Value);
				// Pictures not in the list, or already on this page, are skipped.
				if(lPicture == null || lPicture.PublicationPageID == aPageID) {
					continue;
				}
				DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
				DBClient.Query.Parameters.Add("oimID", lPicture.ID);
				lPicture.PublicationPageIDNew = aPageID;
				DBClient.Query.Parameters.Add("ppgID", lPicture.PublicationPageIDNew);
				DBClient.Query.Execute();
				// The in-memory page is committed only after the update has executed without
				// throwing.
				lPicture.CommitPublicationPage();
			}
		}
		
		public static MultipageHelper CreateMultipageHelper(int aMultipageIndex, EdCoordinateConvertor.enDrawingMode aDrawingMode)
		{
			DataPublicationPage lLeftPage = null;
			DataPublicationPage lRightPage = null;
			// Reads the global multipage list, so a page must exist at this index. Otherwise
			// lFirstPage is null when it is used below.
			GPublicationMultiPageList.GetBothPages(aMultipageIndex, out lLeftPage, out lRightPage);
			
			DataPublicationPage lFirstPage, lSecondPage;
			GetFirstSecondPage(lLeftPage, lRightPage, out lFirstPage, out lSecondPage);
			
			// A single page passes null for the second page id and style.
			if(lSecondPage == null) {
				return new MultipageHelper(lFirstPage.CoverPage, aDrawingMode, GPublication, lFirstPage.PageID, lFirstPage.DesignStyleID, null, null);
			} else {
				return new MultipageHelper(lFirstPage.CoverPage, aDrawingMode, GPublication, lFirstPage.PageID, lFirstPage.DesignStyleID, lSecondPage.PageID, lSecondPage.DesignStyleID);
			}
		}
		
		#endregion Methods
	}
}
