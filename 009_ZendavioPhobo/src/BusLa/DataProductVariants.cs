/*
 * Holds the page-count variants of one product. ReRead replaces the list's contents with one
 * DataProductVariant for each row that the "Select ProductVariant" query returns for a product ID.
 * Each variant is filled from that row's pvaID and pvaPageCount columns, and the two lookups then
 * give a variant's position in the list by ID or by page count.
 */
namespace Zendavio.Phobo.BusLa
{
    using static DatabaseAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class DataProductVariant
    {
        public int PvaID;
        public int PvaPageCount;

        /// <summary>
        /// Shows the variant as its page count alone, so a variant with PvaPageCount 24 displays as
        /// "24" wherever the list is bound for display.
        /// </summary>
        public override string ToString()
        {
            return this.PvaPageCount.ToString();
        }

        /// <summary>
        /// The reader must already be positioned on a row; Convert.ToInt32 throws on DBNull, so
        /// both columns have to hold values.
        /// </summary>
        public void ReadFromReader(IDataReader aReader)
        {
            this.PvaID = Convert.ToInt32(aReader["pvaID"]);
            this.PvaPageCount = Convert.ToInt32(aReader["pvaPageCount"]);
        }
    }

    public class DataProductVariants:List<DataProductVariant>
    {
        public void ReRead(int aProID)
        {
            // Clearing first makes each call replace the earlier contents instead of appending to
            // them.
            this.Clear();

            DBClient.AssignQueryCommandText("Select ProductVariant");
            DBClient.Query.Parameters.Add("proID", aProID);
            DBClient.Query.Execute(delegate {
                using (IDataReader reader = DBClient.Query.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataProductVariant lProVariant = new DataProductVariant();
                        lProVariant.ReadFromReader(reader);
                        this.Add(lProVariant);
                    }
                }
            });
        }

        /// <summary>
        /// FindIndex gives the first match, or -1 when no variant has that ID.
        /// </summary>
        public int GetIndexByID(int aPvaID)
        {
            return this.FindIndex(delegate(DataProductVariant aProductVariant)
            {
                return aProductVariant.PvaID == aPvaID;
            });
        }

        /// <summary>
        /// If several variants share a page count, the lowest index wins; the result is -1 when
        /// none matches.
        /// </summary>
        public int GetIndexByPageCount(int aPvaPageCount)
        {
            return this.FindIndex(delegate(DataProductVariant aProductVariant)
            {
                return aProductVariant.PvaPageCount == aPvaPageCount;
            });
        }
    }
}
