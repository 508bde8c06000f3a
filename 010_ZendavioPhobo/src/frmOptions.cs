/*
 * Runs the options dialog and applies its result to the application configuration. ShowAndApply
 * copies the current settings into a shared OptionContext and then shows the form modally. On load
 * the form builds one tree node per entry in Pages. Selecting a node creates that page's control
 * by reflection, passing it the same context, so edits survive page switches. When the dialog
 * closes with OK, each context value is compared with the live configuration and written back only
 * if it differs; UpdateConfiguration runs once, and only when at least one value changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo
{
    class OptionPageInfo
    {
        /// <summary>
        /// ShowPage builds this type with Activator.CreateInstance(type, fContext). The type
        /// therefore needs a public constructor that accepts an OptionContext, and it must derive
        /// from ucOptionPage, or the cast there throws.
        /// </summary>
        public Type PageType;
        public string PageName;
        public int PageLevel;
        public OptionPageInfo(Type aPageType, string aPageName, int aPageLevel)
        {
            PageType = aPageType;
            PageName = aPageName;
            PageLevel = aPageLevel;
        }
    }

    public partial class frmOptions : frmCommon
    {
        /// <summary>
        /// fContext is still null when the constructor returns. ShowAndApply must assign it before
        /// ShowDialog, because Load selects the first node, and that builds the first page with
        /// fContext.
        /// </summary>
        public frmOptions()
        {
            InitializeComponent();
        }

        //Stranice opcija. Tip (koji mora biti usalud ucOptionPage), ime (u treeview-u) i nivo (ne koristi se za sada)
        OptionPageInfo[] Pages = new OptionPageInfo[]{
            new OptionPageInfo(typeof(Phobo.OptionControls.ucLoginOptions),      Zendavio.Phobo.Properties.Resources.frmOptions_LoginOptions, 0),
            new OptionPageInfo(typeof(Phobo.OptionControls.ucDisplayOptions),    Zendavio.Phobo.Properties.Resources.frmOptions_DisplayOptions, 0),
            new OptionPageInfo(typeof(Phobo.OptionControls.ucImageOptions),      Zendavio.Phobo.Properties.Resources.frmOptions_ImageOptions, 0),
            new OptionPageInfo(typeof(Phobo.OptionControls.ucEditorOptions),     Zendavio.Phobo.Properties.Resources.frmOptions_EditorOptions, 0),
            new OptionPageInfo(typeof(Phobo.OptionControls.ucConnectionOptions), Zendavio.Phobo.Properties.Resources.frmOptions_ConnectionOptions, 0),
        };

        //Stranica koja je trenutno na ekranu
        ucOptionPage fContentPage;

        /// <summary>
        /// One context is shared by every page the dialog creates. Pages are disposed when the user
        /// switches away, but the context is not, so values a page collected stay available to
        /// later pages and to ShowAndApply.
        /// </summary>
        OptionContext fContext;

        /// <summary>
        /// Pozivanje forme
        /// </summary>
        public static void ShowAndApply()
        {
            bool lPagesReload;
            // The reload flag is discarded, for callers that do not refresh editor pages.
            ShowAndApply(out lPagesReload);
        }

        /// <summary>
        /// aPagesReload tells whether an applied change (the thumbnail quality) needs the
        /// editor's pages loaded again.
        /// </summary>
        public static void ShowAndApply(out bool aPagesReload)
        {
            // The out flag is set before the dialog opens, so it is false on Cancel and when the
            // thumbnail quality is left unchanged.
            aPagesReload = false;
            // The using block keeps the form alive until the comparisons below have read
            // F.fContext, and disposes it after they finish.
            using (frmOptions F = new frmOptions())
            {
                F.fContext = new OptionContext();
                //Kreira se OptionsContext sa trenutnim promenljivim koje ce se menjati

                //Login
                if (ApplicationConfig.Local.WebCredentials != null)
                {
                    // If there are no stored web credentials, Login and Password stay null and
                    // StorePassword stays false.
                    F.fContext.Login = ApplicationConfig.Local.WebCredentials.Email;
                    F.fContext.StorePassword = ApplicationConfig.Local.WebCredentials.StorePassword;
                    if (ApplicationConfig.Local.WebCredentials.StorePassword)
                    {
                        // The password is copied only when storing it is enabled; otherwise the
                        // page starts with an empty password.
                        F.fContext.Password = ApplicationConfig.Local.WebCredentials.Password;
                    }
                }

                F.fContext.TransferBlockSize = ApplicationConfig.GetTransferBlockSize();

                F.fContext.ThumbQuality = ApplicationConfig.GetDisplayThumbQuality();
                F.fContext.AnimateWindows = ApplicationConfig.GetDisplayAnimateWindows();

                F.fContext.AllwaysCopyImages = ApplicationConfig.AllwaysCopyImages;
                F.fContext.DontShowImageCopyWarning = ApplicationConfig.DontShowImageCopyWarning;
                F.fContext.DontShowImageCopyWarningRemovable = ApplicationConfig.DontShowImageCopyWarningRemovable;

                F.fContext.SnappingDefaultOn = ApplicationConfig.DefaultSnappingOn;
                F.fContext.SnappingInSelectionSpace = ApplicationConfig.SnappingInSelectionSpace;
                F.fContext.SnappingSensitivity = ApplicationConfig.SnappingSensitivity;
                F.fContext.SnappingSensitivityAngle = ApplicationConfig.SnappingSensitivityAngle;

                bool changed = false;
                // Nothing is applied unless the dialog returns OK. FormClosing has already
                // validated the last page and copied its data into the context by then.
                if (F.ShowDialog(Program.MainForm) == DialogResult.OK)
                {
                    //Login
                    if (ApplicationConfig.StoreWebCredentials(F.fContext.Login, F.fContext.StorePassword, F.fContext.Password))
                    {
                        // When StoreWebCredentials returns true, that counts as a change and leads
                        // to the final UpdateConfiguration call.
                        changed = true;
                    }

                    //Veličina bloka za transfere
                    if (F.fContext.TransferBlockSize != ApplicationConfig.GetTransferBlockSize())
                    {
                        // Each configuration section is created on demand, so the assignment that
                        // follows cannot hit a null section.
                        if (ApplicationConfig.Local.WebConnection == null) ApplicationConfig.Local.WebConnection = new Serialization.LocalConfigWebConnection();
                        // The Specified flag marks the block size as explicitly set, alongside the
                        // value itself.
                        ApplicationConfig.Local.WebConnection.TrasferBlockSizeSpecified = true;
                        ApplicationConfig.Local.WebConnection.TrasferBlockSize = F.fContext.TransferBlockSize;
                        // This branch also calls LocalUpdate right away, in addition to the
                        // UpdateConfiguration call at the end.
                        ApplicationConfig.LocalUpdate();
                        changed = true;
                    }

                    if (F.fContext.ThumbQuality != ApplicationConfig.GetDisplayThumbQuality())
                    {
                        if (ApplicationConfig.Local.Display == null) ApplicationConfig.Local.Display = new Serialization.LocalConfigDisplay();
                        // The enum is stored as its ToString text in the Display section, not as a
                        // number.
                        ApplicationConfig.Local.Display.ThumbQuality = F.fContext.ThumbQuality.ToString();
                        changed = true;
                        // Of all the settings here, only a thumbnail quality change raises the
                        // reload flag for the caller. Image processing is restarted as well.
                        aPagesReload = true;
                        BusLa.ImageProcessing.RestartImageProcessing();

                    }

                    if (F.fContext.AnimateWindows != ApplicationConfig.GetDisplayAnimateWindows())
                    {
                        if (ApplicationConfig.Local.Display == null) ApplicationConfig.Local.Display = new Serialization.LocalConfigDisplay();
                        ApplicationConfig.Local.Display.AnimateWindows = F.fContext.AnimateWindows.ToString();
                        changed = true;
                        // A change to window animation also restarts image processing, but it does
                        // not request a page reload.
                        BusLa.ImageProcessing.RestartImageProcessing();
                    }

                    if (F.fContext.AllwaysCopyImages != ApplicationConfig.AllwaysCopyImages)
                    {
                        if (ApplicationConfig.Local.Image == null) ApplicationConfig.Local.Image = new Serialization.LocalConfigImage();
                        ApplicationConfig.Local.Image.AllwaysCopy = F.fContext.AllwaysCopyImages;
                        // The value and its Specified flag are set together. The same pairing is
                        // used for each Editor setting below.
                        ApplicationConfig.Local.Image.AllwaysCopySpecified = true;
                        changed = true;
                    }

                    if (F.fContext.DontShowImageCopyWarning != ApplicationConfig.DontShowImageCopyWarning)
                    {
                        // The two warning flags are written through ApplicationConfig's own
                        // properties, so no section is created here.
                        ApplicationConfig.DontShowImageCopyWarning = F.fContext.DontShowImageCopyWarning;
                        changed = true;
                    }

                    if (F.fContext.DontShowImageCopyWarningRemovable != ApplicationConfig.DontShowImageCopyWarningRemovable)
                    {
                        ApplicationConfig.DontShowImageCopyWarningRemovable = F.fContext.DontShowImageCopyWarningRemovable;
                        changed = true;
                    }

                    if (F.fContext.SnappingDefaultOn != ApplicationConfig.DefaultSnappingOn)
                    {
                        if (ApplicationConfig.Local.Editor == null) ApplicationConfig.Local.Editor = new Serialization.LocalConfigEditor();
                        // The four snapping settings are compared one by one. Changing only the
                        // angle, for example, writes only Snapping_SensitivityAngle and its flag.
                        ApplicationConfig.Local.Editor.Snapping_DefaultOn = F.fContext.SnappingDefaultOn;
                        ApplicationConfig.Local.Editor.Snapping_DefaultOnSpecified = true;
                        changed = true;
                    }

                    if (F.fContext.SnappingSensitivity != ApplicationConfig.SnappingSensitivity)
                    {
                        if (ApplicationConfig.Local.Editor == null) ApplicationConfig.Local.Editor = new Serialization.LocalConfigEditor();
                        ApplicationConfig.Local.Editor.Snapping_Sensitivity = F.fContext.SnappingSensitivity;
                        ApplicationConfig.Local.Editor.Snapping_SensitivitySpecified = true;
                        changed = true;
                    }

                    if (F.fContext.SnappingSensitivityAngle != ApplicationConfig.SnappingSensitivityAngle)
                    {
                        if (ApplicationConfig.Local.Editor == null) ApplicationConfig.Local.Editor = new Serialization.LocalConfigEditor();
                        ApplicationConfig.Local.Editor.Snapping_SensitivityAngle = F.fContext.SnappingSensitivityAngle;
                        ApplicationConfig.Local.Editor.Snapping_SensitivityAngleSpecified = true;
                        changed = true;
                    }

                    if (F.fContext.SnappingInSelectionSpace != ApplicationConfig.SnappingInSelectionSpace)
                    {
                        if (ApplicationConfig.Local.Editor == null) ApplicationConfig.Local.Editor = new Serialization.LocalConfigEditor();
                        ApplicationConfig.Local.Editor.Snapping_SelectionSpace = F.fContext.SnappingInSelectionSpace;
                        ApplicationConfig.Local.Editor.Snapping_SelectionSpaceSpecified = true;
                        changed = true;
                    }

                    //Ovde se promene čuvaju u lokalnu memoriju
                    if (changed==true)
                        ApplicationConfig.UpdateConfiguration();
                }
            }
        }

        /// <summary>
        /// Nodes appear in the order of the Pages array, and each node's Tag holds its
        /// OptionPageInfo. Setting SelectedNode raises BeforeSelect, which passes because no page
        /// exists yet, and then AfterSelect, which shows the first page. An empty Pages array would
        /// make Nodes[0] throw.
        /// </summary>
        private void frmOptions_Load(object sender, EventArgs e)
        {
            //Kreiraju se strukture za čvorove stabla sa stranama opcija
            foreach (OptionPageInfo Page in Pages)
            {
                TreeNode n = new TreeNode(Page.PageName);
                n.Tag = Page;
                treOptions.Nodes.Add(n);
            }

            treOptions.SelectedNode = treOptions.Nodes[0];
        }

        /// <summary>
        /// Prikazuje stranu
        /// </summary>
        private void ShowPage(Type aControlType)
        {
            //Dok se učitava - siva zavesa
            Curtain.Show(pnlContent);
            // The finally block lowers the curtain even when building or filling the page throws.
            try
            {
                //Stranica koja je bila prikazana se uništava
                if (fContentPage != null)
                {
                    // The old page writes its values into the context before it is removed and
                    // disposed; otherwise its edits would be lost.
                    fContentPage.GetPageData();
                    pnlContent.Controls.Remove(fContentPage);
                    fContentPage.Dispose();
                }

                //Kreira se instanca nove stranice
                fContentPage = (ucOptionPage)Activator.CreateInstance(aControlType, fContext);
                // Docking the page to fill, adding it and bringing it to the front make it cover
                // the content panel, in front of the tree that shares that panel.
                fContentPage.Dock = DockStyle.Fill;
                pnlContent.Controls.Add(fContentPage);
                fContentPage.BringToFront();

                //Podaci se šalju u stranicu
                fContentPage.SetPageData();

                // SetPageData has just filled the controls from the context, so the user starts on
                // current values.
                fContentPage.Focus();
            }
            finally
            {
                //Skida se zavesa
                Curtain.Hide(100);
            }
        }

        /// <summary>
        /// Pre prelaska na stranicu prvo se verifikuju podaci na aktuelnoj strani.
        /// </summary>
        private void treOptions_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // When validation fails, the selection change is cancelled. AfterSelect is not raised,
            // so the invalid page stays on screen with its data.
            if (fContentPage != null && !fContentPage.ValidatePage())
            {
                e.Cancel = true;
            }
        }


        private void treOptions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every node's Tag was set in Load, so this cast always finds an OptionPageInfo.
            ShowPage(((OptionPageInfo)e.Node.Tag).PageType);
        }

        private void frmOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel and other non-OK closes skip validation and discard the current page's edits.
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK) return;
            //Pre zatvaranja formalti se proverava greška na poslednjoj stranici

            if (fContentPage != null)
            {
                if (!fContentPage.ValidatePage())
                {
                    // Cancelling the close keeps the dialog open on the page that failed
                    // validation.
                    e.Cancel = true;
                    return;
                }
                // ShowPage collects data only when the user switches pages, so the page that is
                // visible at OK is collected here.
                fContentPage.GetPageData();
            }
        }
        
    }

    /// <summary>
    /// Razmena podataka između aktivnih strana
    /// </summary>
    public class OptionContext
    {
        public string Login; //Korisničko ime
        public string Password; //Lozinka
        public bool StorePassword; //Da li se lozinka pamti

        public int TransferBlockSize; //Veličina bloka za transferisanje podataka

        /// <summary>
        /// ShowAndApply writes this back as the enum's text form in the Display section.
        /// </summary>
        internal ApplicationConfig.DisplayThumbQuality ThumbQuality; //Svojstavo predstave slika
        public bool AnimateWindows; //Da li se animiraju prozori
        
        public bool SnappingDefaultOn;
        public int SnappingSensitivity;
        /// <summary>
        /// The sensitivity values are copied unchanged between the configuration and the pages; no
        /// range is enforced here.
        /// </summary>
        public int SnappingSensitivityAngle;
        public bool SnappingInSelectionSpace;

        public bool AllwaysCopyImages;
        public bool DontShowImageCopyWarning;
        /// <summary>
        /// Like the other warning flag, this is written straight back through an ApplicationConfig
        /// property.
        /// </summary>
        public bool DontShowImageCopyWarningRemovable;
    }
}
