using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zendavio.Phobo.Wizard
{
    /// <summary>
    /// The wizard window: a header (TopPanel), the active page in MainPanel and the button bar
    /// (PageButtonArea). Pages are shown in the order they were added; each page's hooks decide
    /// whether and where the wizard moves, as in a property sheet wizard.
    /// </summary>
    public class WizSheet : Form
    {
        private readonly List<WizPage> pages = new List<WizPage>();
        private WizPage activePage;
        private WizButtonType wizardButtons;

        private Panel mainPanel;
        private TopPanel topPanel;
        private WizSheetButtons pageButtonArea;

        public WizSheet()
        {
            InitializeComponent();
            pageButtonArea.Sheet = this;
        }

        //-------------------------------------------------
        public Panel MainPanel
        {
            get { return mainPanel; }
        }

        //-------------------------------------------------
        public TopPanel TopPanel
        {
            get { return topPanel; }
        }

        //-------------------------------------------------
        public WizSheetButtons PageButtonArea
        {
            get { return pageButtonArea; }
        }

        //-------------------------------------------------
        public WizButtonType WizardButtons
        {
            get { return wizardButtons; }
            set
            {
                wizardButtons = value;
                pageButtonArea.SetButtonVisibility(value);
            }
        }

        //-------------------------------------------------
        /// <summary>
        /// True when the button is shown and enabled.
        /// </summary>
        public bool ButtonState(WizButtonType aButton)
        {
            switch (aButton)
            {
                case WizButtonType.Back: return pageButtonArea.BackEnableVisible();
                case WizButtonType.Next: return pageButtonArea.NextEnableVisible();
                case WizButtonType.Finish: return pageButtonArea.FinishEnableVisible();
            }
            return false;
        }

        //-------------------------------------------------
        /// <summary>
        /// Does what a click on the button does.
        /// </summary>
        public void PressButton(WizButtonType aButton)
        {
            switch (aButton)
            {
                case WizButtonType.Back: OnClickBack(); break;
                case WizButtonType.Next: OnClickNext(); break;
                case WizButtonType.Finish: OnClickFinish(); break;
            }
        }

        //-------------------------------------------------
        /// <summary>
        /// Appends a page; the first one added is shown when the sheet loads.
        /// </summary>
        protected void AddNewPage(WizPage aPage)
        {
            aPage.Visible = false;
            aPage.Dock = DockStyle.Fill;
            mainPanel.Controls.Add(aPage);
            pages.Add(aPage);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (activePage == null && pages.Count > 0)
                ActivatePage(pages[0]);
        }

        //-------------------------------------------------
        /// <summary>
        /// Shows the page whose type is named aPageName, once the active page lets go
        /// (OnKillActive) and the new one accepts (OnSetActive).
        /// </summary>
        public void SwitchToPage(string aPageName)
        {
            WizPage lPage = pages.Find(p => p.GetType().Name == aPageName);
            if (lPage == null)
                return;
            if (activePage != null && !activePage.OnKillActive())
                return;
            ActivatePage(lPage);
        }

        private void ActivatePage(WizPage aPage)
        {
            if (!aPage.OnSetActive(this))
                return;
            if (activePage != null && activePage != aPage)
                activePage.Visible = false;
            activePage = aPage;
            aPage.Visible = true;
            aPage.ReinitializePage();
            OnPageChanged(aPage);
        }

        //-------------------------------------------------
        protected virtual void OnPageChanged(WizPage aActivePage)
        {
        }

        //-------------------------------------------------
        /// <summary>
        /// The page named by the active page's GetWizardNext, or else the one after it.
        /// </summary>
        public void SetNextPage()
        {
            string lNext = activePage.GetWizardNext();
            SwitchToPage(lNext != "" ? lNext : PageNameAt(pages.IndexOf(activePage) + 1));
        }

        //-------------------------------------------------
        public void OnClickNext()
        {
            // A page refuses with OnWizardNext, e.g. to finish some work first and move on later
            // with SetNextPage.
            if (activePage == null || !activePage.OnWizardNext())
                return;
            SetNextPage();
        }

        //-------------------------------------------------
        public void OnClickBack()
        {
            if (activePage == null || !activePage.OnWizardBack())
                return;
            string lBack = activePage.GetWizardBack();
            SwitchToPage(lBack != "" ? lBack : PageNameAt(pages.IndexOf(activePage) - 1));
        }

        //-------------------------------------------------
        /// <summary>
        /// Goes to the page GetWizardFinish names, or else closes the sheet with OK.
        /// </summary>
        public void OnClickFinish()
        {
            if (activePage == null || !activePage.OnWizardFinish())
                return;
            string lFinish = activePage.GetWizardFinish();
            if (lFinish != "")
            {
                SwitchToPage(lFinish);
            }
            else if (activePage.OnKillActive())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private string PageNameAt(int aIndex)
        {
            return (aIndex >= 0 && aIndex < pages.Count) ? pages[aIndex].GetType().Name : "";
        }

        //-------------------------------------------------
        /// <summary>
        /// Called by the active page once it has updated: colours the arrows after the
        /// neighbouring pages and shows the steps of the pages that join the numbered list.
        /// </summary>
        public void ReinitializeSheet(WizPageData aPageData, bool aShowNumList)
        {
            int lIndex = pages.IndexOf(activePage);
            if (lIndex > 0)
                pageButtonArea.SetPrevColor(pages[lIndex - 1].PageData.Color);
            if (lIndex >= 0 && lIndex < pages.Count - 1)
                pageButtonArea.SetNextColor(pages[lIndex + 1].PageData.Color);

            List<WizPageData> lSteps = new List<WizPageData>();
            foreach (WizPage vPage in pages)
            {
                if (vPage.AttachToNumList())
                    lSteps.Add(vPage.PageData);
            }
            topPanel.SetNumList(lSteps, aPageData, aShowNumList);
        }

        private void InitializeComponent()
        {
            this.mainPanel = new Panel();
            this.topPanel = new TopPanel(this);
            this.pageButtonArea = new WizSheetButtons();
            this.SuspendLayout();
            //
            // mainPanel
            //
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Name = "mainPanel";
            //
            // topPanel
            //
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Name = "topPanel";
            //
            // pageButtonArea
            //
            this.pageButtonArea.Dock = DockStyle.Bottom;
            this.pageButtonArea.Name = "pageButtonArea";
            //
            // WizSheet
            //
            this.BackColor = WizColor.LightGray;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.pageButtonArea);
            this.Name = "WizSheet";
            this.ResumeLayout(false);
        }
    }
}
