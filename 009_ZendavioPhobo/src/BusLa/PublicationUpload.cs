/*
 * Prepares a publication for the web site and uploads it through the application's web service.
 * PublishBook first swaps locally assigned publication IDs for IDs allocated by the server. It
 * then renders every spread of the current global publication to JPEG files and writes a small XML
 * description into a temporary folder, queueing each file on one shared NetTransferJob. Only after
 * the job succeeds does it ask the server to publish the book and store the returned GUIDs
 * locally. The other entry points follow the same pattern of temp folder, upload job, then server
 * call for replication archives, while the XPS routines walk each page's component tree and save
 * user text as XPS documents with their fonts in the local database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

using Zendavio.Common;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using Zendavio.Common.NetTransfer;
using Zendavio.Common.WPF;
using Zendavio.Common.ZLib;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.BrimeRel;
using WPFUtils = Zendavio.Common.WPF.WPFUtils;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.Replication;
using Zendavio.Windows.Forms;
using Zendavio.PhoboSvc.NetTransfer;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Holds only two constants and static methods, so all shared state lives in the global
    /// DataPublication caches, the database clients and the web service proxies the methods receive
    /// or create.
    /// </summary>
    public class PublicationUpload
    {
        /// <summary>
        /// Размер изображения для Facebook (3:4)
        /// </summary>
        private const int cFaceBookWidth = 130;
        /// <summary>
        /// Target box, in pixels, for the small T-series preview images: CalcZoom fits half the
        /// cover into this width and height to obtain lThumbZoom.
        /// </summary>
        private const int cFaceBookHeight = 110;

        /// <summary>
        /// Публикация книги со скринов, загрузка на сайт и описание.
        /// </summary>
        /// <param name="aWebSevice">Подключенный серверный Web-cервис.</param>
        public static bool PublishBook(WebServiceSTADBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
        {
            // Выделение ID для локально созданных публикаций
            AllocatePublicationIDs(aWebService);
            //
            NetTransferJob lUploadJob = new NetTransferJob();
            // A fresh GUID-named folder gives each run its own files. The finally block deletes it
            // together with everything generated in it, also after an exception or an early
            // return.
            string lTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(lTempDir);

            // Everything after the folder is created runs inside try, so the folder is removed
            // whether image generation, the upload, the server call or the database update fails.
            try
            {
                // Filled by GeneratePublicationImages: the number of inner page bitmaps and the
                // pixel sizes of one inner page and one cover side, all passed on to the server
                // call below.
                int lPages;
                System.Drawing.Size lPageSize, lCoverSize;
                // The progress value stays 0 here; only the text changes between the preparation
                // stage and the sending stage.
                aWorker.ReportProgress(0, String.Format("{0} - {1}", Properties.Resources.PublicationUpload_PublishBook, Properties.Resources.PublicationUpload_PublishBook_prepare));
                
                // Генерация файло для публикации
                GeneratePublicationImages(lTempDir, aWebService, lUploadJob, out lPages, out lPageSize, out lCoverSize);

                // Файл с информацией для обновления просмотрщика на сайте
                GenerateRefreshXML(lPageSize, lTempDir, aWebService, lUploadJob);
                //
                aWorker.ReportProgress(0, String.Format("{0} - {1}", Properties.Resources.PublicationUpload_PublishBook, Properties.Resources.PublicationUpload_PublishBook_send));
                // запускаем закачку на сервер
                if (!lUploadJob.ProcessTasks(aWorker)) return false;
              
                // Получаем вызываем просмотр книги
                string lPublicGUID, lAuthorGUID;
                // Reached only after ProcessTasks returned true, so the queued images and XML have
                // been sent. It passes the inner bitmap count, the fixed values 4 and 5, and the
                // page and cover pixel sizes, and receives a public GUID and an author GUID.
                aWebService.PublishBook(out lPublicGUID, out lAuthorGUID, DataPublication.GPublication.PublicationID, 
                        DataPublication.GPublication.Name, lPages, 4, 5, lPageSize.Width, lPageSize.Height, lCoverSize.Width, lCoverSize.Height);

                // Делаем ссылки на созданную публикацию в базе данных
                ThreadDBClient.AssignQueryCommandText("Update Published Publication");
                // Stores both GUIDs against the publication ID through the named query on the
                // thread's DB client, after the command text has been assigned.
                ThreadDBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
                ThreadDBClient.Query.Parameters.Add("ppuPublicGUID", lPublicGUID);
                ThreadDBClient.Query.Parameters.Add("ppuAuthorGUID", lAuthorGUID);
                ThreadDBClient.Query.Execute();
                
                // True only when the upload succeeded and both the server call and the update
                // threw nothing; any exception propagates after the finally cleanup.
                return true;
            }
            finally
            {
                // Чистим временные файлы
                try
                {
                    // Recursive delete of the whole temporary folder. Any error here is swallowed,
                    // so a cleanup problem neither changes the return value nor replaces an
                    // exception already in flight.
                    Directory.Delete(lTempDir, true);
                }
                catch
                {
                    // Не учитываем ошибки очистки
                }
            }
        }

        /// <summary>
        /// Генерация файла для обновления просмотрщика на сайте
        /// </summary>
        /// <param name="aPageSize"></param>
        /// <param name="aPath"></param>
        /// <param name="aWebService"></param>
        /// <param name="aUploadJob"></param>
        private static void GenerateRefreshXML(System.Drawing.Size aPageSize, string aPath, PhoboWebServiceSoapClient aWebService, NetTransferJob aUploadJob)
        {
            // Describes the rendered book to the site viewer in the attributes of a single
            // refreshbook element: paper size, page bitmap size, inner page count, cover flag and
            // cover overhang.
            DataPublication lPublication = DataPublication.GPublication;

            // The name has no extension. The same string is used as the remote file name of the
            // upload, next to the publish{ID}_jpg images.
            string lFileName = String.Format("publish{0}_xmlconfig", lPublication.PublicationID);
            string lFilePath = Path.Combine(aPath, lFileName);

            // cover_strength is 0 when the product's cover type is Suplle, and 1 otherwise,
            // including when the publication has no product at all.
            int lCover = (lPublication.Product != null && lPublication.Product.CoverType == enCoverType.Suplle) ? 0 : 1;
            // The inner page count comes from the spread list itself, not from the number of
            // bitmaps that were rendered.
            int lPages = DataPublication.GPublicationMultiPageList.InnerPages();
            // The UTF-8 writer goes straight to the temp file and is closed in finally, before the
            // file is queued for upload.
            XmlTextWriter lWrtr = new XmlTextWriter(lFilePath, System.Text.Encoding.UTF8);
            try
            {
                lWrtr.Formatting = System.Xml.Formatting.Indented;
                lWrtr.Indentation = 2;
                lWrtr.IndentChar = ' ';

                lWrtr.WriteStartDocument();
                lWrtr.WriteStartElement("refreshbook");

                // Paper dimensions are divided by 1000 before they are written; for example, a
                // stored width of 210000 becomes 210.
                lWrtr.WriteAttributeString("book_width", (lPublication.PaperSizeX / 1000).ToString());
                lWrtr.WriteAttributeString("book_height", (lPublication.PaperSizeY / 1000).ToString());
                // The bitmap size is the inner page pixel size that GeneratePublicationImages
                // returned, or 0 by 0 if no inner spread was rendered.
                lWrtr.WriteAttributeString("bitmap_width", aPageSize.Width.ToString());
                lWrtr.WriteAttributeString("bitmap_height", aPageSize.Height.ToString());
                lWrtr.WriteAttributeString("inner_pages", lPages.ToString());
                lWrtr.WriteAttributeString("cover_strength", lCover.ToString());
                // overlap is how far the cover extends beyond the page height, scaled the same
                // way: a cover height of 303000 and a paper height of 297000 give 6.
                lWrtr.WriteAttributeString("overlap", ((lPublication.CoverSizeY - lPublication.PaperSizeY) / 1000).ToString());

                lWrtr.WriteEndElement();
                lWrtr.WriteEndDocument();
            }
            finally
            {
                // Runs even if writing fails, so the file handle is released before the folder is
                // deleted in PublishBook.
                lWrtr.Close();
            }

            // Only queued here, not sent: the file is uploaded when PublishBook calls
            // ProcessTasks, to the service's endpoint URI under the remote name lFileName.
            WebSvcUploadTask lTask = new WebSvcUploadTask(10, aWebService.Endpoint.Address.Uri.AbsoluteUri, lFilePath, lFileName);
            aUploadJob.Tasks.Add(lTask);
        }
  
        /// <summary>
        /// Сохранение разворота в файл jpeg.
        /// </summary>
        private static void StoreToFileJpg(EdContainerMultiPage aMultiPage, Canvas aViewPort, string aPath, string aFileName, PhoboWebServiceSoapClient aWebService, NetTransferJob aUploadJob)
        {
            // Renders the viewport exactly as it is currently sized and positioned. Callers
            // therefore set the zoom, the viewport size and the spread's Canvas.Left before each
            // call, and each call produces one file and one queued upload task.
            string lFileName = Path.Combine(aPath, aFileName);

            using (MemoryStream lStream = new MemoryStream())
            {
                // Rendering goes into a memory stream first and is then written in one piece. The
                // given name carries no .jpg extension and serves as both the local and the remote
                // name.
                aMultiPage.RenderToStream(aViewPort, lStream, ImageFormat.Jpeg);
                File.WriteAllBytes(lFileName, lStream.ToArray());
                WebSvcUploadTask lTask = new WebSvcUploadTask(10, aWebService.Endpoint.Address.Uri.AbsoluteUri, lFileName, aFileName);
                aUploadJob.Tasks.Add(lTask);
            }
        }

        /// <summary>
        /// Формирует изображения для журнала.
        /// </summary>
        public static void GeneratePublicationImages(string aPath,  PhoboWebServiceSoapClient aWebService, NetTransferJob aUploadJob, 
            out int aPages, out System.Drawing.Size aPageSize, out System.Drawing.Size aCoverSize)
        {
            // Загружаем публикацию
            DataPublication.InitCaches(DataPublication.GPublication.PublicationID);
            // InitCaches reloads the global publication and its spread list for the current ID, so
            // the values read below reflect the stored data.
            DataPublication lPublication = DataPublication.GPublication;
            DataPublicationMultiPageList lMultiPages = DataPublication.GPublicationMultiPageList;

            // The outputs start at zero, so callers get defined values even when no spread sets
            // them; with no inner spread, aPageSize stays 0 by 0.
            aPages = 0;
            aPageSize = new System.Drawing.Size(0, 0);
            aCoverSize = new System.Drawing.Size(0, 0);

            // lConstSize is the target size given to CalcZoom for the main bitmaps. It is 400
            // without a product, 445 for the Small, Smallest and Variable size types, and 337 for
            // any other size type.
            int lConstSize = 100;
            Product lProduct = lPublication.Product;
            if (lProduct == null)
            {
                // отчеты
                lConstSize = 400;
            }
            else
            {
                switch (lProduct.SizeType)
                {
                    case enSizeType.Small:
                    case enSizeType.Smallest:
                    case enSizeType.Variable:
                        lConstSize = 445;
                        break;
                    default:
                        // журналы, каталоги
                        lConstSize = 337;
                        break;
                }
            }
            // Index of the last spread. The loop below runs from 0 through this index inclusive,
            // so it covers all Count spreads.
            int lPageCount = lMultiPages.Count - 1;
            // Inner page images are numbered from 1 (publish{ID}_jpg1, jpg2, ...), and previews
            // start at T2 because the cover preview takes T1.
            int lBitmapIndex = 1;// Для образцов подачи
            int lBitmapThumbIndex = 2;// Для превью
            string lBaseFileName = String.Format("publish{0}_jpg", lPublication.PublicationID);

            // целевое изображение 
            double lBitmapZoom, lThumbZoom, lZoom;
            int lBitmapPixWidth, lBitmapPixHeight, lTumbPixWidth;
            EdContainerMultiPage lMultiPage;
            DataPublicationPage FirstPublicationPage = null;
            DataPublicationPage SecondPublicationPage = null;
            DataPublicationPage lFirstPage = null;
            DataPublicationPage lSecondPage = null;

            // Вычисляем масштаб просмотра
            lMultiPages.GetBothPages(0, out lFirstPage, out lSecondPage);
            // The zoom is computed once from spread 0 and reused for every spread. The measured
            // box is half the cover width by the full cover height, fitted once into lConstSize
            // with 0 as the second size, and once into the thumbnail box.
            lMultiPage = DataPublication.LoadMultiPage(lFirstPage, lSecondPage, EdCoordinateConvertor.enDrawingMode.Business);
            // Высоту и ширину
            lMultiPage.CalcZoom((double)(lPublication.CoverSizeX / 2), lPublication.CoverSizeY, lConstSize, 0, out lBitmapZoom, out lBitmapPixWidth, out lBitmapPixHeight);
            // Тумбнела для facebook
            lMultiPage.CalcZoom((double)(lPublication.CoverSizeX / 2), lPublication.CoverSizeY, cFaceBookWidth, cFaceBookHeight, out lThumbZoom, out lBitmapPixWidth, out lBitmapPixHeight);

            // Each iteration rebuilds the multipage, helper and viewport for one spread, so
            // nothing rendered for one spread carries over to the next.
            for (int i = 0; i <= lPageCount; i++)
            {
                lMultiPages.GetBothPages(i, out lFirstPage, out lSecondPage);
                // Maps the raw spread entries to publication pages. SecondPublicationPage is
                // null-checked below, while FirstPublicationPage is used directly.
                DataPublication.GetFirstSecondPage(lFirstPage, lSecondPage, out FirstPublicationPage, out SecondPublicationPage);

                lMultiPage = DataPublication.LoadMultiPage(lFirstPage, lSecondPage, EdCoordinateConvertor.enDrawingMode.Business);
                
                int? lLastPageFromID = null;
                int? lLastPageFromDesignStyleID = null;
                // The second page's ID and design style go to the helper only when that page
                // exists and is not an Application page; otherwise both stay null.
                if (SecondPublicationPage != null && SecondPublicationPage.Suitable != enPageTemplateSuitable.Application)
                {
                    lLastPageFromID = SecondPublicationPage.PageID;
                    lLastPageFromDesignStyleID = SecondPublicationPage.DesignStyleID;
                }
                MultipageHelper lMultipageHelper = new MultipageHelper(FirstPublicationPage.CoverPage,
                    EdCoordinateConvertor.enDrawingMode.Business, lPublication, FirstPublicationPage.PageID,
                    FirstPublicationPage.DesignStyleID, lLastPageFromID, lLastPageFromDesignStyleID);

                //
                Canvas lViewPort = lMultiPage.PrepareViewPort(lMultipageHelper);
                // lSpread is the canvas inside the viewport. Shifting its Canvas.Left chooses
                // which part of the spread the fixed-size viewport renders.
                Canvas lSpread = lMultiPage.GetSpreadElement(lViewPort) as Canvas;
                
                // The finally block clears the viewers and the spread's children for each spread,
                // even when rendering throws.
                try
                {
                    // Cover spreads write the files O4, O1, Ox, T1, O2 and O3 and set aCoverSize.
                    // They leave lBitmapIndex unchanged, so they do not count as pages.
                    if (FirstPublicationPage.CoverPage)
                    {
                        FrameworkElement lShadeLeft;
                        FrameworkElement lShadeRight;
                        // О - обложка и корешок
                        lZoom = (lSpread.Width - lPublication.ShelfBackWidth) / 2.0;
                        // lZoom is the width of one cover side in layout units: the spread width
                        // minus the spine, halved. A spread of 420 with a spine of 20 gives 200,
                        // and its pixel size at lBitmapZoom becomes the viewport width.
                        lBitmapPixWidth = (int)lMultiPage.CalcPixSize(lBitmapZoom, lZoom);
                        lBitmapPixHeight = (int)lMultiPage.CalcPixSize(lBitmapZoom, lSpread.Height);
                        lMultiPage.SetupViewPort(lViewPort, lBitmapZoom, lBitmapPixWidth, lBitmapPixHeight);

                        // O4 is rendered with Left unchanged, so it shows the leftmost cover side.
                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "O4", aWebService, aUploadJob);

                        lTumbPixWidth = (int)lMultiPage.CalcPixSize(lBitmapZoom, lPublication.ShelfBackWidth);
                        // Shifting left by one side plus the spine brings the right-hand cover
                        // side into the viewport for O1.
                        Canvas.SetLeft(lSpread, -lBitmapPixWidth - lTumbPixWidth);
                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "O1", aWebService, aUploadJob);

                        // For Ox, the spread is shifted by one side only and the viewport is
                        // narrowed to the spine width, so only the spine is rendered.
                        Canvas.SetLeft(lSpread, -lBitmapPixWidth);
                        lViewPort.Width = lTumbPixWidth;

                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "Ox", aWebService, aUploadJob);

                        // Запоминаем размер обложки
                        aCoverSize.Width = lBitmapPixWidth;
                        // The cover size is stored at main zoom before the pixel variables are
                        // reused for the thumbnail.
                        aCoverSize.Height = lBitmapPixHeight;

                        // Same geometry at thumbnail zoom, and SetupViewPort receives fresh
                        // thumbnail dimensions. T1 is then the right-hand side at that zoom.
                        lBitmapPixWidth = (int)lMultiPage.CalcPixSize(lThumbZoom, lZoom);
                        lBitmapPixHeight = (int)lMultiPage.CalcPixSize(lThumbZoom, lSpread.Height);
                        lMultiPage.SetupViewPort(lViewPort, lThumbZoom, lBitmapPixWidth, lBitmapPixHeight);

                        lTumbPixWidth = (int)lMultiPage.CalcPixSize(lThumbZoom, lPublication.ShelfBackWidth);
                        Canvas.SetLeft(lSpread, -lBitmapPixWidth - lTumbPixWidth);
                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "T1", aWebService, aUploadJob);

                        // Готовим разворот для просмотра прямо 
                        lSpread.Children.Clear();
                        // Removes all components and resets every page's colour (Color_Direct
                        // null, Color -3). The second cover pass therefore renders the bare pages
                        // with spine shadows instead of the earlier content.
                        lMultiPage.Components.Clear();
                        foreach (EdContainerPageItem lPage in lMultiPage.Pages)
                        {
                            // возвращаем обычный цвет
                            lPage.Color_Direct = null;
                            lPage.Color = -3;
                        }
                        // Готовим сцену
                        lViewPort = lMultiPage.PrepareViewPort(lMultipageHelper);
                        // The viewport is prepared again because the old spread's children were
                        // cleared. lSpread now refers to the new canvas, which is the one the
                        // finally block clears.
                        lSpread = lMultiPage.GetSpreadElement(lViewPort) as Canvas;

                        // Готовим тени корешка

                        lShadeLeft = DesignerWPFUtils.ResourceDictionary["BookShadeLeft"] as FrameworkElement;
                        // Both shadow elements come from the shared resource dictionary and are
                        // added to the new spread.
                        lSpread.Children.Add(lShadeLeft);
                        lShadeRight = DesignerWPFUtils.ResourceDictionary["BookShadeRight"] as FrameworkElement;
                        lSpread.Children.Add(lShadeRight);
                        // The shadows span the whole spread extent. Their alpha uses the fixed
                        // values 765 and 510 instead of page colour sums.
                        DesignerWPFUtils.AdoptBookShadeSize(lShadeLeft, lShadeRight, new Rect(0, 0, lMultiPage.ExtentWidth, lMultiPage.ExtentHeight));
                        DesignerWPFUtils.AdoptBookShadeAlpha(lShadeLeft, lShadeRight, 255 * 3, 255 * 2);

                        // Передний план разворота - корешок и обложка
                        lZoom = (lSpread.Width - lPublication.ShelfBackWidth) / 2.0;
                        lBitmapPixWidth = (int)lMultiPage.CalcPixSize(lBitmapZoom, lZoom);
                        lBitmapPixHeight = (int)lMultiPage.CalcPixSize(lBitmapZoom, lSpread.Height);
                        lMultiPage.SetupViewPort(lViewPort, lBitmapZoom, lBitmapPixWidth, lBitmapPixHeight);
                        // O2 is the left side and O3 the right-hand side after the same shift as
                        // before, both now with the spine shadows.
                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "O2", aWebService, aUploadJob);

                        lTumbPixWidth = (int)lMultiPage.CalcPixSize(lBitmapZoom, lPublication.ShelfBackWidth);
                        Canvas.SetLeft(lSpread, -lBitmapPixWidth - lTumbPixWidth);
                        StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "O3", aWebService, aUploadJob);
                    }
                    else
                    {
                        // Inner spreads add shadows first, then render each page at the shared
                        // zoom and, for the first four spreads, also render previews.
                        double lLeft;

                        // Готовим разворот для просмотра прямо 
                        FrameworkElement lShadeLeft = DesignerWPFUtils.ResourceDictionary["BookShadeLeft"] as FrameworkElement;
                        lSpread.Children.Add(lShadeLeft);
                        FrameworkElement lShadeRight = DesignerWPFUtils.ResourceDictionary["BookShadeRight"] as FrameworkElement;
                        lSpread.Children.Add(lShadeRight);

                        // Two-page spreads size the shadows to the extent and take alpha from each
                        // page's ColorSum. A single page is treated as half of a double-width
                        // spread: at spread index 1 the rectangle starts one page width to the
                        // left, so the page sits on the right half; at any other index it sits on
                        // the left. Both alphas then use that one page's ColorSum.
                        if (lMultiPage.Pages.Count > 1)
                        {
                            DesignerWPFUtils.AdoptBookShadeSize(lShadeLeft, lShadeRight, 
                                new Rect(0, 0, lMultiPage.ExtentWidth, lMultiPage.ExtentHeight));
                            DesignerWPFUtils.AdoptBookShadeAlpha(lShadeLeft, lShadeRight,
                                FirstPublicationPage.ColorSum, SecondPublicationPage.ColorSum);
                        }
                        else
                        {
                            // Для одной страницы тень разная!
                            if (i == 1)
                            {
                                DesignerWPFUtils.AdoptBookShadeSize(lShadeLeft, lShadeRight,
                                new Rect(-lMultiPage.ExtentWidth, 0, 2 * lMultiPage.ExtentWidth, lMultiPage.ExtentHeight));
                            }else
                            {
                                DesignerWPFUtils.AdoptBookShadeSize(lShadeLeft, lShadeRight,
                                new Rect(0, 0, 2 * lMultiPage.ExtentWidth, lMultiPage.ExtentHeight));
                            }
                            DesignerWPFUtils.AdoptBookShadeAlpha(lShadeLeft, lShadeRight,
                                FirstPublicationPage.ColorSum, FirstPublicationPage.ColorSum);
                        }
                        
                        // Внутренний разворот
                        lZoom = lSpread.Width / lMultiPage.Pages.Count;
                        // The width of one page is the spread width divided by the page count, for
                        // example 400 / 2 = 200. The viewport is one page wide, so each render
                        // captures one page.
                        lBitmapPixWidth = (int)lMultiPage.CalcPixSize(lBitmapZoom, lZoom);
                        lBitmapPixHeight = (int)lMultiPage.CalcPixSize(lBitmapZoom, lSpread.Height);
                        lMultiPage.SetupViewPort(lViewPort, lBitmapZoom, lBitmapPixWidth, lBitmapPixHeight);

                        lLeft = 0;
                        // Each pass renders one page, then shifts the spread left by one viewport
                        // width. With two pages: render at 0 as jpgN, shift to -w, render jpgN+1,
                        // shift to -2w. lBitmapIndex keeps counting across spreads, so the names
                        // run through the whole book.
                        for (int j = 0; j < lMultiPage.Pages.Count; j++)
                        {
                            StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + lBitmapIndex.ToString(), aWebService, aUploadJob);
                            lBitmapIndex++;
                            lLeft -= lViewPort.Width;
                            Canvas.SetLeft(lSpread, lLeft);
                        }

                        // Запоминаем размер страницы
                        aPageSize.Width = lBitmapPixWidth;
                        // Overwritten by every inner spread. Because all spreads share one zoom,
                        // the last value is what PublishBook and the XML receive.
                        aPageSize.Height = lBitmapPixHeight;

                        // generate thumbnails
                        if (i < 4)
                        {   // только в качстве заставок
                            // Previews are made only for spreads with an index below 4, and their
                            // pages take T2, T3 and onward in order.
                            lBitmapPixWidth = (int)lMultiPage.CalcPixSize(lThumbZoom, lZoom);
                            lBitmapPixHeight = (int)lMultiPage.CalcPixSize(lThumbZoom, lSpread.Height);
                            lMultiPage.SetupViewPort(lViewPort, lThumbZoom, lBitmapPixWidth, lBitmapPixHeight);

                            lLeft = 0;
                            // Left is reset to 0 because the main page loop left the spread
                            // shifted.
                            Canvas.SetLeft(lSpread, 0);
                            // pokud komponenta drzi x=0, prekresli jej na x=-sirka stranky => chyba do jedne strany, nelze pouzit Canvas.SetLeft(lSpread, -lMultiPage.ExtentWidth);
                            for (int j = 0; j < lMultiPage.Pages.Count; j++)
                            {
                                StoreToFileJpg(lMultiPage, lViewPort, aPath, lBaseFileName + "T" + lBitmapThumbIndex.ToString(), aWebService, aUploadJob);
                                lBitmapThumbIndex++;
                                lLeft -= lViewPort.Width;
                                Canvas.SetLeft(lSpread, lLeft);
                            }
                        }
                    }
                }
                finally
                {
                    // Releases the viewers created for this spread before the next spread builds
                    // its own.
                    DesignerWPFUtils.ClearAllViewers(lViewPort);
                    lSpread.Children.Clear();
                }
            }
            // The number of inner page bitmaps written, since lBitmapIndex starts at 1 and covers
            // are not counted. Three two-page inner spreads leave the index at 7, which gives 6
            // pages.
            int lBitmaps = lBitmapIndex - 1;
            aPages = lBitmaps;
        }


        /// <summary>
        /// Назначает идентификаторы IDPublication созданным на клиенте данного компьютера публикациям.
        /// Данные идентификаторы являются общими для всех пользователей.
        /// </summary>
        /// <param name="aWebService">Прокси интерфейса серверной службы приложения</param>
        public static void AllocatePublicationIDs(PhoboWebServiceSoapClient aWebService)
        {
            // Makes one server call for each publication that still has a locally assigned ID; an
            // empty list makes no calls.
            int[] lLocal = DatabaseAccess.GetPublicationsWithLocalPubID();
            foreach (int lID in lLocal)
            {
                int lNewID = aWebService.AllocatePublicationID();
                // The database row is renamed before the in-memory lookup, and that lookup still
                // uses the old ID lID, because the loaded entry keeps its old ID until ChangeID
                // runs.
                DatabaseAccess.UpdatePublicationID(lID, lNewID);
                // Если в локальном банке данных такая публикация есть,
                // меняем ее код
                Publication lPublication = PublicationList.GPublicationList.FindByID(lID);
                // The publication may not be loaded in the in-memory list, in which case only the
                // database is updated.
                if (lPublication != null)
                    lPublication.ChangeID(lNewID);
            }
        }

        /// <summary>
        /// Сохраняет все публикации указанного пользователя, замещая на сайте, 
        /// все неактуальные публикации скрывает
        /// </summary>
        /// <param name="aWebService">Web-cервис для обмена данными с сервером</param>
        /// <param name="aWorker">Интерфейс для отображения прогресса операции</param>
        /// <param name="aUserName">Идентификатор пользователя</param>
        /// <param name="aPassword">Хеш пароля пользователя</param>
        /// <returns></returns>
        public static bool SaveAllPublicationsData(PhoboWebServiceSoapClient aWebService, RBackgroundWorker aWorker,
            String aUserName, String aPassword)
        {
            // Заголовок
            WebUserAuthHeader lAuthHeader = new WebUserAuthHeader();
            // The header is used only for the server calls SavePublicationData and
            // HideOtherPublications, not for the file uploads.
            lAuthHeader.Email = aUserName;
            lAuthHeader.Password = aPassword;

            // Выделение ID для локально созданных публикаций
            AllocatePublicationIDs(aWebService);

            NetTransferJob lUploadJob = new NetTransferJob();

            // Получаем список создавшихся публикаций
            int[] lPublishedList = DatabaseAccess.GetCreatedPublications();
            string lTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(lTempDir);
            try
            {
                // Each created publication is replicated into pub{ID}data.zip using the
                // PublicationDataShort definition from this assembly's resources. The archives are
                // only queued, and nothing is sent until all of them exist.
                foreach (int lPubID in lPublishedList)
                {
                    // реплицируем в файл
                    string lOutPath = Path.Combine(lTempDir, String.Format("pub{0}data.zip", lPubID));
                    DBParameterCollection lParams = new DBParameterCollection(DatabaseAccess.DBClient.Connection.DatabaseDescription);
                    lParams.Add("pubID", DBTypes.Int, lPubID);
                    ReplicationPackage.Create(
                        "PublicationDataShort",
                        "Zendavio.Phobo.BusLa.Resources",
                        lOutPath,
                        DatabaseAccess.DBClient.Connection,
                        lParams,
                        Assembly.GetExecutingAssembly());

                    // Загрузка полученного файла на Web-сервер
                    WebSvcUploadTask lTask = new WebSvcUploadTask(2, aWebService.Endpoint.Address.Uri.AbsoluteUri, lOutPath);
                    // No remote name is given here, unlike the image uploads in PublishBook.
                    lUploadJob.Tasks.Add(lTask);
                }
                // If the upload fails, the method returns false before the server is asked to
                // process anything. Otherwise the server is asked, once per publication, to save
                // the uploaded data with the flag false.
                if (!lUploadJob.ProcessTasks(aWorker)) return false;

                //////////////////////////////////////////////////////////////////////////
                // Все данные на сервере обновлены
                // Запускаем обработку данных
                foreach (int lPubID in lPublishedList)
                {
                    // Сохраняем файл разворотов из каталога _UPLOAD в каталог PUBL
                    aWebService.SavePublicationData(lAuthHeader, lPubID, false);
                }
            }
            finally
            {
                // Чистим временные файлы
                try
                {
                    Directory.Delete(lTempDir, true);
                }
                catch
                {
                    // Не учитываем ошибки очистки
                }
            }

            // Runs only after a successful upload and cleanup. The list is reread as the
            // publications that are not hidden, and the server hides the user's other
            // publications.
            lPublishedList = DatabaseAccess.GetUnhiddenPublications();

            // Все остальные публикации скрываем
            aWebService.HideOtherPublications(lAuthHeader, lPublishedList);

            return true;
        }

         /// <summary>
        /// Проверяет, что все шрифты из XPSFonts.xfoHash присутствуют на сервере.
        /// Тем, которые не присутствуют выставляет признак xfoInstalled = 0
        /// </summary>
       public static void CheckInstalledFonts(RSTABackgroundWorker aWorker, int aPubID)
        {
            // Collects every font hash from the local table, asks the server which ones are
            // missing, marks all fonts as installed, and then marks the returned ones as not
            // installed. The blanket update has to come first, or it would overwrite those marks.
            using (DataTable lInstalled = new DataTable())
            {
                DatabaseAccess.DBClient.AssignQueryCommandText("Select XPSFonts");
                DatabaseAccess.DBClient.Query.ExecuteDataTable(lInstalled, true, true);

                List<String> lToCheck = new List<string>();
                foreach (DataRow lRow in lInstalled.Rows)
                {
                    string lhash = lRow["xfoHash"].ToString();
                    lToCheck.Add(lhash);
                }

                // A dedicated proxy is created here and disposed in finally, even if the server
                // call throws.
                PhoboWebServiceSoapClient lWebSvc = WebSvcInterface.CreateWebService();
                try
                {
                    String[] lNotInstalled = lWebSvc.CheckInstalledFonts(lToCheck.ToArray());

                    // Все шрифты становятся установленными
                    DatabaseAccess.DBClient.AssignQueryCommandText("Set All XPSFont Installed");
                    DatabaseAccess.DBClient.Query.Execute();

                    // An empty array from the server leaves every font marked as installed.
                    foreach (string lNotInstalledFonts in lNotInstalled)
                    {
                        // The command is assigned anew for each hash before its parameter is
                        // added.
                        DatabaseAccess.DBClient.AssignQueryCommandText("Set XPSFont NotInstalled");
                        DatabaseAccess.DBClient.Query.Parameters.Add("xfoHash", lNotInstalledFonts);
                        DatabaseAccess.DBClient.Query.Execute();
                    }
                }
                finally
                {
                    if (lWebSvc != null)
                        ((IDisposable)lWebSvc).Dispose();
                }
                
            }
        }


        /// <summary>
        /// Генерация XPS-фигуры
        /// </summary>
        public static void GetControlXPSStream(MemoryStream aStream, System.Windows.Controls.Control aControl)
        {
            // Writes aControl into aStream as an XPS package. The package gets a PNG thumbnail of
            // the control, then the control itself serialized as XAML, with the font subsetting
            // policy set to None.
            using (System.IO.Packaging.Package package = System.IO.Packaging.Package.Open(aStream, FileMode.Create))
            using (System.Windows.Xps.Packaging.XpsDocument doc = new System.Windows.Xps.Packaging.XpsDocument(package, System.IO.Packaging.CompressionOption.Maximum))
            {
                // create a thumbnail (default one which is displayed within windows explorer) (not mandatory)
                System.Windows.Xps.Packaging.XpsThumbnail xpsThumbNail = doc.AddThumbnail(System.Windows.Xps.Packaging.XpsImageType.PngImageType);
                using (var dd = xpsThumbNail.GetStream())
                {
                    // The thumbnail is rendered at 96 DPI at the control's Width and Height, which
                    // are truncated to int; a width of 120.7 becomes 120.
                    System.Windows.Media.Imaging.RenderTargetBitmap rtb = new System.Windows.Media.Imaging.RenderTargetBitmap((int)aControl.Width, (int)aControl.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                    rtb.Render(aControl);
                    System.Windows.Media.Imaging.BitmapEncoder pngEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                    pngEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(rtb));
                    using (MemoryStream mm = new MemoryStream())
                    {
                        pngEncoder.Save(mm);
                        byte[] bytes = mm.ToArray();
                        dd.Write(bytes, 0, bytes.Length);
                    }
                    // The thumbnail part is committed after its bytes are written and before the
                    // main content is serialized.
                    xpsThumbNail.Commit();
                }

                System.Windows.Xps.Serialization.XpsSerializationManager x = new System.Windows.Xps.Serialization.XpsSerializationManager(new System.Windows.Xps.Serialization.XpsPackagingPolicy(doc), false);
                x.SetFontSubsettingPolicy(System.Windows.Xps.Serialization.FontSubsetterCommitPolicies.None);
                System.Windows.Xps.XpsDocumentWriter xpsdw = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(doc);
                // SaveAsXaml writes the control's visual tree into the package. Disposing the
                // document and the package afterwards completes the data in aStream.
                x.SaveAsXaml(aControl);
            }
        }

        /// <summary>
        /// Генерирует и записывает теги для текстового поля
        /// </summary>
        public static void DoGenerateXPS(int aPubID, int aPpgID, FlowDocument aFlowDocument,
            EdContainer aContainer, IMultipageContext aMultipageContext)
        {
            // Переходим по иерархии контейнеров поиска
            foreach (EdComponent lComponent in aContainer.Components)
            {
                // Recurses into nested containers depth first, so text boxes at any depth are
                // found. Only non-empty texts of type ttyUserText produce XPS.
                if (lComponent is EdContainer)
                {
                    // Сканируем контейнер
                    DoGenerateXPS(aPubID, aPpgID, aFlowDocument, lComponent as EdContainer, aMultipageContext);
                }
                else if (lComponent is EdPhoboText)
                {
                    EdPhoboText lTextBox = lComponent as EdPhoboText;
                    if (!String.IsNullOrEmpty(lTextBox.Text) && lTextBox.TextType == enTextType.ttyUserText)
                    {
                        // Fills the shared FlowDocument for this text box, then builds a viewer
                        // control over it.
                        lTextBox.GenerateFlowDocument(aFlowDocument, aMultipageContext);
                        Control lViewer = lTextBox.GenerateViewer(aFlowDocument, false);
                        try
                        {
                            // Приводим к нейтральному формату
                            System.Windows.Size lSize = new System.Windows.Size(lViewer.Width, lViewer.Height);
                            // Layout runs at the viewer's own size before the viewer is rendered
                            // to XPS.
                            lViewer.Measure(lSize);
                            lViewer.Arrange(new Rect(lSize));

                            using (MemoryStream lXPSDocumentStream = new MemoryStream())
                            {
                                GetControlXPSStream(lXPSDocumentStream, lViewer);

                                // The fonts are extracted from the finished XPS stream, and each
                                // one comes with a hash and its bytes.
                                List<WPFUtils.XPSFontInfo> lFonts = WPFUtils.ExtractXPSFonts(lXPSDocumentStream);

                                // One transaction covers the XPS blob, the removal of this text
                                // box's old font links and the new links, all keyed by
                                // publication, page and component ID. CheckXPSFont receives each
                                // font's bytes before its link is inserted.
                                DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
                                {
                                    PublicationXPS.InsertOrUpdatePublicationXPS(aPubID, aPpgID, lTextBox.ID, lXPSDocumentStream.ToArray());
                                    XPSFonts.DeletePublicationXPSFonts(aPubID, aPpgID, lTextBox.ID);
                                    foreach (WPFUtils.XPSFontInfo lFont in lFonts)
                                    {
                                        XPSFonts.CheckXPSFont(lFont.Hash, lFont.FontBytes);
                                        XPSFonts.InsertPublicationXPSFont(aPubID, aPpgID, lTextBox.ID, lFont.Hash);
                                    }
                                });
                            }
                        }
                        finally
                        {
                            // Освобождаем ресурсы контрола, ибо, похоже сборщик мусора не справляется
                            DesignerWPFUtils.ClearViewerDocument(lViewer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Генерирует XPS-текст для текстовых полей. Чужое текстовые поля не отсматриваются
        /// </summary>
        /// <param name="aWorker"></param>
        /// <param name="aPubID"></param>
        /// <returns></returns>
        public static void GeneratePublicationXPS(RSTABackgroundWorker aWorker, int aPubID)
        {
            // One FlowDocument and one helper are reused for all pages, and the helper is pointed
            // at each page with SetPage.
            FlowDocument lFlowDocument = new FlowDocument();
            StandaloneMultipageHelper lMultipageHelper =
                new StandaloneMultipageHelper(aPubID, EdCoordinateConvertor.enDrawingMode.Designer);

            // Удаляем предыдущий XPS
            PublicationXPS.DeleteAllPublicationXPS(aPubID);

            // Загружаем ттекстовые поля
            DataTable lTables = new DataTable();
            // The query returns, per page, the ID, the design style, the cover flag and the
            // compressed page XML. Each row is decompressed with ZLib and parsed into a multipage
            // before the XPS walk.
            DatabaseAccess.DBClient.AssignQueryCommandText("Read PublicationPages XML plus");
            DatabaseAccess.DBClient.Query.Parameters.Add("pubID", aPubID);
            DatabaseAccess.DBClient.Query.ExecuteDataTable(lTables);
            // Загружаем данные по страницам
            foreach (DataRow lRow in lTables.Rows)
            {
                int lPageID = Convert.ToInt32(lRow["ppgID"]);
                int? lDesignStyleID = ConvertUtils.DBObjectToInt32Nullable(lRow["dstID"]);
                // Any nonzero value in ppgCover marks a cover page.
                bool lCoverPage = Convert.ToInt32(lRow["ppgCover"]) != 0;
                byte[] lBytes = (byte[])lRow["ppgXML"];
                byte[] lUncompressedMasterBytes = (byte[])ZLib.DecompressDBData(lBytes);
                EdXMLReader lReader = new EdXMLReader();
                EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lReader.ReadXML(lUncompressedMasterBytes);

                // Components are tagged with the page ID before the walk that reads them.
                lMultiPage.TagComponents(lPageID);

                // The last-page fields are passed as null, unlike the spread rendering in
                // GeneratePublicationImages.
                lMultipageHelper.SetPage(lCoverPage, lPageID, lDesignStyleID, null, null);

                DoGenerateXPS(aPubID, lPageID, lFlowDocument, lMultiPage, lMultipageHelper);

                // Memory is freed after each page, so the cost does not build up across a long
                // publication.
                DesignerWPFUtils.FreeFlowDocumentMemory();
            }

            // Удаляем неиспользованные шрифты
            XPSFonts.DeleteUnusedXPSFonts();
        }

        /// <summary>
        /// Формирует архивы для папки Published пользователя
        /// </summary>
        /// <returns></returns>
        public static bool SavePublicationsData(RSTABackgroundWorker aWorker, int aPubID)
        {
            // Single-publication variant: replicates with the PublicationDataFull definition into
            // a temp zip, uploads it, and then calls SavePublicationData with no auth header and
            // the flag true.
            string lTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(lTempDir);
            try
            {
                NetTransferJob lUploadJob = new NetTransferJob();

                // реплицируем в файл
                string lOutPath = Path.Combine(lTempDir, String.Format("pub{0}data.zip", aPubID));
                DBParameterCollection lParams = new DBParameterCollection(DatabaseAccess.DBClient.Connection.DatabaseDescription);
                lParams.Add("pubID", DBTypes.Int, aPubID);
                ReplicationPackage.Create(
                    "PublicationDataFull",
                    "Zendavio.Phobo.BusLa.Resources",
                    lOutPath,
                    ThreadDBClient.Connection,
                    lParams,
                    Assembly.GetExecutingAssembly());

                // Загрузка полученного файла на Web-сервер
                using (PhoboWebServiceSoapClient lWebService = WebSvcInterface.CreateWebService())
                {
                    // Загрузка полученного файла на Web-сервер
                    WebSvcUploadTask lTask = new WebSvcUploadTask(10, lWebService.Endpoint.Address.Uri.AbsoluteUri, lOutPath);
                    lUploadJob.Tasks.Add(lTask);

                    // Returning false here still disposes the proxy and deletes the temp folder,
                    // because the return sits inside both the using block and the try block.
                    if (!lUploadJob.ProcessTasks(aWorker)) return false;

                    lWebService.SavePublicationData(null, aPubID, true);
                }
            }
            finally
            {
                // Чистим временные файлы
                try
                {
                    Directory.Delete(lTempDir, true);
                }
                catch
                {
                    // Не учитываем ошибки очистки
                }
            }

            return true;
        }

        /// <summary>
        /// Завершающие действия после сохранения публикации на сервере
        /// </summary>
        public static void FinishPublicationUpload(int aPubID)
        {
            // создаем прокси веб-службы
            using (PhoboWebServiceSoapClient lWebService = WebSvcInterface.CreateWebService())
            {
                // The local state becomes Stored only after the server call returns; if that call
                // throws, the state is left unchanged.
                lWebService.FinishPublicationUpload(aPubID);
                DatabaseAccess.UpdatePublicationState(aPubID, enPublicationState.Stored);
            }
        }
    }
}
