/*
 * Describes one theme of a product: its inner design, an optional cover design, and the local and
 * current release numbers of each. ReadThemes loads every theme of a product and ReadTheme loads a
 * single one, both through the "SelectThemes" script with the configured local language ID,
 * filling each object through Read. The thumbnail comes from its own query the first time Picture
 * is read. DesignsInstalled and DesignsActual are computed from the release fields, and
 * CopyRelease lets one theme take over another's release state.
 */
using Zendavio.Common.Data;
namespace Zendavio.Phobo.BusLa
{
    using Zendavio.Common.BusLa;
    using ApplicationConfig = Zendavio.Phobo.Config;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using static DatabaseAccess;

    public class ProductTheme
    {
        private int id;
        private string name;
        private int designID;
        private int? coverDesignID;
        private int resolution;
        /// <summary>
        /// Excluded from undo and serialization; it is filled lazily by LoadThumbnail from picID.
        /// </summary>
        [NoUndo]
        [NonSerialized]
        private Image picture;
        /// <summary>
        /// Null when the picID column is DBNull; LoadThumbnail still passes it as its query
        /// parameter.
        /// </summary>
        private int? picID = null;
        private int currentRelease;
        private int localRelease;
        private int? coverCurrentRelease;
        private int? coverLocalRelease;

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string Name => this.name;

        public int DesignID
        {
            get
            {
                return this.designID;
            }
        }

        public int? CoverDesignID
        {
            get
            {
                return this.coverDesignID;
            }
        }

        public int Resolution
        {
            get
            {
                return this.resolution;
            }
        }

        /// <summary>
        /// Loaded on first read. If the thumbnail query returns no row, picture stays null and
        /// every later read runs the query again.
        /// </summary>
        public Image Picture
        {
            get
            {
                if (this.picture == null)
                {
                    this.LoadThumbnail();
                }
                return this.picture;
            }
        }

        public int CurrentRelease
        {
            get
            {
                return this.currentRelease;
            }
        }

        /// <summary>
        /// Changes only the in-memory value; nothing in this class writes it to the database.
        /// </summary>
        public void UpdateCurrentRelease(int aCurrentRelese)
        {
            this.currentRelease = aCurrentRelese;
        }

        public int LocalRelease
        {
            get
            {
                return this.localRelease;
            }
        }

        public int? CoverCurrentRelease
        {
            get
            {
                return this.coverCurrentRelease;
            }
        }

        public void UpdateCoverCurrentRelease(int aCurrentRelese)
        {
            this.coverCurrentRelease = aCurrentRelese;
        }

        public int? CoverLocalRelease
        {
            get
            {
                return this.coverLocalRelease;
            }
        }

        /// <summary>
        /// A local release of -1 means the design is not installed. For example, with LocalRelease
        /// 5 and a cover design: CoverLocalRelease -1 gives false, while 3 or null gives true.
        /// </summary>
        public bool DesignsInstalled
        {
            get
            {
                if (this.LocalRelease == -1)
                {
                    return false;
                }
                if (this.CoverDesignID.HasValue)
                {
                    int? coverLocalRelease = this.CoverLocalRelease;
                    // The expression is false only when the cover local release has a value and
                    // that value is -1; a null cover release counts as installed.
                    return ((coverLocalRelease.GetValueOrDefault() != -1) || !coverLocalRelease.HasValue);
                }
                return true;
            }
        }

        /// <summary>
        /// True when the inner local and current releases are equal and, if there is a cover
        /// design, the cover pair also matches. Cover releases 3 and 3 match, and null and null
        /// match too, but 3 and null do not.
        /// </summary>
        public bool DesignsActual
        {
            get
            {
                if (this.LocalRelease != this.CurrentRelease)
                {
                    return false;
                }
                if (this.CoverDesignID.HasValue)
                {
                    int? coverLocalRelease = this.CoverLocalRelease;
                    int? coverCurrentRelease = this.CoverCurrentRelease;
                    return ((coverLocalRelease.GetValueOrDefault() == coverCurrentRelease.GetValueOrDefault()) && (coverLocalRelease.HasValue == coverCurrentRelease.HasValue));
                }
                return true;
            }
        }

        public bool Hover { get; set; }

        public bool HoverLink { get; set; }

        /// <summary>
        /// Takes over the release numbers and the cover design ID only; id, name, designID,
        /// resolution and picture keep this theme's values.
        /// </summary>
        public void CopyRelease(ProductTheme aProductThemeSrc)
        {
            this.localRelease = aProductThemeSrc.LocalRelease;
            this.currentRelease = aProductThemeSrc.CurrentRelease;
            this.coverDesignID = aProductThemeSrc.CoverDesignID;
            this.coverLocalRelease = aProductThemeSrc.CoverLocalRelease;
            this.coverCurrentRelease = aProductThemeSrc.CoverCurrentRelease;
        }

