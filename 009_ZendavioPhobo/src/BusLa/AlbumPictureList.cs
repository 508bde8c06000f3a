/*
 * Keeps an album's pictures as an observable collection with two views over the same items: every
 * picture, and only those not placed on a publication page. Load builds the list from one query by
 * publication ID. ReadNewPictures and ReReadStates run queries with that same ID to add missing
 * rows or refresh existing pictures, matching rows by oimID through FindByID. Deleted pictures
 * move into a private side collection, from which UndeleteByID can restore them. DisableUpdate and
 * EnableUpdate must be called as a pair around bulk changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

using Zendavio.Common.BusLa;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.BusLa
{
  #region AlbumPictureList

  public class AlbumPictureList : ObservableCollection<AlbumPicture>
  {
    [NonSerialized]
    private Collection<AlbumPicture> fDeletedPictures;

    public BindableListCollectionView AllPictures { get; set; }
    public BindableListCollectionView UnplacedPictures { get; set; }

    public AlbumPictureList()
      : base() 
    {
      // Both views wrap this same collection, so any Add or Remove on the list reaches both.
      AllPictures = new BindableListCollectionView(this);
      UnplacedPictures = new BindableListCollectionView(this);
      // Keeps only pictures whose PublicationPageID has no value, so a picture leaves this view
      // once it is given a page.
      UnplacedPictures.Filter = new Predicate<object>(this.IsUnplaced);
      fDeletedPictures = new Collection<AlbumPicture>();
    }

    private bool IsUnplaced(object aPicture)
    {
      return !(aPicture as AlbumPicture).PublicationPageID.HasValue;
    }

    /// <summary>
    /// Linear scan that returns the first picture with a matching ID, or null when none matches.
    /// </summary>
    public AlbumPicture FindByID(int aID)
    {
      AlbumPicture lFound = null;
      foreach (AlbumPicture lPicture in this)
      {
        if (lPicture.ID == aID)
        {
          lFound = lPicture;
          break;
        }
      }
      return lFound;
    }

    /// <summary>
    /// The picture is recorded as deleted before it leaves the visible list; MoveFromDeleted does
    /// the reverse steps.
    /// </summary>
    public void MoveToDeleted(AlbumPicture aAlbumPicture)
    {
      fDeletedPictures.Add(aAlbumPicture);
      this.Remove(aAlbumPicture);
    }
    public void MoveFromDeleted(AlbumPicture aAlbumPicture)
    {
      this.Add(aAlbumPicture);
      fDeletedPictures.Remove(aAlbumPicture);
    }
    public AlbumPicture UndeleteByID(int aID)
    {
      foreach (AlbumPicture lPicture in fDeletedPictures)
      {
        if (lPicture.ID == aID)
        {
          // MoveFromDeleted changes fDeletedPictures, so the method must return at once; going on
          // with the foreach after that change would throw.
          MoveFromDeleted(lPicture);
          return lPicture;
        }
      }
      return null;
    }

    /// <summary>
    /// Only pictures still in the list commit their page; pictures in the deleted collection are
    /// skipped.
    /// </summary>
    public void CommitChanges()
    {
      foreach (AlbumPicture lAlbumPicture in this)
      {
        lAlbumPicture.CommitPublicationPage();
      }
    }

    public static AlbumPictureList Load(int aID)
    {
      AlbumPictureList lAlbumPictureList = new AlbumPictureList();
      DataTable lDataTable = new DataTable();
      DatabaseAccess.DBClient.AssignQueryCommandText("SelectImagesByPubID");
      DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aID);
      DatabaseAccess.DBClient.Query.ExecuteDataTable(lDataTable);
      foreach (DataRow lRow in lDataTable.Rows)
        lAlbumPictureList.Add(AlbumPicture.Load(lRow));
      return lAlbumPictureList;
    }

    /// <summary>
    /// Rows whose oimID matches no picture in the list are ignored, so this call never adds or
    /// removes pictures.
    /// </summary>
    public void ReReadStates(int aID)
    {
      DatabaseAccess.DBClient.AssignQueryCommandText("SelectImagesStatesByPubID");
      DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aID);
      using (IDataReader lDataTable = DatabaseAccess.DBClient.Query.ExecuteReader())
      {
        while (lDataTable.Read())
        {
          int lImageID = Convert.ToInt32(lDataTable["oimID"]);
          AlbumPicture lAlbumImage = FindByID(lImageID);
          if (lAlbumImage != null)
          {
            lAlbumImage.ReReadState(lDataTable);
          }
        }
      }
    }

    /// <summary>
    /// Returns true if at least one row was new. Rows already in the list are skipped and not
    /// refreshed; ReReadStates does that.
    /// </summary>
    public bool ReadNewPictures(int aID)
    {
      bool lPicturesAdded = false;
      DataTable lDataTable = new DataTable();
      DatabaseAccess.DBClient.AssignQueryCommandText("SelectImagesByPubID");
      DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aID);
      DatabaseAccess.DBClient.Query.ExecuteDataTable(lDataTable);
      foreach (DataRow lRow in lDataTable.Rows)
      {
        int lImageID = Convert.ToInt32(lRow["oimID"]);
        if (FindByID(lImageID) == null)
        {
          Add(AlbumPicture.Load(lRow));
          lPicturesAdded = true;
        }
      }
      return lPicturesAdded;
    }

    // While updates are disabled, the views refresh once when they are enabled again.
    private IDisposable[] fDeferredViews;

    /// <summary>
    /// A second call while updates are disabled does nothing, so the views are deferred only once.
    /// </summary>
    public void DisableUpdate()
    {
      if (fDeferredViews == null)
        fDeferredViews = new IDisposable[] { AllPictures.DeferRefresh(), UnplacedPictures.DeferRefresh() };
    }

    /// <summary>
    /// Disposing the two deferrals starts the view refresh; without this call both views stay
    /// deferred.
    /// </summary>
    public void EnableUpdate()
    {
      if (fDeferredViews != null)
      {
        foreach (IDisposable lView in fDeferredViews)
          lView.Dispose();
        fDeferredViews = null;
      }
    }

    /// <summary>
    /// A copy of the picture in the same publication, added to the list.
    /// </summary>
    public AlbumPicture DuplicateImage(AlbumPicture aAlbumPicture)
    {
      AlbumPicture lCopy = AlbumPicture.DuplicateImage(aAlbumPicture.ID);
      Add(lCopy);
      return lCopy;
    }

    /// <summary>
    /// The oimDeleted flag is written in a transaction before the in-memory move; if
    /// ExecuteInTransaction throws, MoveToDeleted is not reached and the list stays unchanged.
    /// </summary>
    public void DeleteImage(AlbumPicture aAlbumPicture)
    {
      DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
      {
        DatabaseAccess.DBClient.AssignQueryCommandText("Set OfflineImage.oimDeleted");
        DatabaseAccess.DBClient.Query.Parameters.Add("oimID", aAlbumPicture.ID);
        DatabaseAccess.DBClient.Query.Parameters.Add("oimDeleted", 1);
        DatabaseAccess.DBClient.Query.Execute();
      });
      MoveToDeleted(aAlbumPicture);
    }
  }

  #endregion
}
