/*
 * Shows a welcome panel of labels, icons and three read-only rich text boxes, kept centred in the
 * control. InitializeComponent builds the panel from designer resources and attaches the Load,
 * Resize and Paint handlers. On Load, the control, the panel and the text boxes take the
 * configured background colour, and the boxes get their RTF text from resources. Every resize
 * re-centres the panel through CenterWelcome, and the paint handler draws a thin rule under the
 * heading label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.Properties;
using Zendavio.Controls;

namespace Zendavio.Phobo.PublicationEditorControls
{
    public class ucWelcomePage : RUserControl
    {
        private IContainer components = null;
        private System.Windows.Forms.Label lblCtrlN;
        private System.Windows.Forms.Label lblNovaKnihaIco;
        private System.Windows.Forms.Label lblZacnete;
        private System.Windows.Forms.Label lblNovaKniha;
        private System.Windows.Forms.Label lblVyberSnimku;
        private System.Windows.Forms.Label lblVyberSnimkuIco;
        private RRichTextBox txtVyberSnimku;
        private RRichTextBox txtObjednavka;
        private System.Windows.Forms.Label lblObjednavka;
        private System.Windows.Forms.Label lblNaplneni;
        private System.Windows.Forms.Label lblObjednavkaIco;
        private System.Windows.Forms.Label lblNaplneniIco;
        private System.Windows.Forms.Label lblVasePrvniKniha;
        public System.Windows.Forms.Panel pnlWelcome;
        protected RRichTextBox txtNaplneni;

        #region == Construction and destruction ==
        public ucWelcomePage()
        {
            InitializeComponent();
        }
        private void ucWelcomePage_Load(object sender, EventArgs e)
        {
            this.BackColor = ApplicationConfig.cBackgroundColor;
            pnlWelcome.BackColor = ApplicationConfig.cBackgroundColor;
            txtVyberSnimku.BackColor = ApplicationConfig.cBackgroundColor;
            txtNaplneni.BackColor = ApplicationConfig.cBackgroundColor;
            txtObjednavka.BackColor = ApplicationConfig.cBackgroundColor;

            // Puts lblCtrlN against the right edge of lblNovaKniha and 2 pixels lower, so it
            // follows that label at whatever width the label ends up with after layout.
            lblCtrlN.Location = new Point(lblNovaKniha.Right, lblNovaKniha.Top + 2);

            // setting the welcome page RichTextBoxes
            txtVyberSnimku.Rtf = Resources.ucWelcomePage_VyberSnimkuRtf;
            txtNaplneni.Rtf = Resources.ucWelcomePage_NaplneniRtf;
            txtObjednavka.Rtf = Resources.ucWelcomePage_ObjednavkaRtf;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Runs after the label paints its text and adds a line in a fixed grey.
        /// </summary>
        private void lblVasePrvniKniha_Paint(object sender, PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(198, 202, 207)))
            {
                // The line is 1 pixel high and spans the full label width, 2 pixels above the
                // bottom edge; a label 20 pixels high gets it at y = 18.
                Rectangle rectLine = new Rectangle(0, lblVasePrvniKniha.Height - 2, lblVasePrvniKniha.Width, 1);
                e.Graphics.FillRectangle(brush,rectLine);
            }
        }

        /// <summary>
        /// Also runs when the size changes before Load, so the panel is centred from the first
        /// layout.
        /// </summary>
        private void ucWelcomePage_Resize(object sender, EventArgs e)
        {
            CenterWelcome();
        }

        /// <summary>
        /// Public, so other code can re-centre the panel, for example after changing its size.
        /// </summary>
        public void CenterWelcome()
        {
            Point location;
            Size size = this.ClientSize;
            // Integer division centres the panel: an 800×600 client area and a 400×300 panel give
            // a location of (200, 150); a client area smaller than the panel gives negative
            // coordinates, so the panel is clipped on both sides.
            location = new Point(size.Width / 2, this.ClientSize.Height / 2);
            location.X -= pnlWelcome.Width / 2;
            location.Y -= pnlWelcome.Height / 2;
            pnlWelcome.Location = location;
        }

        #region Component Designer generated code
        /// <summary>
        /// Must run before Load, because it attaches the handlers that set the colours and the RTF
        /// text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucWelcomePage));
            this.pnlWelcome = new System.Windows.Forms.Panel();
            this.lblVasePrvniKniha = new System.Windows.Forms.Label();
            this.txtObjednavka = new RRichTextBox();
            this.txtNaplneni = new RRichTextBox();
            this.lblObjednavka = new System.Windows.Forms.Label();
            this.txtVyberSnimku = new RRichTextBox();
            this.lblNaplneni = new System.Windows.Forms.Label();
            this.lblObjednavkaIco = new System.Windows.Forms.Label();
            this.lblCtrlN = new System.Windows.Forms.Label();
            this.lblNaplneniIco = new System.Windows.Forms.Label();
            this.lblVyberSnimku = new System.Windows.Forms.Label();
            this.lblVyberSnimkuIco = new System.Windows.Forms.Label();
            this.lblNovaKniha = new System.Windows.Forms.Label();
            this.lblNovaKnihaIco = new System.Windows.Forms.Label();
            this.lblZacnete = new System.Windows.Forms.Label();
            this.pnlWelcome.SuspendLayout();
            this.SuspendLayout();
            this.pnlWelcome.Controls.Add(this.lblVasePrvniKniha);
            this.pnlWelcome.Controls.Add(this.txtObjednavka);
            this.pnlWelcome.Controls.Add(this.txtNaplneni);
            this.pnlWelcome.Controls.Add(this.lblObjednavka);
            this.pnlWelcome.Controls.Add(this.txtVyberSnimku);
            this.pnlWelcome.Controls.Add(this.lblNaplneni);
            this.pnlWelcome.Controls.Add(this.lblObjednavkaIco);
            this.pnlWelcome.Controls.Add(this.lblCtrlN);
            this.pnlWelcome.Controls.Add(this.lblNaplneniIco);
            this.pnlWelcome.Controls.Add(this.lblVyberSnimku);
            this.pnlWelcome.Controls.Add(this.lblVyberSnimkuIco);
            this.pnlWelcome.Controls.Add(this.lblNovaKniha);
            this.pnlWelcome.Controls.Add(this.lblNovaKnihaIco);
            this.pnlWelcome.Controls.Add(this.lblZacnete);
            resources.ApplyResources(this.pnlWelcome, "pnlWelcome");
            this.pnlWelcome.Name = "pnlWelcome";
            resources.ApplyResources(this.lblVasePrvniKniha, "lblVasePrvniKniha");
            this.lblVasePrvniKniha.ForeColor = System.Drawing.Color.FromArgb(143, 146, 150);
            this.lblVasePrvniKniha.Name = "lblVasePrvniKniha";
            this.lblVasePrvniKniha.Paint += new System.Windows.Forms.PaintEventHandler(this.lblVasePrvniKniha_Paint);
            this.txtObjednavka.BackColor = System.Drawing.Color.White;
            this.txtObjednavka.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtObjednavka.DetectUrls = false;
            resources.ApplyResources(this.txtObjednavka, "txtObjednavka");
            this.txtObjednavka.ForeColor = System.Drawing.Color.FromArgb(143, 146, 150);
            this.txtObjednavka.Name = "txtObjednavka";
            this.txtObjednavka.ReadOnly = true;
            this.txtObjednavka.Selectable = false;
            this.txtObjednavka.ShortcutsEnabled = false;
            this.txtNaplneni.BackColor = System.Drawing.Color.White;
            this.txtNaplneni.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNaplneni.DetectUrls = false;
            resources.ApplyResources(this.txtNaplneni, "txtNaplneni");
            this.txtNaplneni.ForeColor = System.Drawing.Color.FromArgb(143, 146, 150);
            this.txtNaplneni.Name = "txtNaplneni";
            this.txtNaplneni.ReadOnly = true;
            this.txtNaplneni.Selectable = false;
            this.txtNaplneni.ShortcutsEnabled = false;
            resources.ApplyResources(this.lblObjednavka, "lblObjednavka");
            this.lblObjednavka.ForeColor = System.Drawing.Color.FromArgb(162, 165, 169);
            this.lblObjednavka.Name = "lblObjednavka";
            this.txtVyberSnimku.BackColor = System.Drawing.Color.White;
            this.txtVyberSnimku.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVyberSnimku.DetectUrls = false;
            resources.ApplyResources(this.txtVyberSnimku, "txtVyberSnimku");
            this.txtVyberSnimku.ForeColor = System.Drawing.Color.FromArgb(143, 146, 150);
            this.txtVyberSnimku.Name = "txtVyberSnimku";
            this.txtVyberSnimku.ReadOnly = true;
            this.txtVyberSnimku.Selectable = false;
            this.txtVyberSnimku.ShortcutsEnabled = false;
            resources.ApplyResources(this.lblNaplneni, "lblNaplneni");
            this.lblNaplneni.ForeColor = System.Drawing.Color.FromArgb(162, 165, 169);
            this.lblNaplneni.Name = "lblNaplneni";
            resources.ApplyResources(this.lblObjednavkaIco, "lblObjednavkaIco");
            this.lblObjednavkaIco.ForeColor = System.Drawing.Color.FromArgb(146, 149, 154);
            this.lblObjednavkaIco.Image = global::Zendavio.Phobo.Properties.Resources.introScreen_order;
            this.lblObjednavkaIco.Name = "lblObjednavkaIco";
            resources.ApplyResources(this.lblCtrlN, "lblCtrlN");
            this.lblCtrlN.ForeColor = System.Drawing.Color.FromArgb(146, 149, 153);
            this.lblCtrlN.Name = "lblCtrlN";
            resources.ApplyResources(this.lblNaplneniIco, "lblNaplneniIco");
            this.lblNaplneniIco.ForeColor = System.Drawing.Color.FromArgb(146, 149, 154);
            this.lblNaplneniIco.Image = global::Zendavio.Phobo.Properties.Resources.introScreen_edit;
            this.lblNaplneniIco.Name = "lblNaplneniIco";
            resources.ApplyResources(this.lblVyberSnimku, "lblVyberSnimku");
            this.lblVyberSnimku.ForeColor = System.Drawing.Color.FromArgb(162, 165, 169);
            this.lblVyberSnimku.Name = "lblVyberSnimku";
            resources.ApplyResources(this.lblVyberSnimkuIco, "lblVyberSnimkuIco");
            this.lblVyberSnimkuIco.ForeColor = System.Drawing.Color.FromArgb(146, 149, 154);
            this.lblVyberSnimkuIco.Image = global::Zendavio.Phobo.Properties.Resources.introScreen_insert;
            this.lblVyberSnimkuIco.Name = "lblVyberSnimkuIco";
            resources.ApplyResources(this.lblNovaKniha, "lblNovaKniha");
            this.lblNovaKniha.ForeColor = System.Drawing.Color.FromArgb(146, 149, 153);
            this.lblNovaKniha.Name = "lblNovaKniha";
            resources.ApplyResources(this.lblNovaKnihaIco, "lblNovaKnihaIco");
            this.lblNovaKnihaIco.ForeColor = System.Drawing.Color.FromArgb(146, 149, 154);
            this.lblNovaKnihaIco.Image = global::Zendavio.Phobo.Properties.Resources.introScreen_new;
            this.lblNovaKnihaIco.Name = "lblNovaKnihaIco";
            resources.ApplyResources(this.lblZacnete, "lblZacnete");
            this.lblZacnete.ForeColor = System.Drawing.Color.FromArgb(146, 149, 153);
            this.lblZacnete.Name = "lblZacnete";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlWelcome);
            this.DoubleBuffered = true;
            this.Name = "ucWelcomePage";
            this.Load += new System.EventHandler(this.ucWelcomePage_Load);
            this.Resize += new System.EventHandler(this.ucWelcomePage_Resize);
            this.pnlWelcome.ResumeLayout(false);
            this.pnlWelcome.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
