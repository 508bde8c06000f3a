/*
 * Holds the pages of one publication, read with the "SelectPublicationPages" query, and works out
 * display page numbers and two-page spreads from them. After loading, and again after each re-sort
 * by PositionOrder, InitPageNumbers rewrites the PageNumber of each page, and PageNumber2 of
 * double pages, so the labels follow the current order and cover flags. Spread lookups pair a page
 * with a neighbour using IsLeftPage and IsRightPage, and cover pages are paired in the opposite
 * direction from inner pages. Navigation and lookup by number build on these spread lookups and
 * return the spread's left index where one exists.
 */
namespace Zendavio.Phobo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using DevExpress.XtraEditors;
	
	using Zendavio.Common;
	using Zendavio.Common.Data;
	using Zendavio.SQL.Calroren;
	using Zendavio.SQL.Module;
	using Zendavio.Phobo.Wizard;
	using Zendavio.Phobo.Properties;


	#region DataPublicationPage + DataPublicationPageList

	public class DataPublicationPageList : WizDataCommonList<DataPublicationPage>
	{
		#region protected methods
		protected override IDataReader InitQueryAndExecuteReader(int aPublicationID)
		{
			DataCommon.DBClient.AssignQueryCommandText("SelectPublicationPages");

			DataCommon.DBClient.Query.Parameters.Add("pubID", aPublicationID);

			return (DataCommon.DBClient.Query.ExecuteReader());
		}

		protected override bool FillDataFromDataReader(DataPublicationPage aData, IDataReader aRow)
		{
			// Passes the list's InitializePictureForce setting on to the page's own row reader.
			aData.ReadFromDataReader(aRow, InitializePictureForce);
			return true;
		}
		#endregion

		#region public methods
		/// <summary>
		/// Counts the pages at the start of the list that are marked as cover pages and stops at
		/// the first inner page. The loop ends before the last element, so the last page is never
		/// counted: three pages all marked cover give 2, and an empty or one-page list gives 0.
		/// </summary>
		public int CoverPages()
		{
			int lCoverPages = 0;
			
			for (int f = 0; f < this.Count - 1; f++)
			{
				if (this[f].CoverPage == false)
				{
					break;
				}

				++lCoverPages;
			}

			return lCoverPages;
		}

		public string PagePosString(int aID)
		{
			return PagePosStringByIndex(FindID(aID));
		}

		/// <summary>
		/// The index is first moved to the left page of its spread when there is one. A cover page
		/// then yields the single-cover resource text and any other page yields its PageNumber. An
		/// invalid index returns an empty string. Example: a right-hand inner page whose left
		/// partner carries "4" gives "4".
		/// </summary>
		public string PagePosStringByIndex(int aPageIndex)
		{
			// zjisti pro dvouprosiat hodnotu charakterizujici pozici na strance
			// pokud je stránka vlevo, je to kód, který se používá pro opisky obrázku do rozvrhu
			// informuje zda je obrázek vlevo nebo vpravo
			string lResult = "";
			int lPageIndex = aPageIndex;

			int lLeftPageIndex = GetLeftPageIndex(lPageIndex);

			if (IsValidIndex(lLeftPageIndex))
			{
				lPageIndex = lLeftPageIndex;
			}

			if (IsValidIndex(lPageIndex))
			{
				if (this[lPageIndex].CoverPage)
				{
					lResult = Resources.Page5PicturePos_CoverPageSingle;
				}
				else
				{
					lResult = this[lPageIndex].PageNumber;
				}
			}

			return (lResult);
		}

		/// <summary>
		/// Gives the number of inner pages as text: Count minus the leading cover pages, so 10
		/// pages with 2 covers give "8".
		/// </summary>
		public string PagesString()
		{
			return ((this.Count - CoverPages()).ToString());
		}

		public bool CoverPage(int aID)
		{
			int lIndex = FindID(aID);

			return (IsValidIndex(lIndex) && this[lIndex].CoverPage);
		}

		/// <summary>
		/// Page numbers depend on the whole list, so they are assigned only after all rows are
		/// read.
		/// </summary>
		protected override void AfterListReaded()
		{
			base.AfterListReaded();

			InitPageNumbers();
		}

		/// <summary>
		/// Cover labels come from resources: one cover gets the single label, and two get the first
		/// and second double labels. Three or more get the multi label followed by their 1-based
		/// position, so the third cover gets the multi text plus "3".
		/// </summary>
		private void InitPageNumbers()
		{
			int lCoverPages = CoverPages();

			if (lCoverPages == 1)
			{
				this[0].PageNumber = Resources.Page5PicturePos_CoverPageSingle;
			}
			else if (lCoverPages == 2)
			{
				this[0].PageNumber = Resources.Page5PicturePos_CoverPageDouble1;
				this[1].PageNumber = Resources.Page5PicturePos_CoverPageDouble2;
			}
			else if (lCoverPages > 2)
			{
				for (int f = 0; f < this.Count; f++)
				{
					if (this[f].CoverPage == false)
					{
						break;
					}

					this[f].PageNumber = Resources.Page5PicturePos_CoverPageMulti + (f + 1).ToString();
				}
			}

			// init numbers of other pages
			int lNumber;
			int lNumber2;

			// Inner pages are numbered as PositionOrder minus the cover count plus one. With 2
			// covers, PositionOrder 5 gives "4", and a double page there also gets PageNumber2
			// "5". The numbers therefore follow PositionOrder, not list position.
			for (int f = lCoverPages; f < this.Count; f++)
			{
				lNumber = this[f].PositionOrder - lCoverPages + 1;
				this[f].PageNumber = lNumber.ToString();

				if (this[f].Suitable == enPageTemplateSuitable.DoublePage)
				{
					lNumber2 = lNumber + 1;
					this[f].PageNumber2 = lNumber2.ToString();
				}
			}
		}

		public DataPublicationPage GetLeftPage(int aPageIndex)
		{
			int lLeftPageIndex = GetLeftPageIndex(aPageIndex);
			if (lLeftPageIndex != -1)
			{
				return this[lLeftPageIndex];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns -1 for an invalid index or when no partner fits.
		/// </summary>
		public int GetLeftPageIndex(int aPageIndex)
		{
			// pokud vubec existuje odpovídající stránka pro danou stranu zpusoby stejně jako v MB
			// vrací index, pokud neexistuje vrací -1
			if (IsValidIndex(aPageIndex))
			{
				DataPublicationPage lPage = this[aPageIndex];

				// For cover pages the roles are swapped: a right cover is itself the left of its
				// spread, and a left cover pairs with a preceding right page.
				if (lPage.CoverPage)
				{
					if (lPage.IsRightPage())
					{
						return aPageIndex;
					}

					if (lPage.IsLeftPage())
					{
						int lPrevIndex = GetPrevIndex(aPageIndex);

						if (IsValidIndex(lPrevIndex) && this[lPrevIndex].IsRightPage())
						{
							return lPrevIndex;
						}
					}
				}
				else
				{
					// A left inner page is its own spread start. A right inner page pairs with the
					// previous page only if that page is a left inner page, so a right page
					// straight after the covers has no left partner.
					if (lPage.IsLeftPage())
					{
						return aPageIndex;
					}

					if (lPage.IsRightPage())
					{
						int lPrevIndex = GetPrevIndex(aPageIndex);

						if (IsValidIndex(lPrevIndex) && !this[lPrevIndex].CoverPage && this[lPrevIndex].IsLeftPage())
						{
							return lPrevIndex;
						}
					}
				}
			}

			return -1;
		}

		public DataPublicationPage GetRightPage(int aPageIndex)
		{
			int lRightPageIndex = GetRightPageIndex(aPageIndex);
			if (lRightPageIndex != -1)
			{
				return this[lRightPageIndex];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Mirrors GetLeftPageIndex. A left cover is the right end of its spread, and a right cover
		/// pairs with a following left cover. An inner right page is itself, and an inner left page
		/// pairs with a following right page of any kind.
		/// </summary>
		public int GetRightPageIndex(int aPageIndex)
		{
			if (IsValidIndex(aPageIndex))
			{
				DataPublicationPage lPage = this[aPageIndex];

				if (lPage.CoverPage)
				{
					if (lPage.IsLeftPage())
					{
						return aPageIndex;
					}

					if (lPage.IsRightPage())
					{
						int lNextIndex = GetNextIndex(aPageIndex);

						if (IsValidIndex(lNextIndex) && this[lNextIndex].CoverPage && this[lNextIndex].IsLeftPage())
						{
							return lNextIndex;
						}
					}
				}
				else
				{
					if (lPage.IsRightPage())
					{
						return aPageIndex;
					}

					if (lPage.IsLeftPage())
					{
						int lNextIndex = GetNextIndex(aPageIndex);

						if (IsValidIndex(lNextIndex) && this[lNextIndex].IsRightPage())
						{
							return lNextIndex;
						}
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// In catalog publications the current page is first moved to the left page of its spread,
		/// so the step back starts from there. A half-page neighbour is skipped by stepping once
		/// more.
		/// </summary>
		public int GetPrevSelectablePageIndex(int aCurrPageIndex)
		{
			// vraci index strany preferovane pri prechodu na predchazejici stranu
			int lResultIndex = aCurrPageIndex;

			if (DataPublication.GPublication.PublicationType == enPublicationType.Catalog)
			{
				int lLeftPageIndex = GetLeftPageIndex(lResultIndex);

				if (lLeftPageIndex != -1)
				{
					lResultIndex = lLeftPageIndex;
				}
			}

			int lPrevIndex = GetPrevIndex(lResultIndex);

			if (IsValidIndex(lPrevIndex) && (this[lPrevIndex].Suitable == enPageTemplateSuitable.HalfPage))
			{
				lPrevIndex = GetPrevIndex(lPrevIndex);
			}

			return (lPrevIndex);
		}

		/// <summary>
		/// Works like GetPrevSelectablePageIndex in the other direction; in catalogs the step
		/// starts from the spread's right page.
		/// </summary>
		public int GetNextSelectablePageIndex(int aCurrPageIndex)
		{
			// vraci index strany preferovane pri prechodu na nasledujici stranu
			int lResultIndex = aCurrPageIndex;

			if (DataPublication.GPublication.PublicationType == enPublicationType.Catalog)
			{
				int lRightPageIndex = GetRightPageIndex(lResultIndex);

				if (lRightPageIndex != -1)
				{
					lResultIndex = lRightPageIndex;
				}
			}

			int lNextIndex = GetNextIndex(lResultIndex);

			if (IsValidIndex(lNextIndex) && (this[lNextIndex].Suitable == enPageTemplateSuitable.HalfPage))
			{
				lNextIndex = GetNextIndex(lNextIndex);
			}

			return (lNextIndex);
		}
	
		public int GetFirstSelectablePageIndex()
		{
			return (0);
		}


		public int GetLastSelectablePageIndex()
		{
			return (this.Count - 1);
		}

		/// <summary>
		/// Finds the first page whose PageNumber or PageNumber2 equals the number's text, so the
		/// second half of a double page is found too. The match is returned as its spread's left
		/// index when there is one.
		/// </summary>
		public int SelectablePageIndexByNumber(int aPageNumber)
		{
			// vrati index selectable page
			// pokud stranka s danym cislem neexistuje vraci -1
			string lPageNumber = aPageNumber.ToString();

			for (int f = 0; f < this.Count; f++)
			{
				if ((this[f].PageNumber == lPageNumber) ||(this[f].PageNumber2 == lPageNumber))
				{
					int lIndex = GetLeftPageIndex(f);

					if (lIndex != -1)
					{
						return lIndex;
					}
					else
					{
						return f;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Unlike the int overload, this matches by prefix: "1" is found in a page numbered "12",
		/// and the first such page in list order wins.
		/// </summary>
		public int SelectablePageIndexByNumber(string aPageNumber)
		{
			// vrati index selectable page
			// pokud stranka s danym cislem neexistuje vraci -1
			for (int f = 0; f < this.Count; f++)
			{
				if (((this[f].PageNumber != null) && (this[f].PageNumber.IndexOf(aPageNumber) == 0)) || 
					((this[f].PageNumber2 != null) && (this[f].PageNumber2.IndexOf(aPageNumber) == 0)))
				{
					int lIndex = GetLeftPageIndex(f);

					if (lIndex != -1)
					{
						return lIndex;
					}
					else
					{
						return f;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Both outputs are null for an invalid index, and each one is null on its own when that
		/// side of the spread has no page.
		/// </summary>
		public void GetBothPages(int aPageIndex, out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
		{
			aLeftPage = aRightPage = null;

			if (IsValidIndex(aPageIndex))
			{
				aLeftPage = GetLeftPage(aPageIndex);
				aRightPage = GetRightPage(aPageIndex);
			}	
		}

		public void GetBothPages(DataPublicationPage aPublPage, out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
		{
			int lIndex = FindID(aPublPage.ID);

			GetBothPages(lIndex, out aLeftPage, out aRightPage);
		}

		/// <summary>
		/// Throws ApplicationException instead of returning null when no page has the ID.
		/// </summary>
		public DataPublicationPage GetByID_Check(int aID)
		{
			int lIndex = FindID(aID);

			if (lIndex == -1)
			{
				throw (new ApplicationException("GetByID - page not found"));
			}
	
			return(this[lIndex]);
		}

		public void GetImageCountInfo(out int aPicturesCount, out int aLowQualityPicturesCount)
		{
			aPicturesCount = 0;
			aLowQualityPicturesCount = 0;
			foreach (DataPublicationPage aPage in this)
			{
				aPicturesCount += aPage.PictureCount;
				aLowQualityPicturesCount += aPage.LowQualityPictureCount;
			}
		}

		/// <summary>
		/// Copies the staged PositionOrder_NewValue into PositionOrder on each page. The list order
		/// and the page numbers stay as they are until SortByPositionOrder runs.
		/// </summary>
		public void CommitNewValues()
		{
			foreach (DataPublicationPage aPage in this)
			{
				aPage.PositionOrder = aPage.PositionOrder_NewValue;
			}
		}

		/// <summary>
		/// The comparison subtracts the two orders, which gives a negative, zero or positive
		/// result. Page numbers are recomputed afterwards because they are derived from
		/// PositionOrder.
		/// </summary>
		public void SortByPositionOrder()
		{
			this.Sort(delegate(DataPublicationPage lPublPage1, DataPublicationPage lPublPage2)
			{
				return (lPublPage1.PositionOrder - lPublPage2.PositionOrder);
			});

			InitPageNumbers();
		}
		#endregion
	}
	#endregion
}
