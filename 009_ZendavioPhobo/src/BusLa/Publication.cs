/*
 * Business objects for publications. Publication holds one publication's row data and loads its
 * album pictures and thumbnails on demand. PublicationList loads every publication for the
 * configured local language and exposes a view of them sorted by name. Small helper classes store
 * a publication's XPS files, keep its list of unplaced texts, and pair a design ID with a release
 * ID. Each database step goes through DBClient: the command text is assigned first, then
 * parameters are added, and any reader is consumed inside the delegate passed to Query.Execute.
 * GPublicationList stays null until PublicationList.Initialize has run.
 */
using Zendavio.Common.Data;
namespace Zendavio.Phobo.BusLa
{
    using Zendavio.Common;
    using Zendavio.Common.BusLa;
    using Zendavio.Common.WPF;
    using ApplicationConfig = Zendavio.Phobo.Config;
    using Zendavio.SQL.Calroren;
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Media.Imaging;
    using static DatabaseAccess;

    [Serializable]
    public class Publication : BusinessObject<Publication>
    {
        /// <summary>
        /// Declared volatile; besides Read, both GetNewID and ChangeID can replace it after
        /// loading.
        /// </summary>
        private volatile int id;
        private string name;
        private DateTime dateCreated;
        private int? proID = null;
        private int? pvaID = null;
        private int? theID = null;
        private enPublicationState fState;
        [NonSerialized, NoUndo]
        private AlbumPictureList albumPictures;
        public bool Hover;
        public bool ImagesChecked;
        [NonSerialized, NoUndo]
        private Image thumbnail;
        [NonSerialized, NoUndo]
        // A BitmapSource; the field is an object so that the publication loads where WPF does not.
        private object fThumbnailWPF;
        /// <summary>
        /// Set once a thumbnail load has been attempted, so ThumbnailWPF does not query again when
        /// the publication has no thumbnail row; InvalidateThumbnail clears it.
        /// </summary>
        private bool thumbnailReaded = false;

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Null is stored as an empty string, and change notification is raised only when
                // the value actually differs.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (value != this.name)
                {
                    this.name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        public DateTime DateCreated
        {
            get
            {
                return this.dateCreated;
            }
        }

        public enPublicationState State
        {
            get
            {
                return this.fState;
            }
            set
            {
                // Unlike Name, this raises the change notification even when the state is
                // unchanged.
                this.fState = value;
                base.OnPropertyChanged("State");
            }
        }

        public override bool ReadOnly
        {
            get
            {
                // Every state other than Opened makes the publication read-only.
                return (this.State != enPublicationState.Opened);
            }
        }

        public AlbumPictureList AlbumPictures
        {
            get
            {
                if (this.albumPictures == null)
                {
                    // The wait cursor is shown during the load, and the finally block restores the
                    // default cursor even if the load throws.
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        this.albumPictures = AlbumPictureList.Load(this.id);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
                return this.albumPictures;
            }
        }

        public int? ProID
        {
            get
            {
                return this.proID;
            }
            set
            {
                this.proID = value;
            }
        }

        public Product Product
        {
            get
            {
                // Looked up in ProductList.AllProducts on every read, with no caching; ProductName
                // returns null when no product matches.
                return ProductList.GetByID(this.proID, ProductList.AllProducts);
            }
        }

        public string ProductName
        {
            get
            {
                Product product = this.Product;
                if (null != product)
                {
                    return product.Name;
                }
                return null;
            }
        }

        public int? PvaID
        {
            get
            {
                return this.pvaID;
            }
            set
            {
                this.pvaID = value;
            }
        }

        public int? TheID
        {
            get
            {
                return this.theID;
            }
            set
            {
                this.theID = value;
            }
        }

        public string ThemeName { get; private set; }

        public enPublicationType PublicationType
        {
            get
            {
                return enPublicationType.PublicationDefault;
            }
        }

        public Image Thumbnail
        {
            get
            {
                // Unlike ThumbnailWPF, this does not check thumbnailReaded. When no thumbnail row
                // exists, each read queries again.
                if (this.thumbnail == null)
                {
                    this.LoadThumbnail();
                }
                return this.thumbnail;
            }
        }

        public BitmapSource ThumbnailWPF
        {
            get
            {
                // Both conditions are needed: a null image alone could mean there is no thumbnail,
                // and the flag prevents repeating that lookup.
                if (this.fThumbnailWPF == null && !this.thumbnailReaded)
                {
                    this.LoadThumbnail();
                    this.thumbnailReaded = true;
                }
                return (BitmapSource)this.fThumbnailWPF;
            }
            set
            {
                // Raising the notification here also covers the assignments made by LoadThumbnail
                // and InvalidateThumbnail, so bound WPF views refresh.
                this.fThumbnailWPF = value;
                base.OnPropertyChanged("ThumbnailWPF");
            }
        }

        public string PublicGuid { get; private set; }
        public string AuthorGuid { get; private set; }

        public static Publication Load(IDataReader aDataReader)
        {
            Publication instance = new Publication();
            instance.Read(aDataReader);
            return instance;
        }

        /// <summary>
        /// After Read, ProID, PvaID and TheID always have values, because Convert.ToInt32 throws on
        /// DBNull instead of yielding null. State is set through its property, which raises its
        /// notification, and isNew is cleared to mark the object as already stored.
        /// </summary>
        private void Read(IDataReader aDataReader)
        {
            this.id = Convert.ToInt32(aDataReader["pubID"]);
            this.name = Convert.ToString(aDataReader["pubName"]);
            this.dateCreated = Convert.ToDateTime(aDataReader["pubCreated"]);
            this.State = (enPublicationState)Convert.ToInt32(aDataReader["pubState"]);
            this.proID = Convert.ToInt32(aDataReader["proID"]);
            this.pvaID = Convert.ToInt32(aDataReader["pvaID"]);
            this.theID = Convert.ToInt32(aDataReader["theID"]);
            this.ThemeName = aDataReader["ThemeName"].ToString();
            this.PublicGuid = aDataReader["ppuPublicGUID"].ToString();
            this.AuthorGuid = aDataReader["ppuAuthorGUID"].ToString();
            this.isNew = false;
        }

        /// <summary>
        /// Updates only the state from the row, leaving every other field as it was.
        /// </summary>
        public void ReReadState(IDataReader aDataReader)
        {
            this.State = (enPublicationState)Convert.ToInt32(aDataReader["pubState"]);
        }

        /// <summary>
        /// Clears both images and the flag so that the next read of Thumbnail or ThumbnailWPF
        /// queries again. Assigning ThumbnailWPF to null also notifies bound views.
        /// </summary>
        public void InvalidateThumbnail()
        {
            this.thumbnailReaded = false;
            this.thumbnail = null;
            this.ThumbnailWPF = null;
        }

        /// <summary>
        /// All fields are refreshed only when the publication's row is found. Afterwards only the
        /// GDI+ thumbnail is cleared, while the WPF image and thumbnailReaded keep their values.
        /// </summary>
        public void ReRead()
        {
            int local_lngID = ApplicationConfig.Read_Local_lngID();
            DBClient.AssignQueryCommandText("SelectPublication by ID");
            DBClient.Query.Parameters.Add("pubID", this.ID);
            DBClient.Query.Parameters.Add("lngID", local_lngID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    if (local_reader.Read())
                    {
                        this.Read(local_reader);
                    }
                }
            });
            this.thumbnail = null;
        }

