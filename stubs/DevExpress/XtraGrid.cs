// Stand-in for DevExpress (not served), written for this project from the calls its code makes:
// DevExpress.XtraGrid, a grid control showing its DataSource rows through a WinForms DataGridView,
// with only the members used.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows the rows of DataSource (any IList) in its MainView, one column per visible
    /// GridColumn, reading the column's FieldName property of each row.
    /// </summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        private object fDataSource;
        private BaseView fMainView;

        public GridControl()
        {
            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = Grid.AllowUserToDeleteRows = Grid.AllowUserToResizeRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.MultiSelect = false;
            Grid.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            Controls.Add(Grid);
            ViewCollection = new List<BaseView>();
            // Here the navigator is a bare Control with no buttons and no tie to the rows, whereas
            // the DevExpress EmbeddedNavigator is a bar for moving through the records.
            EmbeddedNavigator = new Control();
        }

        internal DataGridView Grid { get; private set; }

        public List<BaseView> ViewCollection { get; private set; }
        public Control EmbeddedNavigator { get; private set; }

        public BaseView MainView
        {
            get { return fMainView; }
            // Setting MainView binds nothing: rows appear only at the next DataSource assignment,
            // RefreshDataSource or EndInit, whereas DevExpress shows the data whichever is set
            // first.
            set
            {
                fMainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        public object DataSource
        {
            get { return fDataSource; }
            set
            {
                fDataSource = value;
                RefreshDataSource();
            }
        }

        /// <summary>
        /// Reads the rows again, e.g. after the list changed; the focused row index is kept.
        /// </summary>
        public void RefreshDataSource()
        {
            if (fMainView != null)
                fMainView.Bind(fDataSource);
        }

        public void BeginInit() { }

        public void EndInit()
        {
            RefreshDataSource();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        public GridColumn()
        {
            Visible = true;
            Width = 75;
            AppearanceCell = new AppearanceObject();
            OptionsColumn = new OptionsColumn();
        }

        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public OptionsColumn OptionsColumn { get; private set; }
    }

    /// <summary>
    /// Every flag starts false here and only ReadOnly and FixedWidth reach the grid, while in
    /// DevExpress AllowEdit, AllowFocus, AllowMove and ShowCaption start true.
    /// </summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AllowMove { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public DefaultBoolean AllowSort { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowOnlyInEditor }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int aPrevFocusedRowHandle, int aFocusedRowHandle)
        {
            PrevFocusedRowHandle = aPrevFocusedRowHandle;
            FocusedRowHandle = aFocusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache aCache, Rectangle aBounds, GridColumn aColumn, int aRowHandle, object aCell)
        {
            Cache = aCache;
            Bounds = aBounds;
            Column = aColumn;
            RowHandle = aRowHandle;
            Cell = aCell;
        }

        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
        public object Cell { get; private set; }
        public bool Handled { get; set; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        private GridControl fGridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return fGridControl; }
            set
            {
                fGridControl = value;
                if (value != null)
                    Attach(value.Grid);
            }
        }

        protected DataGridView Grid { get { return fGridControl == null ? null : fGridControl.Grid; } }

        protected virtual void Attach(DataGridView aGrid) { }

        protected internal virtual void Bind(object aDataSource) { }

        /// <summary>
        /// Only layout is suspended, so the grid may still repaint before EndUpdate, unlike
        /// DevExpress, which holds back drawing until then.
        /// </summary>
        public void BeginUpdate()
        {
            if (Grid != null)
                Grid.SuspendLayout();
        }

        public void EndUpdate()
        {
            if (Grid != null)
            {
                Grid.ResumeLayout();
                Grid.Invalidate();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Rows are numbered by their list index (row handle); -1 means no row is focused.
    /// FocusedRowChanged is raised whenever the focused row handle changes.
    /// </summary>
    public class ColumnView : BaseView
    {
        /// <summary>
        /// In this stub -1 marks no focused row, while DevExpress uses GridControl.InvalidRowHandle
        /// (int.MinValue) and gives negative handles to group rows.
        /// </summary>
        private int fFocusedRowHandle = -1;
        private bool fBinding;

        public ColumnView()
        {
            Columns = new List<GridColumn>();
        }

        public List<GridColumn> Columns { get; private set; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public int FocusedRowHandle
        {
            get { return fFocusedRowHandle; }
            set
            {
                DataGridView lGrid = Grid;
                if (lGrid != null && value >= 0 && value < lGrid.RowCount && lGrid.ColumnCount > 0)
                {
                    fBinding = true;
                    try
                    {
                        lGrid.CurrentCell = lGrid.Rows[value].Cells[0];
                    }
                    finally
                    {
                        fBinding = false;
                    }
                }
                SetFocusedRow(lGrid != null && value >= 0 && value < lGrid.RowCount ? value : -1);
            }
        }

        private void SetFocusedRow(int aRowHandle)
        {
            int lPrev = fFocusedRowHandle;
            fFocusedRowHandle = aRowHandle;
            if (lPrev != aRowHandle && FocusedRowChanged != null)
                FocusedRowChanged(this, new FocusedRowChangedEventArgs(lPrev, aRowHandle));
        }

        protected override void Attach(DataGridView aGrid)
        {
            aGrid.CurrentCellChanged += delegate
            {
                if (!fBinding)
                    SetFocusedRow(aGrid.CurrentCell == null ? -1 : aGrid.CurrentCell.RowIndex);
            };
            // A cell shows its column's FieldName property of the row, browsable or not (the
            // DataGridView's own binding skips properties that are not browsable).
            aGrid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                string lFieldName = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : aGrid.Columns[e.ColumnIndex].Tag as string;
                object lRow = lFieldName == null ? null : aGrid.Rows[e.RowIndex].DataBoundItem;
                PropertyDescriptor lProperty = lRow == null ? null : TypeDescriptor.GetProperties(lRow).Find(lFieldName, false);
                if (lProperty == null)
                    return;
                // Values are always shown as Convert.ToString text in the current culture, with no
                // per-column display format or editor as in DevExpress.
                e.Value = Convert.ToString(lProperty.GetValue(lRow));
                e.FormattingApplied = true;
            };
        }

        protected internal override void Bind(object aDataSource)
        {
            DataGridView lGrid = Grid;
            if (lGrid == null)
                return;
            fBinding = true;
            try
            {
                lGrid.DataSource = null;
                lGrid.Columns.Clear();
                // Only visible GridColumns become grid columns, so a view with none shows no data,
                // whereas DevExpress creates columns for the source's fields when a view has none.
                foreach (GridColumn vColumn in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                    lGrid.Columns.Add(CreateGridColumn(vColumn));
                lGrid.DataSource = aDataSource;
            }
            finally
            {
                fBinding = false;
            }
            // As the grid keeps its focused row over a refresh, the first row is focused only when
            // none was.
            FocusedRowHandle = fFocusedRowHandle >= 0 ? Math.Min(fFocusedRowHandle, lGrid.RowCount - 1) : 0;
        }

        protected virtual DataGridViewColumn CreateGridColumn(GridColumn aColumn)
        {
            DataGridViewTextBoxColumn lResult = new DataGridViewTextBoxColumn();
            lResult.Name = aColumn.Name;
            lResult.Tag = aColumn.FieldName;
            lResult.HeaderText = aColumn.Caption;
            lResult.ReadOnly = aColumn.OptionsColumn.ReadOnly;
            lResult.MinimumWidth = Math.Max(2, aColumn.MinWidth);
            lResult.Width = Math.Max(lResult.MinimumWidth, aColumn.Width);
            lResult.AutoSizeMode = aColumn.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
            lResult.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)aColumn.AppearanceCell.GetContentAlignment(ContentAlignment.MiddleLeft);
            return lResult;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    [Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            Empty = new AppearanceObject();
            OddRow = new AppearanceObject();
            VertLine = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            HideSelectionRow = new AppearanceObject();
            Row = new AppearanceObject();
        }

        public AppearanceObject Empty { get; private set; }
        public AppearanceObject OddRow { get; private set; }
        public AppearanceObject VertLine { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject Row { get; private set; }
    }

    public class GridOptionsView
    {
        /// <summary>
        /// ShowGroupPanel starts false here and, like ShowDetailButtons and ShowPreviewLines,
        /// changes nothing, while DevExpress shows the group panel by default.
        /// </summary>
        public GridOptionsView()
        {
            ShowColumnHeaders = ShowHorzLines = ShowIndicator = true;
        }

        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowDetailButtons { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowPreviewLines { get; set; }
    }

    public class GridOptionsBehavior
    {
        public GridOptionsBehavior()
        {
            Editable = true;
        }

        public bool AutoSelectAllInEditor { get; set; }
        public bool Editable { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowSort { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    /// <summary>
    /// Its appearances and view options are given to the grid each time the rows are bound.
    /// </summary>
    public class GridView : ColumnView
    {
        public GridView()
        {
            Appearance = new GridViewAppearances();
            OptionsView = new GridOptionsView();
            OptionsBehavior = new GridOptionsBehavior();
            OptionsCustomization = new GridOptionsCustomization();
            OptionsSelection = new GridOptionsSelection();
        }

        public GridViewAppearances Appearance { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public int RowHeight { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public GridHitInfo CalcHitInfo(Point aPoint)
        {
            return new GridHitInfo(Grid.HitTest(aPoint.X, aPoint.Y).RowIndex);
        }

        protected internal override void Bind(object aDataSource)
        {
            DataGridView lGrid = Grid;
            if (lGrid != null)
            {
                lGrid.ReadOnly = !OptionsBehavior.Editable;
                lGrid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                lGrid.RowHeadersVisible = OptionsView.ShowIndicator;
                lGrid.AllowUserToOrderColumns = false;
                lGrid.CellBorderStyle = OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleVertical;
                lGrid.BorderStyle = BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                lGrid.ScrollBars = HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
                lGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                if (RowHeight > 0)
                    lGrid.RowTemplate.Height = RowHeight;
                if (!Appearance.Empty.BackColor.IsEmpty)
                    lGrid.BackgroundColor = Appearance.Empty.BackColor;
                if (!Appearance.VertLine.BackColor.IsEmpty)
                    lGrid.GridColor = Appearance.VertLine.BackColor;
                ApplyStyle(lGrid.DefaultCellStyle, Appearance.Row, false);
                ApplyStyle(lGrid.DefaultCellStyle, Appearance.FocusedRow, true);
                if (OptionsView.EnableAppearanceOddRow)
                    ApplyStyle(lGrid.AlternatingRowsDefaultCellStyle, Appearance.OddRow, false);
            }
            base.Bind(aDataSource);
        }

        private static void ApplyStyle(DataGridViewCellStyle aStyle, AppearanceObject aAppearance, bool aSelection)
        {
            if (aAppearance.Font != null)
                aStyle.Font = aAppearance.Font;
            if (!aAppearance.BackColor.IsEmpty)
            {
                if (aSelection)
                    aStyle.SelectionBackColor = aAppearance.BackColor;
                else
                    aStyle.BackColor = aAppearance.BackColor;
            }
            if (!aAppearance.ForeColor.IsEmpty)
            {
                if (aSelection)
                    aStyle.SelectionForeColor = aAppearance.ForeColor;
                else
                    aStyle.ForeColor = aAppearance.ForeColor;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(int aRowHandle)
        {
            RowHandle = aRowHandle;
        }

        /// <summary>
        /// The row under the point, or a negative value when the point is on no row.
        /// </summary>
        public int RowHandle { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>
    /// Adds nothing to ColumnView, so a CardView shows its rows as a plain table, not as cards as
    /// in DevExpress.
    /// </summary>
    public class CardView : ColumnView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Card.ViewInfo
{
    public class CardFieldInfo
    {
        public CardFieldInfo()
        {
            PaintAppearanceValue = new AppearanceObject();
        }

        public Rectangle BorderBounds { get; set; }
        public AppearanceObject PaintAppearanceValue { get; private set; }
    }
}
