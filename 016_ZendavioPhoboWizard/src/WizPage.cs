/*
 * Provides the base control for one wizard page that a WizSheet hosts, plus shared helpers for its
 * subclasses. Subclasses override the virtual hooks for activation, leaving and Back/Next/Finish
 * to change behaviour; by default each returns true or an empty string. ReinitializePage rebuilds
 * the sheet around the page in a fixed order: hide page buttons, clear the action menu,
 * UpdateData, UpdateSheet, Sheet.ReinitializeSheet, then apply the top-panel flags. The remaining
 * helpers focus a grid row, paint card fields in the page colour, and show message boxes owned by
 * the parent form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

using PhoboWizard.Properties;

namespace Zendavio.Phobo.Wizard
{
    /// <summary>
    /// Keeps this base page out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class WizPage : XtraUserControl
    {
        /// <summary>
        /// Set through PageData; its Color drives the focused-card colours in DrawCardFieldValue,
        /// and it is handed to Sheet.ReinitializeSheet.
        /// </summary>
        private WizPageData pageData;
        /// <summary>
        /// Set only by the public constructor; the protected one leaves it null, so
        /// ReinitializePage and UpdateSheet, which use it unchecked, need the public constructor.
        /// </summary>
        private WizSheet sheet;

        /// <summary>
        /// Copied to Sheet.TopPanel.Visible near the end of ReinitializePage; subclasses change it
        /// before reinitializing.
        /// </summary>
        protected bool isTopPanelVisible;
        /// <summary>
        /// Passed to Sheet.TopPanel.SetNamePanelVisibility at the end of ReinitializePage.
        /// </summary>
        protected bool fIsPublicationNameEditVisible;
        /// <summary>
        /// Supplies the row index that SetGridSelection focuses.
        /// </summary>
        public delegate int GetCurrentGridIndex();
        /// <summary>
        /// Need to press button Finish, for start upload
        /// </summary>
        public bool CanStartUploads = false;

        private IContainer components;

        protected WizPage()
        {
            sheet = null;
            isTopPanelVisible = true;
            fIsPublicationNameEditVisible = true;
            InitializeComponent();
        }

        /// <summary>
        /// Both constructors default the two panel flags to true before InitializeComponent runs.
        /// </summary>
        public WizPage(WizSheet aSheet)
        {
            sheet = aSheet;
            isTopPanelVisible = true;
            fIsPublicationNameEditVisible = true;
            InitializeComponent();
        }

        //-------------------------------------------------
        public WizPageData PageData
        {
            set { pageData = value; }
            get { return pageData; }
        }

        //-------------------------------------------------
        public WizSheet Sheet
        {
            get { return sheet; }
        }

        //-------------------------------------------------
        protected internal virtual bool OnKillActive()
        {
            // Returns false when validation of the focused child fails, so the caller can keep the
            // user on this page.
            return base.Validate();
        }

        //-------------------------------------------------
        protected internal virtual bool OnSetActive(WizSheet aSheet)
        {
            return true;
        }

        //-------------------------------------------------
        protected internal virtual void ReinitializePage()
        {
            // Shows a wait cursor for the rebuild; the finally block restores the default cursor
            // even if a step throws.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Clears buttons and the action menu left by the previously shown page before this
                // page sets up its own.
                Sheet.PageButtonArea.HidePageButtons();
                Sheet.TopPanel.SetActionMenuStrip(null);

                // UpdateData runs before UpdateSheet, and both run before ReinitializeSheet, so
                // the sheet receives the data and button state these hooks just produced.
                UpdateData();
                UpdateSheet();
                Sheet.ReinitializeSheet(this.pageData, this.VisibleNumList());
                // The page's visibility flags are applied after the sheet is reinitialized.
                Sheet.TopPanel.Visible = isTopPanelVisible;
                Sheet.TopPanel.SetNamePanelVisibility(fIsPublicationNameEditVisible);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        //-------------------------------------------------
        protected internal virtual bool OnWizardBack()
        {
            return true;
        }

        //-------------------------------------------------
        protected internal virtual bool OnWizardNext()
        {
            return true;
        }

        //-------------------------------------------------
        protected internal virtual bool OnWizardFinish()
        {
            return true;
        }

        //-------------------------------------------------
        protected internal virtual string GetWizardBack()
        {
            // The three Get hooks return an empty string unless a subclass overrides them.
            return "";
        }

        //-------------------------------------------------
        protected internal virtual string GetWizardNext()
        {
            return "";
        }

        //-------------------------------------------------
        protected internal virtual string GetWizardFinish()
        {
            return "";
        }

        //-------------------------------------------------
        protected internal virtual void UpdateSheet()
        {
            // The default page enables Back and Next without Finish; a page that ends the wizard
            // overrides this and ORs in WizButtonType.Finish.
            sheet.WizardButtons = WizButtonType.Back | WizButtonType.Next;
        }

        //-------------------------------------------------
        protected internal virtual bool VisibleNumList()
        {
            // Its result becomes the second argument to Sheet.ReinitializeSheet.
            return true;
        }

        //-------------------------------------------------
        protected internal virtual bool AttachToNumList()
        {
            return true;
        }

        //-------------------------------------------------
        protected internal virtual void UpdateData()
        {
        }

        //-------------------------------------------------
        protected internal int SetGridSelection(ColumnView aView, GetCurrentGridIndex aGetIndex)
        {
            int idx = 0;
            idx = aGetIndex();
            // A negative index from the callback, such as -1, is clamped to 0, so the first row
            // gets focus; the index actually focused is returned.
            idx = (idx >= 0) ? idx : 0;
            // BeginUpdate/EndUpdate bracket the focus change so the view refreshes once.
            aView.BeginUpdate();
            aView.FocusedRowHandle = idx;
            aView.EndUpdate();
            return idx;
        }

        /// <summary>
        /// Fills the background of the Picture and Name card fields. Focused cards use the page
        /// colour and its text colour; other cards use light grey with white text. For Picture the
        /// fill starts aYOffset lower and ends 2 px below the cell: with Y=10, Height=40, offset 1,
        /// it covers Y 11 to 52 (height 41). For Name it keeps Y and adds 2 px to the height.
        /// </summary>
        protected internal virtual void DrawCardFieldValue(RowCellCustomDrawEventArgs e, int aFocusedRowHandle, int aYOffset)
        {
            // Выясняем курсор позиционирован на строке или нет.

            // Прорисовываем поля именно Result прямоугольника а не Bounds
            CardFieldInfo info = (CardFieldInfo)e.Cell;
            // A zero-size border rectangle stops a border being drawn around the field.
            info.BorderBounds = new Rectangle(0, 0, 0, 0);

            // Прорисовываем фон ТОЛЬКО потому что иначе фон был нарисован не правильно
            // а больше ни на что не влияет. Делается это в том, случае когда
            // выделенная строка значЕние поля имеет большое, т.е. не влезает в фиксированный диапазон
            // Получается когда строка выделена в значении поля видно фон не выделенной строкой
            if (e.Column.FieldName == "Picture" || e.Column.FieldName == "Name")
            {
                Color bkColor = WizColor.LightGray;
                Color textColor = Color.White;
                if (e.RowHandle == aFocusedRowHandle)
                {
                    // Both colours derive from the page's PageColor, so focused cards match the
                    // page.
                    bkColor = EnumExt.GetColor(this.pageData.Color);
                    textColor = EnumExt.GetTextColor(this.pageData.Color);
                }

                Rectangle rect;
                if (e.Column.FieldName == "Picture")
                {
                    // Специально OffSet значение приравниваються к 1 а не к 0, т.к. в некоторых случаях
                    // невозможно избавиться от полосы внизу не выделенной строки
                    rect = new Rectangle(e.Bounds.X, e.Bounds.Y + aYOffset, e.Bounds.Width, e.Bounds.Height - aYOffset + 2);
                }
                else
                {
                    CardFieldInfo CardInfo = ((CardFieldInfo)e.Cell);
                    // The text colour goes on the paint appearance so the default value drawing
                    // that follows uses it.
                    CardInfo.PaintAppearanceValue.ForeColor = textColor;
                    rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height + 2);
                }
                e.Cache.FillRectangle(bkColor, rect);
            }

            // Handled stays false, so the grid still draws the value over the background filled
            // above.
            e.Handled = false;
        }
        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxStop(string aText, MessageBoxButtons aButtons)
        {
            // Every message helper uses ParentForm as the owner and its Text as the caption, so
            // the page must sit on a form when one is called.
            return MessageBox.Show(this.ParentForm, aText, this.ParentForm.Text, aButtons, MessageBoxIcon.Hand);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxStop(string aText)
        {
            // The one-argument overloads default to OK, except the question box, which defaults to
            // Yes/No.
            return ShowMessageBoxStop(aText, MessageBoxButtons.OK);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxQuestion(string aText, MessageBoxButtons aButtons)
        {
            return MessageBox.Show(this.ParentForm, aText, this.ParentForm.Text, aButtons, MessageBoxIcon.Question);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxQuestion(string aText)
        {
            return ShowMessageBoxQuestion(aText, MessageBoxButtons.YesNo);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxWarning(string aText, MessageBoxButtons aButtons)
        {
            // Warning and error boxes log their text through ApplicationLog before showing.
            Zendavio.Common.ApplicationLog.Log("MessageBox Warning : {0}",  aText);
            return MessageBox.Show(this.ParentForm, aText, this.ParentForm.Text, aButtons, MessageBoxIcon.Warning);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxWarning(string aText)
        {
            return ShowMessageBoxWarning(aText, MessageBoxButtons.OK);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxError(string aText, MessageBoxButtons aButtons)
        {
            Zendavio.Common.ApplicationLog.Log("MessageBox Error : {0}", aText);
            return MessageBox.Show(this.ParentForm, aText, this.ParentForm.Text, aButtons, MessageBoxIcon.Error);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxError(string aText)
        {
            return ShowMessageBoxError(aText, MessageBoxButtons.OK);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxInformation(string aText, MessageBoxButtons aButtons)
        {
            return MessageBox.Show(this.ParentForm, aText, this.ParentForm.Text, aButtons, MessageBoxIcon.Information);
        }

        // ------------------------------------------------
        protected System.Windows.Forms.DialogResult ShowMessageBoxInformation(string aText)
        {
            return ShowMessageBoxInformation(aText, MessageBoxButtons.OK);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizPage
            // 
            this.DoubleBuffered = true;
            this.Name = "WizPage";
            this.ResumeLayout(false);
        }

    }
}
