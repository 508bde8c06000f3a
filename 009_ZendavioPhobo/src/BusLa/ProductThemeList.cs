/*
 * Loads the themes of one product through the SelectThemes query on the shared
 * DatabaseAccess.DBClient, using the system language, and finds a theme by ID. Load sets the
 * command text first, then adds the product and language parameters, then reads rows inside the
 * client's Execute callback, building each ProductTheme from the current row. It can keep only
 * themes whose local release equals the current release.
 */
using System;
using System.Data;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.BusLa;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Module;

namespace Zendavio.Phobo.BusLa
{
    [Serializable()]
    public class ProductThemeList : BusinessObjectList<ProductThemeList, ProductTheme>
    {
        public static void Initialize()
        {
        }

        public ProductTheme GetByID(int? aID)
        {
            // A null ID returns null at once; otherwise the first theme with a matching ID wins,
            // so a duplicate ID resolves to the earliest one in list order.
            if (aID == null)
            {
                return null;
            }

            foreach (ProductTheme lItem in this)
            {
                if (lItem.ID == aID & aID != null)
                {
                    return lItem;
                }
            }

            return null;
        }

        public static ProductThemeList Load(int aProductID)
        {
            return Load(aProductID, false);
        }

        public static ProductThemeList Load(int aProductID, bool aDownloadedOnly)
        {
            ProductThemeList lInstance = new ProductThemeList();
            DatabaseAccess.DBClient.AssignQueryCommandText("SelectThemes", new object[] { "" });
            DatabaseAccess.DBClient.Query.Parameters.Add("proID", aProductID);
            DatabaseAccess.DBClient.Query.Parameters.Add("lngID", Convert.ToInt32(enLanguageID.lngidSystem));

            DatabaseAccess.DBClient.Query.Execute(delegate()
                {
                    using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                    {
                        while (lReader.Read())
                        {
                            var lTheme = ProductTheme.Load(lReader);

                            // With aDownloadedOnly false every row is added; with true, a theme
                            // whose LocalRelease differs from CurrentRelease is skipped.
                            if (!aDownloadedOnly || lTheme.LocalRelease == lTheme.CurrentRelease)
                            {
                                lInstance.Add(lTheme);
                            }
                        }
                    }
                });

            return lInstance;
        }
    }
}