        private void LoadThumbnail()
        {
            // One column, thuThumbFixed, fills both the GDI+ image and the WPF image.
            DBClient.AssignQueryCommandText("GetPublicationThumbnail");
            DBClient.Query.Parameters.Add("pubID", this.id);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    if (local_reader.Read())
                    {
                        // The stream stays open for the image's lifetime, as GDI+ requires.
                        MemoryStream local_stream = new MemoryStream((byte[])local_reader["thuThumbFixed"]);
                        this.thumbnail = Image.FromStream(local_stream);
                        this.ThumbnailWPF = WPFUtils.DBObjectToImageWPF(local_reader["thuThumbFixed"]);
                    }
                }
            });
            // Set even when no row was found, which is what stops ThumbnailWPF from retrying.
            this.thumbnailReaded = true;
        }

        public int GetNewID(bool aChangeID)
        {
            // The identity is negated; for example, an identity of 57 yields -57. The object's own
            // ID changes only when aChangeID is true.
            int local_id = -1 * DBClient.Connection.GetIdentity("Publication");
            if (aChangeID)
            {
                this.id = local_id;
            }
            return local_id;
        }


        /// <summary>
        /// Writes the current Name under this publication's ID.
        /// </summary>
        public void UpdatePublicationName()
        {
            DBClient.AssignQueryCommandText("UpdatePublicationName");
            DBClient.Query.Parameters.Add("pubID", this.id);
            DBClient.Query.Parameters.Add("pubName", this.Name);
            DBClient.Query.Execute();
        }

        public void ChangeID(int aNewID)
        {
            this.id = aNewID;
        }
    }

    /// <summary>
    /// Its AllPublications view wraps the list itself and sorts by Name in ascending order.
    /// </summary>
    public class PublicationList : BusinessObjectList<PublicationList, Publication>
    {
        /// <summary>
        /// Filled by Initialize; code that reads it earlier gets null.
        /// </summary>
        public static PublicationList GPublicationList;
        [NonSerialized]
        public BindableListCollectionView AllPublications;

        public PublicationList()
        {
            this.AllPublications = new BindableListCollectionView(this);
            this.AllPublications.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
        }

        public static void Initialize()
        {
            GPublicationList = PublicationList.Load();
        }

        /// <summary>
        /// The base load runs first, then each returned row is appended. Finally, publications
        /// lacking a publication picture are repaired.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            int local_lngID = ApplicationConfig.Read_Local_lngID();
            DBClient.AssignQueryCommandText("SelectPublications");
            DBClient.Query.Parameters.Add("lngID", local_lngID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    while (local_reader.Read())
                    {
                        this.Add(Publication.Load(local_reader));
                    }
                }
            });

            this.HealPublicationPicture();
        }

        /// <summary>
        /// The IDs are gathered first, and the inserts run only after the reader has been disposed.
        /// This keeps DataPublication.InsertPublicationPicture from being called while that reader
        /// is still open.
        /// </summary>
        private void HealPublicationPicture()
        {
            Collection<int> lPubIDs = new Collection<int>();

            DBClient.AssignQueryCommandText("SelectPublicationsWithoutPublicationPicture");
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    while (local_reader.Read())
                    {
                        lPubIDs.Add(Convert.ToInt32(local_reader["pubID"]));
                    }
                }
            });

            foreach (int hPubID in lPubIDs)
            {
                DataPublication.InsertPublicationPicture(hPubID);
            }
        }

        /// <summary>
        /// Searches the list linearly and returns null when no publication has that ID.
        /// </summary>
        public Publication FindByID(int aID)
        {
            Publication found = null;
            foreach (Publication item in this)
            {
                if (item.ID == aID)
                {
                    found = item;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Reruns the list query and updates only the state of publications already in the list.
        /// Rows with unknown IDs are skipped, so new publications are not added.
        /// </summary>
        public void ReReadState()
        {
            int local_lngID = ApplicationConfig.Read_Local_lngID();
            DBClient.AssignQueryCommandText("SelectPublications");
            DBClient.Query.Parameters.Add("lngID", local_lngID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    while (local_reader.Read())
                    {
                        int local_pubID = Convert.ToInt32(local_reader["pubID"]);
                        Publication local_publication = this.FindByID(local_pubID);
                        if (local_publication != null)
                        {
                            local_publication.ReReadState(local_reader);
                        }
                    }
                }
            });
        }
    }

    public class PublicationXPS
    {
        /// <summary>
        /// Removes the publication's XPS rows first and then its XPS font rows, as two separate
        /// commands.
        /// </summary>
        public static void DeleteAllPublicationXPS(int aPubID)
        {
            DBClient.AssignQueryCommandText("Delete All PublicationXPS");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Execute();

            DBClient.AssignQueryCommandText("Delete All PublicationXPSFonts");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Execute();
        }

        public static void InsertOrUpdatePublicationXPS(int aPubID, int aPpgID, string aGUID, byte[] aPublicationXPSBytes)
        {
            DBClient.AssignQueryCommandText("Select PublicationXPS");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Parameters.Add("ppgID", aPpgID);
            DBClient.Query.Parameters.Add("pxpGUID", aGUID);
            // A null scalar means no matching row, so an insert follows; any other value leads to
            // an update.
            string local_pxpIdentities = ConvertUtils.DBObjectToString(DBClient.Query.ExecuteScalar());
            if (local_pxpIdentities == null)
            {
                DBClient.AssignQueryCommandText("Insert PublicationXPS");
            }
            else
            {
                DBClient.AssignQueryCommandText("Update PublicationXPS");
            }
            // The key parameters are added again for the second command, together with the file
            // bytes.
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Parameters.Add("ppgID", aPpgID);
            DBClient.Query.Parameters.Add("pxpGUID", aGUID);
            DBClient.Query.Parameters.Add("pxpFile", aPublicationXPSBytes);
            DBClient.Query.Execute();
        }
    }

    public class UnplacedTexts
    {
        private int utxID;

        public int UtxID
        {
            get { return this.utxID; }
        }
        public string UtxText;

        /// <summary>
        /// utxID can be set only here, from the row's utxID column.
        /// </summary>
        internal static UnplacedTexts Load(IDataReader aDataReader)
        {
            UnplacedTexts instance = new UnplacedTexts();
            instance.utxID = Convert.ToInt32(aDataReader["utxID"]);
            instance.UtxText = Convert.ToString(aDataReader["utxText"]);
            return instance;
        }
    }

    public class UnplacedTextsList:System.Collections.Generic.List<UnplacedTexts>
    {
        /// <summary>
        /// Clears the list first, so each call replaces the texts with those of the given
        /// publication.
        /// </summary>
        public void Load(int aPubID)
        {
            this.Clear();

            DBClient.AssignQueryCommandText("Select UnplacedTexts");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Execute(delegate {
                using (IDataReader local_reader = DBClient.Query.ExecuteReader())
                {
                    while (local_reader.Read())
                    {
                        this.Add(UnplacedTexts.Load(local_reader));
                    }
                }
            });
        }

        public void InsertText(string aText, int aPubID)
        {
            // An exact string match against the texts already loaded skips the insert entirely.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].UtxText == aText)
                {
                    return;
                }
            }

            // The new row gets a fresh identity but is not added to this list; it appears only
            // after Load runs again.
            DBClient.AssignQueryCommandText("Insert UnplacedTexts");
            DBClient.Query.Parameters.Add("utxID", DBClient.Connection.GetIdentity("UnplacedTexts"));
            DBClient.Query.Parameters.Add("pubID", aPubID);
            DBClient.Query.Parameters.Add("utxText", aText);
            DBClient.Query.Execute();
        }

        public void DeleteText(int aIndex)
        {
            // An index outside the list throws here, before anything is deleted from the database.
            UnplacedTexts unplacedTexts = this[aIndex];
            DBClient.AssignQueryCommandText("Delete UnplacedTexts");
            DBClient.Query.Parameters.Add("utxID", unplacedTexts.UtxID);
            DBClient.Query.Execute();
            this.RemoveAt(aIndex);
        }
    }
    
    
    /// <summary>
    /// An immutable pair of design ID and release ID, both set only by the constructor.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class DesignInfo
    {
        private int fDesignID;
        private int fReleaseID;

        public int DesignID => this.fDesignID;

        public int ReleaseID => this.fReleaseID;

        public DesignInfo(int aDesignID, int aReleaseID)
        {
            this.fDesignID = aDesignID;
            this.fReleaseID = aReleaseID;
        }
    }

}
