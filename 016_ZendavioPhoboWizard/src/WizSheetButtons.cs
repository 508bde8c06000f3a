/*
 * Forms the wizard's control bar: fixed Back, Next and Finish buttons, a logo and a web-status
 * label, plus page-specific buttons and panels added at run time. Clicks on the fixed buttons are
 * forwarded to the Sheet, which must be set before the user can click. Added controls start hidden
 * and are registered in a dictionary by GUID string. HidePageButtons hides all of them, and
 * ShowPageButton reveals one by key with a chosen enabled state. SetButtonVisibility maps
 * WizButtonType flags onto the fixed buttons, and SetOnlineWebStatus updates the label and logo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using PhoboWizard.Properties;
using Zendavio.Controls;

namespace Zendavio.Phobo.Wizard
{
    public class WizSheetButtons: XtraUserControl
    {
        /// <summary>
        /// Holds every control from AddPageButton and AddCenterContainer, keyed by GUID. It is used
        /// to position later buttons, to hide them all, and to show one; adding a key that already
        /// exists throws.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Windows.Forms.Control> dictionary;
        private WizSheet sheet;
        private IContainer components;

        private RDXButton btnBack;
        private RDXButton btnNext;
        private RDXButton btnFinish;
        private PictureBox pictureLogo;
        private LabelControl labelWebStatus;

        public WizSheetButtons()
        {
            // The dictionary exists before InitializeComponent, and the colour and font overrides
            // follow it, so they replace the values loaded from resources.
            dictionary = new Dictionary<string, Control>();
            InitializeComponent();
            btnBack.ForeColor = WizColor.White;
            btnNext.ForeColor = WizColor.White;
            labelWebStatus.ForeColor = WizColor.White;
            labelWebStatus.Font = WizFont.Regular11;
        }

       //---------------------------------------
       public WizSheet Sheet
        {
            set
            {
                this.sheet = value;
            }
            get
            {
                return this.sheet;
            }
        }

       //---------------------------------------
       public void SetButtonVisibility(WizButtonType aType)
       {
           // Back and Next stay visible and are only enabled or disabled, while Finish is shown or
           // hidden; for Back|Next, Finish is hidden.
           btnBack.Enabled = ((aType & WizButtonType.Back) == WizButtonType.Back);
           btnNext.Enabled = ((aType & WizButtonType.Next) == WizButtonType.Next);
           btnFinish.Visible = ((aType & WizButtonType.Finish) == WizButtonType.Finish);
       }

       //---------------------------------------
        public void SetPrevColor(PageColor prevColor)
        {
            if (btnBack.Enabled)
            {
                // The PageColor value is used as the image index; a disabled button keeps its
                // current image.
                btnBack.ImageIndex = (int)prevColor;
            }
        }

       //---------------------------------------
        public void SetNextColor(PageColor nextColor)
        {
            if (btnNext.Enabled)
            {
                btnNext.ImageIndex = (int)nextColor;
            }
        }

       //---------------------------------------
        public void SetOnlineWebStatus(PhoboWebStatus aStatus)
        {
            SetOnlineWebStatus(aStatus, 0);
        }

       //---------------------------------------
       public void SetOnlineWebStatus(PhoboWebStatus aStatus, int aProgress)
       {
           // A status not listed leaves the label and logo unchanged.
           switch (aStatus)
           {
               case PhoboWebStatus.Offline:
                   {
                       labelWebStatus.Text = PhoboWizard.Properties.Resources.WebStatusOffline;
                       pictureLogo.Image = PhoboWizard.Properties.Resources.logoOffline;
                       break;
                   }
               case PhoboWebStatus.Online:
                   {
                       labelWebStatus.Text = PhoboWizard.Properties.Resources.WebStatusOnline;
                       pictureLogo.Image = PhoboWizard.Properties.Resources.logoOnline;
                       break;
                   }
               case PhoboWebStatus.Upload:
                   {
                       // Progress comes first: progress 40 gives "40% " followed by the upload
                       // text; the one-argument overload passes 0.
                       labelWebStatus.Text = String.Format("{1}% {0}", PhoboWizard.Properties.Resources.WebStatusUpload, aProgress);
                       pictureLogo.Image = PhoboWizard.Properties.Resources.logoOnline;
                       break;
                   }
           }
       }

        //---------------------------------------
        public bool NextEnableVisible()
        {
            // These checks need both Visible and Enabled, so a visible but disabled Back or Next
            // reports false.
            return btnNext.Visible && btnNext.Enabled;
        }

        //---------------------------------------
        public bool BackEnableVisible()
        {
            return btnBack.Visible && btnBack.Enabled;
        }

        public bool FinishEnableVisible()
        {
            return btnFinish.Visible && btnFinish.Enabled;
        }

        //---------------------------------------
        private void OnClickNext(object sender, EventArgs e)
        {
            // Click handlers forward to the Sheet, which is null until the Sheet property is set.
            this.Sheet.OnClickNext();
        }

        //---------------------------------------
        private void OnClickFinish(object sender, EventArgs e)
        {
            this.Sheet.OnClickFinish();
        }

        
        private void OnClickBack(object sender, EventArgs e)
        {
            this.Sheet.OnClickBack();
        }

        //---------------------------------------
        public RDXButton AddPageButton(System.String aGUID, System.String aLabel, System.String aPrevPositonGUID)
        {
            // Places a new 148x22 button after the control named by aPrevPositonGUID. By default
            // it goes at x=20 with no anchor. After Back or Next it goes 14 px to the right,
            // anchored left; before Finish it goes 14 px to the left, anchored right. After an
            // earlier added control it goes 7 px to the right; an unknown key keeps x=20. For
            // example, Next at X=200 and width 100 gives x=314.
            RDXButton button = new RDXButton();
            base.SuspendLayout();

            try
            {
                button.Font = WizFont.Regular11;
                button.ForeColor = WizColor.White;
                button.Text = aLabel;

                // Определяем стартовую позицию кнопки
                int x = 20;
                AnchorStyles anchor = AnchorStyles.None;
                int buttonWidth = 148;

                button.Size = new Size(buttonWidth, 22);

                if (aPrevPositonGUID == "btnNext")
                {
                    x = this.btnNext.Location.X + this.btnNext.Width + 14;
                    anchor = AnchorStyles.Left;
                }
                else if (aPrevPositonGUID == "btnBack")
                {
                    x = this.btnBack.Location.X + this.btnBack.Width + 14;
                    anchor = AnchorStyles.Left;
                }
                else if (aPrevPositonGUID == "btnFinish")
                {
                    x = this.btnFinish.Location.X - button.Width - 14;
                    anchor = AnchorStyles.Right;
                }
                else if (aPrevPositonGUID != "")
                {
                    Control control = null;
                    if (this.dictionary.TryGetValue(aPrevPositonGUID, out control))
                    {
                        x = control.Location.X + control.Width + 7;
                        anchor = AnchorStyles.Left;
                    }

                }

                // Centers the button vertically: a bar height of 40 gives y = 20 - 11 = 9.
                button.Location = new Point(x, this.Height / 2 - button.Height / 2);
                button.Anchor = anchor;

                // Starts hidden until ShowPageButton reveals it.
                button.Visible = false;
                this.Controls.Add(button);
                // A duplicate GUID throws here, after the button is already in Controls.
                this.dictionary.Add(aGUID, button);
            }
            finally
            {
                base.ResumeLayout();
            }

            return button;
        }

        //---------------------------------------
        public RDXButton AddPageButton(System.String aGUID, System.String aLabel, WizSheetButtonsPos aPrevPositon)
        {
            // An unlisted position returns null, and nothing is added. Right places the button
            // after Next.
            switch (aPrevPositon)
            {
                case WizSheetButtonsPos.BtnNone: return AddPageButton(aGUID, aLabel, "");
                case WizSheetButtonsPos.BtnBack: return AddPageButton(aGUID, aLabel, "btnBack");
                case WizSheetButtonsPos.BtnNext: return AddPageButton(aGUID, aLabel, "btnNext");
                case WizSheetButtonsPos.BtnFinish: return AddPageButton(aGUID, aLabel, "btnFinish");
                case WizSheetButtonsPos.Right: return AddPageButton(aGUID, aLabel, "btnNext");
                case WizSheetButtonsPos.Center:
                case WizSheetButtonsPos.Top:
                    {
                        // Center puts the button in the middle of the bar, Top 14 px left of the
                        // logo, where it stays when the bar resizes.
                        RDXButton button = AddPageButton(aGUID, aLabel, "");
                        // With a bar width of 600, a centered 148 px button gets Left = (600 -
                        // 148) / 2 = 226.
                        bool lCenter = aPrevPositon == WizSheetButtonsPos.Center;
                        button.Left = lCenter ? (this.Width - button.Width) / 2 : this.pictureLogo.Location.X - button.Width - 14;
                        button.Anchor = lCenter ? AnchorStyles.None : AnchorStyles.Right;
                        return button;
                    }
                default: return null;
            }
        }

        //---------------------------------------
        public Panel AddCenterContainer(string aGUID)
        {
            // Creates a hidden panel spanning from 30 px right of Next to 14 px left of the logo,
            // at full bar height. It is anchored on all sides so it stretches with the bar. For
            // example, Next at 200 with width 100 and the logo at 700 give x=330 and width 356.
            Panel panel = new Panel();
            base.SuspendLayout();

            try
            {
                panel.BackColor = WizColor.DarkGray;
                panel.BorderStyle = BorderStyle.None;

                // Определяем размер контейнера
                int x, width;
                x = this.btnNext.Location.X + this.btnNext.Width + 30;
                width = pictureLogo.Location.X - 14 - x;
                panel.Size = new Size(width, this.Height);
                panel.Location = new Point(x, 0);
                panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                panel.Visible = false;
                this.Controls.Add(panel);
                // Registered under the same dictionary as the buttons, so HidePageButtons and
                // ShowPageButton handle it too.
                this.dictionary.Add(aGUID, panel);
            }
            finally
            {
                base.ResumeLayout();
            }

            return panel;
        }

        //---------------------------------------
        public void HidePageButtons()
        {
            // Hides every registered control, including center containers, but not the fixed
            // buttons.
            foreach (KeyValuePair<string, Control> entry in dictionary)
            {
                entry.Value.Hide();
            }
        }

        //---------------------------------------
        public void ShowPageButton(string aGUID, bool aEnable)
        {
            Control control = null;
            // An unknown key is ignored.
            if (this.dictionary.TryGetValue(aGUID, out control))
            {
                control.Show();
                control.Enabled = aEnable;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed controls, loads their layout and texts from the resources, and wires
        /// the Back, Next and Finish clicks to the forwarding handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizSheetButtons));
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.labelWebStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnFinish = new Zendavio.Controls.RDXButton();
            this.btnNext = new Zendavio.Controls.RDXButton();
            this.btnBack = new Zendavio.Controls.RDXButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLogo
            // 
            resources.ApplyResources(this.pictureLogo, "pictureLogo");
            this.pictureLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureLogo.Image = global::PhoboWizard.Properties.Resources.logoOffline;
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.TabStop = false;
            // 
            // labelWebStatus
            // 
            resources.ApplyResources(this.labelWebStatus, "labelWebStatus");
            this.labelWebStatus.Name = "labelWebStatus";
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.ImageDefaulted = null;
            this.btnFinish.ImageDisabled = null;
            this.btnFinish.ImageHot = null;
            this.btnFinish.ImageNormal = null;
            this.btnFinish.ImagePressed = null;
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Click += new System.EventHandler(this.OnClickFinish);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Image = global::PhoboWizard.Properties.Resources.arrowNextNormal;
            this.btnNext.ImageAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.btnNext.ImageDefaulted = global::PhoboWizard.Properties.Resources.arrowNextNormal;
            this.btnNext.ImageDisabled = global::PhoboWizard.Properties.Resources.arrowNextDisabled;
            this.btnNext.ImageHot = global::PhoboWizard.Properties.Resources.arrowNextHover;
            this.btnNext.ImageNormal = global::PhoboWizard.Properties.Resources.arrowNextNormal;
            this.btnNext.ImagePressed = global::PhoboWizard.Properties.Resources.arrowNextPressed;
            this.btnNext.Name = "btnNext";
            this.btnNext.UseStateImages = true;
            this.btnNext.Click += new System.EventHandler(this.OnClickNext);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Image = global::PhoboWizard.Properties.Resources.arrowBackNormal;
            this.btnBack.ImageDefaulted = global::PhoboWizard.Properties.Resources.arrowBackNormal;
            this.btnBack.ImageDisabled = global::PhoboWizard.Properties.Resources.arrowBackDisabled;
            this.btnBack.ImageHot = global::PhoboWizard.Properties.Resources.arrowBackHover;
            this.btnBack.ImageNormal = global::PhoboWizard.Properties.Resources.arrowBackNormal;
            this.btnBack.ImagePressed = global::PhoboWizard.Properties.Resources.arrowBackPressed;
            this.btnBack.Name = "btnBack";
            this.btnBack.UseStateImages = true;
            this.btnBack.Click += new System.EventHandler(this.OnClickBack);
            // 
            // WizSheetButtons
            // 
            this.Controls.Add(this.labelWebStatus);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "WizSheetButtons";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
