/*
 * Models a spread of one or more pages with its child components, keeping its page items in Pages
 * and drawing order in Components, where later entries paint over earlier ones. The XML hooks read
 * and write the pages and the ZZone flag; a save for one page writes only that page's item, while
 * a save for a double page writes every page. Paint draws the spread through GDI+ into a
 * convertor's Graphics. GenerateWPFControl and the thumbnail chain (PrepareViewPort,
 * SetViewPortSizeHeight, FocusPage or FocusCoverPage, RenderToStream) produce a WPF canvas and an
 * encoded image of one page. The support methods select components by page ID or horizontal
 * position, order them by zone and ZOrder, merge another spread to the right, mirror a single
 * page, re-key component IDs, pick layout variants from picture orientation and apply colour style
 * variants.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;

namespace Zendavio.BrimeRel
{
    /// <summary>
    /// Geometry properties on this class read Pages by position, so the order of page items is part
    /// of the model and must be kept when pages are added.
    /// </summary>
    public class EdContainerMultiPage : EdContainer
    {
        #region Core

        /// <summary>
        /// Index 0 supplies the left, top and bottom extents, and the last item supplies the right
        /// extent. Two items sharing a PageID make IsDoublePage true.
        /// </summary>
        public Collection<EdContainerPageItem> Pages;
        public EdComponent CurrentComponent;
        /// <summary>
        /// Read from the "defaultvalue" attribute and written back on every save. While it is
        /// false, InitZZoneIfRequired derives each component's zone from its list position.
        /// </summary>
        public bool ZZone;

        /// <summary>
        /// Full drawn width including the outer extents, in the same units as Width. For example,
        /// Width 200000 with extents 3000 on each side gives 206000.
        /// </summary>
        public int ExtentWidth
        {
            get { return Width + LeftExtent + RightExtent; }
        }

        public int ExtentHeight
        {
            get { return Height + TopExtent + BottomExtent; }
        }

        /// <summary>
        /// Taken from the first page only; with no pages, the result is 0.
        /// </summary>
        public int LeftExtent
        {
            get { return Pages.Count > 0 ? Pages[0].LeftExtent : 0; }
        }

        /// <summary>
        /// Taken from the last page, so in a two-page spread the left and right extents come from
        /// different page items.
        /// </summary>
        public int RightExtent
        {
            get { return Pages.Count > 0 ? Pages[Pages.Count - 1].RightExtent : 0; }
        }

        /// <summary>
        /// Both the top extent and the bottom extent come from the first page, so any differing
        /// values on later pages are ignored.
        /// </summary>
        public int TopExtent
        {
            get { return Pages.Count > 0 ? Pages[0].TopExtent : 0; }
        }

        public int BottomExtent
        {
            get { return Pages.Count > 0 ? Pages[0].BottomExtent : 0; }
        }

        /// <summary>
        /// Pages must be created here before any extent, IsDoublePage or XML hook runs, because
        /// they all dereference it.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Pages = new Collection<EdContainerPageItem>();
            CurrentComponent = null;
        }

        /// <summary>
        /// Returning Collection for "Pages" leaves item creation to AddCollectionPropertyItem.
        /// Boolean.Parse throws if the ZZone attribute is missing or is not "True" or "False"
        /// (case-insensitive).
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            switch (aName)
            {
                case "Pages":
                    {
                        return EdComponent.PropertyKind.Collection;
                    }
                case "ZZone":
                    {
                        var stringValue = aXMLRdr.GetAttribute("defaultvalue");
                        ZZone = Boolean.Parse(stringValue);
                        return EdComponent.PropertyKind.Simple;
                    }
            }
            return base.ReadPropertyFromXML(aXMLRdr, aName);
        }

        /// <summary>
        /// Each "Pages" item is appended in read order, so the order in the XML becomes the order
        /// of Pages that the extent properties depend on.
        /// </summary>
        public override object AddCollectionPropertyItem(XmlTextReader aXMLRdr, string aName)
        {
            switch (aName)
            {
                case "Pages":
                    {
                        var page = new EdContainerPageItem();
                        Pages.Add(page);
                        return page;
                    }
            }
            return base.AddCollectionPropertyItem(aXMLRdr, aName);
        }

        /// <summary>
        /// Height is written in every case. With PageID 0, or for a double page, the whole page
        /// collection and the spread Width are written. Otherwise only the page matching
        /// aWriter.PageID is written, with that page's own width.
        /// </summary>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            if (aWriter.PageID == 0 || IsDoublePage)
            {
                aWriter.WriteCollectionProperty(Pages, "Pages");
                aWriter.WriteSimpleProperty("Width", Width.ToString());
                aWriter.WriteSimpleProperty("ZZone", ZZone.ToString());

                aWriter.WriteComponentCollection(Components);
                return;
            }
            else
            {
                // An unknown PageID stops the save with an exception rather than writing a partial
                // spread.
                var pageIndex = PageIndexByPageID(aWriter.PageID);
                if (pageIndex == -1)
                {
                    throw new ApplicationException("Invalid PageID - page not found");
                }
                aWriter.WriteCollectionProperty(Pages, "Pages", pageIndex);
                aWriter.WriteSimpleProperty("Width", Pages[pageIndex].Width.ToString());
                // ZZone is written in both branches, and ReadPropertyFromXML accepts it from
                // either form.
                aWriter.WriteSimpleProperty("ZZone", ZZone.ToString());

                aWriter.WriteComponentCollection(Components);
            }
        }
        #endregion

        #region Paint Functions

        /// <summary>
        /// The matrix translates by the offset bounds and then scales by 0.001
        /// (MatrixOrder.Append). Together with the millimetre page unit, coordinates are treated as
        /// thousandths of a millimetre: Left 10000 lands at 10 mm, and zoom 150 gives PageScale
        /// 1.5.
        /// </summary>
        public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode)
        {
            var bounds = aConvertor.OffsetBounds(Bounds);
            var g = aConvertor.Graphics;
            var state = g.Save();
            g.SmoothingMode = SmoothingMode.None;
            g.PageScale = aConvertor.Zoom / 100f;
            g.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
            var lMatrix = new System.Drawing.Drawing2D.Matrix();
            lMatrix.Translate(bounds.Left, bounds.Top, MatrixOrder.Append);
            lMatrix.Scale(0.001f, 0.001f, MatrixOrder.Append);
            g.MultiplyTransform(lMatrix);

            // Four grey strips surround the page area: top and bottom span ExtentWidth, while left
            // and right fill only the Height between them, so the corners are not painted twice.
            var lExtentColor = System.Drawing.Color.FromArgb(192, 192, 192);

            using (System.Drawing.Brush brush = new SolidBrush(lExtentColor))
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, ExtentWidth, TopExtent);
                g.FillRectangle(brush, rect);
                rect = new System.Drawing.Rectangle(0, Height + TopExtent, ExtentWidth, BottomExtent);
                g.FillRectangle(brush, rect);
                rect = new System.Drawing.Rectangle(0, TopExtent, LeftExtent, Height);
                g.FillRectangle(brush, rect);
                rect = new System.Drawing.Rectangle(Width + LeftExtent, TopExtent, RightExtent, Height);
                g.FillRectangle(brush, rect);
            }

            var lColor = System.Drawing.Color.White;
            using (System.Drawing.Brush brush = new SolidBrush(lColor))
            {
                g.FillRectangle(brush, 0, 0, bounds.Width, bounds.Height);
            }
            // The clip is set while the scaled transform is active, so it covers ExtentWidth by
            // ExtentHeight in component units. The transform is then reset before the children
            // paint.
            g.IntersectClip(new System.Drawing.Rectangle(0, 0, ExtentWidth, ExtentHeight));

            g.ResetTransform();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            // Components are painted in list order, so later ones cover earlier ones. When the
            // convertor carries a PageID, only components with that exact PageID are painted; a
            // convertor without one paints every visible component.
            foreach (EdComponent lComponent in Components)
            {
                if (lComponent.IsVisible(aDrawingMode))
                {
                    if (aConvertor.PageID.HasValue)
                    {
                        int? lPageID = aConvertor.PageID;
                        if (lPageID != lComponent.PageID)
                        {
                            continue;
                        }
                    }
                    lComponent.Paint(aConvertor, aDrawingMode);
                }
            }
            // Restoring the saved state undoes the page unit, scale, smoothing settings and clip,
            // so the caller's Graphics is unchanged afterwards.
            g.Restore(state);
        }
        #endregion

        #region WPF Control Functions

        /// <summary>
        /// Builds a white canvas the size of Bounds with one rectangle per page, placed
        /// horizontally at page.Left and left at the canvas top. Children are added in Pages order,
        /// so child i is page i; UpdateWPFPagesColor and the thumbnail code rely on this.
        /// </summary>
        public FrameworkElement GenerateWPFControl()
        {
            var c = new Canvas();
            c.Name = "Spread" + ID;
            c.Width = Bounds.Width;
            c.Height = Bounds.Height;
            c.Background = System.Windows.Media.Brushes.White;
            c.ClipToBounds = true;

            for (int pageId = 0; pageId < Pages.Count; pageId++)
            {
                var page = Pages[pageId];
                System.Windows.Shapes.Rectangle normalRect = new System.Windows.Shapes.Rectangle();
                normalRect.Width = page.Width;
                normalRect.Height = page.Height;
                var clr = EdColor.GetWPFColor(page.Color, page.Color_Direct);
                normalRect.Fill = new SolidColorBrush(clr);
                c.Children.Add(normalRect);
                Canvas.SetLeft(normalRect, page.Left);
            }
            return c;
        }

        public override void GenerateWPFControl(IAddChild aContainer, IMultipageContext aMultipageHelper)
        {
            var c = GenerateWPFControl();
            aContainer.AddChild(c);
        }

        public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent)
        {
        }

        /// <summary>
        /// Matches canvas children to pages by index, as created by GenerateWPFControl. Pages
        /// without a child at that index, or whose child is not a Rectangle, are skipped. Extra
        /// children are left untouched.
        /// </summary>
        public void UpdateWPFPagesColor(Canvas aParent)
        {
            for (int i = 0; i < Pages.Count; i++)
            {
                var page = Pages[i];
                var clr = EdColor.GetWPFColor(page.Color, page.Color_Direct);
                if (aParent.Children.Count > i)
                {
                    var pageRect = aParent.Children[i] as System.Windows.Shapes.Rectangle;

                    if (pageRect != null)
                    {
                        pageRect.Fill = new SolidColorBrush(clr);
                    }
                }
            }
        }


        /// <summary>
        /// Records one picture found by SetProperVariant: its ids and the rotation used to measure
        /// its size.
        /// </summary>
        private class PictureIDs
        {
            public int OimID;
            public int PicID;
            public enEdRotation SourceRotation;

            public PictureIDs(int aOimID, int aPicID, enEdRotation aSourceRotation)
            {
                OimID = aOimID;
                PicID = aPicID;
                SourceRotation = aSourceRotation;
            }
        }


        #endregion

        #region Support functions

        /// <summary>
        /// Filter rule shared by the page-based queries: a double page or aPageID 0 accepts every
        /// component, otherwise only components with the same PageID are kept. This list is left in
        /// EnumComponents order.
        /// </summary>
        public List<EdPhoboText> GetPhoboTextsListByPageID(int aPageID)
        {
            List<EdPhoboText> lList = new List<EdPhoboText>();
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (IsDoublePage || (aPageID == 0) || (aPageID == aComponent.PageID))
                {
                    if (aComponent is EdPhoboText)
                    {
                        lList.Add(aComponent as EdPhoboText);
                    }
                }
            });
            return lList;
        }

        /// <summary>
        /// Sorted by Order ascending using subtraction, so images with equal Order keep no
        /// guaranteed relative order because List.Sort is unstable.
        /// </summary>
        public List<EdPhoboImage> GetPhoboImageListByPageID(int aPageID)
        {
            List<EdPhoboImage> lList = new List<EdPhoboImage>();
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (IsDoublePage || (aPageID == 0) || (aPageID == aComponent.PageID))
                {
                    if (aComponent is EdPhoboImage)
                    {
                        lList.Add(aComponent as EdPhoboImage);
                    }
                }
            });
            lList.Sort(delegate(EdPhoboImage lImage1, EdPhoboImage lImage2)
            {
                return lImage1.Order - lImage2.Order;
            });
            return lList;
        }

        /// <summary>
        /// Selects by PagePosX instead of PageID, with no double-page or zero shortcut.
        /// SetProperVariant uses this to gather one page's image slots.
        /// </summary>
        public List<EdPhoboImage> GetPhoboImageListByPosX(int aPosX)
        {
            List<EdPhoboImage> lList = new List<EdPhoboImage>();
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (aPosX == aComponent.PagePosX)
                {
                    if (aComponent is EdPhoboImage)
                    {
                        lList.Add(aComponent as EdPhoboImage);
                    }
                }
            });
            lList.Sort(delegate(EdPhoboImage lImage1, EdPhoboImage lImage2)
            {
                return lImage1.Order - lImage2.Order;
            });
            return lList;
        }

        /// <summary>
        /// Like GetPhoboTextsListByPageID, but keeps only ttyUserText texts and sorts them by
        /// Order.
        /// </summary>
        public List<EdPhoboText> GetPhoboTextList(int aPageID)
        {
            List<EdPhoboText> lList = new List<EdPhoboText>();
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (IsDoublePage || (aPageID == 0) || (aPageID == aComponent.PageID))
                {
                    if (aComponent is EdPhoboText)
                    {
                        EdPhoboText lText = aComponent as EdPhoboText;
                        if (lText.TextType == enTextType.ttyUserText)
                        {
                            lList.Add(lText);
                        }
                    }
                }
            });
            lList.Sort(delegate(EdPhoboText lText1, EdPhoboText lText2)
            {
                return lText1.Order - lText2.Order;
            });
            return lList;
        }


        /// <summary>
        /// Returns null when no image or user text lies under the point.
        /// </summary>
        public EdComponent GetEditableComponent(System.Drawing.Point aWhereMM)
        {
            Collection<EdComponent> lComponents = new Collection<EdComponent>();
            ComponentsAtPoint(aWhereMM, lComponents);

            // The list is scanned from the end, so the last match that ComponentsAtPoint added is
            // chosen. Only images and plain texts (TextType ttyUserText) can be edited this way.
            for (int j = lComponents.Count - 1; j >= 0; j--)
            {
                if (lComponents[j] is EdPhoboImage || (lComponents[j] is EdPhoboText && (lComponents[j] as EdPhoboText).TextType == enTextType.ttyUserText))
                {
                    return lComponents[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Collects exactly the seven component types that SetColorStyleIndex knows how to
        /// recolour, using the usual page filter.
        /// </summary>
        public List<EdComponent> GetColorableComponents(int aPageID)
        {
            List<EdComponent> lComponents = new List<EdComponent>();
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (IsDoublePage || (aPageID == 0) || (aPageID == aComponent.PageID))
                {
                    if ((aComponent is EdPhoboText) || (aComponent is EdBarCode) || (aComponent is EdLine) || (aComponent is EdRectangle) || (aComponent is EdPhoboImage) || (aComponent is EdPhoboFixedImage) || (aComponent is EdZendavioBox))
                    {
                        lComponents.Add(aComponent);
                    }
                }
            });
            return lComponents;
        }


        /// <summary>
        /// True only for exactly two pages with equal PageID. For example, IDs 7 and 7 give true,
        /// IDs 7 and 8 give false, and any three pages give false.
        /// </summary>
        public bool IsDoublePage
        {
            get { return (Pages.Count == 2) && (Pages[0].PageID == Pages[1].PageID); }
        }

        #endregion

        #region Functions related to document processing (Import, printing, merge ...)

        /// <summary>
        /// Only components still at PageID 0 take aPageID, so IDs already assigned survive. Every
        /// page item is overwritten unconditionally. The check against this keeps the container
        /// itself from being retagged.
        /// </summary>
        public void TagComponents(int aPageID)
        {
            EnumComponents(delegate(EdComponent aComponent)
            {
                if (aComponent == this)
                {
                    return;
                }
                if (aComponent.PageID == 0)
                {
                    aComponent.PageID = aPageID;
                }
            });
            foreach (EdContainerPageItem lContainerPage in Pages)
            {
                lContainerPage.PageID = aPageID;
            }
        }

        /// <summary>
        /// Appends another spread to the right of this one. Each incoming component and its image
        /// variant bounds shift right by the current Width, and each incoming page gets Left equal
        /// to that same Width. Alignment stays disabled during the merge so positions are not
        /// recomputed half-way. Example: Width 210000 moves an incoming component at Left 5000 to
        /// 215000.
        /// </summary>
        public void AddMultiPage(EdContainerMultiPage aMultiPage)
        {
            DisableAlign();
            try
            {
                // ZOrder can only be compared when every component on both sides has a nonzero
                // value; otherwise components are placed by zone.
                bool lSortByZOrder = ZOrderDefined() && aMultiPage.ZOrderDefined();
                for (int i = 0; i < aMultiPage.Components.Count; i++)
                {
                    EdComponent lComponent = aMultiPage.Components[i];
                    int lInsertIndex;
                    if (lSortByZOrder)
                    { // Use ZOrder numbers to sort components
                        lInsertIndex = GetZOrderInsertIndex(lComponent.ZOrder);
                    }
                    else
                    { // Use ZZone enumeration to sort components
                        lInsertIndex = GetZZoneEndIndex(lComponent.ZZoneType);
                    }
                    // Both index helpers return the position after all entries that are not
                    // greater, so incoming components with an equal key land after existing ones
                    // and keep their incoming order.
                    Components.Insert(lInsertIndex, lComponent);
                    lComponent.Parent = this;
                    lComponent.Left += Width;
                    // The variant bounds are shifted as well, so a later SetVariantToComponents
                    // call places the image in the merged spread and not at its old offset.
                    if (lComponent is EdPhoboImage)
                    {
                        var lBoundsCollection = (lComponent as EdPhoboImage).BoundsCollection;

                        foreach (var bound in lBoundsCollection)
                        {
                            bound.Left += Width;
                        }
                    }
                }

                foreach (EdContainerPageItem lPage in aMultiPage.Pages)
                {
                    lPage.Left = Width;
                    Pages.Add(lPage);
                }
            }
            finally
            {
                EnableAlign();
            }
            // Runs after alignment is re-enabled and uses the pre-merge Width plus the other
            // spread's width.
            SetWidthWithoutAlign(Width + aMultiPage.Width);
        }

        /// <summary>
        /// Does nothing when ZZone is true, and never sets ZZone itself. Example: the list
        /// [rectangle, line, image, rectangle] becomes Background, Background, Body, Body.
        /// </summary>
        public void InitZZoneIfRequired()
        {
            if (!ZZone)
            {
                enZZoneType lZZoneType = enZZoneType.zztBackground;
                for (int i = 0; i < Components.Count; i++)
                {
                    EdComponent lComponent = Components[i];
                    // All components before the first image or text stay at zztBackground. That
                    // component and every one after it become zztBody.
                    if (lZZoneType == enZZoneType.zztBackground)
                    {
                        if ((lComponent is EdPhoboImage) || (lComponent is EdPhoboText))
                        {
                            lZZoneType = enZZoneType.zztBody;
                        }
                    }
                    lComponent.ZZoneType = lZZoneType;
                }
            }
        }

        /// <summary>
        /// Three passes hand SetIndex increasing numbers, first for Background components, then
        /// Body, then Overlay, so the zones end up grouped in that order. The final pass numbers
        /// ZOrder from 1 by the resulting list positions.
        /// </summary>
        public void InitComponentsZOrder()
        {
            int lNextZOrder = 0;
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZZoneType == enZZoneType.zztBackground)
                {
                    SetIndex(Components[i], lNextZOrder++);
                }
            }
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZZoneType == enZZoneType.zztBody)
                {
                    SetIndex(Components[i], lNextZOrder++);
                }
            }
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZZoneType == enZZoneType.zztOverlay)
                {
                    SetIndex(Components[i], lNextZOrder++);
                }
            }
            for (int i = 0; i < Components.Count; i++)
            {
                Components[i].ZOrder = i + 1;
            }
        }

        /// <summary>
        /// A single zero makes the result false. An empty list returns true.
        /// </summary>
        public bool ZOrderDefined()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZOrder == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: with zones [Background, Body, Body, Overlay], Body gives 3 and Overlay gives 4,
        /// the count, because no zone is above it.
        /// </summary>
        public int GetZZoneEndIndex(enZZoneType aZZone)
        {

            for (int i = 0; i < Components.Count; i++)
            {
                // The comparison relies on the enum order zztBackground < zztBody < zztOverlay. The
                // result is the index just after the last component in aZZone or any lower zone.
                if (Components[i].ZZoneType > aZZone)
                {
                    return i;
                }
            }
            return Components.Count;
        }

        /// <summary>
        /// Returns the first position whose ZOrder exceeds aZOrder. For example, ZOrders [1, 3, 5]
        /// and aZOrder 3 give 2, after the existing 3.
        /// </summary>
        public int GetZOrderInsertIndex(int aZOrder)
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZOrder > aZOrder)
                {
                    return i;
                }
            }
            return Components.Count;
        }

        /// <summary>
        /// Numbers ZOrder by the components' positions in the list, from 1.
        /// </summary>
        public void FillZOrder()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                Components[i].ZOrder = i + 1;
            }
        }

        /// <summary>
        /// Moves the bar codes (the components BarCode2Overlay puts in the overlay zone for being
        /// bar codes) to the end of the list, over every other component, keeping their order.
        /// </summary>
        public void BarCodeLiftUp()
        {
            Collection<EdComponent> lBarCodes = new Collection<EdComponent>();
            for (int i = 0; i < Components.Count; i++)
            {
                if ((Components[i] is EdBarCode) ||
                    (Components[i] is EdPhoboFixedImage && ((EdPhoboFixedImage)Components[i]).IsBarCode()) ||
                    (Components[i] is EdPhoboText && ((EdPhoboText)Components[i]).TextType == enTextType.ttyBarCode))
                {
                    lBarCodes.Add(Components[i]);
                }
            }
            // The matches are collected first, then moved in a second loop, because removing items
            // while indexing forward through Components would skip entries.
            foreach (EdComponent lBarCode in lBarCodes)
            {
                Components.Remove(lBarCode);
                Components.Add(lBarCode);
            }
        }

        /// <summary>
        /// Changes zones only and never moves a component, so list order is untouched until
        /// InitComponentsZOrder or BarCodeLiftUp runs. Fixed images are recognised here by the
        /// ImageDataID value 4041, not by IsBarCode.
        /// </summary>
        public void BarCode2Overlay()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i] is EdBarCode)
                {
                    Components[i].ZZoneType = enZZoneType.zztOverlay;
                    continue;
                }
                if (Components[i] is EdPhoboFixedImage)
                {
                    EdPhoboFixedImage lImage = (EdPhoboFixedImage)Components[i];
                    if (lImage.ImageDataID == 4041)
                    {
                        lImage.ZZoneType = enZZoneType.zztOverlay;                        
                    }
                    continue;
                }
                if (Components[i] is EdPhoboText)
                {
                    EdPhoboText lText = (EdPhoboText)Components[i];
                    if (lText.TextType == enTextType.ttyBarCode)
                    {
                        lText.ZZoneType = enZZoneType.zztOverlay;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first component in list order that is in the overlay zone, is an
        /// EdPhoboOverlayImage and has a hole with positive width and height. Otherwise it returns
        /// null.
        /// </summary>
        public EdPhoboOverlayImage GetOverlayImage()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i].ZZoneType == enZZoneType.zztOverlay)
                {
                    var lImage = Components[i] as EdPhoboOverlayImage;
                    if (lImage != null)
                    {
                        if (lImage.HoleHeight > 0 && lImage.HoleWidth > 0)
                        {
                            return lImage;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Without a usable overlay, the result is the first page's size, with its width doubled
        /// when there is more than one page: a 210000-wide first page gives 420000 whether there
        /// are two or three pages. With an overlay, the result is the hole offset by the image
        /// position. Pages[0] throws on an empty spread.
        /// </summary>
        public System.Drawing.Rectangle CalcVirtualBounds(out bool aIsOverlay)
        {
            EdPhoboOverlayImage lOverlayImage = GetOverlayImage();
            if (lOverlayImage == null)
            {
                aIsOverlay = false;
                var bounds = new System.Drawing.Rectangle(0, 0, Pages[0].Width, Pages[0].Height);
                if (Pages.Count > 1)
                {
                    bounds.Width += Pages[0].Width;
                }
                return bounds;
            }
            else
            {
                aIsOverlay = true;
                return new System.Drawing.Rectangle(lOverlayImage.Left + lOverlayImage.HoleLeft, lOverlayImage.Top + lOverlayImage.HoleTop, lOverlayImage.HoleWidth, lOverlayImage.HoleHeight);
            }
        }

        /// <summary>
        /// Returns the first match, so for a double page both pages resolve to index 0. Returns -1
        /// when no page has the ID.
        /// </summary>
        public int PageIndexByPageID(int aPageID)
        {
            for (int i = 0; i < Pages.Count; i++)
            {
                if (Pages[i].PageID == aPageID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The exception text lists index=PageID pairs, for example "0=12  1=13  ", to show which
        /// IDs were present.
        /// </summary>
        public void CheckPageID(int aPageID)
        {
            int lIndex = PageIndexByPageID(aPageID);
            if (lIndex == -1)
            {
                string lMsg = "";
                for (int i = 0; i < Pages.Count; i++)
                {
                    lMsg = lMsg + i.ToString() + "=" + Pages[i].PageID.ToString() + "  ";
                }
                throw new ApplicationException(String.Format("Invalid PageID ({0}) - page not found (Curr pages: {1})", aPageID, lMsg));
            }
        }

        /// <summary>
        /// The first page with a matching PagePosX wins; no match throws rather than returning
        /// null.
        /// </summary>
        public EdContainerPageItem PageByPosX_Check(int aPosX)
        {
            foreach (EdContainerPageItem lPage in Pages)
            {
                if (lPage.PagePosX == aPosX)
                {
                    return lPage;
                }
            }
            throw new ApplicationException("PageByPosX - container page not found");
        }

        /// <summary>
        /// Reflects a single-page spread horizontally and returns without change for any other page
        /// count. It swaps the page margins and, for each component, its position, left and right
        /// alignment, rotations, text alignment, image flipping and fitting, variant bounds and
        /// line direction.
        /// </summary>
        public void MirrorPage()
        {
            int lMargin;
            if (Pages.Count != 1)
            {
                return;
            }
            lMargin = Pages[0].Margins.Left;
            Pages[0].Margins.Left = Pages[0].Margins.Right;
            Pages[0].Margins.Right = lMargin;

            EdContainer.EnumComponent fnMirrorComponent = delegate(EdComponent aComponent)
            {
                if (aComponent == this)
                {
                    return;
                }
                // Reflects across the container width. For example, Width 200000, Left 10000 and
                // component width 50000 give Left 140000, so the right edge now sits 10000 from
                // the right side.
                aComponent.Left = Width - aComponent.Left - aComponent.Width;
                enEdAlign lAlignTempLeft = aComponent.Align.Left;
                int lTempOffsetLeft = aComponent.Align.LeftOffset;
                string lTempRefLeft = aComponent.Align.LeftRef;

                // The offsets change sign because a distance measured toward one side points the
                // other way once the anchors swap.
                aComponent.Align.Left = aComponent.Align.Right;
                aComponent.Align.LeftOffset = -aComponent.Align.RightOffset;
                aComponent.Align.LeftRef = aComponent.Align.RightRef;

                aComponent.Align.Right = lAlignTempLeft;
                aComponent.Align.RightOffset = -lTempOffsetLeft;
                aComponent.Align.RightRef = lTempRefLeft;

                aComponent.FreeRotation = EdCommon.MirroredRotation(aComponent.FreeRotation);
                aComponent.Rotation = EdCommon.MirroredRotation(aComponent.Rotation);
                if (aComponent is EdPhoboText)
                {
                    var lText = aComponent as EdPhoboText;
                    // Only left/right and justify-left/justify-right are swapped; any other
                    // alignment, such as centred, stays as it is.
                    switch (lText.TextAlignment)
                    {
                        case enEdTextBoxAlign.taLeft:
                            {
                                lText.TextAlignment = enEdTextBoxAlign.taRight;
                                break;
                            }
                        case enEdTextBoxAlign.taRight:
                            {
                                lText.TextAlignment = enEdTextBoxAlign.taLeft;
                                break;
                            }
                        case enEdTextBoxAlign.taJustifyLeft:
                            {
                                lText.TextAlignment = enEdTextBoxAlign.taJustifyRight;
                                break;
                            }
                        case enEdTextBoxAlign.taJustifyRight:
                            {
                                lText.TextAlignment = enEdTextBoxAlign.taJustifyLeft;
                                break;
                            }
                    }

                }
                else if (aComponent is EdAbstractImage)
                {
                    var lImage = aComponent as EdAbstractImage;
                    if (lImage.MirrorContent)
                    {
                        // The horizontal flip is toggled and the vertical part kept: None becomes
                        // Horizontal and Vertical becomes Both, and back again. This happens only
                        // when MirrorContent is set.
                        switch (lImage.Flipping)
                        {
                            case enEdFlipping.iflNone:
                                {
                                    lImage.Flipping = enEdFlipping.iflHorizontal;
                                    break;
                                }
                            case enEdFlipping.iflHorizontal:
                                {
                                    lImage.Flipping = enEdFlipping.iflNone;
                                    break;
                                }
                            case enEdFlipping.iflVertical:
                                {
                                    lImage.Flipping = enEdFlipping.iflBoth;
                                    break;
                                }
                            case enEdFlipping.iflBoth:
                                {
                                    lImage.Flipping = enEdFlipping.iflVertical;
                                    break;
                                }
                        }
                    }

                    if (lImage.Fitting == enEdImageFitting.ifProportionalLeftAligned)
                    {
                        lImage.Fitting = enEdImageFitting.ifProportionalRightAligned;
                    }
                    else if (lImage.Fitting == enEdImageFitting.ifProportionalRightAligned)
                    {
                        lImage.Fitting = enEdImageFitting.ifProportionalLeftAligned;
                    }
                    else if (lImage.Fitting == enEdImageFitting.ifFree)
                    {
                        // Mirroring image area
                        var rect = lImage.ImageRect.Bounds;
                        // Reflects the free image area inside the component. For example,
                        // component width 100 and rect X 10, Width 30 (Right 40) give X 60.
                        rect.X = aComponent.Width - rect.Right;                        
                        lImage.ImageRect.Bounds = rect;
                    }

                    if (lImage is EdPhoboImage)
                    {
                        var lInnerBounds = (lImage as EdPhoboImage).BoundsCollection;

                        foreach (var bound in lInnerBounds)
                        {
                            // The variant bounds are reflected across the container Width, like
                            // the component itself, so switching variants later keeps the mirrored
                            // layout.
                            bound.Left = Width - bound.Left - bound.Width;
                            bound.FreeRotation = EdCommon.MirroredRotation(bound.FreeRotation);
                        }
                    }
                }
                else if (aComponent is EdLine)
                {
                    var lLine = aComponent as EdLine;
                    // Lines in any other direction are left unchanged; return only ends the
                    // delegate for this component.
                    if (lLine.LineDirection == enEdLineDirection.ldLTRB)
                    {
                        lLine.LineDirection = enEdLineDirection.ldLBRT;
                        return;
                    }
                    if (lLine.LineDirection == enEdLineDirection.ldLBRT)
                    {
                        lLine.LineDirection = enEdLineDirection.ldLTRB;
                        return;
                    }
                }
            };

            // Alignment is off for the whole pass, so references are not re-evaluated while left
            // and right settings are half swapped.
            DisableAlign();
            try
            {
                EnumComponents(fnMirrorComponent);
            }
            finally
            {
                EnableAlign();
            }
        }

        /// <summary>
        /// Two passes are needed: the first builds the complete old-to-new ID map, then the second
        /// rewrites IDs and alignment references through it. Duplicate old IDs make Add throw, and
        /// a reference to an ID that was not enumerated makes the lookup throw.
        /// </summary>
        public void AssignNewGuids()
        {
            Dictionary<string, string> lGuidList = new Dictionary<string, string>();

            EnumComponents(delegate(EdComponent aComponent)
                               {
                                   lGuidList.Add(aComponent.ID,
                                                 EdCommon.CreateComponentID(aComponent.GetClassName(),
                                                                            aComponent.Name));
                               });
            EnumComponents(delegate(EdComponent aComponent)
                               {
                                   aComponent.ID = lGuidList[aComponent.ID];
                                   if (!string.IsNullOrEmpty(aComponent.Align.LeftRef))
                                       aComponent.Align.LeftRef = lGuidList[aComponent.Align.LeftRef];
                                   if (!string.IsNullOrEmpty(aComponent.Align.RightRef))
                                       aComponent.Align.RightRef = lGuidList[aComponent.Align.RightRef];
                                   if (!string.IsNullOrEmpty(aComponent.Align.TopRef))
                                       aComponent.Align.TopRef = lGuidList[aComponent.Align.TopRef];
                                   if (!string.IsNullOrEmpty(aComponent.Align.BottomRef))
                                       aComponent.Align.BottomRef = lGuidList[aComponent.Align.BottomRef];
                               });
        }

        /// <summary>
        /// Returns true when the page's variant no longer matches its pictures. Each image slot
        /// owns one bit, starting at the highest bit for the first image in Order. lVariantCode
        /// marks slots holding a cached picture with a negative ImageDataID, and lVariantSub marks
        /// those whose picture is taller than wide. Example with three slots: tall, empty, wide
        /// gives code 101 and sub 100.
        /// </summary>
        public bool SetProperVariant(EdContainerPageItem aPage, enPageTemplateInteligence aInteligence)
        {
            if (aInteligence == enPageTemplateInteligence.Empty)
            {
                return false;
            }
            List<EdPhoboImage> lImageList = GetPhoboImageListByPosX(aPage.PagePosX);
            if (lImageList.Count == 0)
            {
                return false;
            }
            int lVariantPom = 1 << (lImageList.Count - 1);
            int lVariantCode = 0;
            int lVariantSub = 0;
            Collection<PictureIDs> lPortraitPIDs = new Collection<PictureIDs>();
            Collection<PictureIDs> lLandscapePIDs = new Collection<PictureIDs>();

            for (int i = 0; i < lImageList.Count; i++)
            {
                if (lImageList[i].ImageDataID.HasValue && (lImageList[i].ImageDataID < 0))
                {
                    // OimID.Value throws if an image has a negative ImageDataID but no OimID.
                    int lOimID = lImageList[i].OimID.Value;
                    int lPicID = lImageList[i].ImageDataID.Value;
                    var picture = EdPictures.PicturesCache.GetPicture(lPicID);
                    if (picture == null)
                    {
                        // A missing picture shifts the bit here and skips the shift at the loop
                        // end, so each slot still consumes exactly one bit.
                        lVariantPom = lVariantPom >> 1;
                        continue;
                    }
                    lVariantCode = lVariantCode | lVariantPom;
                    var picSize = picture.GetProperSize(lImageList[i].SourceRotation);
                    if (picSize.Height > picSize.Width)
                    {
                        lVariantSub = lVariantSub | lVariantPom;
                        lLandscapePIDs.Add(new PictureIDs(lOimID, lPicID, lImageList[i].SourceRotation));
                    }
                    else
                    {
                        lPortraitPIDs.Add(new PictureIDs(lOimID, lPicID, lImageList[i].SourceRotation));
                    }
                }
                lVariantPom = lVariantPom >> 1;
            }         
            int lCheckCode = EdCommon.GetVariantCode(aInteligence, aPage.VariantIndex);
            // Only the filled slots are compared. If the current variant's code shows orientations
            // equal to those of the pictures, nothing changes. Empty slots never force a change.
            if ((lCheckCode & lVariantCode) == lVariantSub)
            {
                return false;
            }      
            // Only PortraitLandscape and AllPortraits pick and apply a new variant; any other
            // non-empty value returns true without changing anything.
            if (aInteligence == enPageTemplateInteligence.PortraitLandscape)
            {
                int lVariant = EdCommon.GetVariantIndex(aInteligence, ref lVariantSub);
                aPage.VariantIndex = lVariant;
                SetVariantToComponents(aPage.PagePosX, lVariant);
            }
            else if (aInteligence == enPageTemplateInteligence.AllPortraits)
            {
                int lVariant = EdCommon.GetVariantIndex(aInteligence, ref lVariantSub);
                aPage.VariantIndex = lVariant;
                SetVariantToComponents(aPage.PagePosX, lVariant);
            }
            return true;
        }

        /// <summary>
        /// For images at aPosX, the bounds stored at aVariantIndex are applied and pictures with a
        /// negative ID are refitted. Fixed images at that position are then refitted by
        /// PerformFittingFixed, after alignment is re-enabled.
        /// </summary>
        public void SetVariantToComponents(int aPosX, int aVariantIndex)
        {
            EdContainer.EnumComponent fnSetVariant = delegate(EdComponent aComponent)
            {
                if ((aComponent.PagePosX == aPosX) && (aComponent is EdPhoboImage))
                {
                    EdPhoboImage lImage = aComponent as EdPhoboImage;
                    lImage.BoundsCollection[aVariantIndex].SetToComponent(lImage);

                    if (lImage.ImageDataID.HasValue)
                    {
                        if (lImage.ImageDataID.Value < 0)
                        {
                            var picture = EdPictures.PicturesCache.GetPicture(lImage.ImageDataID.Value);
                            if (picture != null)
                            {
                                lImage.PerformFitting(picture, lImage.SourceRotation);
                            }
                        }
                    }
                }
            };
            DisableAlign();
            try
            {
                EnumComponents(fnSetVariant);
            }
            finally
            {
                EnableAlign();
            }

            PerformFittingFixed(aPosX);
        }

        /// <summary>
        /// Refits only fixed images at aPosX with a positive ImageDataID found in the cache, always
        /// with no rotation. Unlike SetVariantToComponents, this pass runs with alignment enabled.
        /// </summary>
        public void PerformFittingFixed(int aPosX) 
        {
            EdContainer.EnumComponent fnSetVariant = delegate(EdComponent aComponent)
            {
                if ((aComponent.PagePosX == aPosX) && (aComponent is EdPhoboFixedImage))
                {
                    EdPhoboFixedImage lImage = aComponent as EdPhoboFixedImage;
                    if (lImage.ImageDataID != null)
                    {
                        if (lImage.ImageDataID > 0)
                        {
                            var picture = EdPictures.PicturesCache.GetPicture(lImage.ImageDataID.Value);
                            if (picture != null)
                            {
                                lImage.PerformFitting(picture, enEdRotation.irNone);
                            }
                        }
                    }
                }
            };
            EnumComponents(fnSetVariant);
        }

        /// <summary>
        /// ColorVariants is a comma-separated list, and the position of aDstXID in it is the style
        /// index. For example, "101,205,330" with 205 gives index 1. An empty list or a missing ID
        /// returns false without touching anything.
        /// </summary>
        public bool SetColorStyleByXID(EdContainerPageItem aPage, int aDstXID, bool aDoublePage)
        {
            int lIndex;
            if (aPage.ColorVariants == "")
            {
                lIndex = -1;
            }
            else
            {
                CommaDelimitedStringCollectionConverter lConvertor = new CommaDelimitedStringCollectionConverter();
                CommaDelimitedStringCollection lVariants = (CommaDelimitedStringCollection)lConvertor.ConvertFromString(aPage.ColorVariants);
                lIndex = lVariants.IndexOf(aDstXID.ToString());
            }
            return (lIndex >= 0) && SetColorStyleIndex(aPage, lIndex, aDoublePage);
        }

        /// <summary>
        /// Replaces aColor with the integer at aIndex in the comma-separated list and returns true
        /// only if the value actually changed. For example, "10,20,30" with index 2 sets 30. An
        /// empty list or an out-of-range index leaves aColor as it is, and int.Parse throws on a
        /// non-numeric entry.
        /// </summary>
        private bool SetColorVariant(ref int aColor, string aVariants, int aIndex)
        {
            if (aVariants == "")
            {
                return false;
            }
            CommaDelimitedStringCollectionConverter lConvertor = new CommaDelimitedStringCollectionConverter();
            CommaDelimitedStringCollection lVariantCollection = (CommaDelimitedStringCollection)lConvertor.ConvertFromString(aVariants);

            if ((aIndex >= 0) && (aIndex < lVariantCollection.Count))
            {
                int lNewColor = int.Parse(lVariantCollection[aIndex]);
                if (aColor != lNewColor)
                {
                    aColor = lNewColor;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recolours the pages and every colourable component on aPage.PageID using the same index.
        /// When aDoublePage is false, only aPage's own colour changes; otherwise every page item is
        /// updated.
        /// </summary>
        private bool SetColorStyleIndex(EdContainerPageItem aPage, int aIndex, bool aDoublePage)
        {
            List<EdComponent> lComponents = GetColorableComponents(aPage.PageID);
            bool lIsChanged = false;

            if (!aDoublePage)
            {
                lIsChanged = SetColorVariant(ref aPage.Color, aPage.Color_ColorStyleVariants, aIndex);
            }
            else
            {
                for (int i = 0; i < Pages.Count; i++)
                {
                    // SetColorVariant is placed before "|| lIsChanged" so it runs on every
                    // property; with the operands swapped, short-circuiting would skip the
                    // remaining updates after the first change.
                    lIsChanged = SetColorVariant(ref Pages[i].Color, Pages[i].Color_ColorStyleVariants, aIndex) || lIsChanged;
                }
            }

            foreach (EdComponent lComponent in lComponents)
            {
                if (lComponent is EdPhoboText)
                {
                    var lPhoboText = lComponent as EdPhoboText;
                    lIsChanged = SetColorVariant(ref lPhoboText.Font.ColorID, lPhoboText.Font.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lPhoboText.Color, lPhoboText.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lPhoboText.FrameColor, lPhoboText.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lPhoboText.LineStrokeColor, lPhoboText.LineStrokeColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
                else if (lComponent is EdBarCode)
                {
                    var lBarCode = lComponent as EdBarCode;
                    lIsChanged = SetColorVariant(ref lBarCode.Font.ColorID, lBarCode.Font.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lBarCode.Color, lBarCode.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lBarCode.FrameColor, lBarCode.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
                else if (lComponent is EdLine)
                {
                    var lLine = lComponent as EdLine;
                    lIsChanged = SetColorVariant(ref lLine.PenColor, lLine.PenColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
                else if (lComponent is EdRectangle)
                {
                    var lRect = lComponent as EdRectangle;
                    lIsChanged = SetColorVariant(ref lRect.Color, lRect.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lRect.FrameColor, lRect.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
                else if (lComponent is EdPhoboImage)
                {
                    var lImage = lComponent as EdPhoboImage;
                    lIsChanged = SetColorVariant(ref lImage.FrameColor, lImage.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
                else if (lComponent is EdPhoboFixedImage)
                {
                    var lImage = lComponent as EdPhoboFixedImage;
                    lIsChanged = SetColorVariant(ref lImage.FrameColor, lImage.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;

                    // lNewPictureID starts at 0, so any nonzero list entry counts as a change and
                    // an entry of 0 never does. ImageDataID is replaced only when a change is
                    // reported.
                    int lNewPictureID = 0;
                    if (SetColorVariant(ref lNewPictureID, lImage.ImageStyleVariants, aIndex))
                    {
                        lImage.ImageDataID = lNewPictureID;
                        lIsChanged = true;
                    }
                }
                else if (lComponent is EdZendavioBox)
                {
                    var lBox = lComponent as EdZendavioBox;
                    lIsChanged = SetColorVariant(ref lBox.Color, lBox.Color_ColorStyleVariants, aIndex) || lIsChanged;
                    lIsChanged = SetColorVariant(ref lBox.FrameColor, lBox.FrameColor_ColorStyleVariants, aIndex) || lIsChanged;
                }
            }
            // The result reports whether any colour or picture was changed, and
            // SetColorStyleByXID passes it on.
            return lIsChanged;
        }

        #region Functions for Generating thumbnails

        /// <summary>
        /// Builds a viewport, scales it to aPixHeight, then shifts it to the requested page, or to
        /// the front cover for CoverThumb mode, and encodes it. The viewers are cleared in finally,
        /// so they are released even when rendering throws. Returns the bitmap size in pixels.
        /// </summary>
        public System.Drawing.Size WPFGetBitmap(MemoryStream aStream, ImageFormat aImageFormat, int? aPageID, int aPixHeight, IMultipageContext aMultipageHelper)
        {
            Canvas lViewPort = PrepareViewPort(aMultipageHelper);
            try
            {
                double lZoom = SetViewPortSizeHeight(lViewPort, aPixHeight);

                if (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.CoverThumb)
                {
                    FocusCoverPage(lViewPort, lZoom * aMultipageHelper.ShelfBackWidth);
                }
                else
                {
                    FocusPage(lViewPort, aPageID);
                }
                return RenderToStream(lViewPort, aStream, aImageFormat);
            }
            finally
            {
                DesignerWPFUtils.ClearAllViewers(lViewPort);
            }
        }

        /// <summary>
        /// The spread canvas is the viewport's only child at this point, and GetSpreadElement and
        /// the focus methods read it as Children[0].
        /// </summary>
        public Canvas PrepareViewPort(IMultipageContext aMultipageHelper)
        {
            FrameworkElement lSpread = GenerateWPFControl();
            GenerateWPFControls(lSpread, aMultipageHelper);

            return new Canvas
            {
                ClipToBounds = true,
                Children = { lSpread }
            };
        }

        /// <summary>
        /// Example: size 80.3 at zoom 2.5 gives 200.75, which rounds to 201. Math.Round rounds
        /// exact halves to the nearest even number.
        /// </summary>
        public int CalcPixSize(double aZoom, double aSize)
        {
            return (int)Math.Round(aSize * aZoom);
        }

        /// <summary>
        /// Fits the width limit first and keeps it when no height limit is given or the height
        /// fits; otherwise it fits the height instead. Example: 200 by 100 with limits 400 and 150
        /// gives zoom 2 and height 200, which is too tall, so zoom becomes 1.5 with size 300 by
        /// 150. Both limits 0 throws.
        /// </summary>
        public void CalcZoom(double aMMWidth, double aMMHeight, int aPixMaxWidth, int aPixMaxHeight, out double aZoom, out int aPixWidth, out int aPixHeight)
        {
            if (aPixMaxWidth != 0)
            {
                aZoom = aPixMaxWidth / aMMWidth;
                aPixHeight = CalcPixSize(aZoom, aMMHeight);
                aPixWidth = aPixMaxWidth;
                if ((aPixMaxHeight == 0) || (aPixHeight <= aPixMaxHeight))
                {
                    return;
                }
            }
            if (aPixMaxHeight != 0)
            {
                aZoom = aPixMaxHeight / aMMHeight;
                aPixWidth = CalcPixSize(aZoom, aMMWidth);
                aPixHeight = aPixMaxHeight;
                return;
            }
            throw new ApplicationException("CalcZoom - invalid parameters");
        }

        public FrameworkElement GetSpreadElement(Canvas aViewPort)
        {
            return aViewPort.Children[0] as FrameworkElement;
        }

        /// <summary>
        /// The scale is applied to the spread through RenderTransform, so the spread keeps its
        /// unscaled size and the viewport size in pixels decides what is cut off.
        /// </summary>
        public void SetupViewPort(Canvas aViewPort, double aZoom, int aPixWidth, int aPixHeight)
        {
            FrameworkElement spreadElement = GetSpreadElement(aViewPort);
            spreadElement.RenderTransform = new ScaleTransform(aZoom, aZoom);
            aViewPort.Height = aPixHeight;
            aViewPort.Width = aPixWidth;
        }

        /// <summary>
        /// Sizes by height only. Unless the spread is a double page, the width is divided by the
        /// page count so the viewport shows one page. Example: a 420 by 297 spread at height 594
        /// gives zoom 2, and two single pages give a width of 840 / 2 = 420.
        /// </summary>
        public double SetViewPortSizeHeight(Canvas aViewPort, int aPixHeight)
        {
            FrameworkElement spreadElement = GetSpreadElement(aViewPort);
            double lZoom;
            int lPixWidth, lPixHeight;
            CalcZoom(spreadElement.Width, spreadElement.Height, 0, aPixHeight, out lZoom, out lPixWidth, out lPixHeight);
            SetupViewPort(aViewPort, lZoom, IsDoublePage ? lPixWidth : lPixWidth / Pages.Count, lPixHeight);
            return lZoom;
        }

        /// <summary>
        /// Expects the width set by SetViewPortSizeHeight. Example: width 1000 and back width 40
        /// give a viewport of 480 and shift the spread by -520, showing the part to the right of
        /// the back.
        /// </summary>
        public void FocusCoverPage(Canvas aViewPort, double aShelfBackWidth)
        {
            aViewPort.Width = (aViewPort.Width - aShelfBackWidth) / 2;
            double shift = - aViewPort.Width - aShelfBackWidth;
            FrameworkElement spreadElement = (aViewPort.Children[0] as FrameworkElement);
            Canvas.SetLeft(spreadElement, shift);
        }


        /// <summary>
        /// Only the page at index 1 is brought into view, by shifting one viewport width left.
        /// Index 0, an unknown ID, a null ID or a double page stays at shift 0.
        /// </summary>
        public void FocusPage(Canvas aViewPort, int? aPageID)
        {
            double shift = 0;
            if (!IsDoublePage && aPageID.HasValue)
            {
                var idx = PageIndexByPageID(aPageID.Value);
                if (idx == 1)
                {
                    shift = -aViewPort.Width;
                }
            }
            FrameworkElement spreadElement = (aViewPort.Children[0] as FrameworkElement);
            Canvas.SetLeft(spreadElement, shift);
        }

        /// <summary>
        /// Measure and Arrange give the detached canvas a layout before RenderTargetBitmap draws
        /// it. At 96 DPI, pixels equal the canvas units. Only PNG and JPEG are encoded; any other
        /// format throws after rendering.
        /// </summary>
        public System.Drawing.Size RenderToStream(Canvas aViewPort, MemoryStream aStream, ImageFormat aImageFormat)
        {
            var lSize = new System.Windows.Size(aViewPort.Width, aViewPort.Height);
            aViewPort.Measure(lSize);
            aViewPort.Arrange(new Rect(lSize));

            var lPixSize = new RenderTargetBitmap((int)lSize.Width, (int)lSize.Height, 96, 96, PixelFormats.Pbgra32);
            lPixSize.Render(aViewPort);
            BitmapEncoder encoder = null;
            if (aImageFormat == ImageFormat.Png)
            {
                encoder = new PngBitmapEncoder();
            }
            else if (aImageFormat == ImageFormat.Jpeg)
            {
                encoder = new JpegBitmapEncoder();
            }
            else
            {
                throw new ApplicationException("WPFGetBitmap unsupported ImageFormat (" + aImageFormat.ToString() + ")");
            }
            encoder.Frames.Add(BitmapFrame.Create(lPixSize));
            encoder.Save(aStream);
            return new System.Drawing.Size((int)lPixSize.Width, (int)lPixSize.Height);
        }
        #endregion

        #endregion

        #region Scaling
        /// <summary>
        /// The base geometry is scaled first, then each page rectangle, then every child component,
        /// and ReAlign runs last so that alignment is recomputed on the scaled positions.
        /// </summary>
        public override void Scale(double aScaleFactorX, double aScaleFactorY)
        {
            base.Scale(aScaleFactorX, aScaleFactorY);

            foreach (EdContainerPageItem page in Pages)
            {
                ScaleIntValue(ref page.Left, aScaleFactorX);
                ScaleIntValue(ref page.Top, aScaleFactorY);
                ScaleIntValue(ref page.Width, aScaleFactorX);
                ScaleIntValue(ref page.Height, aScaleFactorY);
            }

            foreach (EdComponent component in Components)
            {
                component.Scale(aScaleFactorX, aScaleFactorY);
            }
            ReAlign();
        }

        #endregion
    }
}
