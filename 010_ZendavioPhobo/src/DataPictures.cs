/*
 * Keeps the in-memory list of a publication's offline images in step with the database. Each item
 * has an order (OimOrder) and an optional page (PpgID); items with no page are unplaced, and the
 * reorder methods renumber only those as 1, 2, 3 and so on. A reorder writes the new orders to the
 * OimOrder_NewValue fields and to the database, then CommitNewValues copies them back and
 * SortByOimOrder resorts the list so list order follows OimOrder. Rotation, deletion and
 * duplication also run their SQL first and then update the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data;
using Zendavio.Phobo.Wizard;
using Zendavio.SQL;
using Zendavio.Common;
using Zendavio.Common.ZLib;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;
using System.IO;
using System.Drawing.Imaging;
using Zendavio.SQL.Module;

namespace Zendavio.Phobo
{
    public partial class DataPicture
    {
        public class DataPictures : WizDataCommonList<DataPicture>
        {

            /// <summary>
            /// Takes dropped or pasted data and passes its file paths to the sheet for import.
            /// Plain file drops pass their paths unchanged. For "FileGroupDescriptor" data,
            /// OutlookAttachmentDropCatcher first writes the files out, and those written files are
            /// deleted as soon as StartImageProcessing returns, so that call must have finished
            /// reading them by then.
            /// </summary>
            public void PasteFiles(PhoboSheet aSheet, IDataObject aDataObject)
            {
                // The wait cursor is reset in the finally block, so it is restored even when
                // processing throws.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    String[] files;
                    Boolean deleteFilesAfterStartProcessing = false;

                    if (aDataObject.GetDataPresent(DataFormats.FileDrop))
                    {
                        files = (String[])aDataObject.GetData(DataFormats.FileDrop);
                        //Obrazky se mazat nebudou
                    }
                    else if (aDataObject.GetDataPresent("FileGroupDescriptor", false))
                    {
                        files = OutlookAttachmentDropCatcher.GetFiles((DataObject)aDataObject);
                        deleteFilesAfterStartProcessing = true;
                    }
                    else
                        files = null;

                    // For any other data format, files is null and is passed on as null.
                    aSheet.StartImageProcessing(files);

                    if (deleteFilesAfterStartProcessing)
                        foreach (String file in files)
                            File.Delete(file);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            /// <summary>
            /// Accepts exactly the two formats that PasteFiles handles, so a caller can check
            /// before pasting; null data gives false.
            /// </summary>
            public Boolean IsKnownClipboardFormat(IDataObject aDataObject)
            {
                if (aDataObject == null)
                    return false;

                if (aDataObject.GetDataPresent(DataFormats.FileDrop))
                    return true;

                if (aDataObject.GetDataPresent("FileGroupDescriptor"))
                    return true;

                return false;
            }

            /// <summary>
            /// Uses the same unplaced-and-valid filter as GetUnplacedItemByIndex and
            /// GetUnplacedIndexByItem, so indexes 0 to UnplacedCount-1 map one-to-one onto items.
            /// </summary>
            public int UnplacedCount
            {
                get
                {
                    Int32 lUnplacedCount = 0;
                    foreach (DataPicture DataPicture in this)
                        if (DataPicture.IsUnplacedAndValid())
                            lUnplacedCount++;
                    return lUnplacedCount;
                }
            }

            /// <summary>
            /// Counts only unplaced, valid items while walking the list. For example, with [placed
            /// A, unplaced B, unplaced C], index 1 returns C. An index past the last such item
            /// returns null.
            /// </summary>
            public DataPicture GetUnplacedItemByIndex(int aIndex)
            {
                int currentIndex = 0;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].IsUnplacedAndValid())
                        if (currentIndex == aIndex)
                            return this[i];
                        else
                            currentIndex++;
                }
                return null;
            }

            /// <summary>
            /// The inverse of GetUnplacedItemByIndex, matching by reference. Returns -1 when the
            /// item is placed, invalid or not in the list.
            /// </summary>
            public int  GetUnplacedIndexByItem(DataPicture aDataPicture)
            {
                int index = 0;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].IsUnplacedAndValid())
                    {
                        if (this[i] == aDataPicture)
                            return index;
                        else
                            index++;
                    }
                }
                return -1;
            }
            
            /// <summary>
            /// Gives the order for a new unplaced image as the last item's OimOrder plus one, so 5
            /// gives 6. This relies on the list being sorted by OimOrder. An empty list, or a
            /// placed last item, gives 1.
            /// </summary>
            public int GetNewMaxOrder()
            {
                if (Count == 0)
                    return 1;

                int lastIndex = Count - 1;
                if (this[lastIndex].IsPlaced())
                    return 1;
                else
                    return this[lastIndex].OimOrder + 1;
            }
          

            /// <summary>
            /// The ID passed in is used as the publication ID of the query.
            /// </summary>
            protected override void InitQueryAndExecute(int aID, DataTable aTableResult)
            {
                DataCommon.DBClient.AssignQueryCommandText("SelectImagesByPubID");
                DataCommon.DBClient.Query.Parameters.Add("pubID", aID);
                DataCommon.DBClient.Query.ExecuteDataTable(aTableResult);
            }

            /// <summary>
            /// Maps one query row onto the item. PpgID and OimOrder are set through their setters,
            /// so the _NewValue fields start equal to the loaded values. Always returns true.
            /// </summary>
            protected override Boolean FillDataFromTableRow(DataPicture aPic, DataRow aRow)
            {
                aPic.ID = Convert.ToInt32(aRow["oimID"]);
                aPic.Name = aRow["oimOriginFileName"].ToString().Trim();
                aPic.OimFileName = aRow["oimFileName"].ToString().Trim();
                aPic.PicID = Convert.ToInt32(aRow["picID"]);
                aPic.Picture = DataCommon.GetImageThumbFixed(aRow["picID"], InitializePictureForce);
                aPic.PpgID = Common.ConvertUtils.DBObjectToInt32Nullable(aRow["ppgID"]);
                aPic.OimOrder = Convert.ToInt32(aRow["oimOrder"]);
                aPic.OimRotation = (enEdRotation)Enum.ToObject(typeof(enEdRotation), aRow["oimRotation"]);
                aPic.OimCached = Convert.ToBoolean(aRow["oimCached"]);
                aPic.PicWidth = Common.ConvertUtils.DBObjectToInt32Nullable(aRow["picWidth"]);
                aPic.PicHeight = Common.ConvertUtils.DBObjectToInt32Nullable(aRow["piCHeight"]);
                aPic.PicDateTime = Convert.ToDateTime(aRow["piCHiResFileDate"]);
                return true;
            }

            /// <summary>
            /// Loads one image record by its oimID and appends it to the end of the list. Nothing
            /// is added unless the query returns exactly one row.
            /// </summary>
            public void InsertFile(int aOimID)
            {
                using (DataTable lOimIDsResult = new DataTable())
                {
                    DataCommon.DBClient.AssignQueryCommandText("SelectImagesByOimID");
                    DataCommon.DBClient.Query.Parameters.Add("oimID", aOimID);
                    DataCommon.DBClient.Query.ExecuteDataTable(lOimIDsResult);

                    DataPicture newPicture = new DataPicture();
                    if (lOimIDsResult.Rows.Count == 1)
                    {
                        FillDataFromTableRow(newPicture, lOimIDsResult.Rows[0]);
                        this.Add(newPicture);
                    }
                }
            }

            /// <summary>
            /// Counts every item that has a page ID, whether or not it is valid.
            /// </summary>
            public int GetPlacedImagesCount()
            {
                Int32 lPlacedCount = 0;
                foreach (DataPicture DataPicture in this)
                    if (DataPicture.IsPlaced())
                        lPlacedCount++;
                return lPlacedCount;
            }


            /// <summary>
            /// ID holds the oimID set in FillDataFromTableRow, so the lookup is by image record;
            /// returns null when no item has it.
            /// </summary>
            public DataPicture  GetByOimID(int aOimID)
            {
                int lIndex = FindID(aOimID);
                if (lIndex == -1)
                    return null;
                else
                    return this[lIndex];
            }

            /// <summary>
            /// Returns the first item whose two IDs both match. An item with a null PpgID never
            /// matches.
            /// </summary>
            public DataPicture GetByPicIDPpgID_Obsolete(int aPicID, int aPpgID)
            {
                foreach (DataPicture DataPicture in this)
                    if (  (DataPicture.PicID == aPicID) && (DataPicture.PpgID == aPpgID) )
                        return DataPicture;
                return null;    
            }

            /// <summary>
            /// Copies the pending values back through the setters, which also rewrite the _NewValue
            /// fields, so afterwards each pair holds the same value again.
            /// </summary>
            public void CommitNewValues()
            {
                foreach (DataPicture lPicture in this)
                {
                    lPicture.OimOrder = lPicture.OimOrder_NewValue;
                    lPicture.PpgID = lPicture.PpgID_NewValue;
                }
            }

            /// <summary>
            /// Returns the item right after the given one in list order, or null when it is last or
            /// not in the list.
            /// </summary>
            public DataPicture GetNext(DataPicture aDataPicture)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i] == aDataPicture)
                    { 
                        if (i + 1 < this.Count)
                            return this[i + 1];
                        else
                            return null;
                    }
                }
                return null;
            }


            public void SortByOimOrder()
            {
                this.Sort(
                    delegate(DataPicture lPicture1, DataPicture lPicture2)
                    {
                        return lPicture1.OimOrder - lPicture2.OimOrder;
                    }
                );
            }


            /// <summary>
            /// Moves the given unplaced images in front of the destination item, or to the end when
            /// the destination is null, then renumbers all unplaced items in list order. Placed
            /// sources and the destination itself are not moved.
            /// </summary>
            public void ReorderImages(Collection<DataPicture> aDataPicturesSrc, DataPicture aDataPictureDst)
            {
                if (aDataPicturesSrc.Count == 0)
                    return;

                for (int i = 0; i < aDataPicturesSrc.Count; i++)
                {
                    DataPicture aSrc = aDataPicturesSrc[i];

                    if (aSrc.IsPlaced())
                        continue;

                    if (aSrc == aDataPictureDst)
                        continue;

                    // Only items that are actually in the list are moved. The destination index is
                    // read after the removal, so it stays correct when the source sat before it.
                    // For example, moving B before D in [B, C, D] gives [C, B, D], and a second
                    // source lands between B and D, so the sources keep their relative order.
                    if (this.Remove(aSrc))
                    {
                        if (aDataPictureDst == null)
                            this.Add(aSrc);
                        else
                        {
                            int lDstIndex = this.IndexOf(aDataPictureDst);
                            this.Insert(lDstIndex, aSrc);
                        }
                    }
                }

                // Renumbers unplaced items from 1 in list order inside one transaction, updating
                // only rows whose order changes. For example, orders 1, 3, 4 become 1, 2, 3 with
                // two updates.
                DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
                {
                    int lOrder = 1;

                    for (int i = 0; i < Count; i++)
                    {
                        if(this[i].IsPlaced())
                            continue;

                        if (this[i].OimOrder != lOrder)
                        {
                            DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimOrder");
                            DataCommon.DBClient.Query.Parameters.Add("oimID", this[i].ID);
                            // Only the pending value is set here; OimOrder itself changes in
                            // CommitNewValues, after the transaction call returns.
                            this[i].OimOrder_NewValue = lOrder;
                            DataCommon.DBClient.Query.Parameters.Add("oimOrder", this[i].OimOrder_NewValue);
                            DataCommon.DBClient.Query.Execute();
                        }

                        lOrder++;
                    }
                });

                // Committing and then sorting makes the list order match the new numbers.
                CommitNewValues();
                SortByOimOrder();
            }

            /// <summary>
            /// Renumbers unplaced, valid images by PicDateTime, breaking ties by Name, so two
            /// pictures with the same time are ordered by name. Unplaced images that are not valid
            /// keep their old order numbers.
            /// </summary>
            public void ReorderUnplacedImagesByDate()
            {
                if (Count <= 1)
                    return;
                
                List<DataPicture> lUnplacedList = FindAll(delegate(DataPicture lPicture) 
                {
                    return lPicture.IsUnplacedAndValid();
                });
                
                if (lUnplacedList.Count <= 1)
                    return;

                lUnplacedList.Sort(delegate(DataPicture lPicture1, DataPicture lPicture2)
                {
                    int lResult = lPicture1.PicDateTime.CompareTo(lPicture2.PicDateTime);
                    if (lResult == 0)
                        lResult = lPicture1.Name.CompareTo(lPicture2.Name);
                    return lResult;
                });

                // Numbers the date-sorted list from 1 in one transaction and updates only the rows
                // that change, as ReorderImages does.
                DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
                {
                    int lOrder = 1;

                    for (int i = 0; i < lUnplacedList.Count; i++)
                    {
                        if (lUnplacedList[i].OimOrder != lOrder)
                        {
                            DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimOrder");
                            DataCommon.DBClient.Query.Parameters.Add("oimID", lUnplacedList[i].ID);
                            lUnplacedList[i].OimOrder_NewValue = lOrder;
                            DataCommon.DBClient.Query.Parameters.Add("oimOrder", lUnplacedList[i].OimOrder_NewValue);
                            DataCommon.DBClient.Query.Execute();
                        }
                        lOrder++;
                    }
                });

                CommitNewValues();
                SortByOimOrder();
            }            

            /// <summary>
            /// EdCommon computes the next rotation from the current one; SetRotation stores it.
            /// </summary>
            public void RotateImageCW(DataPicture aDataPicture)
            {
                SetRotation(aDataPicture, EdCommon.RotateCW(aDataPicture.OimRotation));
            }

            public void RotateImageCCW(DataPicture aDataPicture)
            {
                SetRotation(aDataPicture, EdCommon.RotateCCW(aDataPicture.OimRotation));
            }

            /// <summary>
            /// Writes the database first, so the item's rotation changes only after Execute
            /// returns.
            /// </summary>
            private void SetRotation(DataPicture aDataPicture, enEdRotation aRotation)
            {
                DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimRotation");
                DataCommon.DBClient.Query.Parameters.Add("oimID", aDataPicture.ID);
                DataCommon.DBClient.Query.Parameters.Add("oimRotation", aRotation);
                DataCommon.DBClient.Query.Execute();
                aDataPicture.OimRotation = aRotation;
            }

            /// <summary>
            /// In one transaction, deletes the image record and its picture rows and runs the
            /// reorder statement for this publication and order; then it closes the gap in the list
            /// and may delete the cached file.
            /// </summary>
            public void DeleteImage(DataPicture aDataPicture)
            {
                DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
                {
                    //Smazani obrazku
                    DataCommon.DBClient.AssignQueryCommandText("Delete OfflineImage");
                    DataCommon.DBClient.Query.Parameters.Add("oimID", aDataPicture.ID);
                    DataCommon.DBClient.Query.Execute();

                    //Smazani old versions thumbnailu
                    DataCommon.DBClient.AssignQueryCommandText("Delete OfflineImage.PicThumbs");
                    DataCommon.DBClient.Query.Parameters.Add("picID", aDataPicture.PicID);
                    DataCommon.DBClient.Query.Execute();

                    //Smazani obrazku
                    DataCommon.DBClient.AssignQueryCommandText("Delete OfflineImage.Picture");
                    DataCommon.DBClient.Query.Parameters.Add("picID", aDataPicture.PicID);
                    DataCommon.DBClient.Query.Execute();

                    //Priznak, ze by se melo prepocitat poradi obrazku
                    DataCommon.DBClient.AssignQueryCommandText("Delete OfflineImage.Reorder");
                    DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
                    DataCommon.DBClient.Query.Parameters.Add("oimOrder", aDataPicture.OimOrder);
                    DataCommon.DBClient.Query.Execute();
                });

                //Smazat v poli
                for (int i = 0; i < this.Count; i++)
                    if (this[i].OimOrder > aDataPicture.OimOrder)
                        this[i].OimOrder--;
                // Before removal, every item with a higher order, placed or not, moves down by
                // one, so deleting order 3 turns 4 and 5 into 3 and 4.
                this.Remove(aDataPicture);
                
                //Pokud je obrazek v cache, smazeme ho.
                if (aDataPicture.OimCached)
                {
                    // The cached file on disk is deleted only when the lookup by oimFileName
                    // returns no row, that is, when no remaining record names that file.
                    DataCommon.DBClient.AssignQueryCommandText("Get OfflineImage by oimFileName");
                    DataCommon.DBClient.Query.Parameters.Add("oimFileName", aDataPicture.OimFileName);
                    DataCommon.DBClient.Query.Execute(delegate()
                    {
                        using (IDataReader lDataReader = DataCommon.DBClient.Query.ExecuteReader())
                        {
                            if (!lDataReader.Read())
                                File.Delete(aDataPicture.OimFileName);
                        }
                    });
                }
            }


            /// <summary>
            /// Copies the record under a new identity value and a fresh GUID, appends the copy
            /// through InsertFile and returns its new ID.
            /// </summary>
            public int DuplicateImage(DataPicture aDataPicture)
            {
                DBConnection lConn = DataCommon.DBClient.Connection;

                int lNewID = lConn.GetIdentity("OfflineImages");
                Guid lNewGUID = Guid.NewGuid();

                DataCommon.DBClient.AssignQueryCommandText("Duplicate OfflineImage");
                DataCommon.DBClient.Query.Parameters.Add("oimIDSrc", "oimID", aDataPicture.ID);
                DataCommon.DBClient.Query.Parameters.Add("oimID", lNewID);
                DataCommon.DBClient.Query.Parameters.Add("oimGUID", lNewGUID);
                DataCommon.DBClient.Query.Execute();
                
                InsertFile(lNewID);

                return lNewID;
            }

            /// <summary>
            /// The Selected4 setter ignores true for placed items, so only unplaced items can stay
            /// selected.
            /// </summary>
            public void ClearSelected4()
            {
                for (int i = 0; i < this.Count; i++)
                    this[i].Selected4 = false;
            }

            /// <summary>
            /// Counts the selected items; because of the setter, these are always unplaced ones.
            /// </summary>
            public int CountSelected4() 
            {
                int result = 0;
                for (int i = 0; i < this.Count; i++)
                    if (this[i].Selected4)
                        result++;
                return result;
            }
        }


    }
}
