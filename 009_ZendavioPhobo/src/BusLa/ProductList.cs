/*
 * Keeps one process-wide product list, loaded by Initialize for the station's local language, and
 * exposes two views over it: every product, and only those in the Visible state. GetByID and
 * GetByParams search whichever view they are given, so that view's filter decides what can be
 * found.
 */
using System.Data;
using Zendavio.SQL.Calroren;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using System;

using System.Windows.Controls;

using Zendavio.Controls;
using Zendavio.Common;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;


namespace Zendavio.Phobo.BusLa
{
    [Serializable]
    public class ProductList : BusinessObjectList<ProductList, Product>
    {
        #region fields

        /// <summary>
        /// The list behind both views; it and the views stay null until Initialize runs.
        /// </summary>
        static ProductList GProductList;
        public static BindableListCollectionView AllProducts;
        public static BindableListCollectionView EnabledProducts;

        #endregion

        #region methods


        #region AllProducts

        public static void Initialize()
        {
            // Calling it again loads a new list and replaces both views, so views held elsewhere
            // keep pointing at the old list.
            GProductList = ProductList.Load();

            AllProducts = new BindableListCollectionView(GProductList);
            EnabledProducts = new BindableListCollectionView(GProductList);
            EnabledProducts.Filter = IsEnabled;
        }

        /// <summary>
        /// Filter for EnabledProducts: only Visible products pass.
        /// </summary>
        private static bool IsEnabled(object aProduct)
        {
            return (aProduct as Product).State == enProductState.Visible;
        }
       


        #region GetByID/Params

        /// <summary>
        /// A null id gives null. The linear scan goes through the given view, so a hidden product
        /// is not found through EnabledProducts.
        /// </summary>
        public static Product GetByID(int? aID, BindableListCollectionView aCollectionView)
        {
            if (!aID.HasValue)
                return null;

            for (int i = 0; i < aCollectionView.Count; i++)
            {
                Product lTmp = (Product)aCollectionView.GetItemAt(i);
                if (aID == lTmp.ID)
                    return lTmp;
            }

            return null;
        }

        /// <summary>
        /// Returns the first product in view order whose cover and size both match, or null.
        /// </summary>
        public static Product GetByParams(enCoverType aCoverType, enSizeType aSizeType, BindableListCollectionView aCollectionView)
        {

            for (int i = 0; i < aCollectionView.Count; i++)
            {
                Product lTmp = (Product)aCollectionView.GetItemAt(i);
                if (lTmp.CoverType == aCoverType && lTmp.SizeType == aSizeType)
                    return lTmp;
            }

            return null;
        }

        #endregion

        #endregion

        #region O_Load

        /// <summary>
        /// The base load runs first, then rows for normal publications in the configured local
        /// language are appended one Product per row.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();

            int lCurrentStationPublicationLanuageID = ApplicationConfig.Read_Local_lngID();
            DatabaseAccess.DBClient.AssignQueryCommandText("SelectProducts");
            DatabaseAccess.DBClient.Query.Parameters.Add("proPublicationType", enPublicationType.Normal);
            DatabaseAccess.DBClient.Query.Parameters.Add("lngID", lCurrentStationPublicationLanuageID);

            DatabaseAccess.DBClient.Query.Execute(() =>
                {
                    using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                    {
                        while (lReader.Read())
                        {
                            Add(Product.Load(lReader));
                        }
                    }
                });
        }

        #endregion

        #endregion
    }
}
