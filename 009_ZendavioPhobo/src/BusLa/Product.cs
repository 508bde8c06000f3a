/*
 * Holds one product row as a read-only business object: Load copies the reader's columns into a
 * new instance and marks it as not new. The thumbnail is not read with the row. The Picture getter
 * fetches it by picID on first use, and Dispose releases it, so a later access loads it again.
 * GetCheapestVariantID runs a separate scalar query on the shared database client.
 */
using System;
using Zendavio.SQL.Calroren;
using Zendavio.Common.BusLa;
using System.Data;
using System.Drawing;
using System.IO;
using Zendavio.Common.Data;
using System.Windows.Controls;
using Zendavio.Common;
using System.Windows;


namespace Zendavio.Phobo.BusLa
{
    [Serializable]
    public class Product: BusinessObject<Product>, IDisposable
    {
        #region fields

        private int id;
        private enProductState state;
        private string name;
        private string description;
        private string note;
        /// <summary>
        /// Null when the row has no picture; LoadThumbnail still sends it as the query parameter.
        /// </summary>
        private int? picID = null;
        /// <summary>
        /// The lazily filled thumbnail is excluded from serialization and from undo tracking, so a
        /// deserialized copy starts without an image and fetches it on access.
        /// </summary>
        [NonSerialized]
        [NoUndo]
        private System.Drawing.Image picture;
        private enProductKind kind;
        private enCoverType fCoverType;
        private enSizeType fSizeType;

        #endregion

        #region constructors

        /// <summary>
        /// Marked ReadOnly from construction; every property here has only a getter, and the fields
        /// are set only by Load.
        /// </summary>
        public Product()
            : base()
        {
            ReadOnly = true;
        }

        #endregion


        #region properties

        public int ID
        {
            get
            {
                return id;
            }
        }

        public enProductState State
        {
            get
            {
                return state;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public string Note
        {
            get
            {
                return note;
            }
        }

        /// <summary>
        /// Each access with no image loaded queries again, so a product with no thumbnail row hits
        /// the database every time.
        /// </summary>
        public System.Drawing.Image Picture
        {
            get
            {
                if (picture == null)
                    LoadThumbnail();

                return picture;
            }
        }

        public enProductKind Kind
        {
            get
            {
                return kind;
            }
        }

        public enCoverType CoverType
        {
            get
            {
                return fCoverType;
            }
        }

        public enSizeType SizeType
        {
            get
            {
                return fSizeType;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clearing the field after disposing lets the Picture getter reload the image instead of
        /// returning a disposed one.
        /// </summary>
        public void Dispose()
        {
            if (picture != null)
            {
                picture.Dispose();
                picture = null;
            }
        }

        #endregion

        #region methods

        #region I/O

        /// <summary>
        /// Reads the reader's current row. A DBNull picID becomes null; all the other columns are
        /// converted directly.
        /// </summary>
        public static Product Load(IDataReader aDataReader)
        {
            Product lTmpRec = new Product();

            lTmpRec.id = Convert.ToInt32(aDataReader["proID"]);
            lTmpRec.state = (enProductState)Convert.ToInt32(aDataReader["proState"]);
            lTmpRec.name = Convert.ToString(aDataReader["ProductName"]);
            lTmpRec.description = Convert.ToString(aDataReader["ProductDescription"]);
            lTmpRec.note = Convert.ToString(aDataReader["proNote"]);
            lTmpRec.picID = (aDataReader["picID"] != DBNull.Value)
                ? Convert.ToInt32(aDataReader["picID"]) : (int?)null;

            lTmpRec.kind = (enProductKind)Convert.ToInt32(aDataReader["proKind"]);
            lTmpRec.fCoverType = (enCoverType)Convert.ToInt32(aDataReader["proCoverType"]);
            lTmpRec.fSizeType = (enSizeType)Convert.ToInt32(aDataReader["proSizeType"]);

            // Marks the instance as an existing record rather than a new one.
            lTmpRec.isNew = false;

            return lTmpRec;
        }

        /// <summary>
        /// A DBNull scalar means no variant row, and gives null.
        /// </summary>
        public int? GetCheapestVariantID()
        {
            
            DatabaseAccess.DBClient.AssignQueryCommandText("SelectCheapestProductVariant");
            DatabaseAccess.DBClient.Query.Parameters.Add("proID", id);
            object lValue = DatabaseAccess.DBClient.Query.ExecuteScalar();
            if (lValue != DBNull.Value)
                return Convert.ToInt32(lValue);

            return null;
            
        }

        /// <summary>
        /// Only the first returned row is used; when none comes back, picture stays null.
        /// </summary>
        private void LoadThumbnail()
        {
            DatabaseAccess.DBClient.AssignQueryCommandText("SelectProductThumbnailByPicID");
            DatabaseAccess.DBClient.Query.Parameters.Add("picID", picID);

            DatabaseAccess.DBClient.Query.Execute(() =>
            {
                using (IDataReader di = DatabaseAccess.DBClient.Query.ExecuteReader())
                {
                    if (di.Read())
                    {
                        byte[] lThumb = (byte[])di["thuThumb"];
                        // The stream stays open for the image's life, as System.Drawing
                        // expects.
                        MemoryStream lThumbStream = new MemoryStream(lThumb);
                        picture = System.Drawing.Image.FromStream(lThumbStream);
                    }
                }
            }
            );

        }

        #endregion

        #endregion
    }
}
