/*
 * Extends a DevExpress SimpleButton so it can show a different image for each visual state. The
 * five image properties and UseStateImages only store values. When UseStateImages is on, WndProc
 * calls GetStateImage before each message with id 0x0F, writes the chosen image into Image, and
 * then passes the message to the base. AutoSize sets the width from the text and whatever Image
 * currently holds.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    public class RDXButton : SimpleButton
    {
        private Image fImageNormal;
        private Image fImageHot;
        private Image fImagePressed;
        private Image fImageDisabled;
        private Image fImageDefaulted;
        private bool fUseStateImages;

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public Image ImageNormal
        {
            get { return fImageNormal; }
            set { fImageNormal = value; }
        }

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public Image ImageHot
        {
            get { return fImageHot; }
            set { fImageHot = value; }
        }

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public Image ImagePressed
        {
            get { return fImagePressed; }
            set { fImagePressed = value; }
        }

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public Image ImageDisabled
        {
            get { return fImageDisabled; }
            set { fImageDisabled = value; }
        }

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public Image ImageDefaulted
        {
            get { return fImageDefaulted; }
            set { fImageDefaulted = value; }
        }

        [Category("ZendavioOptions")]
        [DefaultValue(false)]
        public bool UseStateImages
        {
            get { return fUseStateImages; }
            set { fUseStateImages = value; }
        }

        /// <summary>
        /// The checks run in order and the first match wins: design mode, disabled, State bit 2
        /// (pressed), State bit 1 (hot), default button, then normal. A State value of 3 therefore
        /// yields ImagePressed. The chosen property is returned as is, so an unassigned one gives
        /// null with no fallback to ImageNormal.
        /// </summary>
        internal Image GetStateImage()
        {
            Image result = null;

            if (this.DesignMode == true)
            {
                result = ImageNormal;
            }
            else if (this.Enabled == false)
            {
                result = ImageDisabled;
            }
            else if (((int) base.ViewInfo.State & 2) == 2)
            {
                result = ImagePressed;
            }
            else if (((int) base.ViewInfo.State & 1) == 1)
            {
                result = ImageHot;
            }
            else if (this.IsDefault == true)
            {
                result = ImageDefaulted;
            }
            else
            {
                result = ImageNormal;
            }

            return result;
        }

        protected override void WndProc(ref Message m)
        {
            // Image is replaced before base.WndProc runs, so the base handles this message with
            // the current state's image.
            if ((m.Msg == 0x0F) && (UseStateImages == true))
            {
                this.Image = GetStateImage();
            }

            base.WndProc(ref m);
        }

        public void AutoSize()
        {
            // Only the width changes, with no padding added. When UseStateImages is on, the image
            // measured is the one set at the last 0x0F message.
            System.Drawing.Size measure = TextRenderer.MeasureText(this.Text, this.Font);

            if (this.Image != null)
            {
                this.Width = measure.Width + this.Image.Width;
            }
            else
            {
                this.Width = measure.Width;
            }
        }
    }
}
