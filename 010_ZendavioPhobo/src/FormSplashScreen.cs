/*
 * Borderless dark window with a centred logo and a bottom status line. Constructing it publishes
 * it as Instance, and disposing it withdraws it, so callers must check Instance for null.
 */
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Window shown while the program starts. Program and PhoboSheet reach it through Instance,
    /// which is cleared when it closes. No message loop runs during the start, so setting a message
    /// handles the window's pending messages, which shows and paints it.
    /// </summary>
    public class FormSplashScreen : Form
    {
        private static FormSplashScreen instance;

        private PictureBox pictureLogo;
        private Label labelMessage;

        public static FormSplashScreen Instance
        {
            get { return instance; }
        }

        public FormSplashScreen()
        {
            InitializeComponent();
            // A splash built later overwrites this reference.
            instance = this;
        }

        public string Message
        {
            set
            {
                labelMessage.Text = value;
                Application.DoEvents();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the registered form clears the field, so disposing an older splash leaves a
            // newer one reachable.
            if (instance == this)
            {
                instance = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureLogo = new PictureBox();
            this.labelMessage = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLogo
            // 
            this.pictureLogo.Dock = DockStyle.Fill;
            this.pictureLogo.Image = Resources.HeySmileTransparent;
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureLogo.TabStop = false;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = DockStyle.Bottom;
            this.labelMessage.ForeColor = Color.White;
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new Padding(8, 0, 8, 0);
            this.labelMessage.Size = new Size(400, 32);
            this.labelMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FormSplashScreen
            // 
            this.BackColor = Color.FromArgb(39, 39, 39);
            this.ClientSize = new Size(400, 220);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Application.ProductName;
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
