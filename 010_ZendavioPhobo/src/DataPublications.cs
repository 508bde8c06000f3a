/*
 * Loads the lists used by the publication wizard: existing publications, publication types with
 * their resource names and pictures, the themes of a product, and the pictures of a theme. Most of
 * these lists fill a DataTable through a named query and map each row to an item in
 * FillDataFromTableRow. DataThemes works differently: InitWithProduct reads the product's variants
 * and themes with readers, matches each theme to a variant by page count, and drops themes that do
 * not fit or that repeat. The loaded product ID is kept, so a repeated call for the same product
 * does nothing.
 */
namespace Zendavio.Phobo
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Data;
	using System.Data.SqlClient;

	using Zendavio.Common;
	using Zendavio.Common.Data;
	using Zendavio.SQL.Calroren;
	using Zendavio.SQL.Module;
	using Zendavio.Phobo.Wizard;
	using Zendavio.Phobo.Customization;
	using Zendavio.Phobo.Properties;

	#region Data list of publications
	// this list is used only for Wizard and list of publications in WizCreatingPublication2
	class DataPublicationItem : WizDataCommonObject
	{
		private string productName;
		[Browsable(false)]
		public string ProductName
		{
			get{ return productName; }
			set{ productName = value; }
		}

		private DateTime createdTime;
		[Browsable(false)]
		public DateTime CreatedTime
		{
			get{ return createdTime; }
			set{ createdTime = value; }
		}

		private enPublicationState currState;
		[Browsable(false)]
		public enPublicationState CurrentState
		{
			get{ return currState; }
			set{ currState = value; }
		}

		[Browsable(false)]
		public string CurrentStateStr
		{
			get 
			{
				// The display text is looked up in resources from the current state value, so it
				// changes whenever CurrentState changes.
				return (ModuleResources.ResourceString(currState));
			}			
		}
	}

	class DataPublications : WizDataCommonList<DataPublicationItem>
	{
		#region protected methods
		protected override void  InitQueryAndExecute(int aInitializeID, DataTable aTableResult)
		{
			// musí být analogicky k SelectPublication v ZendavioSQLPhobo.sql
			DataCommon.DBClient.AssignQueryCommandText("SelectPublications");
			DataCommon.DBClient.Query.Parameters.Add("lngID", -1);

			DataCommon.DBClient.Query.ExecuteDataTable(aTableResult);
		}

		protected override bool FillDataFromTableRow(DataPublicationItem aPublication, DataRow aRow)
		{
            aPublication.ID = Convert.ToInt32(aRow["pubID"]);
			aPublication.Name = aRow["pubName"].ToString().Trim();
            aPublication.ProductName = aRow["ProductName"].ToString().Trim();
            aPublication.CreatedTime = Convert.ToDateTime(aRow["pubCreated"]);
            // Enum.ToObject turns the raw state column into the enum without checking that the
            // value is defined.
            aPublication.CurrentState = (enPublicationState)Enum.ToObject(typeof(enPublicationState), aRow["pubState"]);

			return(true);
		}
		#endregion

		#region public methods
		/// <summary>
		/// A name is valid when it is not empty and no longer than the size of the "pubName"
		/// database field. A null name throws NullReferenceException.
		/// </summary>
		public static bool IsValidPublicationName(string aPublName)
		{
			return ((aPublName.Length > 0) &&
				(aPublName.Length <= DataCommon.DBClient.Connection.DatabaseDescription["pubName"].FieldSize));
		}
		#endregion
	}
	#endregion

	#region Data list of publications
	class DataPublicationType : WizDataCommonObject
	{
		private string description;
		public string Description
		{
			get{ return description; }
			set{ description = value; }
		}

		private enPublicationType publicationType;
		[Browsable(false)]
		public enPublicationType PublType
		{
			get{ return publicationType; }
			set{ publicationType = value; }
		}
	}

	class DataPublicationTypeList : WizDataCommonList<DataPublicationType>
	{
		#region protected methods
		protected override void InitQueryAndExecute(int aInitializeID, DataTable aTableResult)
		{
			DataCommon.DBClient.AssignQueryCommandText("SelectPublicationTypes");

			DataCommon.DBClient.Query.ExecuteDataTable(aTableResult);
		}

        protected override bool FillDataFromTableRow(DataPublicationType aData, DataRow aRow)
		{
			// The type ID is the numeric value of the publication type, and the name is taken from
			// resources for that type.
			aData.ID = Convert.ToInt32(aRow["proPublicationType"]);
			aData.PublType = (enPublicationType)aData.ID;
            aData.Name = ModuleResources.ResourceString(aData.PublType);
			
			// The picture resource name uses the type number padded to two digits, so type 3 gives
			// "PublicationType03". If no such resource exists, ResourceManager returns null and
			// Picture is set to null.
			string lImageName = "PublicationType" + ((int)aData.PublType).ToString("00");
			aData.Picture = (Image)Resources.ResourceManager.GetObject(lImageName, Resources.Culture);
			
			return (true);
		}
		#endregion
	
		#region public methods
		/// <summary>
		/// Linear search that returns the list index of the first entry of the given type, or -1.
		/// </summary>
		public int FindType(enPublicationType aType)
		{
			for (int f = 0; f < this.Count; f++)
			{
				if (this[f].PublType == aType)
				{
					return (f);
				}
			}

			return (-1);
		}
		#endregion
	}
	#endregion

	#region Class DataThemes
	class DataTheme : WizDataCommonObject 
	{
		public int DegIDInner;
		public int? DegIDCover;
		public int PageCount;
		public int Resolution;
		public enPublicationType PublicationType;
		/// <summary>
		/// Working flags used only while InitWithProduct filters the loaded themes.
		/// </summary>
		public bool TestedFlag;
		public bool ToRemoveFlag;
		/// <summary>
		/// Set only by TestTemplate, when the theme's PageCount matches a product variant.
		/// </summary>
		public int? ProductVariant = null;
	}

	class DataThemes : WizDataCommonList<DataTheme>
	{

		#region protected methods
		/// <summary>
		/// Returns false without touching the list when this product is already loaded; otherwise
		/// it reloads the list and returns true. usedID is set only at the end, so an exception
		/// while loading leaves the earlier ID in place with the list already cleared.
		/// </summary>
		public bool  InitWithProduct(int aProductID)
		{
			if (usedID == aProductID)
			{
				return (false);
			}

			Clear();

			// nacteni variant daneho produktu
			ProductVariantInfo[] lProductVariants = new ProductVariantInfo[0];
			// Variants are read first because TestTemplate needs them for matching. The array
			// grows by one element per row.
			DataCommon.DBClient.AssignQueryCommandText("SelectProductVariants");
			DataCommon.DBClient.Query.Parameters.Add("proID", aProductID);
			DataCommon.DBClient.Query.Execute(delegate()
				{
					using(IDataReader reader = DataCommon.DBClient.Query.ExecuteReader())
					{
						while (reader.Read()) 
						{
							Array.Resize(ref lProductVariants, lProductVariants.Length + 1);
							lProductVariants[lProductVariants.Length - 1] = new ProductVariantInfo(
								Convert.ToInt32(reader["pvaID"]),
								Convert.ToInt32(reader["pvaPageCount"]));
						}
					}
				});

			DataCommon.DBClient.AssignQueryCommandText("SelectThemes");
			DataCommon.DBClient.Query.Parameters.Add("lngID", -1);
			DataCommon.DBClient.Query.Parameters.Add("proID", aProductID);
			DataCommon.DBClient.Query.Execute(delegate()
				{
					using (IDataReader reader = DataCommon.DBClient.Query.ExecuteReader())
					{
						while (reader.Read()) 
						{
							DataTheme lData = new DataTheme();
							FillDataFromDataReader(lData, reader);
							Add(lData);
						}
					}
				});

			// Each theme ID is tested once: TestTemplate marks every row with the same ID as
			// tested, so later copies are skipped here.
			for (int f = 0; f < Count; f++)
			{
				if (!this[f].TestedFlag)
				{
					TestTemplate(f, lProductVariants, aProductID);
				}
			}

			// Marks later duplicates of a kept theme ID for removal. The flag is combined, so a
			// flag set by TestTemplate is kept.
			for (int f = 0; f < Count; f++)
			{
				if (!this[f].ToRemoveFlag)
				{
					for (int g = f + 1; g < Count; g++)
					{
						this[g].ToRemoveFlag |= (this[f].ID == this[g].ID);
					}
				}
			}

			// Removal runs from the end so that removing an item does not shift the indices still
			// to be visited.
			for (int f = Count - 1; f >= 0; --f)
			{
				if (this[f].ToRemoveFlag)
				{
					RemoveAt(f);
				}
			}

			usedID = aProductID;

			return (true);
		}

		private struct ProductVariantInfo
		{
			public int PvaID;
			public int PvaPageCount;

			public ProductVariantInfo(int aPvaID, int aPvaPageCount)
			{
				PvaID = aPvaID;
				PvaPageCount = aPvaPageCount;
			}
		}

		/// <summary>
		/// Checks every row that shares the theme ID at aIndex and returns false if any of them was
		/// flagged.
		/// </summary>
		private bool TestTemplate(int aIndex, ProductVariantInfo[] aProductVariants, int aProID)
		{
			bool lResult = true;

			this[aIndex].TestedFlag = true;

			// Without variants, a theme ID that appears more than once is dropped entirely: every
			// copy, the first included, is flagged, so IDs 7, 7, 9 keep only 9. This branch
			// returns early, so it writes no log line.
			if (aProductVariants.Length == 0)
			{
				// produkty bez promennych stanovanku
				// --------------------------------------
				for (int f = aIndex + 1; f < Count; f++)
				{
					if (this[f].ID == this[aIndex].ID)
					{
						this[f].TestedFlag = true;
						this[f].ToRemoveFlag = true;
						lResult = false;
					}
				}

				if (!lResult)
				{
					this[aIndex].ToRemoveFlag = true;
				}

				return (lResult);
			}
			else
			{
				// produkty s promennyma stankanama
				// --------------------------------
				for (int f = aIndex; f < Count; f++)
				{
					// With variants, each row of the ID takes the ID of the first variant with the
					// same page count, and a row with no match is flagged. Example: variants of 24
					// and 48 pages and rows of theme 7 with 24 and 36 pages keep the 24-page row
					// and drop the 36-page row. If both rows matched, the duplicate pass in
					// InitWithProduct would still keep only the first.
					if (this[f].ID == this[aIndex].ID)
					{
						this[f].TestedFlag = true;

						bool lVariantFound = false;

						for (int g = 0; g < aProductVariants.Length; g++)
						{
							if (this[f].PageCount == aProductVariants[g].PvaPageCount)
							{
								lVariantFound = true;
								this[f].ProductVariant = aProductVariants[g].PvaID;
								break;
							}
						}

						if (!lVariantFound)
						{
							this[f].ToRemoveFlag = true;

							lResult = false;
						}
					}
				}
			}

			if (!lResult)
			{
				ApplicationLog.Log(string.Format("Incosistent product variants found (proID =  {0})", aProID));
			}

			return (lResult);
		}

		protected override bool FillDataFromDataReader(DataTheme aTheme, IDataReader aRow)
		{
			aTheme.ID = Convert.ToInt32(aRow["theID"]);
			aTheme.Name = aRow["lorValue"].ToString().Trim();
			// The thumbnail is built from the row's picture ID, with InitializePictureForce passed
			// through.
			aTheme.Picture = DataCommon.GetImageThumb(aRow["picID"], InitializePictureForce);
			aTheme.DegIDInner = Convert.ToInt32(aRow["degIDInner"]);
			// The cover design ID may be missing, so it is read as a nullable value.
			aTheme.DegIDCover = ConvertUtils.DBObjectToInt32Nullable(aRow["degIDCover"]);
			aTheme.PageCount = Convert.ToInt32(aRow["layPageCount"]);
			aTheme.Resolution = Convert.ToInt32(aRow["degResolution"]);
			aTheme.PublicationType = (enPublicationType)Convert.ToInt32(aRow["degPublicationType"]);

			return(true);
		}
		#endregion

	}
	#endregion

	#region Theme pictures used in creating wizard
	class DataThemePictures : WizDataCommonList<WizDataCommonObject>
	{
		/// <summary>
		/// Loads the pictures of one theme; each row becomes a plain item with only its ID and
		/// thumbnail set.
		/// </summary>
		protected override void InitQueryAndExecute(int aThemeID, DataTable aTableResult)
		{
			DataCommon.DBClient.AssignQueryCommandText("SelectThemePictures");

			DataCommon.DBClient.Query.Parameters.Add("theID", aThemeID);

			DataCommon.DBClient.Query.ExecuteDataTable(aTableResult);
		}

		protected override bool FillDataFromTableRow(WizDataCommonObject aThemePicture, DataRow aRow)
		{
			aThemePicture.ID = Convert.ToInt32(aRow["tpiID"]);
			aThemePicture.Picture = DataCommon.GetImageThumb(aRow["picID"], InitializePictureForce);
			
			return (true);
		}
	}
	#endregion
}
