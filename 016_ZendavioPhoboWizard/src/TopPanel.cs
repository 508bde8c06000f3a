/*
 * A header bar for a WizSheet. InitializeComponent builds and docks its controls, and the
 * constructor then applies the wizard colours and starts with the actions button and the read-only
 * mark hidden. The owner drives it through setters. SetNumList rebuilds one clickable label per
 * step, and each label calls sheet.SwitchToPage with its page's short name. SetDescriptionText
 * joins product and theme, and SetActionMenuStrip supplies the menu that the actions button drops
 * down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Zendavio.Controls;

namespace Zendavio.Phobo.Wizard
{
    /// <summary>
    /// Header of the wizard sheet: the numbered steps (a click switches to that page), the
    /// publication name box, the product and theme of the publication, a read-only mark and the
    /// button that opens the active page's action menu.
    /// </summary>
    public class TopPanel : XtraUserControl
    {
        /// <summary>
        /// The owning sheet, used only by the step labels' click handlers to switch pages.
        /// </summary>
        private WizSheet sheet;
        /// <summary>
        /// Null means no actions. It is kept so the button's click handler can show it.
        /// </summary>
        private RContextMenuStrip actionMenuStrip;

        private FlowLayoutPanel panelSteps;
        private Panel panelName;
        private LabelControl labelName;
        private TextEdit edtName;
        private LabelControl labelDescription;
        private LabelControl labelReadOnly;
        private SimpleButton btnActions;

        public TopPanel(WizSheet aSheet)
        {
            sheet = aSheet;
            // InitializeComponent must run first: it creates edtName and the labels that the
            // following lines colour.
            InitializeComponent();
            BackColor = WizColor.DarkGray;
            ForeColor = WizColor.White;
            Font = WizFont.Regular11;
            edtName.BackColor = WizColor.LightGray;
            edtName.ForeColor = WizColor.White;
            labelReadOnly.ForeColor = WizColor.TextOrange;
            labelDescription.ForeColor = WizColor.TextLightGray;
            // The bar starts with no menu and no read-only mark until a caller sets them.
            SetActionMenuStrip(null);
            SetReadOnlyStatusVisibility(false);
        }

        //-------------------------------------------------
        public TextEdit PublicationNameControl
        {
            get { return edtName; }
        }

        //-------------------------------------------------
        public RContextMenuStrip ActionMenuStrip
        {
            get { return actionMenuStrip; }
        }

        //-------------------------------------------------
        public void SetActionMenuStrip(RContextMenuStrip aMenuStrip)
        {
            // Without a menu the actions button is hidden.
            actionMenuStrip = aMenuStrip;
            btnActions.Visible = aMenuStrip != null;
        }

        //-------------------------------------------------
        public void SetNamePanelVisibility(bool aVisible)
        {
            panelName.Visible = aVisible;
        }

        //-------------------------------------------------
        public void SetReadOnlyStatusVisibility(bool aVisible)
        {
            labelReadOnly.Visible = aVisible;
        }

        //-------------------------------------------------
        public void SetDescriptionText(string aProduct, string aTheme)
        {
            // Null parts are left out, so (null, null) clears the text.
            List<string> lParts = new List<string>();
            // IsNullOrEmpty also drops empty strings. For example, ("Book", "Winter") gives "Book
            // - Winter", while ("Book", "") gives just "Book".
            if (!String.IsNullOrEmpty(aProduct))
                lParts.Add(aProduct);
            if (!String.IsNullOrEmpty(aTheme))
                lParts.Add(aTheme);
            labelDescription.Text = String.Join(" - ", lParts.ToArray());
        }

        //-------------------------------------------------
        /// <summary>
        /// Shows one step per page data, "number label", the current one in its page colour.
        /// </summary>
        internal void SetNumList(IList<WizPageData> aSteps, WizPageData aCurrent, bool aVisible)
        {
            // Layout is held while the labels are removed and re-added, so the panel lays out
            // once. The finally block resumes it even if building a label throws.
            panelSteps.SuspendLayout();
            try
            {
                // Disposing a control removes it from its parent's Controls, so this loop shrinks
                // the collection until it is empty. Disposing also frees the old labels and their
                // click handlers.
                while (panelSteps.Controls.Count > 0)
                    panelSteps.Controls[0].Dispose();
                foreach (WizPageData vStep in aSteps)
                {
                    Label lStep = new Label();
                    lStep.AutoSize = true;
                    lStep.Margin = new Padding(0, 0, 2, 0);
                    lStep.Padding = new Padding(6, 4, 6, 4);
                    // Trim drops the stray space when one part is empty; for example, "2" with an
                    // empty label gives "2".
                    lStep.Text = (vStep.Number + " " + vStep.Label).Trim();
                    // Only the step equal to aCurrent gets its page colour and text colour. All
                    // other steps are light gray with dark text.
                    lStep.BackColor = vStep == aCurrent ? EnumExt.GetColor(vStep.Color) : WizColor.LightGray;
                    lStep.ForeColor = vStep == aCurrent ? EnumExt.GetTextColor(vStep.Color) : WizColor.TextDarkGray;
                    lStep.Cursor = Cursors.Hand;
                    // The handler captures this local, so each label switches to the page name it
                    // had when the list was built.
                    string lPageName = vStep.ShortName;
                    lStep.Click += delegate { sheet.SwitchToPage(lPageName); };
                    panelSteps.Controls.Add(lStep);
                }
            }
            finally
            {
                panelSteps.ResumeLayout();
            }
            // Visibility is set after the rebuild, so the steps are rebuilt even when they are
            // hidden.
            panelSteps.Visible = aVisible;
        }

        //-------------------------------------------------
        private void OnActionsClick(object sender, EventArgs e)
        {
            // The menu opens at the button's lower-left corner, in button coordinates, so it drops
            // below the button.
            if (actionMenuStrip != null)
                actionMenuStrip.Show(btnActions, new Point(0, btnActions.Height));
        }

        /// <summary>
        /// The order of Controls.Add below sets the layout. WinForms docks the last-added control
        /// first, so from the right edge come btnActions, panelName and then labelReadOnly.
        /// panelSteps takes the left, and labelDescription, added first, fills the space between.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSteps = new FlowLayoutPanel();
            this.panelName = new Panel();
            this.labelName = new LabelControl();
            this.edtName = new TextEdit();
            this.labelDescription = new LabelControl();
            this.labelReadOnly = new LabelControl();
            this.btnActions = new SimpleButton();
            this.panelName.SuspendLayout();
            this.SuspendLayout();
            //
            // panelSteps
            //
            this.panelSteps.AutoSize = true;
            this.panelSteps.Dock = DockStyle.Left;
            this.panelSteps.Padding = new Padding(10, 12, 10, 0);
            this.panelSteps.WrapContents = false;
            this.panelSteps.Name = "panelSteps";
            //
            // panelName
            //
            this.panelName.Controls.Add(this.edtName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = DockStyle.Right;
            this.panelName.Name = "panelName";
            this.panelName.Size = new Size(330, 48);
            //
            // labelName
            //
            this.labelName.Location = new Point(6, 16);
            this.labelName.Name = "labelName";
            this.labelName.Text = PhoboWizard.Properties.Resources.TopPanelPublicationName;
            //
            // edtName
            //
            this.edtName.Location = new Point(110, 13);
            this.edtName.Name = "edtName";
            this.edtName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtName.Size = new Size(210, 22);
            //
            // labelDescription
            //
            this.labelDescription.AutoSize = false;
            this.labelDescription.Dock = DockStyle.Fill;
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.TextAlign = ContentAlignment.MiddleCenter;
            //
            // labelReadOnly
            //
            this.labelReadOnly.AutoSize = false;
            this.labelReadOnly.Dock = DockStyle.Right;
            this.labelReadOnly.Name = "labelReadOnly";
            this.labelReadOnly.Size = new Size(100, 48);
            this.labelReadOnly.Text = PhoboWizard.Properties.Resources.TopPanelReadOnly;
            this.labelReadOnly.TextAlign = ContentAlignment.MiddleCenter;
            //
            // btnActions
            //
            this.btnActions.Dock = DockStyle.Right;
            this.btnActions.LookAndFeel.SkinName = "BlackPhobo";
            this.btnActions.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnActions.Name = "btnActions";
            this.btnActions.Size = new Size(100, 48);
            this.btnActions.Text = PhoboWizard.Properties.Resources.TopPanelActions;
            this.btnActions.Click += new EventHandler(this.OnActionsClick);
            //
            // TopPanel
            //
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.labelReadOnly);
            this.Controls.Add(this.panelName);
            this.Controls.Add(this.btnActions);
            this.Name = "TopPanel";
            this.Size = new Size(900, 48);
            this.panelName.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
