/*
 * A user control that shows publications as tiles in an owner-drawn list view bound to a
 * DataSource, and lets the user sort them, open them and create new ones from context menus.
 * Setting DataSource forwards it to the list; the sort, focus and index methods then expect it to
 * be a BindingSource whose own DataSource is a collection view. The chosen sort key and direction
 * are stored per list in the application config, so SetPublicationsSort() without arguments
 * reapplies them and the menu reads them back when it opens. Mouse movement tracks one hovered
 * publication in fHoverPublicationID and redraws only the tiles whose Hover flag changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Data;
using System.ServiceModel;

using Zendavio;
using Zendavio.Controls;
using Zendavio.Phobo;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
    [ComplexBindingProperties("DataSource")]
    public partial class ucPublicationList : RUserControl
    {
        /// <summary>
        /// Raised only when the wheel turns over the list while Ctrl is held and someone has
        /// subscribed; the list view is passed as sender.
        /// </summary>
        public delegate void CtrlMouseWheelEvent(object sender, MouseEventArgs e);
        [Category("Zendavio added")]
        public event CtrlMouseWheelEvent CtrlMouseWheel;

        #region Private fields

        /// <summary>
        /// ID of the publication whose Hover flag is currently set, or null when none is; HideHover
        /// resets it.
        /// </summary>
        private int? fHoverPublicationID = null;

        #endregion

        #region Constructor

        public ucPublicationList()
        {
            InitializeComponent();

            tlbMyBook.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Tomas);
            pumPublications.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);
            // The wheel handler is attached in code here, not in InitializeComponent with the
            // other list events.
            livPublications.MouseWheel += livPublications_MouseWheel;
        }

        /// <summary>
        /// Only sets the list background from the application config; nothing in this control calls
        /// it, so the owner must.
        /// </summary>
        public void InitVisuals()
        {
            livPublications.BackColor = ApplicationConfig.cBackgroundColor;
        }

        #endregion

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // The DesignMode guard keeps the config and main-form lookups below out of the
            // designer.
            if (!DesignMode)
            {
                // Tiles span the full client width and are 118 units tall times the main form's
                // original vertical scale. For example, a factor of 1.25 gives 147.5, which the
                // int cast truncates to 147 pixels.
                Size tileSize = new Size(livPublications.ClientSize.Width, (int)(frmMain.OriginalAutoScaleFactor.Height * 118));
                livPublications.TileSize = tileSize;
                livPublications.View = View.Tile;
                // Tints the button with the install-type colour derived from its current colour,
                // then appends the install-type name to its designer text.
                btnMyBooks.ForeColor = ApplicationConfig.InstallType_Color(btnMyBooks.ForeColor);
                btnMyBooks.Text += ApplicationConfig.InstallType_Name();
            }
        }

        #endregion

        #region Public

        [Category("Data")]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            // Every assignment rebinds the list, even when the same object is set again.
            set 
            { 
                dataSource = value;
                BindControls();
            }
        }
        #endregion

        #region Private

        private object dataSource;

        private void BindControls()
        {
            livPublications.DataSource = dataSource;
        }

        /// <summary>
        /// Reads the stored sort, with name and ascending as the defaults, and applies it without
        /// writing the config back. It needs DataSource to be a BindingSource; if the inner source
        /// is not a ListCollectionView, nothing is sorted.
        /// </summary>
        public void SetPublicationsSort()
        {
            string sort = ApplicationConfig.GetFormConfig(livPublications, "sort", "name");
            bool ascending = ApplicationConfig.GetFormConfig(livPublications, "ascending", true);

            DoSetPublicationsSort(sort, ascending);
        }

        /// <summary>
        /// Clears the selection first, then scans the view in its current sorted order and uses the
        /// view index directly as the list item index. If no publication has the ID, the list stays
        /// focused with nothing selected.
        /// </summary>
        public void FocusPublication(int aPubID)
        {
            livPublications.Focus();
            livPublications.SelectedIndices.Clear();
            livPublications.FocusedItem = null;

            BindableListCollectionView view = (DataSource as BindingSource).DataSource as BindableListCollectionView;
            for (int i = 0; i < view.Count; i++)
                if (((Publication)view.GetItemAt(i)).ID == aPubID)
                {
                    livPublications.SelectedIndices.Add(i);
                    livPublications.EnsureVisible(i);
                    livPublications.FocusItem(i);
                    break;
                }
        }
        
        /// <summary>
        /// An index past the end is clamped to the last item; for example, index 5 in a 3-item view
        /// selects index 2. An empty view leaves nothing selected.
        /// </summary>
        public void FocusPublicationByIndex(int aIndex)
        {
            livPublications.Focus();
            livPublications.SelectedIndices.Clear();
            livPublications.FocusedItem = null;

            BindableListCollectionView view = (DataSource as BindingSource).DataSource as BindableListCollectionView;
            if (view.Count > 0)
            {
                if (aIndex >= view.Count) aIndex = view.Count - 1;
                livPublications.SelectedIndices.Add(aIndex);
                livPublications.EnsureVisible(aIndex);
                livPublications.FocusItem(aIndex);
            }
        }

        /// <summary>
        /// Linear search in the view's current sorted order; returns -1 when no publication has the
        /// ID.
        /// </summary>
        public int GetPublicationIndex(int aPubID)
        {
            BindableListCollectionView view = (DataSource as BindingSource).DataSource as BindableListCollectionView;
            for (int i = 0; i < view.Count; i++)
            {
                if (((Publication)view.GetItemAt(i)).ID == aPubID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Applies the sort, then saves the key and direction and flushes them with LocalUpdate.
        /// The next SetPublicationsSort() call and the next menu opening then see these values.
        /// </summary>
        public void SetPublicationsSort(string aSort, bool aAsc)
        {
            DoSetPublicationsSort(aSort, aAsc);

            ApplicationConfig.SetFormConfig(livPublications, "sort", aSort);
            ApplicationConfig.SetFormConfig(livPublications, "ascending", aAsc);
            ApplicationConfig.LocalUpdate();
        }

        /// <summary>
        /// Returns early when the inner source is not a ListCollectionView. DeferRefresh makes the
        /// clear and the add cause a single re-sort when it is disposed. An unknown key leaves
        /// SortDescriptions empty, so the view ends up unsorted.
        /// </summary>
        private void DoSetPublicationsSort(string aSort, bool aAscending)
        {
            ListCollectionView view = (DataSource as BindingSource).DataSource as ListCollectionView;
            if (view == null) return;

            ListSortDirection direction = (aAscending)? ListSortDirection.Ascending : ListSortDirection.Descending;
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                switch (aSort)
                {
                    case "name":
                        view.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, string>(x => x.Name), direction));
                        break;
                    case "date":
                        view.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, DateTime>(x => x.DateCreated), direction));
                        break;
                    case "state":
                        view.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, enPublicationState>(x => x.State), direction));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each time the binding context changes, the first column gets a fresh tile renderer; a
        /// list with no columns is left as it is.
        /// </summary>
        private void livPublications_BindingContextChanged(object sender, EventArgs e)
        {
            if (livPublications.Columns.Count > 0)
            {
                ((RListViewColumnHeader)livPublications.Columns[0]).Renderer = new RendererPublicationTile();
            }
        }
 
        /// <summary>
        /// Keeps the tiles as wide as the client area while keeping their height. Items are
        /// rearranged only when the width actually changed, but the horizontal scrollbar is hidden
        /// on every resize.
        /// </summary>
        private void livPublications_Resize(object sender, EventArgs e)
        {
            Size tileSize = livPublications.TileSize;
            tileSize.Width = livPublications.ClientSize.Width;
            if (livPublications.TileSize != tileSize)
            {
                livPublications.TileSize = tileSize;
                livPublications.ArrangeItems();
            }

            livPublications.HideHorzScrollBar();
        }

        private void livPublications_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control && CtrlMouseWheel != null)
            {
                CtrlMouseWheel(sender, e);
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// Sets the check marks from the stored sort, with name and ascending as the defaults, and
        /// enables the create item only when the main form allows a new book.
        /// </summary>
        private void pumPublications_Opening(object sender, CancelEventArgs e)
        {
            string sort = ApplicationConfig.GetFormConfig(livPublications, "sort", "name");
            bool ascending = ApplicationConfig.GetFormConfig(livPublications, "ascending", true);

            mniSortName.Checked = (sort == "name");
            mniSortDate.Checked = (sort == "date");
            mniSortState.Checked = (sort == "state");
            mniSortAsc.Checked = ascending;

            mniCreateBook.Enabled = Program.MainForm.CanNewBook();
        }

        private void mniSortName_Click(object sender, EventArgs e)
        {
            SetPublicationsSort("name", true);
        }

        /// <summary>
        /// Date sorts descending when picked, unlike name and state, which sort ascending; each
        /// pick replaces the stored direction.
        /// </summary>
        private void mniSortDate_Click(object sender, EventArgs e)
        {
            SetPublicationsSort("date", false);
        }

        private void mniSortState_Click(object sender, EventArgs e)
        {
            SetPublicationsSort("state", true);
        }

        /// <summary>
        /// Keeps the stored key and flips only the direction; for example, a stored date descending
        /// becomes date ascending.
        /// </summary>
        private void mniSortAsc_Click(object sender, EventArgs e)
        {
            string sort = ApplicationConfig.GetFormConfig(livPublications, "sort", "name");
            bool ascending = ApplicationConfig.GetFormConfig(livPublications, "ascending", true);

            SetPublicationsSort(sort, !ascending);
        }

        /// <summary>
        /// CanNewBook is checked again at click time, not only when the menu opened.
        /// </summary>
        private void mniCreateBook_Click(object sender, EventArgs e)
        {
            if (Program.MainForm.CanNewBook())
            {
                Program.MainForm.NewPublicationWizard();
            }
        }

        #endregion

        #region LivPublications

        /// <summary>
        /// Opening the editor is left to the main form; this handler passes no item or position.
        /// </summary>
        private void livPublications_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Program.MainForm.ShowPublicationEditor();
        }

        /// <summary>
        /// Enter opens the editor in the same way as a double-click; Handled stops the key from
        /// being processed further.
        /// </summary>
        private void livPublications_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Program.MainForm.ShowPublicationEditor();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Swaps the context menu on each press, before it can open: empty space gets this
        /// control's sort and create menu, and an item gets the main form's book menu. The
        /// comparison avoids reassigning a menu that is already set.
        /// </summary>
        private void livPublications_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem lHittedItem = livPublications.GetItemAt(e.X, e.Y);
            if (lHittedItem == null)
            {
                if (livPublications.ContextMenuStrip != pumPublications)
                {
                    livPublications.ContextMenuStrip = pumPublications;
                }
            }
            else
            {
                if (livPublications.ContextMenuStrip != Program.MainForm.pumBook)
                {
                    livPublications.ContextMenuStrip = Program.MainForm.pumBook;
                }
            }
        }

        /// <summary>
        /// When the publication under the cursor differs from the stored one, this clears all hover
        /// flags, marks the new publication and redraws every item with its ID. Moving over empty
        /// space or an item without data clears the hover once. Further moves over the same item do
        /// nothing.
        /// </summary>
        private void livPublications_MouseMove(object sender, MouseEventArgs e)
        {
            Publication lPublication = null;
            var lHitted = livPublications.GetItemAt(e.Location.X, e.Location.Y) as RListViewItem;
            if ((lHitted != null) && (lHitted.Data != null))
            {
                lPublication = (Publication)lHitted.Data;
            }

            if (lPublication != null)
            {
                if ((!fHoverPublicationID.HasValue) || (fHoverPublicationID != lPublication.ID))
                {
                    HideHover();
                    fHoverPublicationID = lPublication.ID;
                    lPublication.Hover = true;

                    for (int i = 0; i < livPublications.Items.Count; i++)
                    {
                        var lPub = (Publication)((RListViewItem)livPublications.Items[i]).Data;
                        if (lPub.ID == lPublication.ID)
                        {
                            livPublications.RedrawItems(i, i, true);
                        }
                    }
                }
            }
            else if (fHoverPublicationID.HasValue)
            {
                HideHover();
            }
        }

        /// <summary>
        /// Resets the stored ID and clears Hover on each bound publication that has it set,
        /// redrawing only those items.
        /// </summary>
        private void HideHover()
        {
            fHoverPublicationID = null;
            for (int i = 0; i < livPublications.Items.Count; i++)
            {
                var lPub = (Publication)((RListViewItem)livPublications.Items[i]).Data;
                if (lPub.Hover)
                {
                    lPub.Hover = false;
                    livPublications.RedrawItems(i, i, true);
                }
            }
        }

        /// <summary>
        /// Leaving the list drops any hover highlight.
        /// </summary>
        private void livPublications_MouseLeave(object sender, EventArgs e)
        {
            HideHover();
        }

        #endregion


        #region MyBook module

        private void tlbMyBook_Resize(object sender, EventArgs e)
        {
            SetBtnMyBookSize();
        }

        /// <summary>
        /// Public so the owner can also call it. With the designer margins of 8 on each side, a
        /// 200-pixel toolbar gives a 184-pixel button.
        /// </summary>
        public void SetBtnMyBookSize()
        {
            // Set the size of the button on the width of the toolbar
            btnMyBooks.Width = tlbMyBook.Width - btnMyBooks.Margin.Left - btnMyBooks.Margin.Right;
        }

        #endregion



    }
}
