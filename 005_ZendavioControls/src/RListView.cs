/*
 * Fills a list view from a bound list. A CurrencyManager taken from the BindingContext yields one
 * item per row, and one column per bound property when no columns exist; list-change notifications
 * then rebuild or refresh items. Reflected item-change notifications raise FocusChanged and move
 * the manager's position to the focused row. Item drawing can be taken over by a renderer on the
 * first column or on the whole list. Private fields of the Mono list view, found by reflection,
 * supply virtual-item handling, Shift-selection trimming and scroll positions that outer scroll
 * bars mirror. DragHotZoneScrollInfo paces timer-driven scrolling by zone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Zendavio.Common;

namespace Zendavio.Controls
{
    /// <summary>
    /// Complex Data binding is supported. This means that any object
    /// that implements the IList interface can be associated with this node.
    /// </summary>

    [DesignerCategory("code")]
    [ComplexBindingProperties("DataSource", "DataMember")]
    public class RListView : System.Windows.Forms.ListView
    {

        #region Event Delegates
        /// <summary>
        /// Backing delegate for FocusChanged. The accessors below update it with a compare-and-swap
        /// loop so that concurrent subscriptions from several threads are not lost.
        /// </summary>
        private ListViewFocusedChangedEventHandler fFocusChanged;

        /// <summary>
		/// Occurs when the selected ListView item changes.
		/// </summary>
		[Category("ZendavioOptions")]
        [Browsable(true)]
        public event ListViewFocusedChangedEventHandler FocusChanged
        {
            // Reads the current delegate, builds the combined one, and stores it only if the field
            // still holds what was read. If another thread changed the field meanwhile,
            // CompareExchange returns that other value and the loop starts again with it.
            add
            {
                ListViewFocusedChangedEventHandler lHandler;
                ListViewFocusedChangedEventHandler lOldValue;
                do
                {
                    lOldValue = fFocusChanged;
                    lHandler = (ListViewFocusedChangedEventHandler)System.Delegate.Combine(lOldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(
                    ref fFocusChanged, lHandler, lOldValue) != lOldValue);
            }
            // Same loop with Delegate.Remove; removing a handler that was never added leaves the
            // delegate unchanged.
            remove
            {
                ListViewFocusedChangedEventHandler lHandler;
                ListViewFocusedChangedEventHandler lOldValue;
                do
                {
                    lOldValue = fFocusChanged;
                    lHandler = (ListViewFocusedChangedEventHandler)System.Delegate.Remove(lOldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(
                    ref fFocusChanged, lHandler, lOldValue) != lOldValue);
            }
        }

        /// <summary>
        /// Backing delegate for BindDataChanged, raised after BindData rebuilds the items and after
        /// UpdateItem refreshes one. It uses the same lock-free accessors as FocusChanged.
        /// </summary>
        private EventHandler fBindDataChanged;

        [Category("ZendavioOptions")]
        [Browsable(true)]
        public event EventHandler BindDataChanged
        {
            add
            {
                EventHandler lHandler;
                EventHandler lOldValue;
                do
                {
                    lOldValue = fBindDataChanged;
                    lHandler = (EventHandler)System.Delegate.Combine(lOldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(
                    ref fBindDataChanged, lHandler, lOldValue) != lOldValue);
            }
            remove
            {
                EventHandler lHandler;
                EventHandler lOldValue;
                do
                {
                    lOldValue = fBindDataChanged;
                    lHandler = (EventHandler)System.Delegate.Remove(lOldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(
                    ref fBindDataChanged, lHandler, lOldValue) != lOldValue);
            }
        }

        #endregion

        #region Events


        /// <summary>
        /// Raises FocusChanged, then moves a bound CurrencyManager to e.ItemIndex. The position is
        /// set whether the item gained or lost focus, so when focus moves between items the last
        /// notification decides where the manager ends up.
        /// </summary>
        protected virtual void OnFocusChanged(ListViewFocusedChangedEventArgs e)
        {
            if (fFocusChanged != null)
                fFocusChanged(this, e);

            if (fCurrencyManager != null)
            {
                fCurrencyManager.Position = e.ItemIndex;
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Manager for DataSource and DataMember in the current BindingContext; it is null while
        /// unbound. Its events are hooked in BindDataSource and unhooked there before it is
        /// replaced.
        /// </summary>
        private CurrencyManager fCurrencyManager;

        private object fDataSource;

        [Category("Data")]

        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return fDataSource; }
            set
            {
                // A reference-equal value returns early. Any other value forces a full rebind,
                // which rebuilds the items even if the manager stays the same.
                if (fDataSource == value)
                    return;
                fDataSource = value;
                BindDataSource(true);
            }
        }

        [Category("Data")]
        [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        public string DataMember
        {
            get { return fDataMember; }
            set
            {
                // Same rule for the member name, compared by string value.
                if (fDataMember == value)
                    return;
                fDataMember = value;
                BindDataSource(true);
            }
        }

        /// <summary>
        /// Determines if listview should auto generate columns when binding new datasource 
        /// or if we should use manullay defined columns.
        /// if turned off, new datasource will clear manuly created columns and binds to datasource with no columns.
        /// </summary>
        [Category("ZendavioOptions")]
        [DefaultValue(true)]
        public bool AutoGenerateColumns
        {
            // Read only by BindColumns. When false, BindColumns returns before touching Columns,
            // so existing columns stay. With no columns at all, the rows then load with no text,
            // because LoadRowValues stops when Columns is empty.
            get { return fAutoGenerateColumns; }
            set { fAutoGenerateColumns = value; }
        }



        private bool fAutoGenerateColumns = true;

        #endregion

        #region display
        /// <summary>
        /// gets collection of manually specified column headers.
        /// renderers will be ourcolumnheaders with renderer assigned.
        /// </summary>
        [Category("ZendavioOptions")]
        [Editor("Zendavio.Controls.Design.RColumnHeaderCollectionEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public new System.Windows.Forms.ListView.ColumnHeaderCollection Columns
        {
            // Hides the base property only to attach the design-time collection editor; it returns
            // the base collection itself.
            get { return base.Columns; }
        }


        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public bool DoubleBuffer
        {
            // Exposes the protected DoubleBuffered flag.
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        private string fDataMember = "";

        #endregion

        #region Rendering
        /// <summary>
        /// Value as defined by icon size property
        /// </summary>
        public const int CIconSpacingMagic = 21;

        #endregion

        #region Events

        /// <summary>
        /// When MultiSelect is on, Ctrl+A without Shift or Alt selects every item and is not passed
        /// to the base handler; any other key goes to the base.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ( MultiSelect
                && !e.Shift && !e.Alt && e.Control
                && (e.KeyCode == System.Windows.Forms.Keys.A) ) 
            {
                foreach (System.Windows.Forms.ListViewItem lItem in Items)
                {
                    lItem.Selected = true;
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }



        #endregion

        #region Rendering

        /// <summary>
        /// Optional renderer for whole items. When set, OnDrawItem asks it last, and its answer
        /// decides whether default drawing happens.
        /// </summary>
        public RListViewItemRenderer ListViewItemRenderer
        {
            get { return fListViewItemRenderer; }
            set { fListViewItemRenderer = value; }
        }

        /// <summary>
        /// Only called when OwnerDraw is on. DrawDefault starts true. Outside Details view, the
        /// first column's renderer may draw the item and returns true when it did. A list-wide
        /// renderer then runs, and its result replaces the column renderer's. Both read the row
        /// through RListViewItem, so every item must be one. When DrawDefault is still true, the
        /// base raises DrawItem and the list draws the item itself.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
            if (View != View.Details && Columns.Count > 0)
            {
                RListViewColumnHeader lColumn = GetColumn(0);
                if (lColumn.Renderer != null)
                {
                    object lRowData = ((RListViewItem)e.Item).Data;
                    e.DrawDefault = !lColumn.Renderer.Render(e, lRowData);
                }
            }

            if (ListViewItemRenderer != null)
            {

                e.DrawDefault = !ListViewItemRenderer.Render(e, ((RListViewItem)e.Item).Data);
            }

            if (e.DrawDefault)
                base.OnDrawItem(e);
        }

        /// <summary>
        /// Sub-items are always drawn by the list, and the DrawSubItem event is never raised
        /// because the base is not called.
        /// </summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        #endregion

        #region WndProc
        /// <summary>
        /// Overrides WndProc to catch item focus change notifications.
        /// </summary>
        /// <param name="m">The incoming Windows message.</param>
        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, then the notification is examined. Only a
            // reflected WM_NOTIFY carrying LVN_ITEMCHANGED counts, and only when the focused bit
            // changes. Old state focused and new state not raises FocusChanged for iItem with
            // Focused false; the reverse raises it with true. Changes to selection alone raise
            // nothing.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case Zendavio.Common.Win32.WM_REFLECT + Zendavio.Common.Win32.WM_NOTIFY:
                    Zendavio.Common.Win32.NMHDR header = (Zendavio.Common.Win32.NMHDR)m.GetLParam(typeof(Zendavio.Common.Win32.NMHDR));
                    if (header.code == Zendavio.Common.Win32.LVN_ITEMCHANGED)
                    {
                        Zendavio.Common.Win32.NMLISTVIEW info = (Zendavio.Common.Win32.NMLISTVIEW)m.GetLParam(typeof(Zendavio.Common.Win32.NMLISTVIEW));
                        if ((info.uNewState & Zendavio.Common.Win32.LVIS_FOCUSED) != (info.uOldState & Zendavio.Common.Win32.LVIS_FOCUSED))
                        {
                            OnFocusChanged(new ListViewFocusedChangedEventArgs(info.iItem, (info.uNewState & Zendavio.Common.Win32.LVIS_FOCUSED) != 0));
                        }
                    }
                    break;
            }
        }

        #endregion

        #region Columns

        /// <summary>
        /// Casts the column; any column that is not an RListViewColumnHeader makes the cast throw
        /// InvalidCastException.
        /// </summary>
        protected RListViewColumnHeader GetColumn(int aIndex)
        {
            return (RListViewColumnHeader)Columns[aIndex];
        }

        /// <summary>
        /// A name that matches no column gives null from the collection, and that null is returned
        /// as is.
        /// </summary>
        protected RListViewColumnHeader GetColumn(string aName)
        {
            return (RListViewColumnHeader)Columns[aName];
        }


        #endregion

        #region Binding


        /// <summary>
        /// A new binding context can give a different manager for the same source, so the binding
        /// is checked again; false rebuilds only if the manager actually changed.
        /// </summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            BindDataSource(false);
        }

        /// <summary>
        /// Same check when the parent's binding context changes.
        /// </summary>
        protected override void OnParentBindingContextChanged(EventArgs e)
        {
            base.OnParentBindingContextChanged(e);
            BindDataSource(false);
        }



        /// <summary>
        /// Looks up the manager for DataSource and DataMember, and swaps event handlers when it
        /// differs from the current one. It rebuilds the items when asked or when the manager
        /// changed. Without a BindingContext nothing happens yet; the context-changed overrides
        /// call again later. The lookup result is cast to CurrencyManager, so the source must be a
        /// list rather than a single object.
        /// </summary>
        protected void BindDataSource(bool aCompleteBinding)
        {
            if (BindingContext == null)
                return;


            CurrencyManager aNewCurrencyManager = null;
            if (fDataSource != null)
                aNewCurrencyManager = (CurrencyManager)BindingContext[fDataSource, fDataMember];

            if (aNewCurrencyManager != fCurrencyManager)
            {
                // The old handlers are removed first; otherwise the previous manager would keep
                // calling into this list.
                if (fCurrencyManager != null)
                {
                    fCurrencyManager.ListChanged -= new ListChangedEventHandler(currencyManager_ListChanged);
                    fCurrencyManager.MetaDataChanged -= new EventHandler(currencyManager_MetaDataChanged);
                    fCurrencyManager.PositionChanged -= new EventHandler(currencyManager_PositionChanged);
                }

                fCurrencyManager = aNewCurrencyManager;

                if (fCurrencyManager != null)
                {
                    fCurrencyManager.ListChanged += new ListChangedEventHandler(currencyManager_ListChanged);
                    fCurrencyManager.MetaDataChanged += new EventHandler(currencyManager_MetaDataChanged);
                    fCurrencyManager.PositionChanged += new EventHandler(currencyManager_PositionChanged);
                }

                // A new manager always needs a full rebuild, whatever the caller asked.
                aCompleteBinding = true;
            }

            if (aCompleteBinding)
                BindData();
        }

        /// <summary>
        /// Replaces Columns with one RListViewColumnHeader per property of the bound rows, in the
        /// order the manager returns them. Properties typed exactly as IBindingList, which hold
        /// child lists, are skipped. Nothing happens when AutoGenerateColumns is off, and with no
        /// manager the columns are only cleared.
        /// </summary>
        protected void BindColumns()
        {
            if (!fAutoGenerateColumns)
                return;

            Columns.Clear();
            if (fCurrencyManager == null)
                return;

            PropertyDescriptorCollection lProperties = fCurrencyManager.GetItemProperties();

            foreach (PropertyDescriptor vProperty in lProperties)
            {
                if (vProperty.PropertyType == typeof(IBindingList))
                    continue;
                Columns.Add(new RListViewColumnHeader(vProperty));
            }
        }

        /// <summary>
        /// Rebuilds every item from the manager's list. Virtual lists are left alone, since their
        /// items come from OnRetrieveVirtualItem. Columns are generated only when there are none,
        /// so manually added ones are kept. BeginUpdate and EndUpdate hold off repainting while
        /// items are cleared and added. The manager's binding is suspended while its list is
        /// enumerated, and both are released in finally blocks. Rebuilding discards the old items
        /// along with their selection.
        /// </summary>
        protected void BindData()
        {
            if (VirtualMode)
                return;     // no code

            if (Columns.Count == 0)
                BindColumns();   // Event when columns added manually

            BeginUpdate();
            try
            {
                Items.Clear();
                if (fCurrencyManager != null)
                {
                    fCurrencyManager.SuspendBinding();
                    try
                    {
                        foreach (object Row in fCurrencyManager.List)
                        {
                            RListViewItem lListItem = new RListViewItem(Row);
                            LoadRowValues(lListItem, Row);
                            Items.Add(lListItem);
                        }
                    }
                    finally
                    {
                        fCurrencyManager.ResumeBinding();
                    }
                }
            }
            finally
            {
                EndUpdate();
            }

            // Raised after EndUpdate, so handlers see the finished list.
            if (fBindDataChanged != null)
                fBindDataChanged(this, new EventArgs());
        }


        /// <summary>
        /// Writes one text per column: column 0 goes into the item's Text, and each further column
        /// goes into a new sub-item. With three columns, a row gets its Text from column 0 and two
        /// sub-items from columns 1 and 2. Existing sub-items are cleared first so that a reload
        /// does not append to old values.
        /// </summary>
        public void LoadRowValues(RListViewItem aListItem, object aData)
        {
            aListItem.SubItems.Clear();

            if (Columns.Count == 0)
                return;

            RListViewColumnHeader lColumn = GetColumn(0);
            if (lColumn == null)
                return;

            aListItem.Text = lColumn.GetPropertyText(aData);

            for (int J = 1; J < Columns.Count; J++)
            {
                lColumn = GetColumn(J);
                RListViewItem.RListViewSubItem aSubItem = new RListViewItem.RListViewSubItem(lColumn.GetPropertyText(aData));
                aListItem.SubItems.Add(aSubItem);
            }
        }

        /// <summary>
        /// Finds the item whose Data is the same object as aData by a linear scan, reloads its
        /// texts and raises BindDataChanged. Only the first match is updated; with no match,
        /// nothing changes and no event fires.
        /// </summary>
        protected void UpdateItem(object aData)
        {
            foreach (System.Windows.Forms.ListViewItem lItem in Items)
            {
                RListViewItem lListItem = (RListViewItem)lItem;
                if (lListItem.Data == aData)
                {
                    LoadRowValues(lListItem, aData);

                    if (fBindDataChanged != null)
                        fBindDataChanged(this, new EventArgs());

                    break;
                }
            }
        }


        private void currencyManager_PositionChanged(object sender, EventArgs e)
        {
        }

        private void currencyManager_MetaDataChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only ItemChanged refreshes a single item in place. Reset, ItemAdded, ItemDeleted and
        /// ItemMoved rebuild the whole list. Property-descriptor changes are ignored, so they do
        /// not regenerate the columns.
        /// </summary>
        private void currencyManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    BindData();
                    break;
                case ListChangedType.ItemChanged:
                    {
                        // NewIndex points into the manager's list, and UpdateItem matches the row
                        // by reference.
                        object lRow = fCurrencyManager.List[e.NewIndex];
                        UpdateItem(lRow);
                        break;
                    }

                case ListChangedType.ItemAdded:
                    {
                        object lData = fCurrencyManager.List[e.NewIndex];
                        BindData();
                        break;
                    }

                case ListChangedType.ItemDeleted:
                    {
                        BindData();
                        break;
                    }

                case ListChangedType.ItemMoved:
                    {
                        BindData();
                        break;
                    }

                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
            }
        }



        #endregion

        private RListViewItemRenderer fListViewItemRenderer;

        #region Focus and scrolling

        /// <summary>
        /// On a runtime without the private scroll-bar fields, both lookups return null and nothing
        /// is hooked; ScrollBarThumbUpdate then only follows OnResize.
        /// </summary>
        public RListView()
        {
            // The list scrolls itself too (keys, EnsureVisible, new items), and then an outer scroll
            // bar must follow.
            foreach (ScrollBar vBar in new ScrollBar[] { NativeScrollBar(false), NativeScrollBar(true) })
            {
                if (vBar != null)
                {
                    vBar.ValueChanged += new EventHandler(NativeScrollBar_Changed);
                    vBar.VisibleChanged += new EventHandler(NativeScrollBar_Changed);
                }
            }
        }

        /// <summary>
        /// Occurs when the list's own scroll position or range may have changed.
        /// </summary>
        [Category("ZendavioOptions")]
        public event EventHandler ScrollBarThumbUpdate;

        /// <summary>
        /// Shared by both native bars and by OnResize.
        /// </summary>
        private void NativeScrollBar_Changed(object sender, EventArgs e)
        {
            if (ScrollBarThumbUpdate != null)
                ScrollBarThumbUpdate(this, EventArgs.Empty);
        }

        /// <summary>
        /// The pages hand out one owner-drawn item for every index of a virtual list. Mono takes
        /// an item's index and focus from the item object itself, so each index gets an item of
        /// its own with the page's name, tooltip and text; and it sizes the icon cells by the first
        /// item's text, the whole width when it has none, so an empty text becomes a blank.
        /// </summary>
        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            // The base raises RetrieveVirtualItem, whose handler fills e.Item. The first item seen
            // for an index is cloned into the cache and reused for that index afterwards. Name,
            // tooltip and text are copied from the fresh item on every request, and an empty text
            // becomes a single space. If no handler supplied an item, nothing is cached.
            base.OnRetrieveVirtualItem(e);
            if (e.Item == null)
                return;
            ListViewItem lItem;
            if (!fVirtualItems.TryGetValue(e.ItemIndex, out lItem))
                fVirtualItems[e.ItemIndex] = lItem = (ListViewItem)e.Item.Clone();
            lItem.Name = e.Item.Name;
            lItem.ToolTipText = e.Item.ToolTipText;
            lItem.Text = e.Item.Text.Length == 0 ? " " : e.Item.Text;
            e.Item = lItem;
        }

        /// <summary>
        /// Per-index items handed out in virtual mode; only OnRetrieveVirtualItem adds entries.
        /// </summary>
        private readonly Dictionary<int, ListViewItem> fVirtualItems = new Dictionary<int, ListViewItem>();

        /// <summary>
        /// A click that changes a virtual list's selection announces the whole list unselected.
        /// Windows does that before the clicked items are selected, Mono after it, so the items
        /// still selected are announced again. Mono's Shift+click takes every item of an icon view
        /// (its field selection_start is the anchor), so that range is cut to the anchor and the
        /// clicked item first.
        /// </summary>
        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            // Only the unselect notification is handled. After the Shift trim, every index still
            // selected is announced as selected through OnItemSelectionChanged, which raises
            // ItemSelectionChanged.
            base.OnVirtualItemsSelectionRangeChanged(e);
            if (e.IsSelected)
                return;
            // The private anchor field is looked up by name. Where it does not exist, the anchor
            // is null and the Shift trim is skipped.
            FieldInfo lField = typeof(ListView).GetField("selection_start", BindingFlags.Instance | BindingFlags.NonPublic);
            ListViewItem lStart = lField == null ? null : (ListViewItem)lField.GetValue(this);
            if ((ModifierKeys & Keys.Shift) != 0 && lStart != null && FocusedItem != null)
            {
                // Keeps only the range between the anchor and the focused item: anchor 3 and focus
                // 7 keep indices 3 to 7 and remove the rest. The indices are copied first because
                // removing from SelectedIndices while enumerating it would change the collection
                // during the loop.
                int lFrom = Math.Min(lStart.Index, FocusedItem.Index), lTo = Math.Max(lStart.Index, FocusedItem.Index);
                int[] lSelected = new int[SelectedIndices.Count];
                SelectedIndices.CopyTo(lSelected, 0);
                foreach (int vIndex in lSelected)
                    if (vIndex < lFrom || vIndex > lTo)
                        SelectedIndices.Remove(vIndex);
            }
            foreach (int vIndex in SelectedIndices)
                OnItemSelectionChanged(new ListViewItemSelectionChangedEventArgs(Items[vIndex], vIndex, true));
        }

        /// <summary>
        /// A new size can change the scroll range or show or hide a bar, so the outer bars are told
        /// to update.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            NativeScrollBar_Changed(this, e);
        }

        /// <summary>
        /// Mono's list view keeps its scroll bars in the fields h_scroll and v_scroll; null where
        /// there are none.
        /// </summary>
        private ScrollBar NativeScrollBar(bool aVertical)
        {
            // Looked up on every call; returns null when the field is missing or does not hold a
            // ScrollBar.
            FieldInfo lField = typeof(ListView).GetField(aVertical ? "v_scroll" : "h_scroll", BindingFlags.Instance | BindingFlags.NonPublic);
            return lField == null ? null : lField.GetValue(this) as ScrollBar;
        }

        [Browsable(false)]
        public int FocusedItemIndex
        {
            // Returns -1 when no item has focus.
            get { return FocusedItem == null ? -1 : FocusedItem.Index; }
        }

        public void FocusItem(int aIndex)
        {
            // The Items indexer throws ArgumentOutOfRangeException for an index outside the list.
            FocusedItem = Items[aIndex];
        }

        /// <summary>
        /// Distance between the corners of neighbouring icons. Mono lays icons out by the size of
        /// LargeImageList instead, so there the value is only kept.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size IconSpacing
        {
            // Only stored and returned; nothing else here reads it.
            get { return fIconSpacing; }
            set { fIconSpacing = value; }
        }

        private Size fIconSpacing;

        [Browsable(false)]
        public int ScrollPosX
        {
            // Zero when the bar is missing or hidden, through GetScrollPos.
            get { return GetScrollPos(NativeScrollBar(false)); }
        }

        [Browsable(false)]
        public int ScrollPosY
        {
            get { return GetScrollPos(NativeScrollBar(true)); }
        }

        private static int GetScrollPos(ScrollBar aBar)
        {
            return (aBar == null || !aBar.Visible) ? 0 : aBar.Value;
        }

        /// <summary>
        /// Scrolls the content by dx and dy pixels, within its range.
        /// </summary>
        public void Scroll(int dx, int dy)
        {
            ScrollBy(NativeScrollBar(false), dx);
            ScrollBy(NativeScrollBar(true), dy);
        }

        /// <summary>
        /// Moves the bar's value by aDelta, clamped to the range a user can reach, whose top is
        /// Maximum - LargeChange + 1. With Minimum 0, Maximum 99 and LargeChange 10, the top is 90:
        /// value 85 plus 20 gives 90, and value 5 minus 10 gives 0. The outer Max keeps the top at
        /// Minimum when LargeChange exceeds the range. Missing or hidden bars and a zero delta are
        /// ignored.
        /// </summary>
        private static void ScrollBy(ScrollBar aBar, int aDelta)
        {
            if (aBar == null || !aBar.Visible || aDelta == 0)
                return;
            int lMax = Math.Max(aBar.Minimum, aBar.Maximum - aBar.LargeChange + 1);
            aBar.Value = Math.Max(aBar.Minimum, Math.Min(lMax, aBar.Value + aDelta));
        }

        /// <summary>
        /// The Show and Hide methods choose the list's own scroll bars. Mono shows them by its own
        /// layout whenever the items do not fit, so the callers keep them out of sight by widening
        /// the list past its parent's edge and scroll with an outer bar.
        /// </summary>
        public void ShowVertScrollBar()
        {
        }

        public void ShowHorzScrollBar()
        {
        }

        public void HideScrollBars()
        {
        }

        public void HideHorzScrollBar()
        {
        }

        /// <summary>
        /// ArrangeIcons only lays items out in the icon views.
        /// </summary>
        public void ArrangeItems()
        {
            ArrangeIcons();
        }

        /// <summary>
        /// Gives an outer scroll bar the range, page and position of the list's own one; it is
        /// disabled while everything fits.
        /// </summary>
        public void UpdateVScrollBar(DevExpress.XtraEditors.VScrollBar aScrollBar)
        {
            CopyScrollBar(NativeScrollBar(true), aScrollBar);
        }

        public void UpdateHScrollBar(DevExpress.XtraEditors.HScrollBar aScrollBar)
        {
            CopyScrollBar(NativeScrollBar(false), aScrollBar);
        }

        /// <summary>
        /// Copies range, page and value from the list's bar. When that bar is missing or hidden, it
        /// sets the target to 0 to 0 with a page of 1 and disables it. Minimum and Maximum are set
        /// before Value, since a ScrollBar rejects a value outside its current range.
        /// </summary>
        private static void CopyScrollBar(ScrollBar aSource, ScrollBar aTarget)
        {
            bool lUsed = aSource != null && aSource.Visible;
            aTarget.Minimum = lUsed ? aSource.Minimum : 0;
            aTarget.Maximum = lUsed ? aSource.Maximum : 0;
            aTarget.LargeChange = lUsed ? aSource.LargeChange : 1;
            aTarget.Value = lUsed ? aSource.Value : 0;
            aTarget.Enabled = lUsed;
        }

        #endregion
    }

    #region Utility classes

    #region RListView Notifications

    /// <summary>
    /// Index of the item whose focus changed and whether it now has focus; built from
    /// LVN_ITEMCHANGED in WndProc.
    /// </summary>
    public class ListViewFocusedChangedEventArgs : System.EventArgs
    {
        public int ItemIndex;
        public bool Focused;

        public ListViewFocusedChangedEventArgs(int aItemIndex, bool aFocused)
        {
            Focused = aFocused;
            ItemIndex = aItemIndex;
        }
    }

    #endregion

    #region Drag & Drop Hot Zone support
    /// <summary>
    /// Paces scrolling while a drag hovers over a hot zone. Each GetScrollStep call returns the
    /// small step until the count passes the limit, then the big step. With limit 5, small step 1
    /// and big step 10, calls 1 to 5 return 1 and call 6 onward returns 10. Zone changes reset the
    /// count and switch the timer.
    /// </summary>
    public class DragHotZoneScrollInfo
    {
        private DragHotZoneHit fZone;
        private int fCounter;
        private int fBigStepLimit;
        private int fBigStep;
        private int fSmallStep;
        private Timer fTimer;

        public DragHotZoneScrollInfo(int aBigStepLimit, int aSmallStep, int aBigStep, Timer aTimer)
        {
            fBigStepLimit = aBigStepLimit;
            fBigStep = aBigStep;
            fSmallStep = aSmallStep;
            fTimer = aTimer;
        }

        public DragHotZoneHit Zone
        {
            get { return fZone; }
            set
            {
                // Only a real change resets the counter. The timer is judged by the old zone:
                // coming from None turns it on, and leaving any other zone, for None or for
                // another zone, turns it off.
                if (value != fZone)
                {
                    fCounter = 0;
                    fTimer.Enabled = (fZone == DragHotZoneHit.None);
                }
                fZone = value;
            }
        }

        public int GetScrollStep()
        {
            fCounter++;
            // The counter is not reset here, so the big step lasts until the zone changes.
            return (fCounter > fBigStepLimit) ? fBigStep : fSmallStep;
        }
    }

    #endregion

    #endregion
}
