using System;
using System.ComponentModel;
using System.Windows.Forms;

using Zendavio.BrimeRel;
using Zendavio.Common.BusLa;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;
using Zendavio.SQL.Module;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.PublicationEditorControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    /// <summary>
    /// The later version's book editor: the publication's pictures on the left, the current spread
    /// in a spread editor and a bottom bar with the upload and thumbnail progress. Every change of
    /// a spread is saved at once and recorded in UndoBuffer; UndoBuffer.PublicationEditor is the
    /// last editor made, which the undo steps and PublicationOperation work through.
    /// </summary>
    public partial class ucPublicationEditor : RUserControl, IPublicationEditor
    {
        private Publication fPublication;
        private UndoBuffer fUndoBuffer;

        public ucPublicationEditor()
        {
            InitializeComponent();

            fUndoBuffer = new UndoBuffer(this);
            // Must run after InitializeComponent, which creates tlbBottom.
            tlbBottom.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Bottom);
            // SetDrawingMode adds the spread editor's mouse and drag handlers, so it runs once.
            ucSpreadEditor.SetDrawingMode(EdCoordinateConvertor.enDrawingMode.Edit);
        }

        private void ucPublicationEditor_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                SetProgressVisible(false);
                SetThumbProgressVisible(false);
            }
        }

        #region publication

        /// <summary>
        /// The edited book. Setting another book saves pending changes of the spread shown, reads
        /// the book's pages and shows its first spread; setting the book already edited keeps the
        /// spread shown.
        /// </summary>
        [Browsable(false)]
        public Publication Publication
        {
            get { return fPublication; }
            set
            {
                if (value == fPublication && value != null && DataPublication.GPublication.PublicationID == value.ID)
                {
                    return;
                }
                CheckChanges();
                fPublication = value;
                ucoAlbumPictureList.Publication = value;
                if (fPublication == null)
                {
                    return;
                }
                ReadPublication();
                SetUnplacedPicturesSort();
                SetPage(0);
                ActualizeThumbSize();
            }
        }

        [Browsable(false)]
        public UndoBuffer UndoBuffer
        {
            get { return fUndoBuffer; }
        }

        /// <summary>
        /// Index of the spread shown, as DataPublication.GPublicationMultiPageList numbers them.
        /// </summary>
        [Browsable(false)]
        public int MultipageIndex
        {
            get { return ucSpreadEditor.MultipageIndex; }
        }

        /// <summary>
        /// Reads the publication's data, its picture cache and its spreads. The later version's code
        /// finds a page in GPublicationPageList and its spread in GPublicationMultiPageList, so
        /// both lists hold the same page objects.
        /// </summary>
        private void ReadPublication()
        {
            DataPublication.InitCaches(fPublication.ID);
            DataPublication.GPublication.InitPublication(fPublication.ID);
            DataPublication.GPublication.ReadPublication(fPublication);
            DataPublication.GPublicationMultiPageList.ReadMultiPages(fPublication.ID);
            DataPublication.GPublicationPageList.Clear();
            DataPublication.GPublicationPageList.AddRange(DataPublication.GPublicationMultiPageList.CreatePageList());
        }

        /// <summary>
        /// Reads the whole book again after a change of many pages (page order, variant, design,
        /// unplace all) and shows the spread shown before, or the last one if the book became
        /// shorter.
        /// </summary>
        public void GlobalReReadPublication()
        {
            if (fPublication == null)
            {
                return;
            }
            int lMultipageIndex = MultipageIndex;
            ReadPublication();
            // The placements may have changed in the database, so the pictures take them from there.
            fPublication.AlbumPictures.ReReadStates(fPublication.ID);
            SetUnplacedPicturesSort();
            SetPage(Math.Min(lMultipageIndex, DataPublication.GPublicationMultiPageList.MaxMultipageIndex()));
        }

        /// <summary>
        /// Saves changes still pending in the spread editor: closing the picture toolbar saves the
        /// picture changed in it.
        /// </summary>
        public void CheckChanges()
        {
            ucSpreadEditor.HideToolStrip();
        }

        public void InitVisuals()
        {
            this.BackColor = ApplicationConfig.cBackgroundColor;
            ucSpreadEditor.InitVisuals();
            ucoAlbumPictureList.InitVisuals();
        }

        #endregion publication

        #region pages

        [Browsable(false)]
        public bool OnFirstPage
        {
            get { return MultipageIndex <= 0; }
        }

        [Browsable(false)]
        public bool OnLastPage
        {
            get { return MultipageIndex >= DataPublication.GPublicationMultiPageList.MaxMultipageIndex(); }
        }

        public void FirstPage()
        {
            ShowMultipage(0);
        }

        public void PrevPage()
        {
            if (!OnFirstPage)
            {
                ShowMultipage(MultipageIndex - 1);
            }
        }

        public void NextPage()
        {
            if (!OnLastPage)
            {
                ShowMultipage(MultipageIndex + 1);
            }
        }

        public void LastPage()
        {
            ShowMultipage(DataPublication.GPublicationMultiPageList.MaxMultipageIndex());
        }

        /// <summary>
        /// Moves the user to a spread: pending changes are saved first.
        /// </summary>
        public void ShowMultipage(int aMultipageIndex)
        {
            CheckChanges();
            SetPage(aMultipageIndex);
            ActualizeThumbSize();
        }

        /// <summary>
        /// Shows the spread holding the page. False when no spread holds it.
        /// </summary>
        public bool ShowPage(int aPageID)
        {
            DataPublicationMultiPage lMultiPage = DataPublication.GPublicationMultiPageList.GetByPageID(aPageID);
            if (lMultiPage == null)
            {
                return false;
            }
            SetPage(lMultiPage.MultipageIndex);
            return true;
        }

        /// <summary>
        /// Shows the spread from the pages in memory.
        /// </summary>
        public void SetPage(int aMultipageIndex)
        {
            if (LoadSpreadEditor(aMultipageIndex) != null)
            {
                ucSpreadEditor.Invalidate(true);
            }
        }

        /// <summary>
        /// Loads the spread into the spread editor from its pages' layouts in memory and returns the
        /// spread the editor now shows; null, with the editor unchanged, when no page has the index.
        /// </summary>
        public EdContainerMultiPage LoadSpreadEditor(int aMultipageIndex)
        {
            DataPublicationPage lLeftPage, lRightPage;
            DataPublication.GPublicationMultiPageList.GetBothPages(aMultipageIndex, out lLeftPage, out lRightPage);
            if (lLeftPage == null && lRightPage == null)
            {
                return null;
            }
            ucSpreadEditor.MultipageIndex = aMultipageIndex;
            ucSpreadEditor.LoadSpreadEditor();
            ucSpreadEditor.SetPageZoom();
            return ucSpreadEditor.MultiPage;
        }

        /// <summary>
        /// A page's layout or pictures changed: its card (thumbnail and warnings) is read again,
        /// and the spread editor repaints if it shows the page.
        /// </summary>
        public void ucSpreadEditor_InvalidateSpreadCard(DataPublicationPage aPage)
        {
            aPage.ReadPagePicture();
            DataPublication.GPublicationMultiPageList.ReInitInfos(aPage.MultipageIndex);
            if (aPage.MultipageIndex == MultipageIndex)
            {
                ucSpreadEditor.Invalidate(true);
            }
        }

        /// <summary>
        /// Shows the spread holding the placed picture with its frame selected.
        /// </summary>
        public void ShowPicture(AlbumPicture aPicture)
        {
            if (aPicture.PublicationPageID == null)
            {
                return;
            }
            CheckChanges();
            if (!ShowPage(aPicture.PublicationPageID.Value))
            {
                return;
            }
            foreach (EdPhoboImage lImage in ucSpreadEditor.MultiPage.GetPhoboImageListByPageID(aPicture.PublicationPageID.Value))
            {
                if (lImage.OimID == aPicture.ID)
                {
                    ucSpreadEditor.MultiPage.CurrentComponent = lImage;
                    break;
                }
            }
            ActualizeThumbSize();
        }

        #endregion pages

        #region zoom

        [Browsable(false)]
        public bool ZoomToFit
        {
            get { return ucSpreadEditor.LastZoomType == ZoomType.Fit; }
        }

        public void Zoom2Fit()
        {
            SetZoomType(ZoomType.Fit);
            ucSpreadEditor.SetPageZoom();
            ActualizeThumbSize();
        }

        /// <summary>
        /// Each step enlarges the spread by a quarter, as the program's page editor does.
        /// </summary>
        public void ZoomIn()
        {
            SetZoomType(ZoomType.FixedZoom);
            ucSpreadEditor.Zoom = ucSpreadEditor.Zoom * 1.25f;
            ucSpreadEditor.ZoomView();
            ActualizeThumbSize();
        }

        public void ZoomOut()
        {
            SetZoomType(ZoomType.FixedZoom);
            ucSpreadEditor.Zoom = ucSpreadEditor.Zoom * 0.8f;
            ucSpreadEditor.ZoomView();
            ActualizeThumbSize();
        }

        /// <summary>
        /// The spread editor reads the zoom type from both itself and the publication.
        /// </summary>
        private void SetZoomType(ZoomType aZoomType)
        {
            ucSpreadEditor.LastZoomType = aZoomType;
            DataPublication.GPublication.LastZoomType = aZoomType;
        }

        #endregion zoom

        #region undo

        public bool CanUndo()
        {
            return fPublication != null && fUndoBuffer.CanUndo(fPublication.ID);
        }

        public bool CanRedo()
        {
            return fPublication != null && fUndoBuffer.CanRedo(fPublication.ID);
        }

        public void Undo()
        {
            if (CanUndo())
            {
                fUndoBuffer.Undo();
            }
        }

        public void Redo()
        {
            if (CanRedo())
            {
                fUndoBuffer.Redo();
            }
        }

        #endregion undo

        #region pictures

        public RListView ImageListView()
        {
            return ucoAlbumPictureList.livPictures;
        }

        /// <summary>
        /// The unplaced pictures, which autoflow places in their order, take the sort of the picture
        /// list, and the list sorts and groups its pictures again.
        /// </summary>
        public void SetUnplacedPicturesSort()
        {
            if (fPublication == null)
            {
                return;
            }
            ucoAlbumPictureList.SetPictureSort(fPublication.AlbumPictures.UnplacedPictures);
            ucoAlbumPictureList.SetPictureSort(fPublication.AlbumPictures.AllPictures);
        }

        /// <summary>
        /// A picture taken off its page goes back among the unplaced pictures at the position it
        /// had there (0 is the first).
        /// </summary>
        public void InsertUnplacedToStack(AlbumPicture aPicture, int aIndex)
        {
            AlbumPictureList lPictures = fPublication.AlbumPictures;
            lPictures.UnplacedPictures.Refresh();
            if (aIndex >= 0 && aIndex < lPictures.UnplacedPictures.Count)
            {
                AlbumPicture lAtIndex = lPictures.UnplacedPictures.GetItemAt(aIndex) as AlbumPicture;
                if (lAtIndex != null && lAtIndex != aPicture)
                {
                    lPictures.Move(lPictures.IndexOf(aPicture), lPictures.IndexOf(lAtIndex));
                }
            }
            SetUnplacedPicturesSort();
        }

        /// <summary>
        /// The image processing has finished a picture: its data is read again and the spread
        /// repaints.
        /// </summary>
        public void PictureChanged(int aPicID)
        {
            EdPicture lPicture = EdPictures.PicturesCache == null ? null : EdPictures.PicturesCache.TryGetPicture(aPicID);
            if (lPicture != null)
            {
                lPicture.ReRead();
            }
            ucSpreadEditor.Invalidate(true);
        }

        public void InvalidateAlbumPictures()
        {
            ucoAlbumPictureList.livPictures.Invalidate();
        }

        public void InvalidateAlbumPicture(int aOimID)
        {
            CallaViaUtilities.InvalidateAlbumPicture(aOimID, ucoAlbumPictureList.livPictures);
        }

        /// <summary>
        /// Asks the image processing for thumbnails of the pictures on the spread shown at the size
        /// they are drawn at now; the rethumb thread makes those that differ.
        /// </summary>
        public void ActualizeThumbSize()
        {
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            if (fPublication == null || lMultiPage == null)
            {
                return;
            }
            foreach (EdPhoboImage lImage in lMultiPage.GetPhoboImageListByPageID(0))
            {
                if (lImage.OimID == null || lImage.ImageDataID == null || lImage.ImageDataID >= 0)
                {
                    continue;
                }
                AlbumPicture lPicture = fPublication.AlbumPictures.FindByID(lImage.OimID.Value);
                if (lPicture == null)
                {
                    continue;
                }
                int lThumbSize = Math.Max(ucSpreadEditor.CoordinateConvertor.MMToPixX(lImage.ImageRect.Bounds.Width),
                    ucSpreadEditor.CoordinateConvertor.MMToPixY(lImage.ImageRect.Bounds.Height));
                if (lThumbSize > 0 && lThumbSize != lPicture.CurrentThumbSize)
                {
                    lPicture.DesiredThumbSize = lThumbSize;
                    Zendavio.Phobo.BusLa.ImageProcessing.AddThumbToRecreate(lPicture, lThumbSize);
                }
            }
        }

        #endregion pictures

        #region progress

        public void SetThumbProgressVisible(bool aVisible)
        {
            sepDown3.Visible = aVisible;
            lblThumbProgress.Visible = aVisible;
        }

        public void ShowThumbProgress(string aMessage)
        {
            lblThumbProgress.Text = aMessage;
            SetThumbProgressVisible(true);
        }

        public void SetProgressVisible(bool aVisible)
        {
            sepDown2.Visible = aVisible;
            btnProgress.Visible = aVisible;
            prbProgress.Visible = aVisible;
            lblProgress.Visible = aVisible;
        }

        public void SetProgress(ProgressChangedEventArgs e)
        {
            prbProgress.ProgressBar.Value = e.ProgressPercentage;
            // An exception in UserState shows its message as the tooltip and turns the bar red.
            if (e.UserState is Exception)
            {
                prbProgress.ToolTipText = (e.UserState as Exception).Message;
                prbProgress.BackColor = System.Drawing.Color.Red;
            }
            else
            {
                if (e.UserState != null)
                {
                    prbProgress.ToolTipText = e.UserState.ToString();
                }
                else
                {
                    prbProgress.ToolTipText = "";
                }
            }
        }

        private void btnProgress_Click(object sender, EventArgs e)
        {
            CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.Standalone, null);
        }

        #endregion progress

        #region spread changes

        public IMultipageContext CreateMultipageHelper()
        {
            return DataPublication.CreateMultipageHelper(MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
        }

        private DataPublicationPage GetPage(int aPageID)
        {
            return DataPublication.GPublicationMultiPageList.GetPageByID_Check(aPageID);
        }

        /// <summary>
        /// The pages the spread is saved under: a double page only under its first page.
        /// </summary>
        private void GetSpreadPageIDs(EdContainerMultiPage aMultiPage, out int aPage1ID, out int? aPage2ID)
        {
            aPage1ID = aMultiPage.Pages[0].PageID;
            aPage2ID = (aMultiPage.Pages.Count > 1 && !aMultiPage.IsDoublePage) ? aMultiPage.Pages[1].PageID : (int?)null;
        }

        /// <summary>
        /// After a spread was saved its pages are read again and their cards refreshed.
        /// </summary>
        private void RefreshSpreadPages(EdContainerMultiPage aMultiPage)
        {
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(aMultiPage, out lPage1ID, out lPage2ID);
            DataPublicationPage lPage1 = GetPage(lPage1ID);
            lPage1.ReRead();
            ucSpreadEditor_InvalidateSpreadCard(lPage1);
            if (lPage2ID.HasValue)
            {
                DataPublicationPage lPage2 = GetPage(lPage2ID.Value);
                lPage2.ReRead();
                ucSpreadEditor_InvalidateSpreadCard(lPage2);
            }
        }

        /// <summary>
        /// Saves the spread shown with an undo step. A change the user made to the page's layout
        /// turns the automatic variants of its pages off, so a later automatic layout does not
        /// override it.
        /// </summary>
        private void SaveMultipage(bool aUserPageEdit)
        {
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            IMultipageContext lMultipageContext = CreateMultipageHelper();
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);
            MultiPageEditUndoStep lUndoStep = null;
            DBClient.Query.ExecuteInTransaction(delegate()
            {
                // The undo step reads the stored pages, so it is made before they are saved.
                lUndoStep = new MultiPageEditUndoStep(lMultiPage, lMultipageContext, aUserPageEdit);
                DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
                if (aUserPageEdit)
                {
                    DataPublication.SetPageAutoVariants(lPage1ID, false);
                    if (lPage2ID.HasValue)
                    {
                        DataPublication.SetPageAutoVariants(lPage2ID.Value, false);
                    }
                }
            });
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            RefreshSpreadPages(lMultiPage);
            DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPage1ID, fPublication.AlbumPictures);
            if (lPage2ID.HasValue)
            {
                DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPage2ID.Value, fPublication.AlbumPictures);
            }
        }

        /// <summary>
        /// After pictures were placed or taken off, the lists of pictures follow.
        /// </summary>
        private void PicturesPlacementChanged()
        {
            fPublication.AlbumPictures.CommitChanges();
            SetUnplacedPicturesSort();
            Program.MainForm.ActualizePublicationPicturesView();
            ActualizeThumbSize();
            ucSpreadEditor.Invalidate(true);
        }

        /// <summary>
        /// The picture toolbar changed a picture in its frame (zoom, move, fit, rotation): the
        /// spread is saved, and a new rotation is stored with the picture too.
        /// </summary>
        private void ucSpreadEditor_SaveImageChanges(EdPhoboImage aPhoboImage)
        {
            AlbumPicture lAlbumPicture = aPhoboImage.OimID.HasValue ? fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value) : null;
            if (lAlbumPicture == null || lAlbumPicture.Rotation == aPhoboImage.SourceRotation)
            {
                SaveMultipage(false);
                ActualizeThumbSize();
                return;
            }

            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            IMultipageContext lMultipageContext = CreateMultipageHelper();
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);
            RotateImageUndoStep lUndoStep = null;
            DBClient.Query.ExecuteInTransaction(delegate()
            {
                DBClient.AssignQueryCommandText("Update OfflineImage.oimRotation");
                DBClient.Query.Parameters.Add("oimID", aPhoboImage.OimID);
                DBClient.Query.Parameters.Add("oimRotation", aPhoboImage.SourceRotation);
                DBClient.Query.Execute();
                lAlbumPicture.RotationNew = aPhoboImage.SourceRotation;
                lUndoStep = new RotateImageUndoStep(lMultiPage, lMultipageContext, aPhoboImage.OimID.Value, lAlbumPicture.Rotation, aPhoboImage.SourceRotation);
                DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
            });
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            RefreshSpreadPages(lMultiPage);
            fPublication.AlbumPictures.CommitChanges();
            Program.MainForm.ActualizePublicationPicturesView();
            ActualizeThumbSize();
        }

        /// <summary>
        /// An album picture was dropped on a frame. The frame's former picture, if any, goes back
        /// among the unplaced pictures.
        /// </summary>
        private void ucSpreadEditor_PlaceImage(AlbumPicture aAlbumPicture, EdPhoboImage aPhoboImage)
        {
            CheckChanges();
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            IMultipageContext lMultipageContext = CreateMultipageHelper();
            DataPublicationPage lPage = GetPage(aPhoboImage.PageID);
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);

            AlbumPicture lPictureOrig = null;
            if (aPhoboImage.ImageDataID != null && aPhoboImage.ImageDataID < 0)
            {
                lPictureOrig = fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value);
                if (lPictureOrig == null)
                {
                    throw new ApplicationException("Picture not found");
                }
            }

            PlaceImageUndoStep lUndoStep = null;
            bool lAlreadyPlaced = false;
            DBClient.Query.ExecuteInTransaction(delegate()
            {
                DBClient.AssignQueryCommandText("Place OfflineImage");
                DBClient.Query.Parameters.Add("oimID", aAlbumPicture.ID);
                aAlbumPicture.PublicationPageIDNew = aPhoboImage.PageID;
                DBClient.Query.Parameters.Add("ppgID", aAlbumPicture.PublicationPageIDNew);
                try
                {
                    DBClient.Query.Execute();
                }
                catch (Exception ex)
                {
                    // Only the database's "already placed" condition is reported to the user;
                    // any other error rolls the transaction back.
                    if (!DBClient.Connection.CheckException(ex, 3))
                    {
                        throw;
                    }
                    aAlbumPicture.PublicationPageIDNew = aAlbumPicture.PublicationPageID;
                    lAlreadyPlaced = true;
                    return;
                }
                if (lPictureOrig != null)
                {
                    DBClient.AssignQueryCommandText("Unplace OfflineImage");
                    DBClient.Query.Parameters.Add("oimID", lPictureOrig.ID);
                    DBClient.Query.Execute();
                    lPictureOrig.PublicationPageIDNew = null;
                }

                aPhoboImage.SetDatabinding(aAlbumPicture.ID, aAlbumPicture.PicID, aAlbumPicture.Rotation);
                aPhoboImage.FreeFitting = false;
                if (lPage.AutoVariants)
                {
                    lMultiPage.SetProperVariant(lMultiPage.PageByPosX_Check(aPhoboImage.PagePosX), lPage.Inteligence);
                }
                EdPicture lPicture = EdPictures.PicturesCache.GetPicture(aAlbumPicture.PicID);
                if (lPicture != null)
                {
                    aPhoboImage.PerformFitting(lPicture, aPhoboImage.SourceRotation);
                }
                // The undo step keeps the stored pages and the spread as changed here.
                lUndoStep = new PlaceImageUndoStep(lMultiPage, lMultipageContext, aAlbumPicture.ID, aPhoboImage.PageID,
                    lPictureOrig == null ? (int?)null : lPictureOrig.ID, false);
                DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
            });

            if (lAlreadyPlaced)
            {
                MessageBox.Show(WinFormsUtils.MainForm, Zendavio.Phobo.Properties.Resources.msgImageIsAlreadyPlaced,
                    Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            RefreshSpreadPages(lMultiPage);
            PicturesPlacementChanged();
        }

        /// <summary>
        /// A picture was dragged from one frame to another: it moves there, and the picture the
        /// target frame held takes its place in the source frame.
        /// </summary>
        private void ucSpreadEditor_ChangeImagePlacement(EdPhoboImageDragSource aPhoboImageSource, EdPhoboImage aPhoboImage)
        {
            CheckChanges();
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            EdContainerMultiPage lSrcMultiPage = aPhoboImageSource.MultiPage;
            EdPhoboImage lSrcImage = aPhoboImageSource.Image;
            if (lSrcMultiPage == null || lSrcMultiPage.Pages[0].PageID == lMultiPage.Pages[0].PageID)
            {
                lSrcMultiPage = lMultiPage;
                lSrcImage = lMultiPage.ComponentByID(lSrcImage.ID) as EdPhoboImage;
            }
            if (lSrcImage == null || lSrcImage.ImageDataID == null || lSrcImage.ImageDataID >= 0)
            {
                return;
            }
            AlbumPicture lSrcPicture = fPublication.AlbumPictures.FindByID(lSrcImage.OimID.Value);
            if (lSrcPicture == null)
            {
                throw new ApplicationException("Picture not found");
            }
            AlbumPicture lDstPicture = null;
            if (aPhoboImage.ImageDataID != null && aPhoboImage.ImageDataID < 0)
            {
                lDstPicture = fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value);
                if (lDstPicture == null)
                {
                    throw new ApplicationException("Picture not found");
                }
            }
            int lSrcPageID = lSrcImage.PageID;
            int lDstPageID = aPhoboImage.PageID;

            // Both pictures are looked up before either frame changes.
            aPhoboImage.SetDatabinding(lSrcPicture.ID, lSrcPicture.PicID, lSrcPicture.Rotation);
            if (lDstPicture == null)
            {
                lSrcImage.ClearDatabinding();
            }
            else
            {
                lSrcImage.SetDatabinding(lDstPicture.ID, lDstPicture.PicID, lDstPicture.Rotation);
            }

            DataPublicationPage lDstPage = GetPage(lDstPageID);
            EdContainerPageItem lDstPageItem = lMultiPage.PageByPosX_Check(aPhoboImage.PagePosX);
            if (lDstPage.AutoVariants)
            {
                lMultiPage.SetProperVariant(lDstPageItem, lDstPage.Inteligence);
            }
            DataPublicationPage lSrcPage = GetPage(lSrcPageID);
            EdContainerPageItem lSrcPageItem = lSrcMultiPage.PageByPosX_Check(lSrcImage.PagePosX);
            if (lSrcPageItem != lDstPageItem && lDstPicture != null && lSrcPage.AutoVariants)
            {
                lSrcMultiPage.SetProperVariant(lSrcPageItem, lSrcPage.Inteligence);
            }
            PerformFitting(aPhoboImage);
            PerformFitting(lSrcImage);

            IMultipageContext lMultipageContext = CreateMultipageHelper();
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);
            ChangeImagePlacementUndoStep lUndoStep = null;
            DBClient.Query.ExecuteInTransaction(delegate()
            {
                DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
                DBClient.Query.Parameters.Add("oimID", lSrcPicture.ID);
                lSrcPicture.PublicationPageIDNew = lDstPageID;
                DBClient.Query.Parameters.Add("ppgID", lSrcPicture.PublicationPageIDNew);
                DBClient.Query.Execute();
                if (lDstPicture != null)
                {
                    DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
                    DBClient.Query.Parameters.Add("oimID", lDstPicture.ID);
                    lDstPicture.PublicationPageIDNew = lSrcPageID;
                    DBClient.Query.Parameters.Add("ppgID", lDstPicture.PublicationPageIDNew);
                    DBClient.Query.Execute();
                }
                // Within the spread shown one step covers both frames; a source in another spread
                // gets a step of its own.
                EdContainerMultiPage lUndoSrcMultiPage = lSrcMultiPage == lMultiPage ? null : lSrcMultiPage;
                IMultipageContext lSrcMultipageContext = lUndoSrcMultiPage == null ? null : DataPublication.CreateMultipageHelper(lSrcPage.MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
                lUndoStep = new ChangeImagePlacementUndoStep(lSrcPicture.ID, lDstPageID, lSrcPageID,
                    lDstPicture == null ? (int?)null : lDstPicture.ID, lMultiPage, lMultipageContext, lUndoSrcMultiPage, lSrcMultipageContext);
                DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
                if (lUndoSrcMultiPage != null)
                {
                    int lSrcPage1ID;
                    int? lSrcPage2ID;
                    GetSpreadPageIDs(lUndoSrcMultiPage, out lSrcPage1ID, out lSrcPage2ID);
                    DataPublication.SaveMultipageEx(lSrcPage1ID, lSrcPage2ID, lUndoSrcMultiPage, lSrcMultipageContext);
                }
            });
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            RefreshSpreadPages(lMultiPage);
            if (lSrcMultiPage != lMultiPage)
            {
                RefreshSpreadPages(lSrcMultiPage);
            }
            PicturesPlacementChanged();
        }

        private void PerformFitting(EdPhoboImage aPhoboImage)
        {
            if (aPhoboImage.ImageDataID == null)
            {
                return;
            }
            aPhoboImage.FreeFitting = false;
            EdPicture lPicture = EdPictures.PicturesCache.GetPicture(aPhoboImage.ImageDataID.Value);
            if (lPicture != null)
            {
                aPhoboImage.PerformFitting(lPicture, aPhoboImage.SourceRotation);
            }
        }

        /// <summary>
        /// The picture toolbar took a picture off its frame; it goes first among the unplaced
        /// pictures.
        /// </summary>
        private void ucSpreadEditor_UnplaceImage(EdPhoboImage aPhoboImage)
        {
            if (aPhoboImage.ImageDataID == null || aPhoboImage.ImageDataID >= 0)
            {
                return;
            }
            AlbumPicture lPicture = fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value);
            if (lPicture == null)
            {
                throw new ApplicationException("Picture not found");
            }
            const int cStackIndex = 0;
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            IMultipageContext lMultipageContext = CreateMultipageHelper();
            DataPublicationPage lPage = GetPage(aPhoboImage.PageID);
            int lPage1ID;
            int? lPage2ID;
            GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);

            aPhoboImage.ClearDatabinding();
            if (lPage.AutoVariants)
            {
                lMultiPage.SetProperVariant(lMultiPage.PageByPosX_Check(aPhoboImage.PagePosX), lPage.Inteligence);
            }
            UnplaceImageUndoStep lUndoStep = null;
            DBClient.Query.ExecuteInTransaction(delegate()
            {
                DBClient.AssignQueryCommandText("Unplace OfflineImage");
                DBClient.Query.Parameters.Add("oimID", lPicture.ID);
                DBClient.Query.Execute();
                lPicture.PublicationPageIDNew = null;
                lUndoStep = new UnplaceImageUndoStep(lMultiPage, lMultipageContext, lPicture.ID, lPage.PageID, cStackIndex);
                DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
            });
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            RefreshSpreadPages(lMultiPage);
            fPublication.AlbumPictures.CommitChanges();
            InsertUnplacedToStack(lPicture, cStackIndex);
            Program.MainForm.ActualizePublicationPicturesView();
            ActualizeThumbSize();
            ucSpreadEditor.Invalidate(true);
        }

        #endregion spread changes

        #region inserting

        /// <summary>
        /// A new component goes into the page body of the spread shown, half the page's size and in
        /// its middle, on the page its centre falls on; the spread is saved as the user's change
        /// and the component is selected.
        /// </summary>
        private DataPublicationPage InsertComponent(EdComponent aComponent)
        {
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            aComponent.ID = EdCommon.CreateComponentID(aComponent.GetClassName(), this.Name);
            aComponent.Bounds = GetInsertBounds();
            aComponent.ZZoneType = enZZoneType.zztBody;
            lMultiPage.Components.Insert(lMultiPage.GetZZoneEndIndex(enZZoneType.zztBody), aComponent);
            aComponent.Parent = lMultiPage;
            lMultiPage.InitComponentsZOrder();
            int lPageNum = 0;
            if (lMultiPage.Pages.Count > 1 && aComponent.Left + aComponent.Width / 2 > lMultiPage.Width / 2)
            {
                lPageNum = 1;
            }
            aComponent.PageID = lMultiPage.Pages[lPageNum].PageID;
            aComponent.PagePosX = lMultiPage.Pages[lPageNum].PagePosX;
            lMultiPage.CurrentComponent = aComponent;
            return GetPage(aComponent.PageID);
        }

        private System.Drawing.Rectangle GetInsertBounds()
        {
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            int lWidth = lMultiPage.Pages[0].Width;
            int lHeight = lMultiPage.Pages[0].Height;
            // The cover spread is one page wide; its half is used.
            if (MultipageIndex == 0)
            {
                lWidth /= 2;
            }
            System.Drawing.Rectangle lRect = new System.Drawing.Rectangle(lWidth / 4, lHeight / 4, lWidth / 2, lHeight / 2);
            // With a component of the right page selected, the new one goes onto that page.
            if (lMultiPage.Pages.Count > 1 && lMultiPage.CurrentComponent != null && lMultiPage.CurrentComponent.PagePosX == 1)
            {
                lRect.X += lWidth;
            }
            return lRect;
        }

        private bool CheckReadOnly()
        {
            if (fPublication.ReadOnly)
            {
                CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
                return true;
            }
            return false;
        }

        private void InsertFinished()
        {
            SaveMultipage(true);
            ucSpreadEditor.Invalidate(true);
        }

        public void InsertLine()
        {
            if (CheckReadOnly())
            {
                return;
            }
            CheckChanges();
            EdLine lLine = new EdLine();
            DataPublicationPage lPage = InsertComponent(lLine);
            DesignDefaults lDefaults = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
            DesignColors lColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
            lLine.LineDirection = enEdLineDirection.ldLTRB;
            lLine.PenWidth = lDefaults.LineStrokeWidth;
            // A stroke colour of -2 is stored as is; any other is taken from the design's colours.
            if (lDefaults.LineStrokeColor == -2)
            {
                lLine.PenColor = lDefaults.LineStrokeColor;
            }
            else
            {
                lLine.PenColor_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.LineStrokeColor, lPage.DesignStyleID));
            }
            InsertFinished();
        }

        public void InsertRect()
        {
            if (CheckReadOnly())
            {
                return;
            }
            CheckChanges();
            EdRectangle lRectangle = new EdRectangle();
            DataPublicationPage lPage = InsertComponent(lRectangle);
            DesignDefaults lDefaults = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
            DesignColors lColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
            lRectangle.FrameWidth = lDefaults.RectStrokeWidth;
            if (lDefaults.RectStrokeColor == -1 || lDefaults.RectStrokeColor == -2)
            {
                lRectangle.FrameColor = lDefaults.RectStrokeColor;
            }
            else
            {
                lRectangle.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.RectStrokeColor, lPage.DesignStyleID));
            }
            if (lDefaults.RectColor == -1 || lDefaults.RectColor == -2)
            {
                lRectangle.Color = lDefaults.RectColor;
            }
            else
            {
                lRectangle.Color_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.RectColor, lPage.DesignStyleID));
            }
            InsertFinished();
        }

        /// <summary>
        /// Inserts an empty picture frame, which an album picture can then be dropped on.
        /// </summary>
        public void InsertPicture()
        {
            if (CheckReadOnly())
            {
                return;
            }
            CheckChanges();
            EdPhoboImage lImage = new EdPhoboImage();
            // The picture fills the frame, cropped to it.
            lImage.Fitting = enEdImageFitting.ifProportionalCrop;
            DataPublicationPage lPage = InsertComponent(lImage);
            DesignDefaults lDefaults = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
            DesignColors lColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
            lImage.FrameWidth = lDefaults.PictStrokeWidth;
            if (lDefaults.PictStrokeColor == -1 || lDefaults.PictStrokeColor == -2)
            {
                lImage.FrameColor = lDefaults.PictStrokeColor;
            }
            else
            {
                lImage.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.PictStrokeColor, lPage.DesignStyleID));
            }
            InsertFinished();
        }

        /// <summary>
        /// Inserts a text box in the design's default text style, or in 12-point black text when the
        /// design has none.
        /// </summary>
        public void InsertText()
        {
            if (CheckReadOnly())
            {
                return;
            }
            CheckChanges();
            EdPhoboText lText = new EdPhoboText();
            DataPublicationPage lPage = InsertComponent(lText);
            DesignDefaults lDefaults = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
            DesignColors lColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
            lText.FrameWidth = lDefaults.TextStrokeWidth;
            if (lDefaults.TextStrokeColor == -1 || lDefaults.TextStrokeColor == -2)
            {
                lText.FrameColor = lDefaults.TextStrokeColor;
            }
            else
            {
                lText.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.TextStrokeColor, lPage.DesignStyleID));
            }
            if (lDefaults.TextColor == -1 || lDefaults.TextColor == -2)
            {
                lText.Color = lDefaults.TextColor;
            }
            else
            {
                lText.Color_Direct = WPFUtils.WPFColorToDirectColor(lColors.GetColor(lDefaults.TextColor, lPage.DesignStyleID));
            }
            DesignTextStyles lTextStyles = DataPublication.GPublication.DesignTextStyles(lPage.CoverPage);
            DesignTextStyle lTextStyle = lTextStyles == null ? null : lTextStyles.GetByID(lDefaults.TextStyle);
            if (lTextStyle == null)
            {
                lText.TextAlignment = enEdTextBoxAlign.taLeft;
                lText.Font.ID = 2;
                lText.Font.StyleID = null;
                lText.Font.ColorID = -2;
                lText.Font.Color_Direct = WPFUtils.WPFColorToDirectColor(System.Windows.Media.Colors.Black);
                // Font sizes are in thousandths of a point.
                lText.Font.Size = 12000;
            }
            else
            {
                EdTextStyleItem lTextStyleItem = new EdTextStyleItem();
                lTextStyleItem.RowCount = 1;
                lTextStyleItem.TextStyleID = lTextStyle.XID;
                lText.TextStylesCollection.Add(lTextStyleItem);
                lText.TextAlignment = lTextStyle.Align;
                lText.Font.ID = lTextStyle.CurrentFonID;
                lText.Font.StyleID = lTextStyle.XID;
                lText.Font.ColorID = -2;
                if (lTextStyle.DclID != null)
                {
                    int? lColorID = lColors.GetColorID(lTextStyle.DclID.Value, lPage.DesignStyleID);
                    if (lColorID != null)
                    {
                        lText.Font.ColorID = lColorID.Value;
                    }
                }
                lText.Font.Size = lTextStyle.FontSize;
            }
            InsertFinished();
        }

        /// <summary>
        /// Locks the design's background components against editing, or unlocks them.
        /// </summary>
        public void ToggleLockBacground()
        {
            ApplicationConfig.BackgroundLocked = !ApplicationConfig.BackgroundLocked;
            ucSpreadEditor.Invalidate(true);
        }

        #endregion inserting

        #region templates

        private void GetSpreadPages(out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
        {
            DataPublication.GPublicationMultiPageList.GetBothPages(MultipageIndex, out aLeftPage, out aRightPage);
        }

        private bool CanChangeTemplate(DataPublicationPage aPage)
        {
            return aPage != null && fPublication != null && !fPublication.ReadOnly
                && aPage.Suitable != enPageTemplateSuitable.CoverPage
                && aPage.Suitable != enPageTemplateSuitable.DoublePage;
        }

        public bool CanChangeLeftTemplate()
        {
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            return CanChangeTemplate(lLeftPage);
        }

        public bool CanChangeRightTemplate()
        {
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            return CanChangeTemplate(lRightPage);
        }

        /// <summary>
        /// A double-page template needs both pages of an inner spread.
        /// </summary>
        public bool CanChangeDoubleTemplate()
        {
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            return CanChangeTemplate(lLeftPage) && lRightPage != null && !lLeftPage.CoverPage && !lRightPage.CoverPage
                && lRightPage.Suitable != enPageTemplateSuitable.CoverPage;
        }

        public void ChangeLeftTemplate()
        {
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            ChangeTemplate(lLeftPage);
        }

        public void ChangeRightTemplate()
        {
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            ChangeTemplate(lRightPage);
        }

        /// <summary>
        /// The page of the spread at the spread editor's page position.
        /// </summary>
        private DataPublicationPage GetPageByPosX(int aPosX)
        {
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            if (lMultiPage == null)
            {
                return null;
            }
            foreach (EdContainerPageItem lPageItem in lMultiPage.Pages)
            {
                if (lPageItem.PagePosX == aPosX)
                {
                    return GetPage(lPageItem.PageID);
                }
            }
            return null;
        }

        private bool ucSpreadEditor_CanChangeTemplate(int aPosX)
        {
            return CanChangeTemplate(GetPageByPosX(aPosX));
        }

        private void ucSpreadEditor_ChangeTemplate(int aPosX)
        {
            ChangeTemplate(GetPageByPosX(aPosX));
        }

        /// <summary>
        /// Lets the user pick a template or colour variant for the page and applies it to the
        /// spread with an undo step; pictures the new template has no frame for are unplaced.
        /// </summary>
        private void ChangeTemplate(DataPublicationPage aPage)
        {
            if (!CanChangeTemplate(aPage))
            {
                return;
            }
            CheckChanges();
            EdContainerMultiPage lMultiPage = ucSpreadEditor.MultiPage;
            DataPublicationPage lLeftPage, lRightPage;
            GetSpreadPages(out lLeftPage, out lRightPage);
            int lPageIndex = lMultiPage.PageIndexByPageID(aPage.PageID);
            int lVariantIndex = lPageIndex < 0 ? -1 : lMultiPage.Pages[lPageIndex].VariantIndex;
            int lDegID = aPage.CoverPage ? DataPublication.GPublication.DegIDCover.Value : DataPublication.GPublication.DegIDInner;
            // Two pages of an inner spread can take a double-page template.
            bool lNoDoublePage = aPage.CoverPage || lLeftPage == null || lRightPage == null;

            TemplateChange lTemplateChange = new TemplateChange();
            frmSelectPageTemplate.SelectPageTemplate(aPage, lVariantIndex, lMultiPage.GetPhoboImageListByPageID(aPage.PageID), lDegID, lNoDoublePage, ref lTemplateChange);
            if (lTemplateChange.Result != DialogResult.OK || lTemplateChange.Changed == frmSelectPageTemplate.ChangedType.None)
            {
                return;
            }

            MultipageHelper lMultipageHelper = DataPublication.CreateMultipageHelper(MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
            ChangeTemplateUndoStep lUndoStep = null;
            if (lTemplateChange.Changed == frmSelectPageTemplate.ChangedType.ColorVariant)
            {
                if (lTemplateChange.DstID.HasValue)
                {
                    PublicationOperation.ChangeColorVariant(lMultiPage, aPage, lTemplateChange.DstID.Value, lMultipageHelper, out lUndoStep);
                }
            }
            else
            {
                PublicationOperation.ChangeMultipageTemplate(lMultiPage, lTemplateChange.TemplateID, lTemplateChange.DstID,
                    lTemplateChange.VariantIndex, lTemplateChange.AutoVariant, DataPublication.GPublication.DegIDInner,
                    lLeftPage, lRightPage, lTemplateChange.Pos, fPublication.AlbumPictures, lMultipageHelper, out lUndoStep);
            }
            if (lUndoStep == null)
            {
                return;
            }
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);

            // As the template step's undo does: the pages are read again, then the spread is shown
            // from them.
            int lMultipageIndex = MultipageIndex;
            foreach (ChangeTemplatePage lChangedPage in lUndoStep.Pages)
            {
                DataPublicationPage lPage = GetPage(lChangedPage.PageID);
                lPage.ReRead();
                ucSpreadEditor_InvalidateSpreadCard(lPage);
            }
            SetPage(lMultipageIndex);
            PicturesPlacementChanged();
        }

        #endregion templates

        #region whole publication

        /// <summary>
        /// After a change of the whole book, as its undo step's commit does.
        /// </summary>
        private void PublicationChanged()
        {
            GlobalReReadPublication();
            ActualizeThumbSize();
            Program.MainForm.ActualizePublicationPicturesView();
        }

        /// <summary>
        /// Changes the product variant (page count) of the book, from the inner layout given. The
        /// variant is the later version's (BusLa), which the variant menu items carry.
        /// </summary>
        public void SetPublicationVariant(Zendavio.Phobo.BusLa.DataProductVariant aVariant, int aLayIDInner)
        {
            CheckChanges();
            ChangePublicationVariantUndoStep lUndoStep;
            PublicationOperation.SetPublicationVariant(fPublication, aVariant, aLayIDInner, out lUndoStep);
            // No step: the book has this variant already.
            if (lUndoStep == null)
            {
                return;
            }
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            fPublication.ReRead();
            PublicationChanged();
        }

        /// <summary>
        /// Takes every picture and text off the book's pages.
        /// </summary>
        public void UnplaceAll()
        {
            CheckChanges();
            UnplaceAllUndoStep lUndoStep;
            PublicationOperation.UnplaceAll(out lUndoStep);
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            PublicationChanged();
        }

        /// <summary>
        /// Fills the book's empty frames, spread by spread, with the pictures in their order.
        /// </summary>
        public void PlaceAll(BindableListCollectionView aImages)
        {
            CheckChanges();
            UnplaceAllUndoStep lUndoStep;
            PublicationOperation.PlaceAll(aImages, out lUndoStep);
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            PublicationChanged();
        }

        /// <summary>
        /// Lays the book out again with the templates of its new design, format or product, which
        /// the user has just chosen.
        /// </summary>
        public void TransformPublication()
        {
            CheckChanges();
            TransformPublicationUndoStep lUndoStep;
            PublicationOperation.TransformPublication(fPublication, out lUndoStep);
            fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
            PublicationChanged();
        }

        #endregion whole publication
    }
}
