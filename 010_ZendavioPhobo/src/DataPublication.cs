/*
 * Loads, stores and rebuilds a photo publication and its pages in the database, and renders page
 * and template thumbnails. A shared static instance, GPublication, and its page list,
 * GPublicationPageList, carry the publication the rest of the program works on. SavePublication
 * compares the stored design IDs with the current ones, then inserts or updates the publication
 * row and regenerates every page from the layouts. Page generation and template changes read
 * compressed template XML, adapt it to a left or right page, and save it back through
 * SavePublicationPageXML, which also stores a PNG thumbnail and a count of low-quality pictures.
 * Every query goes through the single shared DataCommon.DBClient.Query, so each command is
 * assigned, given its parameters and executed before the next one is assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;
using Zendavio.Common.ZLib;
using System.IO;
using Zendavio.Common;
using System.Drawing;
using System.Windows.Forms;

namespace Zendavio.Phobo
{
	public partial class DataPublication
	{
		/// <summary>
		/// Empty constructor; fields stay at their defaults until InitPublication or SetThemeData
		/// fills them.
		/// </summary>
		public DataPublication()
		{
		}

		/// <summary>
		/// Creates the shared publication and page list once per process, before any static member
		/// is used.
		/// </summary>
		static DataPublication()
		{
			GPublication = new DataPublication();
			GPublicationPageList = new DataPublicationPageList();
		}

		/// <summary>
		/// Shared publication that page generation, variant changes and layout lookups read from,
		/// even when called through another instance.
		/// </summary>
		public static DataPublication GPublication;
		/// <summary>
		/// Cached pages of the shared publication; SavePublication clears it after a design change,
		/// and SetPublicationVariant reads its last entry.
		/// </summary>
		public static DataPublicationPageList GPublicationPageList;

		public int PublicationID;
		public string PublicationName;
		public Zendavio.SQL.Calroren.enPublicationType PublicationType;
		public int ProductID;
		public int? ProductVariantID;
		public int ThemeID;
		public int DegIDInner;
		/// <summary>
		/// Null when the publication has no cover; GenerateAllPublicationPages then skips cover
		/// pages.
		/// </summary>
		public int? DegIDCover;
		public int PublicationResolution;
		public enPublicationState PublicationState;

		public String ProductName;
		public String ThemeName;

		/// <summary>
		/// Percentage zoom, kept between 10 and 500 by the Zoom setter.
		/// </summary>
		private float zoom = 100;
		public ZoomType LastZoomType = ZoomType.FitToPage;

		public float Zoom
		{
			get { return zoom; }
			// Clamps to 10..500, so 5 is stored as 10, 600 as 500 and 120 stays 120.
			set
			{
				if (value < 10)
				{
					zoom = 10;
				}
				else if (value > 500)
				{
					zoom = 500;
				}
				else
				{
					zoom = value;
				}
			}
		}

		/// <summary>
		/// True for every state except psInProgress.
		/// </summary>
		public bool ReadOnly {
			get { return (PublicationState != enPublicationState.psInProgress); }
		}

		/// <summary>
		/// Decides what SavePublication must do: Insert when no row exists for aPubID, Change when
		/// the inner or cover design differs from the stored one, otherwise None.
		/// </summary>
		public PublicationChangeType GetPublicationChangeType(int aPubID, int aDegIDInner, int? aDegIDCover)
		{
			PublicationChangeType lResult = PublicationChangeType.None;
			DataCommon.DBClient.AssignQueryCommandText("Select Publication.pubID.degIDInner.degIDCover");
			DataCommon.DBClient.Query.Parameters.Add("pubID", aPubID);

			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lRecord = DataCommon.DBClient.Query.ExecuteReader())
				{
					if (!lRecord.Read())
					{
						lResult = PublicationChangeType.Insert;
					}
					else
					{
						// The stored cover design may be DB null, which becomes a null int? here.
						int lOldIDInner = Convert.ToInt32(lRecord["degIDInner"]);
						int? lOldIDCover = ConvertUtils.DBObjectToInt32Nullable(lRecord["degIDCover"]);

						// Nullable comparison: null against null counts as equal, while null
						// against 5 counts as a change. A new name, theme or resolution alone
						// leaves the result at None.
						if ((lOldIDInner != aDegIDInner) || (lOldIDCover != aDegIDCover))
						{
							lResult = PublicationChangeType.Change;
						}
					}
				}
			});

			return (lResult);
		}

		/// <summary>
		/// True when a row for the ID is found, false on an empty result.
		/// </summary>
		public static bool ExistPublication(int aPublicationID)
		{
			bool lResult = false;

			DataCommon.DBClient.AssignQueryCommandText("Select Publication.pubID");
			DataCommon.DBClient.Query.Parameters.Add("pubID", aPublicationID);

			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lRecord = DataCommon.DBClient.Query.ExecuteReader())
				{
					lResult = lRecord.Read();
				}
			});

			return (lResult);
		}

		/// <summary>
		/// Reloads this instance from the database using its current PublicationID.
		/// </summary>
		public void ReInitPublication()
		{
			InitPublication(PublicationID);
		}

		/// <summary>
		/// Fills the fields from the first row of the query. When no row comes back, every field,
		/// PublicationID included, keeps its previous value.
		/// </summary>
		public void InitPublication(int aPublicationID)
		{
			DataCommon.DBClient.AssignQueryCommandText("SelectPublication");
			DataCommon.DBClient.Query.Parameters.Add("pubID", aPublicationID);
			// -1 is sent as the language ID; the product and theme names are read from the same
			// row.
			DataCommon.DBClient.Query.Parameters.Add("lngID", -1);

			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					if (lReader.Read())
					{
						PublicationID = aPublicationID;
						// String columns are trimmed of surrounding spaces.
						PublicationName = lReader["pubName"].ToString().Trim();
						PublicationType = (enPublicationType)Convert.ToInt32(lReader["pubPublicationType"]);
						PublicationResolution = Convert.ToInt32(lReader["pubResolution"]);

						ProductID = Convert.ToInt32(lReader["proID"]);
						ProductName = lReader["ProductName"].ToString().Trim();

						ProductVariantID = ConvertUtils.DBObjectToInt32Nullable(lReader["pvaID"]);

						ThemeID = Convert.ToInt32(lReader["theID"]);
						ThemeName = lReader["ThemeName"].ToString().Trim();

						DegIDInner = Convert.ToInt32(lReader["degIDInner"]);
						DegIDCover = ConvertUtils.DBObjectToInt32Nullable(lReader["degIDCover"]);

						// The state is stored as an integer and cast straight to the enum, which
						// then drives ReadOnly.
						PublicationState = (enPublicationState)(Convert.ToInt32(lReader["pubState"]));
					}
				}
			});
		}

        /// <summary>
        /// Callback that receives a rendered PNG in a stream together with its pixel size.
        /// SaveMultipagePNG uses it so that page and template thumbnails can go to different
        /// tables.
        /// </summary>
        public delegate void StorePNG(int aWidth, int aHeight, MemoryStream aStream);

        /// <summary>
        /// Runs the change check and the write in one transaction, so a failure while pages are
        /// generated leaves neither the row nor a partial page set.
        /// </summary>
        public void SavePublication()
		{
			// vezmeme aktualni stav a pokud je zmena, tak s tim neco udelame - bud INSERT nebo UPDATE predchozi publikace
			DataCommon.DBClient.Query.ExecuteInTransaction(delegate() 
			{
				// Uses this instance's IDs, so SetThemeData or field changes must come before this
				// call to be detected.
				PublicationChangeType lChangeType = GetPublicationChangeType(PublicationID, DegIDInner, DegIDCover);

				if (lChangeType == PublicationChangeType.Insert)
				{
					InsertPublication();
				}
				else if (lChangeType == PublicationChangeType.Change)
				{
					ChangePublication();

					// pokud se publikace zmenila, vymazeme cache stranek, ktere muzeme mit z predchoziho ulozeni
					GPublicationPageList.Clear();
					PhoboSheet.PictureList.Clear();
				}
			});
		}

		/// <summary>
		/// Writes a new publication row from the current fields, then builds all pages from the
		/// cover and inner layouts.
		/// </summary>
		private void InsertPublication()
		{
			DataCommon.DBClient.AssignQueryCommandText("InsertPublication");

			DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
			DataCommon.DBClient.Query.Parameters.Add("pubName", PublicationName);
			DataCommon.DBClient.Query.Parameters.Add("pubPublicationType", PublicationType);
			DataCommon.DBClient.Query.Parameters.Add("proID", ProductID);
			DataCommon.DBClient.Query.Parameters.Add("pvaID", ProductVariantID);
			DataCommon.DBClient.Query.Parameters.Add("theID", ThemeID);
			DataCommon.DBClient.Query.Parameters.Add("degIDInner", DegIDInner);
			DataCommon.DBClient.Query.Parameters.Add("degIDCover", DegIDCover);
			DataCommon.DBClient.Query.Parameters.Add("pubResolution", PublicationResolution);
			DataCommon.DBClient.Query.Parameters.Add("lngID", -1);

			DataCommon.DBClient.Query.Execute();

			GenerateAllPublicationPages();
		}

		/// <summary>
		/// Updates the row, then deletes every page (order 0 and up) and builds them again, so page
		/// edits made under the old designs are lost.
		/// </summary>
		private void ChangePublication()
		{
			DataCommon.DBClient.AssignQueryCommandText("UpdatePublication");

			DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
			DataCommon.DBClient.Query.Parameters.Add("pubName", PublicationName);
			DataCommon.DBClient.Query.Parameters.Add("pubPublicationType", PublicationType);
			DataCommon.DBClient.Query.Parameters.Add("proID", ProductID);
			DataCommon.DBClient.Query.Parameters.Add("pvaID", ProductVariantID);
			DataCommon.DBClient.Query.Parameters.Add("theID", ThemeID);
			DataCommon.DBClient.Query.Parameters.Add("degIDInner", DegIDInner);
			DataCommon.DBClient.Query.Parameters.Add("degIDCover", DegIDCover);
			DataCommon.DBClient.Query.Parameters.Add("pubResolution", PublicationResolution);
			DataCommon.DBClient.Query.Parameters.Add("lngID", -1);

			DataCommon.DBClient.Query.Execute();

			// Deleting first also unplaces the offline images on those pages before their pages
			// disappear.
			DeleteAllPublicationPages();
			GenerateAllPublicationPages();
		}

		/// <summary>
		/// Copies the theme's designs, variant, resolution and type into the fields only; nothing
		/// is written until SavePublication.
		/// </summary>
		internal void SetThemeData(DataTheme aDataTheme)
		{
			ThemeID = aDataTheme.ID;
			ThemeName = aDataTheme.Name;
			DegIDInner = aDataTheme.DegIDInner;
			DegIDCover = aDataTheme.DegIDCover;
			ProductVariantID = aDataTheme.ProductVariant;
			PublicationResolution = aDataTheme.Resolution;
			PublicationType = aDataTheme.PublicationType;
		}

		/// <summary>
		/// Builds the page rows of a fresh publication: cover pages come first, then inner pages
		/// numbered after them.
		/// </summary>
		private void GenerateAllPublicationPages()
		{
			// Caches are set up for this publication ID before any template is rendered.
			DataCommon.InitCaches(PublicationID);
			// napred cover, po tom inner
			int lLayID;
			// Stays 0 without a cover, so inner pages then keep their layout positions.
			int lPageCount = 0;
			DataTable lDataTable = new DataTable();
			if (DegIDCover != null)
			{
				// The cover and inner layouts are looked up with the design and product of
				// GPublication.
				lLayID = GetCoverLayoutID(GPublication.DegIDCover.Value, GPublication.ProductID);

				DataCommon.DBClient.AssignQueryCommandText("Select PublicationPages info from");
				DataCommon.DBClient.Query.Parameters.Add("layID", lLayID);
				// Layout rows are requested from position order 0.
				DataCommon.DBClient.Query.Parameters.Add("lpgPositionOrder", 0);
				DataCommon.DBClient.Query.ExecuteDataTable(lDataTable);

				// The number of cover rows becomes the offset of the inner pages: with 2 cover
				// rows, the inner layout page at order 0 is stored at order 2.
				lPageCount = lDataTable.Rows.Count;

				foreach (DataRow lRow in lDataTable.Rows)
				{
					GeneratePublicationPage(lRow, true, 0);
				}
			}

			// A missing inner layout aborts the save with an exception, which rolls back
			// SavePublication's transaction.
			lLayID = GetInnerLayoutID(GPublication.DegIDInner, GPublication.ProductID, GPublication.ProductVariantID) ?? throw new ApplicationException("Source inner layout not found");

			DataCommon.DBClient.AssignQueryCommandText("Select PublicationPages info from");
			DataCommon.DBClient.Query.Parameters.Add("layID", lLayID);
			DataCommon.DBClient.Query.Parameters.Add("lpgPositionOrder", 0);
			DataCommon.DBClient.Query.ExecuteDataTable(lDataTable);

			foreach (DataRow lRow in lDataTable.Rows)
			{
				GeneratePublicationPage(lRow, false, lPageCount);
			}
		}

		/// <summary>
		/// Creates one publication page from a layout row. It allocates the page ID and a negative
		/// picture ID, inserts the picture row, an empty thumbnail and the page row, then, if a
		/// template is set, adapts the template XML and saves it.
		/// </summary>
		private void GeneratePublicationPage(DataRow aRow, bool aCover, int aOrderInc)
		{
			int lNewPpgID = DataCommon.DBClient.Connection.GetIdentity("PublicationPage");
			// Picture IDs are stored negated, so identity 42 becomes picture -42.
			int lPicID = -DataCommon.DBClient.Connection.GetIdentity("Picture");

			DataCommon.DBClient.AssignQueryCommandText("INSERT PublicationPage Picture");
			DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
			DataCommon.DBClient.Query.Parameters.Add("picParentID", lNewPpgID);
			// The picture row points back at the page ID that is about to be used.
			DataCommon.DBClient.Query.Execute();

			DataCommon.DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
			DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
			DataCommon.DBClient.Query.Execute();

			// A row without a page template yields an unused page: zero pictures, psNotUsed, no
			// template intelligence and no XML.
			bool lNotUsed = (aRow["pgtID"] == DBNull.Value);

			DataCommon.DBClient.AssignQueryCommandText("INSERT PublicationPage");
			DataCommon.DBClient.Query.Parameters.Add("ppgID", lNewPpgID);
			DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
			// Final order is the offset plus the layout order, e.g. offset 2 and layout order 5
			// give 7.
			int lPositionOrder = aOrderInc + Convert.ToInt32(aRow["lpgPositionOrder"]);
			DataCommon.DBClient.Query.Parameters.Add("ppgPositionOrder", lPositionOrder);
			DataCommon.DBClient.Query.Parameters.Add("ppgLeftRight", aRow["lpgLeftRight"]);

			if (lNotUsed)
			{
				DataCommon.DBClient.Query.Parameters.Add("ppgPictureCount", 0);
				DataCommon.DBClient.Query.Parameters.Add("ppgSuitable", enPageTemplateSuitable.psNotUsed);
				DataCommon.DBClient.Query.Parameters.Add("ppgInteligence", enPageTemplateInteligence.piNotInteligence);
			}
			else
			{
				DataCommon.DBClient.Query.Parameters.Add("ppgPictureCount", aRow["pgtPictureCount"]);
				DataCommon.DBClient.Query.Parameters.Add("ppgSuitable", aRow["pgtSuitable"]);
				DataCommon.DBClient.Query.Parameters.Add("ppgInteligence", aRow["pgtInteligence"]);
			}

			DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
			DataCommon.DBClient.Query.Parameters.Add("pgtID", aRow["pgtID"]);
			// The cover flag is stored as 1 or 0.
			DataCommon.DBClient.Query.Parameters.Add("ppgCover", Convert.ToInt32(aCover));
			DataCommon.DBClient.Query.Execute();

			if (!lNotUsed)
			{
				// The template XML is stored compressed; it is decompressed and parsed into a
				// multi-page container.
				byte[] lTemplateXml = (byte[])ZLib.DecompressDBData(aRow["ptxXML"]);

				EdXMLReader lReader = new EdXMLReader();
				EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lReader.ReadXML(lTemplateXml);
				// Components are tagged with the new page ID so the later page-ID lookups and the
				// XML writer find them.
				lMultiPage.TagComponents(lNewPpgID);

				// Records each text's template value, which ChangePageTemplate later uses to tell
				// edited texts from defaults.
				ReadDefaultTexts(lMultiPage);
                // The side handling below is done only for templates with a single page.
                if (lMultiPage.Pages.Count == 1)	// only for MultiPages we need this
                {
                    int lPagePosX;
                    enPageTemplateSuitable lNewSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), aRow["pgtSuitable"]);
                    enPageTemplateSuitable lNewLeftRight = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), aRow["lpgLeftRight"]);
                    // A template made for one side is mirrored when the slot is on the other side,
                    // e.g. a psLeft template placed on a psRightPage slot.
                    if ((lNewSuitable == enPageTemplateSuitable.psLeft && lNewLeftRight == enPageTemplateSuitable.psRightPage) || (lNewSuitable == enPageTemplateSuitable.psRight && lNewLeftRight == enPageTemplateSuitable.psLeftPage))
                    {
                        // zrcadleni stavajici lMultiPage
                        lMultiPage.MirrorPage();
                    }
                    
                    // Right pages get fresh GUIDs for their components.
                    if (lNewLeftRight == enPageTemplateSuitable.psRightPage)
                    {
                        lMultiPage.AssignNewGuids();
                    }

                    // PagePosX is +1 on a right page and -1 on any other slot.
                    if (lNewLeftRight == enPageTemplateSuitable.psRightPage)
                    {
                        lPagePosX = 1;
                    }
                    else
                    {
                        lPagePosX = -1;
                    }

                    lMultiPage.Pages[0].PagePosX = lPagePosX;
                    // Every child component gets the same PagePosX; the container itself is
                    // skipped.
                    lMultiPage.EnumComponents(delegate(EdComponent aComponent)
                    {
                        if (aComponent == lMultiPage) return;
                        aComponent.PagePosX = lPagePosX;
                    });
                }
                
				// Saving also renders the thumbnail and counts low-quality pictures for the new
				// page.
				SavePublicationPageXML(lNewPpgID, lMultiPage);
			}
		}

		/// <summary>
		/// Removes every page of the publication, starting from order 0.
		/// </summary>
		private void DeleteAllPublicationPages()
		{
			DeletePublicationPages(0);
		}

		/// <summary>
		/// Deletes the pages from aFirstPageOrder on. Images placed on them are first turned back
		/// into unplaced images and given orders 1..n.
		/// </summary>
		private void DeletePublicationPages(int aFirstPageOrder)
		{
			// odstraneni stranek nad rozsahem

			// nejprve se odrehuji obrazky na strankach, ktere se schazeji (ale je treba mu rict Total count pro pubID)
			System.Collections.ObjectModel.Collection<int> lOimIDs = new System.Collections.ObjectModel.Collection<int>();

			// 1. vezmeme OimIDs vsech OfflineImages umistenych na strankach, ktere se maji odrehout
			DataCommon.DBClient.AssignQueryCommandText("Select placed OfflineImages by pubID,Order");
			DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
			DataCommon.DBClient.Query.Parameters.Add("ppgPositionOrder", aFirstPageOrder);
			// Collects the IDs of images placed on the pages to be deleted; the list is finished
			// before the next command reuses the shared query.
			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					while (lReader.Read())
					{
						int lOimID = Convert.ToInt32(lReader["oimID"]);
						lOimIDs.Add(lOimID);
					}
				} // using IDataReader
			});

			// The reorder runs only when at least one image will be unplaced. It gets the count of
			// those images so the existing unplaced images can make room for orders 1..n.
			if (lOimIDs.Count > 0)
			{
				// 2. vezmeme info o poctu ne-umistenych obrazku (tj. jejich "Order")
				// uhelnou kamenem je, ze se dann ne-umistene obrazky priradi ty posledni
				DataCommon.DBClient.AssignQueryCommandText("Reorder unplaced OfflineImages");
				DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
				// to co by meli mit nove odrehovane obrazky je: pocet neumistenych obrazku + lOimIDs.Count
				DataCommon.DBClient.Query.Parameters.Add("oimOrder", lOimIDs.Count);
				DataCommon.DBClient.Query.Execute(); // provedu update
			}

			// 3. odrehuji vsechny obrazky ze seznamu

			for (int i = 0; i < lOimIDs.Count; i++)
			{
				DataCommon.DBClient.AssignQueryCommandText("Unplace OfflineImage");
				DataCommon.DBClient.Query.Parameters.Add("oimID", lOimIDs[i]);
				// Images take orders in the sequence the query returned them: the first becomes 1,
				// the third becomes 3.
				DataCommon.DBClient.Query.Parameters.Add("oimOrder", i + 1);
				DataCommon.DBClient.Query.Execute(); // provedu update
			}

			// 4. konecne vymazu samotne stranky
			DataCommon.DBClient.AssignQueryCommandText("Delete Pages");
			DataCommon.DBClient.Query.Parameters.Add("pubID", PublicationID);
			DataCommon.DBClient.Query.Parameters.Add("ppgPositionOrder", aFirstPageOrder);
			DataCommon.DBClient.Query.Execute();
		}

		/// <summary>
		/// Changes the product variant by adding or removing inner pages, keeping the current last
		/// page at the end. GPublicationPageList must hold at least one page.
		/// </summary>
		public void SetPublicationVariant(DataProductVariant aProductVariant)
		{
			int lLayIDSource = GetInnerLayoutID(GPublication.DegIDInner, GPublication.ProductID, aProductVariant.PvaID) ?? throw new ApplicationException("Source inner layout not found");

			// Taken before any change, so its PositionOrder is the old one.
			DataPublicationPage lLastPage = GPublicationPageList[GPublicationPageList.Count - 1];

			// Inner page count is all pages minus cover pages; e.g. 22 pages with 2 cover pages
			// gives 20.
			int lCurrPagesCount = GPublicationPageList.Count - GPublicationPageList.CoverPages(); 
			// Positive means pages are added, negative means pages are removed; with 0 nothing
			// happens and ProductVariantID is left unchanged.
			int lPageDiff = aProductVariant.PvaPageCount - lCurrPagesCount;

			if (lPageDiff > 0)
			{
                DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
                {
                    // zvyseni poctu stranek
                    DataCommon.DBClient.AssignQueryCommandText("Change Publication variant");
                    DataCommon.DBClient.Query.Parameters.Add("pubID", GPublication.PublicationID);
                    DataCommon.DBClient.Query.Parameters.Add("pvaID", aProductVariant.PvaID);
                    DataCommon.DBClient.Query.Execute();

                    // Offset between the last page's stored order and its index among inner pages.
                    // With 2 cover pages, a last page at order 21 and 20 inner pages, this is 21 -
                    // 19 = 2.
                    int lFirstLastOrderDiff = lLastPage.PositionOrder - (lCurrPagesCount - 1);

                    DataTable lDataTable = new DataTable();
                    DataCommon.DBClient.AssignQueryCommandText("Select PublicationPages info from");
                    DataCommon.DBClient.Query.Parameters.Add("layID", lLayIDSource);
                    // Layout rows are read from the current last inner position of the new
                    // variant's inner layout.
                    DataCommon.DBClient.Query.Parameters.Add("lpgPositionOrder", lCurrPagesCount - 1);
                    DataCommon.DBClient.Query.ExecuteDataTable(lDataTable);

                    // The loop leaves out the last row; the existing last page is moved to the end
                    // by RehookPage instead.
                    for (int i = 0; i < lDataTable.Rows.Count - 1; i++)
                    {
                        GPublication.GeneratePublicationPage(lDataTable.Rows[i], false, lFirstLastOrderDiff);
                    }

                    // With the numbers above and a 24-page variant, the last page moves to 23 + 2
                    // = 25.
                    RehookPage(lLastPage, aProductVariant.PvaPageCount - 1 + lFirstLastOrderDiff);
                });

                // The in-memory variant is set only after the transaction delegate returns.
                GPublication.ProductVariantID = aProductVariant.PvaID;
            }
			else if (lPageDiff < 0)
			{
                DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
                {
                    // snizeni poctu stranek
                    DataCommon.DBClient.AssignQueryCommandText("Change Publication variant");
                    DataCommon.DBClient.Query.Parameters.Add("pubID", GPublication.PublicationID);
                    DataCommon.DBClient.Query.Parameters.Add("pvaID", aProductVariant.PvaID);
                    DataCommon.DBClient.Query.Execute();

                    // rehookneme origin (posledni) stranu
                    DataCommon.DBClient.AssignQueryCommandText("Reorder PublicationPage");
                    DataCommon.DBClient.Query.Parameters.Add("ppgID", lLastPage.ID);
                    // Parks the last page at order -1 so the deletion below does not remove it.
                    DataCommon.DBClient.Query.Parameters.Add("ppgPositionOrder", -1);
                    DataCommon.DBClient.Query.Execute();

                    // First order to delete; with the last page at 21 and a difference of -4,
                    // pages from order 17 on are removed and the last page takes order 17.
                    int lFirstOrder = lLastPage.PositionOrder + lPageDiff;
                    GPublication.DeletePublicationPages(lFirstOrder);

                    RehookPage(lLastPage, lFirstOrder);
                });

                GPublication.ProductVariantID = aProductVariant.PvaID;
            }
		}

		/// <summary>
		/// Moves a page to a new position order and shifts the order of its images by the same
		/// image-order difference, both in the local picture list and in the database.
		/// </summary>
		public void RehookPage(DataPublicationPage aPage, int aNewPositionOrder)
		{
			DataCommon.DBClient.AssignQueryCommandText("Reorder PublicationPage");
			DataCommon.DBClient.Query.Parameters.Add("ppgID", aPage.ID);

			// The new value is kept in PositionOrder_NewValue; PositionOrder still holds the old
			// order for the difference below.
			aPage.PositionOrder_NewValue = aNewPositionOrder;
			DataCommon.DBClient.Query.Parameters.Add("ppgPositionOrder", aPage.PositionOrder_NewValue);

			DataCommon.DBClient.Query.Execute();

			// Difference of the page image-order base between new and old position, as
			// DataCommon.GetPageImageOrder computes it.
			int lImgDiff = DataCommon.GetPageImageOrder(aPage.PositionOrder_NewValue) - DataCommon.GetPageImageOrder(aPage.PositionOrder);
			for (int i = 0; i < PhoboSheet.PictureList.Count; i++)
			{
				// Only pictures placed on this page are shifted; unplaced pictures have a null
				// page ID.
				if (PhoboSheet.PictureList[i].PpgID == aPage.ID && PhoboSheet.PictureList[i].PpgID != null)
				{
					PhoboSheet.PictureList[i].OimOrder_NewValue = PhoboSheet.PictureList[i].OimOrder + lImgDiff;
				}
			}
	
			DataCommon.DBClient.AssignQueryCommandText("Reorder PublicationPage Images");
			DataCommon.DBClient.Query.Parameters.Add("ppgID", aPage.ID);
			DataCommon.DBClient.Query.Parameters.Add("oimOrder", lImgDiff);
			DataCommon.DBClient.Query.Execute();
		}

		/// <summary>
		/// Applies page template aPageTemplateID to a left/right page pair inside one transaction.
		/// Returns true when some uploaded images no longer fit and were unplaced.
		/// </summary>
		public bool ChangeMultipageTemplate(EdContainerMultiPage aMultiPage, int aPageTemplateID, DataPublicationPage aPageL, DataPublicationPage aPageR, ChangeTemplatePagePosition aPos)
		{
			bool lUnplaced = false;
			DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
			{
				DataCommon.DBClient.AssignQueryCommandText("SelectPageTemplateInfo");
				DataCommon.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
                int lPictCount;
                enPageTemplateSuitable lSuitable;
                enPageTemplateInteligence lInteligence;

				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					// An unknown template ID throws and rolls back the transaction.
					if (!lReader.Read())
						throw new ApplicationException(String.Format("Page template not found (ID ={0})", aPageTemplateID));

					lPictCount = Convert.ToInt32(lReader["pgtPictureCount"]);
					lSuitable = (enPageTemplateSuitable)(Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]));
					lInteligence = (enPageTemplateInteligence)(Enum.ToObject(typeof(enPageTemplateInteligence), lReader["pgtInteligence"]));
				}

				ChangeTemplateMode lMode = ChangeTemplateMode.Page2Page;
				// A double-page template needs a right page; without one the delegate returns at
				// once, nothing changes and the method returns false.
				if (lSuitable == enPageTemplateSuitable.psDoubleLeft)
				{
					if (aPageR == null)
						return;
			
					// When the right page is not already psNotUsed, the two single pages are
					// merged into a double page; otherwise the double page just takes the new
					// template.
					if (aPageR.Suitable != enPageTemplateSuitable.psNotUsed)
					{
						lMode = ChangeTemplateMode.Pages2DoublePage;
					}
				}
				else
				{
					// A single-page template on a pair whose right page is psNotUsed splits the
					// double page into two pages.
					if (aPageR != null)
					if (aPageR.Suitable == enPageTemplateSuitable.psNotUsed)
					{
						lMode = ChangeTemplateMode.DoublePage2Pages;
					}
				}

				DataPublicationPage lChangeTemplatePage;
				DataPublicationPage lRightTemplatePage = null;

				// In both merge and split modes the left page receives the template; otherwise
				// aPos chooses the side.
				if (lMode == ChangeTemplateMode.DoublePage2Pages || lMode == ChangeTemplateMode.Pages2DoublePage)
				{
					lChangeTemplatePage = aPageL;
					lRightTemplatePage = aPageR;
				}
				else if (aPos == ChangeTemplatePagePosition.Left)
				{
					lChangeTemplatePage = aPageL;
				}
				else
					lChangeTemplatePage = aPageR;

				aMultiPage.CheckPageID(lChangeTemplatePage.ID);
				// These lists are consumed by ChangePageTemplate, which removes each image and
				// text it places; whatever remains afterwards is treated as not placed.
				List<EdPhoboImage> lPhoboImages = aMultiPage.GetPhoboImageListByPageID(lChangeTemplatePage.ID);
				List<EdPhoboText> lPhoboTexts = aMultiPage.GetPhoboTextList(lChangeTemplatePage.ID);

				if (lMode == ChangeTemplateMode.Pages2DoublePage)
				{
					// protoze pridavame pravou stranku, zmenime jeji sekvenci na tocku dopredu
					for (int i = 0; i < lPhoboImages.Count; i++)
					{
						// For non-negative orders, adding Int32.MinValue puts the left page's
						// items below every right-page order, so they come first; e.g. 2 becomes
						// -2147483646.
						lPhoboImages[i].Order += Int32.MinValue;
					}
					for (int i = 0; i < lPhoboTexts.Count; i++)
					{
						lPhoboTexts[i].Order += Int32.MinValue;
					}

					aMultiPage.CheckPageID(lRightTemplatePage.ID);
					List<EdPhoboImage> lPhoboImagesR = aMultiPage.GetPhoboImageListByPageID(lRightTemplatePage.ID);
					List<EdPhoboText> lPhoboTextsR = aMultiPage.GetPhoboTextList(lRightTemplatePage.ID);

					// The right page's images and texts are appended after the left ones so the
					// merged template fills its slots in that sequence.
					for (int i = 0; i < lPhoboImagesR.Count; i++)
					{
						lPhoboImages.Add(lPhoboImagesR[i]);
					}
					for (int i = 0; i < lPhoboTextsR.Count; i++)
					{
						lPhoboTexts.Add(lPhoboTextsR[i]);
					}
				}

				// Images bound here are removed from lPhoboImages; in split mode the remainder
				// feeds the right page.
				ChangePageTemplate(aPageTemplateID, lSuitable, lInteligence, lPictCount, lChangeTemplatePage, lPhoboImages, lPhoboTexts);

				if (lMode == ChangeTemplateMode.Pages2DoublePage)
				{
					// After a merge the right page is marked not used, because the left page now
					// holds the double template.
					DataCommon.DBClient.AssignQueryCommandText("UpdatePublicationPage to NotUsed");
					DataCommon.DBClient.Query.Parameters.Add("ppgID", lRightTemplatePage.ID);

					DataCommon.DBClient.Query.Execute();
				}
				else if (lMode == ChangeTemplateMode.DoublePage2Pages) // na levou stranu jsme pustili sloucenou strankou
				{
					// nejprve determinace nejlepsi pravé strany
					int lPicCntL = 0;
					// Counts the uploaded images (negative data IDs) left over after the left page
					// took its share.
					for (int i = 0; i < lPhoboImages.Count; i++)
					{
						if (lPhoboImages[i].ImageDataID != null && lPhoboImages[i].ImageDataID.Value < 0) // existuje a negativni, tedy negativni
						{
							lPicCntL++;
						}
					}
					// At least 1 is used, so a split with no leftover uploaded images still asks
					// for a one-picture template.
					if (lPicCntL == 0)
					{
						lPicCntL++;
					}


					// nalezeni vhodne pravé strany
					int lBestTemplateRight = GetBestRightTemplate(lPicCntL);

					// a jeji nahozeni

					DataCommon.DBClient.AssignQueryCommandText("SelectPageTemplateInfo");
					DataCommon.DBClient.Query.Parameters.Add("pgtID", lBestTemplateRight);

					using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
					{
						if (!lReader.Read())
							throw new ApplicationException(String.Format("Page template not found (ID ={0})", lBestTemplateRight));

						lPictCount = Convert.ToInt32(lReader["pgtPictureCount"]);
						lSuitable = (enPageTemplateSuitable)(Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]));
						lInteligence = (enPageTemplateInteligence)(Enum.ToObject(typeof(enPageTemplateInteligence), lReader["pgtInteligence"]));
					}

					// The right page takes what the left page's template did not.
					ChangePageTemplate(lBestTemplateRight, lSuitable, lInteligence, lPictCount, lRightTemplatePage, lPhoboImages, lPhoboTexts);
				}

				Collection<DataPicture> lPicturesToUnplace = new Collection<DataPicture>();
				// Uploaded images still in the list found no slot. Each must exist in the local
				// picture list, otherwise the change is aborted.
				for (int i = 0; i < lPhoboImages.Count; i++)
				{
                    if (lPhoboImages[i].ImageDataID != null)
					if (lPhoboImages[i].ImageDataID < 0)
					{
						DataPicture lPict = PhoboSheet.PictureList.GetByOimID(lPhoboImages[i].OimID.Value);
						if (lPict == null)
							throw new ApplicationException("Picture not found");

						lPicturesToUnplace.Add(lPict);
					}
				}

				// vsechny prebyvajici obrazky odrehuji
				if (lPicturesToUnplace.Count > 0)
				{
					lUnplaced = true;

					// Orders of the existing unplaced images are shifted by the number being
					// unplaced, and the local list is shifted the same way so it matches.
					DataCommon.DBClient.AssignQueryCommandText("Prepare for UnplaceToBegin");
					DataCommon.DBClient.Query.Parameters.Add("pubID", GPublication.PublicationID);
					DataCommon.DBClient.Query.Parameters.Add("oimOrder", lPicturesToUnplace.Count);
					DataCommon.DBClient.Query.Execute();

					// update lokalni PictureList s novymi Order
					for (int i = 0; i < PhoboSheet.PictureList.Count; i++)
					{
						// Only pictures with an order above 0 are shifted locally.
						if (PhoboSheet.PictureList[i].OimOrder > 0)
						{
							PhoboSheet.PictureList[i].OimOrder_NewValue = PhoboSheet.PictureList[i].OimOrder + lPicturesToUnplace.Count;
						}
					}

					// Walking backwards, the last leftover image gets the highest order; orders
					// run 1..n in list order.
					for (int i = lPicturesToUnplace.Count - 1; i >= 0; i--)
					{
						DataPicture lItem = lPicturesToUnplace[i];
						lItem.PpgID_NewValue = null;
						DataCommon.DBClient.AssignQueryCommandText("Unplace OfflineImage");
						DataCommon.DBClient.Query.Parameters.Add("oimID", lItem.ID);

						int lOrder = i + 1;
						lItem.OimOrder_NewValue = lOrder;
						DataCommon.DBClient.Query.Parameters.Add("oimOrder", lItem.OimOrder_NewValue);

						DataCommon.DBClient.Query.Execute();
					}
                }
			});
			return lUnplaced;
		}

		/// <summary>
		/// Writes the template ID and its properties to the page, builds the page XML from the
		/// template, moves the given images and texts into its slots, and saves it. Placed items
		/// are removed from aPhoboImages and aPhoboTexts.
		/// </summary>
		private void ChangePageTemplate(int aPageTemplateID, enPageTemplateSuitable aSuitable, enPageTemplateInteligence aInteligence, int aPictCount, DataPublicationPage aPage, List<EdPhoboImage> aPhoboImages, List<EdPhoboText> aPhoboTexts)
		{
			DataCommon.DBClient.AssignQueryCommandText("UpdatePublicationPage");
			DataCommon.DBClient.Query.Parameters.Add("ppgID", aPage.ID);
			DataCommon.DBClient.Query.Parameters.Add("ppgPictureCount", aPictCount);
			DataCommon.DBClient.Query.Parameters.Add("ppgSuitable", aSuitable);
			DataCommon.DBClient.Query.Parameters.Add("ppgInteligence", aInteligence);
			DataCommon.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
			DataCommon.DBClient.Query.Execute();

			// nacteni sablony pro public stranku
			byte[] lTemplateXml = null;

			// Reads the compressed template XML; a missing template throws.
			DataCommon.DBClient.AssignQueryCommandText("Select PagetTemplateXML by pgtID");
			DataCommon.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					if (!lReader.Read())
						throw new ApplicationException(String.Format("Page template not found (ID ={0})", aPageTemplateID));

					lTemplateXml = (byte[])(ZLib.DecompressDBData(lReader["ptxXML"]));
				}
			});

			EdXMLReader lXmlReader = new EdXMLReader();
			EdContainerMultiPage lTemplateMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lTemplateXml);
			// Template components get the page ID; they are then looked up with page ID 0.
			lTemplateMultiPage.TagComponents(aPage.ID);

			ReadDefaultTexts(lTemplateMultiPage);

			// Image and text slots of the template, in the order the container returns them.
			List<EdPhoboImage> lTemplateImages = lTemplateMultiPage.GetPhoboImageListByPageID(0);
			List<EdPhoboText> lTemplateTexts = lTemplateMultiPage.GetPhoboTextList(0);
			// Texty neobsahují obrázek, nutnost pracovat s texty nezávisle na počtech obrázků a textů
			// naprostá disjunktnost s obrazky

			// OBMEZENÍ jen na počet obrázků
            if (lTemplateImages.Count < aPhoboImages.Count)	// muze se to stat
            {
				// When there are more images than slots, images without uploaded data (null or
				// positive data ID) are removed from the end, together with the text at the same
				// index, until the counts match. Uploaded images are never dropped here.
				for (int i = aPhoboImages.Count - 1; i >= 0; i--)
				{
					if (aPhoboImages[i].ImageDataID == null || aPhoboImages[i].ImageDataID.Value > 0)
					{
						if (i < aPhoboTexts.Count)
							aPhoboTexts.RemoveAt(i);

						aPhoboImages.RemoveAt(i);
					}

					if (aPhoboImages.Count == lTemplateImages.Count)
						break;
				}
            }

			int j = 0;
			// Fills slots in order. Only uploaded images are bound and written; others just use up
			// a slot. E.g. with 3 slots and images [-5, null, -7, -9], -5 goes to slot 0, slot 1
			// stays empty, -7 goes to slot 2, and -9 stays in the list.
			while (aPhoboImages.Count > 0 && j < lTemplateImages.Count)
			{
				int? lImgDataID = aPhoboImages[0].ImageDataID;
				if (lImgDataID != null)
				if (lImgDataID.Value < 0)
				{
					lTemplateImages[j].SetDatabinding(aPhoboImages[0].OimID.Value, lImgDataID.Value, aPhoboImages[0].SourceRotation);

					// predpokladam, ze pokud je ImageDataID < 0, pak byl obrazek nahran, tudiz je cache nutne naplnen
					DataPicture lPicture = PhoboSheet.PictureList.GetByOimID(aPhoboImages[0].OimID.Value);

					DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.ppgID.oimOrder");
					DataCommon.DBClient.Query.Parameters.Add("oimID", lPicture.ID);

					lPicture.PpgID_NewValue = aPage.ID;
					DataCommon.DBClient.Query.Parameters.Add("ppgID", lPicture.PpgID_NewValue);

					// The stored order comes from the page position and the slot order through
					// DataCommon.GetPlacedImageOrder.
					lPicture.OimOrder_NewValue = DataCommon.GetPlacedImageOrder(aPage.PositionOrder, lTemplateImages[j].Order);
					DataCommon.DBClient.Query.Parameters.Add("oimOrder", lPicture.OimOrder_NewValue);

					DataCommon.DBClient.Query.Execute();
				}

				aPhoboImages.RemoveAt(0);
				j++;
			}

			// a ted jeste preneseme texty podle toho, co je tam pritomno pro prislusnou stranku
			j = 0;
			while (aPhoboTexts.Count > 0 && j < lTemplateTexts.Count)
			{
				// Only texts that differ from their template default are carried over; unedited
				// texts take the new template's default.
				if (aPhoboTexts[0].Text != aPhoboTexts[0].AlternateText) // Pokud je default nastavena jina hodnota nez v sablone, nekopiruju ji zpet
				{
					lTemplateTexts[j].Text = aPhoboTexts[0].Text;
				}

				aPhoboTexts.RemoveAt(0);
				j++;
			}

			// Nastaveni promenných variant promennym inteligence sablony.
			foreach (EdContainerPageItem lPage in lTemplateMultiPage.Pages)
			{
				lTemplateMultiPage.SetProperVariant(lPage, aInteligence);
			}

			// Uploaded images found in the picture cache are fitted into their new slot with their
			// rotation; when not in the cache they are left as they are.
			for (int i = 0; i < lTemplateImages.Count; i++)
			{
				int? lImgDataID = lTemplateImages[i].ImageDataID;
				if (lImgDataID != null)
				if (lImgDataID.Value < 0)
				{
					// predpokladam, ze obrazek je v cachi, protoze byl primym uzivatelem vyvolan jako existujici
					EdPicture lPict = EdPictures.PicturesCache.GetPicture(lImgDataID.Value);
					if (lPict != null)
					{
						lTemplateImages[i].PerformFitting(lPict, lTemplateImages[i].SourceRotation);
					}
				}
			}

			// Right pages get fresh component GUIDs, as in GeneratePublicationPage.
			if (aPage.IsRightPage())
			{
				lTemplateMultiPage.AssignNewGuids();
			}

			if (lTemplateMultiPage.Pages.Count == 1)
			{
				// A one-sided template is mirrored when it lands on the other side.
				if ((aSuitable == enPageTemplateSuitable.psLeft &&  aPage.IsRightPage()) ||
					 (aSuitable == enPageTemplateSuitable.psRight && aPage.IsLeftPage()))
				{
					lTemplateMultiPage.MirrorPage();
				}
			}

			// PagePosX is +1 on a right page and -1 otherwise, for the page and every child
			// component.
			if (lTemplateMultiPage.Pages.Count == 1) // nastaveni PagePosX i pro child objekty; jen pro Sngle
			{
				int lPagePosX;
				if (aPage.IsRightPage())
				{
					lPagePosX = 1;
				}
				else
				{
					lPagePosX = -1;
				}

				lTemplateMultiPage.Pages[0].PagePosX = lPagePosX;
				lTemplateMultiPage.EnumComponents(delegate(EdComponent aComponent)
				{
					if (aComponent == lTemplateMultiPage) return;
					aComponent.PagePosX = lPagePosX;
				});
			}

			SavePublicationPageXML(aPage.ID, lTemplateMultiPage);
		}

		/// <summary>
		/// Returns the template ID that the query lists first for the inner design and picture
		/// count. An ID of 0 means no row and throws.
		/// </summary>
		private int GetBestRightTemplate(int aPicCnt)
		{
			int lPgtID = 0;
			DataCommon.DBClient.AssignQueryCommandText("Select best PageTemplate by pgtPictureCount");
			DataCommon.DBClient.Query.Parameters.Add("degID", this.DegIDInner);
			DataCommon.DBClient.Query.Parameters.Add("pgtPictureCount", aPicCnt);

			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					if (lReader.Read())
					{
						lPgtID = Convert.ToInt32(lReader["pgtID"]);
					}
				}
			});

			if (lPgtID == 0)
				throw new ApplicationException("Page template for right page not found ");

			return lPgtID;
		}

		/// <summary>
		/// Stores the container as compressed XML for the page, then its 84-pixel-high PNG
		/// thumbnail and its low-quality picture count. All three steps must succeed for the
		/// caller's transaction to commit.
		/// </summary>
		public void SavePublicationPageXML(int aPageID, EdContainerMultiPage aMultiPage)
		{
			// Called before writing, with the same page ID the writer is given.
			aMultiPage.CheckPageID(aPageID);

			EdXMLWriter lWriter = new EdXMLWriter(aPageID, 0);
			using (MemoryStream lOutputStream = new MemoryStream())
			{
				lWriter.WriteXML(aMultiPage, lOutputStream);

				DataCommon.DBClient.AssignQueryCommandText("Update PublicationPage.ppgXML");
				DataCommon.DBClient.Query.Parameters.Add("ppgID", aPageID);

				DataCommon.DBClient.Query.Parameters.Add("ppgXML", ZLib.CompressData(lOutputStream.ToArray()));
				DataCommon.DBClient.Query.Execute();
			}

			SavePublicationPagePNG(aPageID, aMultiPage, 84);
			UpdateLowQualityPicturesCount(aPageID, aMultiPage);
		}

		/// <summary>
		/// Renders the page to a PNG and stores its size in the picture row and its bytes in the
		/// thumbnail row, both looked up by page ID.
		/// </summary>
		private void SavePublicationPagePNG(int aPageID, EdContainerMultiPage aMultiPage, int aPixHeight)
		{
			SaveMultipagePNG(aPageID, aMultiPage, aPixHeight, delegate(int aWidth, int aHeight, MemoryStream aStream)
			{
				DataCommon.DBClient.AssignQueryCommandText("Update PublicationPage Picture");
				DataCommon.DBClient.Query.Parameters.Add("ppgID", aPageID);
				DataCommon.DBClient.Query.Parameters.Add("picThumbHeight", aHeight);
				DataCommon.DBClient.Query.Parameters.Add("picThumbWidth", aWidth);
				DataCommon.DBClient.Query.Execute();

				DataCommon.DBClient.AssignQueryCommandText("Update PublicationPage PicThumbs");
				DataCommon.DBClient.Query.Parameters.Add("ppgID", aPageID);
				DataCommon.DBClient.Query.Parameters.Add("thuThumb", aStream.ToArray());
				DataCommon.DBClient.Query.Execute();
			});
		}

		/// <summary>
		/// Renders a template's thumbnail. Single-sided templates (psLeft or psRight) also get a
		/// mirrored thumbnail. Missing picture and thumbnail rows are created first.
		/// </summary>
		public void UpdateTemplatePNGs(int aPgtID, int aPixHeight)
		{
			int? lPicID = null, lPicIDMirror = null;
			byte[] lTemplateXml = null;
			enPageTemplateSuitable lSuitable = default(enPageTemplateSuitable);
			DataCommon.DBClient.AssignQueryCommandText("Select PageTemplateXML&Suitable by pgtID");
			DataCommon.DBClient.Query.Parameters.Add("pgtID", aPgtID);
			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					if (!lReader.Read())
						throw new ApplicationException(String.Format("Page template not found (ID ={0})", aPgtID));

					lTemplateXml = (byte[])(ZLib.DecompressDBData(lReader["ptxXML"]));
					lSuitable = (enPageTemplateSuitable)(Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]));
					lPicID = ConvertUtils.DBObjectToInt32Nullable(lReader["picID"]);
					lPicIDMirror = ConvertUtils.DBObjectToInt32Nullable(lReader["picIDMirror"]);
				}
			});

			EdXMLReader lXmlReader = new EdXMLReader();
			EdContainerMultiPage lTemplateMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lTemplateXml);

			// Without a picture row, one is created with a negative ID, an empty thumbnail is
			// added, and the template is linked to it.
			if (lPicID == null)
			{
				lPicID = -DataCommon.DBClient.Connection.GetIdentity("Picture");

				DataCommon.DBClient.AssignQueryCommandText("INSERT PageTemplate Picture");
				DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
				DataCommon.DBClient.Query.Parameters.Add("picParentID", aPgtID);
				DataCommon.DBClient.Query.Execute();

				DataCommon.DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
				DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
				DataCommon.DBClient.Query.Execute();

				DataCommon.DBClient.AssignQueryCommandText("UPDATE PageTemplate.picID");
				DataCommon.DBClient.Query.Parameters.Add("pgtID", aPgtID);
				DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
				DataCommon.DBClient.Query.Execute();
			}

			// No page ID is given, so the convertor draws the first page.
			SaveMultipagePNG(null, lTemplateMultiPage, aPixHeight, delegate(int aWidth, int aHeight, MemoryStream aStream)
			{
				DataCommon.DBClient.AssignQueryCommandText("Update PageTemplate Picture");
				DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
				DataCommon.DBClient.Query.Parameters.Add("picThumbHeight", aHeight);
				DataCommon.DBClient.Query.Parameters.Add("picThumbWidth", aWidth);
				DataCommon.DBClient.Query.Execute();

				DataCommon.DBClient.AssignQueryCommandText("Update PageTemplate PicThumbs");
				DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
				DataCommon.DBClient.Query.Parameters.Add("thuThumb", aStream.ToArray());
				DataCommon.DBClient.Query.Execute();
			});

			if (lSuitable == enPageTemplateSuitable.psLeft || lSuitable == enPageTemplateSuitable.psRight)
			{
				if (lPicIDMirror == null)
				{
					lPicIDMirror = -DataCommon.DBClient.Connection.GetIdentity("Picture");

					DataCommon.DBClient.AssignQueryCommandText("INSERT PageTemplate Picture");
					DataCommon.DBClient.Query.Parameters.Add("picID", lPicIDMirror);
					DataCommon.DBClient.Query.Parameters.Add("picParentID", aPgtID);
					DataCommon.DBClient.Query.Execute();

					DataCommon.DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
					DataCommon.DBClient.Query.Parameters.Add("picID", lPicIDMirror);
					DataCommon.DBClient.Query.Execute();

					DataCommon.DBClient.AssignQueryCommandText("UPDATE PageTemplate.picIDMirror");
					DataCommon.DBClient.Query.Parameters.Add("pgtID", aPgtID);
					DataCommon.DBClient.Query.Parameters.Add("picIDMirror", lPicIDMirror);
					DataCommon.DBClient.Query.Execute();
				}

				// Mirroring changes the container in place, which is why it comes after the normal
				// render.
				lTemplateMultiPage.MirrorPage();

				SaveMultipagePNG(null, lTemplateMultiPage, aPixHeight, delegate(int aWidth, int aHeight, MemoryStream aStream)
				{
					DataCommon.DBClient.AssignQueryCommandText("Update PageTemplate Picture");
					DataCommon.DBClient.Query.Parameters.Add("picID", lPicIDMirror);
					DataCommon.DBClient.Query.Parameters.Add("picThumbHeight", aHeight);
					DataCommon.DBClient.Query.Parameters.Add("picThumbWidth", aWidth);
					DataCommon.DBClient.Query.Execute();

					DataCommon.DBClient.AssignQueryCommandText("Update PageTemplate PicThumbs");
					DataCommon.DBClient.Query.Parameters.Add("picID", lPicIDMirror);
					DataCommon.DBClient.Query.Parameters.Add("thuThumb", aStream.ToArray());
					DataCommon.DBClient.Query.Execute();
				});
			}
		}

		/// <summary>
		/// Renders thumbnails for every template the query reports as lacking one, at 84 pixels
		/// high.
		/// </summary>
		public void GenerateTemplatesPNG()
		{
			DataCommon.InitCaches(this.PublicationID);

			Collection<int> lPgtIDs = new Collection<int>();
			DataCommon.DBClient.AssignQueryCommandText("Select PageTemplate without PNG");

			// IDs are collected first so the reader is finished before UpdateTemplatePNGs
			// reassigns the shared query.
			DataCommon.DBClient.Query.Execute(delegate()
			{
				using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
				{
					while (lReader.Read())
					{
						lPgtIDs.Add(Convert.ToInt32(lReader["pgtID"]));
					}
				}
			});

			foreach (int lPgtID in lPgtIDs)
			{
				UpdateTemplatePNGs(lPgtID, 84);
			}
		}

		/// <summary>
		/// Renders one page, or a whole double page, of the container to a bitmap of the given
		/// pixel height and hands the PNG to aStorePNG.
		/// </summary>
		private void SaveMultipagePNG(int? aPageID, EdContainerMultiPage aMultiPage, int aPixHeight, StorePNG aStorePNG)
		{
			// Works at 96 DPI in preview mode; the zoom is chosen so the full extent height fits
			// aPixHeight.
			EdCoordinateConvertor lCoordinateConvertor = new EdCoordinateConvertor(96f, 96f);
			lCoordinateConvertor.DrawingMode = EdCoordinateConvertor.enDrawingMode.Preview;
			lCoordinateConvertor.PageID = aPageID;

			int lPageIndex = 0;
			if (aPageID != null)
			{
				lPageIndex = aMultiPage.PageIndexByPageID(aPageID.Value);
				// For the second page of a container the drawing is moved left by the first page's
				// width, so the right page starts at the bitmap's left edge.
				if (lPageIndex == 1)
				{
					lCoordinateConvertor.ContainerPosition.X = -aMultiPage.Pages[0].ExtentWidth;
				}
			}

			lCoordinateConvertor.PublicationDPI = this.PublicationResolution;
			lCoordinateConvertor.Zoom = lCoordinateConvertor.CalcZoomY(aMultiPage.ExtentHeight, aPixHeight);

			int lPgLogWidth;
			// A double page uses the whole container width; a single page uses only its own page
			// width.
			if (aMultiPage.IsDoublePage)
			{
				lPgLogWidth = aMultiPage.ExtentWidth;
			}
			else
			{
				lPgLogWidth = aMultiPage.Pages[lPageIndex].ExtentWidth;
			}

			int lPixWidth = lCoordinateConvertor.MMToPixX(lPgLogWidth);
			using (Bitmap lBmp = new Bitmap(lPixWidth, aPixHeight))
			{
				using (Graphics lGraphics = Graphics.FromImage(lBmp))
				{
					lCoordinateConvertor.Graphics = lGraphics;
					aMultiPage.Paint(lCoordinateConvertor, lCoordinateConvertor.DrawingMode);

					// ulozeni bitmapy do PNG
					using (MemoryStream lOutStream = new MemoryStream())
					{
						lBmp.Save(lOutStream, System.Drawing.Imaging.ImageFormat.Png);
						// The callback runs while the stream is still open; the stream is disposed
						// after it returns.
						aStorePNG(lBmp.Width, lBmp.Height, lOutStream);
					}
				} // using Graphics
			} // using Bitmap
		}

		/// <summary>
		/// Counts the images on the page whose cached picture is rated Insufficient for its frame
		/// size and rotation, and stores the count, 0 included.
		/// </summary>
		private void UpdateLowQualityPicturesCount(int aPageID, EdContainerMultiPage aMultiPage)
		{
			int lCount = 0;
			List<EdPhoboImage> lImageList = aMultiPage.GetPhoboImageListByPageID(aPageID);
			foreach (EdPhoboImage lPhoboImage in lImageList)
			{
				int? lDataID = lPhoboImage.ImageDataID;
				if (lDataID != null)
				if (lDataID.Value < 0) // pro zaporne ID je v defaultProject obrazek v PictureCache
				{
					EdPicture lImage = EdPictures.PicturesCache.GetPicture(lDataID.Value);

					// Images missing from the picture cache are not counted.
					if (lImage != null)
					{
						Rectangle lBounds = lPhoboImage.ImageRect.Bounds;
						if (lImage.IsValid(lBounds.Size, lPhoboImage.SourceRotation) == enOfflineImageQuality.Insufficient)
						{
							lCount++;
						}
					}
				}
			} // foreach images

			DataCommon.DBClient.AssignQueryCommandText("Update PublicationPage ppgLowQualityPictCount");
			DataCommon.DBClient.Query.Parameters.Add("ppgID", aPageID);
			DataCommon.DBClient.Query.Parameters.Add("ppgLowQualityPictCount", lCount) ;
			DataCommon.DBClient.Query.Execute();
		}

		/// <summary>
		/// Draws identities until one is above 1, then returns it negated, so identity 57 becomes
		/// publication ID -57.
		/// </summary>
		public static int GetNewPubID()
		{
			int lIdentity = -1;

			while (lIdentity <= 1)
			{
				lIdentity = DataCommon.DBClient.Connection.GetIdentity("Publication");
			}

			lIdentity *= -1;

			return lIdentity;
		}
		/// <summary>
		/// The texts a template brings are the defaults of its text boxes: each text box keeps its
		/// own as AlternateText, so a text still equal to it counts as not edited.
		/// </summary>
		private void ReadDefaultTexts(EdContainerMultiPage aMultiPage)
		{
			aMultiPage.EnumComponents(delegate(EdComponent aComponent)
			{
				EdPhoboText lText = aComponent as EdPhoboText;
				if (lText != null)
					lText.AlternateText = lText.Text;
			});
		}

		/// <summary>
		/// How a template change treats the page pair: one page only, two pages merged into a
		/// double page, or a double page split into two.
		/// </summary>
		private enum ChangeTemplateMode { Page2Page, Pages2DoublePage, DoublePage2Pages }
	}

	/// <summary>
	/// What SavePublication will do with the stored publication: nothing, insert it, or change its
	/// designs and rebuild its pages.
	/// </summary>
	public enum PublicationChangeType { None, Insert, Change }
}
