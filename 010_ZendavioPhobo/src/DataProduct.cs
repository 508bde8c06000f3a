/*
 * Loads the wizard's products and each product's page-count variants from the database. The name,
 * description, note and thumbnail come from the product row. The price is looked up later from
 * WebAccessThread.ProductPrices and kept in a field once it has been resolved. DataProductVariants
 * reloads its rows for a product ID and finds a variant's index by its ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Zendavio.Phobo.Wizard;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    class DataProduct : WizDataCommonObject
    {
        private string description;
        private string note;
        private string price;

        [Browsable(false)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [Browsable(false)]
        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        [Browsable(false)]
        public string Price
        {
            // Returns the cached price once it is set. While the price table is still null nothing
            // is cached, so later reads try again; the text says prices are downloading unless the
            // thread is offline.
            get
            {
                if (price != null)
                    return price;

                if (WebAccessThread.ProductPrices == null)
                {
                    if (WebAccessThread.State != WebAccessThread.ThreadState.Offline)
                        return Resources.Page2Products_DownloadingPrices;
                    return Resources.Page2Products_PriceNotAvailable;
                }

                // The filter text, such as "proID=7", selects this product's rows from the
                // downloaded table.
                DataRow[] lRows = WebAccessThread.ProductPrices.Select(String.Format("proID={0}", ID));
                if (lRows.Length == 0)
                {
                    price = Resources.Page2Products_PriceUnknown;
                    return price;
                }

                // Several rows give a "from" text before the first row's price. A single row with
                // 1234.5 formats as "1,234.50" followed by the currency short name under an
                // English culture.
                if (lRows.Length > 1)
                    price = String.Format("{0} {1:N} {2}", Resources.Page2Products_PriceFrom, lRows[0]["pswPrice"], lRows[0]["crcShortName"]);
                else
                    price = String.Format("{0:N} {1}", lRows[0]["pswPrice"], lRows[0]["crcShortName"]);
                return price;
            }
        }
    }

    class DataProducts : WizDataCommonList<DataProduct>
    {
        protected override void InitQueryAndExecute(int aInitializeID, System.Data.DataTable aTableResult)
        {
            DataCommon.DBClient.AssignQueryCommandText("SelectProducts");
            // The initialize ID is used as the product's publication type.
            DataCommon.DBClient.Query.Parameters.Add("proPublicationType", aInitializeID);
            DataCommon.DBClient.Query.Parameters.Add("lngID", -1);
            DataCommon.DBClient.Query.ExecuteDataTable(aTableResult);
        }

        protected override bool FillDataFromTableRow(DataProduct aData, DataRow aRow)
        {
            aData.ID = Convert.ToInt32(aRow["proID"]);
            aData.Name = aRow["ProductName"].ToString().Trim();
            aData.Description = aRow["ProductDescription"].ToString().Trim();
            aData.Note = aRow["proNote"].ToString().Trim();
            aData.Picture = DataCommon.GetImageThumb(aRow["picID"], InitializePictureForce);

            return true;
        }
    }

    public class DataProductVariant
    {
        public int PvaID;
        public int PvaPageCount;

        /// <summary>
        /// Controls that show items through ToString display the page count.
        /// </summary>
        public override string ToString()
        {
            return PvaPageCount.ToString();
        }

        public void ReadFromReader(IDataReader aReader)
        {
            PvaID = Convert.ToInt32(aReader["pvaID"]);
            PvaPageCount = Convert.ToInt32(aReader["pvaPageCount"]);
        }
    }

    public class DataProductVariants : List<DataProductVariant>
    {
        /// <summary>
        /// Clears the list first, so it holds only the variants of aProID; if the query returns no
        /// rows, the list stays empty.
        /// </summary>
        public void ReRead(int aProID)
        {
            Clear();
            DataCommon.DBClient.AssignQueryCommandText("Select ProductVariant");
            DataCommon.DBClient.Query.Parameters.Add("proID", aProID);
            DataCommon.DBClient.Query.Execute(delegate()
            {
                using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
                {
                    while (lReader.Read())
                    {
                        DataProductVariant lVariant = new DataProductVariant();
                        lVariant.ReadFromReader(lReader);
                        Add(lVariant);
                    }
                }
            });
        }

        /// <summary>
        /// Returns -1 when no variant has the given ID.
        /// </summary>
        public int GetIndexByID(int aPvaID)
        {
            return FindIndex(delegate(DataProductVariant aProductVariant)
            {
                return aProductVariant.PvaID == aPvaID;
            });
        }
    }


}
