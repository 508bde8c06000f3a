/*
 * Hosts WizItem controls in a DevExpress scrollable panel. It lays them out in rows or columns
 * with optional separator panels between them, and it tracks their selection. FillList clears the
 * panel, asks a caller-supplied factory for one item per data object, and places each item through
 * InsertWizItem, which also hooks the item's events. Selection and lookup scan the Controls
 * collection for a WizItem whose Data.ID matches. Child mouse and drag events are re-raised as the
 * list's own, and the press point stored in hitPoint on mouse down is what mouse move uses to
 * decide when a drag begins.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Zendavio.Phobo.Wizard
{
    public class WizItemList : XtraScrollableControl
    {
        #region Public Properties
        /// <summary>
        /// When true, selection colours an item with fPageColor instead of fItemSelectionColor.
        /// </summary>
        private bool fUsePageColor;
        [DefaultValue(false)]
        [Category("Selection")]
        public bool UsePageColor
        {
            get { return fUsePageColor; }
            set { fUsePageColor = value; }
        }

        private PageColor fPageColor;
        [DefaultValue(PageColor.Red)]
        [Category("Selection")]
        public PageColor PageColor
        {
            get { return fPageColor; }
            set { fPageColor = value; }
        }

        /// <summary>
        /// Backs ItemSelColor, not the LineColor property just below it; SelectItem uses it when
        /// fUsePageColor is false.
        /// </summary>
        private Color fItemSelectionColor;
        public Color LineColor
        {
            get { return fLineColor; }
            set { fLineColor = value; }
        }

        private Color fLineColor;
        [Category("Selection")]
        public Color ItemSelColor
        {
            get { return fItemSelectionColor; }
            set { fItemSelectionColor = value; }
        }

        private WizItemSelectionStyle fItemSelStyle;
        [DefaultValue(WizItemSelectionStyle.AllBackground)]
        [Category("Selection")]
        public WizItemSelectionStyle ItemSelStyle
        {
            get { return fItemSelStyle; }
            set { fItemSelStyle = value; }
        }

        private int fItemSelPenWidth;
        [Category("Selection")]
        [DefaultValue(2)]
        public int ItemSelPenWidth
        {
            get { return fItemSelPenWidth; }
            set { fItemSelPenWidth = value; }
        }

        private int fItemHeight;
        public int ItemHeight
        {
            get { return fItemHeight; }
            set { fItemHeight = value; }
        }

        /// <summary>
        /// Thickness of each separator panel and the gap FillList leaves after it; zero suppresses
        /// the panels but keeps the rest of the layout.
        /// </summary>
        private int fLineWidth;
        public int LineWidth
        {
            get { return fLineWidth; }
            set { fLineWidth = value; }
        }

        private WizItemPicVertAlign fItemPicVerticalAlign;
        [DefaultValue(WizItemPicVertAlign.None)]
        public WizItemPicVertAlign ItemPicVeticalAlign
        {
            get { return fItemPicVerticalAlign; }
            set { fItemPicVerticalAlign = value; }
        }

        /// <summary>
        /// Blocks only click and double-click selection and their events; mouse down, mouse move
        /// and drag events still pass through.
        /// </summary>
        private bool fReadOnly;
        public bool ReadOnly
        {
            get { return fReadOnly; }
            set { fReadOnly = value; }
        }

        /// <summary>
        /// XOffset and YOffset give the position of the first item and the start of every new row
        /// or column in FillList.
        /// </summary>
        private int xOffset;
        public int XOffset
        {
            get { return xOffset; }
            set { xOffset = value; }
        }

        private int yOffset;
        public int YOffset
        {
            get { return yOffset; }
            set { yOffset = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The defaults set here match the DefaultValue attributes so the designer's serialization
        /// agrees with the real initial state; colours, ItemHeight and LineWidth start at their
        /// type defaults.
        /// </summary>
        public WizItemList()
        {
            InitializeComponent();

            fUsePageColor = false;
            fPageColor = PageColor.Red;

            fItemSelStyle = WizItemSelectionStyle.AllBackground;
            fItemSelPenWidth = 2;
            fItemPicVerticalAlign = WizItemPicVertAlign.None;
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// The factory may return null to skip a data object; skipped objects do not count toward
        /// the row or column count.
        /// </summary>
        public delegate WizItem GetCreatedWizItemOp(WizDataCommonObject aData);
        /// <summary>
        /// Example with aVertical true, aColumnRowCount 3, offsets 0, items 100x40 and LineWidth 2:
        /// items go at x=0,100,200 with y=0; after the third a line is drawn at y=40 and the next
        /// row starts at y=42. With aColumnRowCount of 1 or less, every item starts a new row or
        /// column.
        /// </summary>
        public void FillList<TDataList>(TDataList aDataList, bool aVertical, int aColumnRowCount, GetCreatedWizItemOp aCreateMethod)
            where TDataList : IWizDataList, IList
        {
            int mRowCount = 0;
            int xpos = XOffset;
            int ypos = YOffset;
            // Holds the furthest edge reached by the current row or column, measured across the
            // direction items advance; the next row or column starts there.
            int domainsize = YOffset;

            this.SuspendLayout();
            try
            {
                // Disposes the previous items and separator lines before the new layout is built.
                Clear();

                foreach (WizDataCommonObject data in aDataList)
                {
                    WizItem item = aCreateMethod(data);
                    if (item != null)
                    {
                        InsertWizItem(item, new Point(xpos, ypos));
                        if (aVertical)
                        {
                            xpos += item.Width;
                            domainsize = Math.Max(domainsize, ypos + item.Height);
                        }
                        else
                        {
                            ypos += item.Height;
                            domainsize = Math.Max(domainsize, xpos + item.Width);
                        }

                        mRowCount++;
                        if (mRowCount >= aColumnRowCount)
                        {
                            mRowCount = 0;

                            if (aVertical)
                            {
                                AddLine(aVertical, domainsize);

                                xpos = XOffset;
                                ypos = domainsize + LineWidth;
                                domainsize = YOffset;
                            }
                            else
                            {
                                // When the item that closes a column has DockStyle Right, no
                                // separator is drawn and no LineWidth gap is added before the next
                                // column.
                                if (item.DockStyle != WizItemPicHorizAlign.Right)
                                    AddLine(aVertical, domainsize);

                                ypos = YOffset;
                                xpos = domainsize;
                                if (item.DockStyle != WizItemPicHorizAlign.Right)
                                    xpos += LineWidth;

                                domainsize = XOffset;
                            }
                        }
                    }
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Public, so items can also be added outside FillList. The selection style is copied at
        /// insertion, so a later change to ItemSelStyle does not reach items already added.
        /// </summary>
        public void InsertWizItem(WizItem aWizItem, Point aLocation)
        {
            Controls.Add(aWizItem);

            aWizItem.Location = aLocation;
            aWizItem.SelectionStyle = fItemSelStyle;

            InitItemEvents(aWizItem);
        }

        /// <summary>
        /// The separator spans the control's current Width or Height minus one and is anchored so
        /// that it stretches on resize. ResumeLayout(false) leaves the pending layout to the
        /// caller's own ResumeLayout.
        /// </summary>
        private void AddLine(bool aVertical, int aPosition)
        {
            if (LineWidth == 0)
                return;

            Panel line = new Panel();
            this.SuspendLayout();
            try
            {
                Controls.Add(line);
                if (aVertical)
                {
                    line.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    line.Location = new System.Drawing.Point(1, aPosition);
                    line.Size = new System.Drawing.Size(Width - 1, LineWidth);
                }
                else
                {
                    line.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
                    line.Location = new Point(aPosition, 1);
                    line.Size = new System.Drawing.Size(LineWidth, Height - 1);
                }
                line.BackColor = fLineColor;
            }
            finally
            {
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Routes each item's events to this list so that subscribers see list-level events rather
        /// than per-item ones.
        /// </summary>
        private void InitItemEvents(WizItem aItem)
        {
            aItem.ItemClicked += new EventHandler(OnItemClicked);
            aItem.ItemDoubleClicked += new EventHandler(OnItemDoubleClicked);
            aItem.MouseDown += new MouseEventHandler(OnMouseDown);
            aItem.MouseMove += new MouseEventHandler(OnMouseMove);
            aItem.DragEnter += new DragEventHandler(OnDragEnter);
            aItem.DragDrop += new DragEventHandler(OnDragDrop);
        }

        public void Clear()
        {
            // Disposing a child removes it from Controls, so index 0 always holds the next
            // remaining child and the loop ends.
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
            Controls.Clear();
            // Recalculates the scrollbars for the now empty content.
            this.AdjustFormScrollbars(true);
        }
        #region Crude cludge to overcome DevEx 'known issue'
        /// <summary>
        /// Lets outside code run this control's vertical-scroll handling with an EndScroll event at
        /// aVScrollPos.
        /// </summary>
        public void FireVerticalScroll(int aVScrollPos)
        {
            ScrollEventArgs se = new ScrollEventArgs(ScrollEventType.EndScroll, aVScrollPos);
            OnVScroll(this, se);
        }
        #endregion Crude cludge
        #endregion

        #region Selection Methods
        private void ClearSelection()
        {
            WizItem item;
            // The as cast skips the separator panels, which are plain Panels.
            foreach (Control ctrl in Controls)
            {
                item = ctrl as WizItem;
                if (item != null)
                {
                    item.UnselectItem();
                }
            }
        }

        /// <summary>
        /// Only the first item with a matching ID is handled, and it is scrolled into view before
        /// it is selected. If no item matches, nothing changes, including the current selection.
        /// </summary>
        public void SelectItem(int aItemID, bool aAddToSelected)
        {
            WizItem item;
            foreach (Control ctrl in Controls)
            {
                item = ctrl as WizItem;
                if ((item != null) && (item.Data.ID == aItemID))
                {
                    this.SuspendLayout();
                    try
                    {
                        ScrollControlIntoView(ctrl);
                        SelectItem(item, aAddToSelected);
                    }
                    finally
                    {
                        this.ResumeLayout();
                    }
                    return;
                }
            }
        }

        public void SelectItem(int aItemID)
        {
            SelectItem(aItemID, false);
        }

        private void SelectItem(WizItem aItem, bool aAddToSelected)
        {
            if (!aAddToSelected)
                ClearSelection();

            // The pen width is applied before SelectItem so the selection is drawn with it.
            aItem.SetSelectionWidth(fItemSelPenWidth);
            if (fUsePageColor)
                aItem.SelectItem(fPageColor);
            else
                aItem.SelectItem(fItemSelectionColor);
        }
        #endregion

        #region Mouse Event Handlers
        public event EventHandler ItemListClicked;
        /// <summary>
        /// A click replaces the current selection with the clicked item, then raises
        /// ItemListClicked with that item as sender.
        /// </summary>
        private void OnItemClicked(Object sender, EventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }

            WizItem item = sender as WizItem;
            SelectItem(item.Data.ID);
            if (ItemListClicked != null)
                ItemListClicked(sender, e);
        }

        public event EventHandler ItemListDoubleClicked;
        private void OnItemDoubleClicked(Object sender, EventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }

            WizItem item = sender as WizItem;
            SelectItem(item.Data.ID);
            if (ItemListDoubleClicked != null)
                ItemListDoubleClicked(sender, e);
        }

        public delegate void WizItemListInitDragDropHandler(Object sender, EventArgs e);
        /// <summary>
        /// Raised with the WizItem under the original press point as sender once the pointer leaves
        /// the drag threshold.
        /// </summary>
        public event WizItemListInitDragDropHandler ItemListInitDragDrop;

        /// <summary>
        /// The press position in list client coordinates. It starts as Empty, so moves before any
        /// press are ignored. Only OnMouseDown assigns it.
        /// </summary>
        private Point hitPoint;
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Adds the child's Location to turn the child-local position into list coordinates.
            // Re-raising through the base OnMouseDown lets list MouseDown subscribers see those
            // coordinates.
            this.hitPoint = new Point(e.X + ((Control)sender).Location.X,
                e.Y + ((Control)sender).Location.Y);
            MouseEventArgs newArgs = new MouseEventArgs(e.Button, e.Clicks,
                this.hitPoint.X, this.hitPoint.Y, e.Delta);
            OnMouseDown(newArgs);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.hitPoint.IsEmpty)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // The box is the system drag size centred on hitPoint. For a 4x4 drag size and a hit
            // at (50,20), it covers x 48 to 51; a move to (53,20) falls outside it and starts a
            // drag.
            Rectangle dragRect = new Rectangle(
                new Point(this.hitPoint.X - (SystemInformation.DragSize.Width / 2),
                this.hitPoint.Y - (SystemInformation.DragSize.Height / 2)),
                SystemInformation.DragSize);

            if (!dragRect.Contains(new Point(e.X + ((Control)sender).Location.X,
                e.Y + ((Control)sender).Location.Y)))
            {
                // Looks up the item under the original press, not under the current pointer. The
                // event is raised again on each further left-button move outside the box.
                Control ctrl = this.GetChildAtPoint(this.hitPoint);
                if (ctrl != null)
                {
                    WizItem wizItem = ctrl as WizItem;
                    if ((wizItem != null) && (wizItem.Data != null))
                    {
                        if (this.ItemListInitDragDrop != null)
                            this.ItemListInitDragDrop(wizItem, new EventArgs());
                    }
                }
            }
            // The original arguments are forwarded, so list MouseMove subscribers receive
            // coordinates relative to the child, not to the list.
            OnMouseMove(e);
        }

        /// <summary>
        /// Re-raising drag events on the list lets a drop target set on the list work when the
        /// pointer is over an item.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        /// <summary>
        /// Repaints during thumb dragging only when the position actually changed.
        /// </summary>
        private void OnWizScroll(object sender, XtraScrollEventArgs e)
        {
            if ((e.Type == ScrollEventType.ThumbTrack) && (e.NewValue != e.OldValue))
            {
                Refresh();
            }
        }
        #endregion

        #region Find Item
        /// <summary>
        /// Returns the first WizItem whose Data.ID matches, or null if there is none.
        /// </summary>
        public WizItem WizItemByID(int aItemID)
        {
            WizItem item;
            foreach (Control ctrl in Controls)
            {
                item = ctrl as WizItem;
                if ((item != null) && (item.Data.ID == aItemID))
                {
                    return item;
                }
            }
            return null;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// components comes from the designer code; child controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Sets a 20-pixel small scroll step and a default size of 300x122, and hooks Scroll to
        /// OnWizScroll.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ScrollBarSmallChange = 20;
            this.Size = new System.Drawing.Size(300, 122);
            this.Scroll += new DevExpress.XtraEditors.XtraScrollEventHandler(this.OnWizScroll);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