        /// <summary>
        /// The columns tested for DBNull become null here. The others go through Convert.ToInt32,
        /// which throws if the database returns DBNull for them.
        /// </summary>
        private void Read(IDataReader aDataReader)
        {
            this.id = Convert.ToInt32(aDataReader["theID"]);
            this.name = Convert.ToString(aDataReader["lorValue"]);
            this.picID = (aDataReader["picID"] == DBNull.Value) ? null : new int?(Convert.ToInt32(aDataReader["picID"]));
            this.designID = Convert.ToInt32(aDataReader["degIDInner"]);
            this.resolution = Convert.ToInt32(aDataReader["degResolution"]);
            this.coverDesignID = (aDataReader["degIDCover"] == DBNull.Value) ? null : new int?(Convert.ToInt32(aDataReader["degIDCover"]));
            this.localRelease = Convert.ToInt32(aDataReader["relIDLocal"]);
            this.currentRelease = Convert.ToInt32(aDataReader["relIDWWW"]);
            this.coverLocalRelease = (aDataReader["relIDLocalCover"] == DBNull.Value) ? null : new int?(Convert.ToInt32(aDataReader["relIDLocalCover"]));
            this.coverCurrentRelease = (aDataReader["relIDWWWCover"] == DBNull.Value) ? null : new int?(Convert.ToInt32(aDataReader["relIDWWWCover"]));
        }

        /// <summary>
        /// Reads the reader's current row and does not advance the reader.
        /// </summary>
        public static ProductTheme Load(IDataReader aDataReader)
        {
            ProductTheme lTheme = new ProductTheme();
            lTheme.Read(aDataReader);
            return lTheme;
        }

        /// <summary>
        /// Only the first row is used; when there is none, picture is left unchanged.
        /// </summary>
        private void LoadThumbnail()
        {
            DBClient.AssignQueryCommandText("SelectThemeThumbnailByPicID");
            DBClient.Query.Parameters.Add("picID", this.picID);
            DBClient.Query.Execute(delegate {
                using (IDataReader reader = DBClient.Query.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        using (MemoryStream stream = new MemoryStream((byte[])reader["thuThumb"]))
                        using (Image image = Image.FromStream(stream))
                        {
                            // Copying into a new Bitmap gives an image that no longer depends on
                            // the stream, which GDI+ otherwise needs open for the image's
                            // lifetime. This allows both the stream and the temporary image to be
                            // disposed here.
                            this.picture = new Bitmap(image);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns null when the query finds no row; otherwise it builds the theme from the first
        /// row only.
        /// </summary>
        public static ProductTheme ReadTheme(int aProID, int aTheID)
        {
            ProductTheme lTheme = null;
            int local_lngID = ApplicationConfig.Read_Local_lngID();
            // The theme ID is formatted into a condition string that is passed as an argument to
            // the "SelectThemes" command text, while the product and language go in as parameters.
            string lTheme_condition = DBClient.ScriptList.GetFormatted("Select theme condition", aTheID);
            DBClient.AssignQueryCommandText("SelectThemes", new object[] { lTheme_condition });
            DBClient.Query.Parameters.Add("proID", aProID);
            DBClient.Query.Parameters.Add("lngID", local_lngID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    if (local_reader.Read())
                    {
                        lTheme= new ProductTheme();
                        lTheme.Read(local_reader);
                    }
                }
            });

            return lTheme;
        }

        /// <summary>
        /// Passes an empty string where ReadTheme passes its formatted theme condition, and
        /// collects every row returned. If there are no rows, the result is an empty list, never
        /// null.
        /// </summary>
        public static List<ProductTheme> ReadThemes(int aProID)
        {
            List<ProductTheme> lInstance = new List<ProductTheme>();
            int local_lngID = ApplicationConfig.Read_Local_lngID();
            DBClient.AssignQueryCommandText("SelectThemes", new object[] { "" });
            DBClient.Query.Parameters.Add("proID", aProID);
            DBClient.Query.Parameters.Add("lngID", local_lngID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    while (local_reader.Read())
                    {
                        ProductTheme local_theme=new ProductTheme();
                        local_theme.Read(local_reader);
                        lInstance.Add(local_theme);
                    }
                }
            });
            return lInstance;
        }

        /// <summary>
        /// Returns -1 for a null ID or when no theme matches, otherwise the first matching
        /// position. For example, ID 12 in themes with IDs [10, 12] gives 1.
        /// </summary>
        public static int GetIndex(int? aID, List<ProductTheme> aThemes)
        {
            if (! aID.HasValue)
            {
                return -1;
            }
            
            for (int i = 0; i < aThemes.Count; i++)
            {
                if (aThemes[i].ID == aID.Value)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
