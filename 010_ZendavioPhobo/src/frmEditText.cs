/*
 * Edits one text in a multiline box and offers a list of stored texts for a publication ID to
 * choose from. ReadUnplacedTexts loads fUnplacedTexts and fills the owner-drawn list box with
 * placeholder index strings; drawing and measuring fetch the real text from fUnplacedTexts by
 * index, so both must keep the same count and order, which the delete handlers preserve. Selecting
 * an item copies its text into the edit box, except during a non-left mouse press. Window
 * location, size and top panel height are read on load and written on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo
{
    public partial class frmEditText : frmCommon
    {

        /// <summary>
        /// Shifts drawn text down and, with cBottomBorder, pads each measured item height.
        /// </summary>
        int cTopBorder = 1;
        int cBottomBorder;

        private UnplacedTextsList fUnplacedTexts;
        /// <summary>
        /// Set during a non-left mouse press so the resulting selection change leaves the edited
        /// text alone.
        /// </summary>
        private bool fUpdateTextDisabled = false;
        public frmEditText()
        {
            InitializeComponent();

            this.fUnplacedTexts = new UnplacedTextsList();
            this.pumList.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);
            
        }

        public string MemoText
        {
            get
            {
                return this.txtText.Text;
            }
            set
            {
                txtText.Text = value;
            }
        }

        /// <summary>
        /// Each list item is only its index as a string; the real text is drawn from fUnplacedTexts
        /// at that index.
        /// </summary>
        public void ReadUnplacedTexts(int aPubID)
        {
            this.fUnplacedTexts.Load(aPubID);

            this.lstUnplacedTexts.Items.Clear();

            for(int i=0; i<fUnplacedTexts.Count; i++)
            this.lstUnplacedTexts.Items.Add(i.ToString());

        }

        /// <summary>
        /// Only the stored list changes; the list box shows the new text after ReadUnplacedTexts
        /// runs again.
        /// </summary>
        public void InsertText(string aText, int aPubID)
        {

            this.fUnplacedTexts.InsertText(aText, aPubID);

        }

        private void lstUnplacedTexts_DrawItem(object sender, DrawItemEventArgs e)
        {
            int i = e.Index;
            if (i < 0 || i >= this.fUnplacedTexts.Count) return;
            
            string b = this.fUnplacedTexts[i].UtxText;
            // Line breaks become spaces so a multiline text fits the single-line drawing, cut with
            // an ellipsis.
            b = b.Replace(Environment.NewLine," ");

            // The focused item gets highlight background and white text; others get window
            // background and grey text.
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            }

            Rectangle r = e.Bounds;
            r.Y += cTopBorder;
            Color cNormal = Color.FromArgb(133, 133, 133);
            Color c = ((e.State & DrawItemState.Focus) == DrawItemState.Focus) ? Color.White : cNormal;
            TextRenderer.DrawText(e.Graphics, b, SystemFonts.DialogFont, r, c, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);

        }

        private void lstUnplacedTexts_MeasureItem(object sender, MeasureItemEventArgs e)
        {

            // This default stays for indexes outside the stored list.
            e.ItemHeight = 16;

            int i = e.Index;
            if (i<0 || i>=this.fUnplacedTexts.Count) return;
            
            
            // Height of one line in the dialog font, truncated to int: a measured 13.6 gives 13 +
            // 1 + 1 + cBottomBorder.
            SizeF s = e.Graphics.MeasureString("A", SystemFonts.DialogFont, lstUnplacedTexts.ClientSize.Width);
            e.ItemHeight = (int)s.Height + 1 + this.cTopBorder + this.cBottomBorder;

        }

        private void txtText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter alone accepts the dialog; Alt+Enter replaces the selection with a line break
            // and places the caret after it.
            if (e.KeyCode == Keys.Return)
            {
                if (!e.Alt)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    int i = txtText.SelectionStart;
                    // With "abc", caret at 1 and one character selected, "b" is removed and "\r\n"
                    // inserted, giving "a\r\nc" with the caret at 3.
                    string muchow = this.MemoText.Remove(i, this.txtText.SelectionLength);
                    this.MemoText = muchow.Insert(i, Environment.NewLine);
                    this.txtText.SelectionStart = i + Environment.NewLine.Length;
                }
            }
        }


        private void pumList_Opening(object sender, CancelEventArgs e)
        {
            // Both items are disabled when there is nothing to delete.
            this.mniDelete.Enabled = (this.fUnplacedTexts.Count > 0);
            this.mniDeleteAll.Enabled = (this.fUnplacedTexts.Count > 0);
        }

        private void mniDelete_Click(object sender, EventArgs e)
        {
            int i = lstUnplacedTexts.SelectedIndex;

            if(i >= 0 && i < this.fUnplacedTexts.Count)
            {

                // Checked before deleting, since the entry is gone afterwards; the edit box is
                // cleared only if it shows the deleted text.
                bool isDisplaying = (this.fUnplacedTexts[i].UtxText == this.MemoText);

                // Removing the same index from both lists keeps the index mapping used by drawing.
                this.fUnplacedTexts.DeleteText(i);
                this.lstUnplacedTexts.Items.RemoveAt(i);

                if (isDisplaying)
                    this.MemoText = "";
            }
        }

        private void mniDeleteAll_Click(object sender, EventArgs e)
        {
            // Deleting index 0 until empty sends every entry through DeleteText.
            while (this.fUnplacedTexts.Count > 0)
            {
                this.fUnplacedTexts.DeleteText(0);
            }
            this.lstUnplacedTexts.Items.Clear();
        }

        private void lstUnplacedTexts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int i = lstUnplacedTexts.SelectedIndex;

            // A double click accepts only when the edit box still holds the selected item's text
            // unchanged.
            if (i >= 0 && i < this.fUnplacedTexts.Count)
                if (this.MemoText == this.fUnplacedTexts[i].UtxText)
                    this.DialogResult = DialogResult.OK;
        }

        private void lstUnplacedTexts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.fUpdateTextDisabled)
            {
                int i = lstUnplacedTexts.SelectedIndex;

                if (i >= 0 && i < this.fUnplacedTexts.Count)
                    this.MemoText = this.fUnplacedTexts[i].UtxText;
            }
        }

        private void lstUnplacedTexts_MouseDown(object sender, MouseEventArgs e)
        {

            // Focus is taken first so a right click also moves focus to the list.
            lstUnplacedTexts.Focus();

            int i = lstUnplacedTexts.IndexFromPoint(e.Location);
            if (i == -1) return;

            if (i >= 0 && i < this.lstUnplacedTexts.Items.Count)
            {
                try
                {
                    // A non-left press selects the item without replacing the edit text; finally
                    // restores the flag even if the selection change throws.
                    this.fUpdateTextDisabled = (e.Button != MouseButtons.Left);
                    this.lstUnplacedTexts.SelectedIndex = i;
                }
                finally
                {
                    this.fUpdateTextDisabled = false;
                }
            }
        }

        private void frmEditText_Load(object sender, EventArgs e)
        {
            // Stored values fall back to the current ones; the size is stored as a Point.
            this.Location = ApplicationConfig.GetFormConfig(this, "window_location", this.Location);
            this.Size = (Size)ApplicationConfig.GetFormConfig(this, "window_size", (Point)this.Size);
            this.pnlTop.Height = ApplicationConfig.GetFormConfig(splTop, "value", this.pnlTop.Height);
        }

        private void frmEditText_FormClosed(object sender, FormClosedEventArgs e)
        {
            ApplicationConfig.SetFormConfig(this, "window_location", this.Location);
            ApplicationConfig.SetFormConfig(this, "window_size", (Point)this.Size);
            // The splitter position is kept as the top panel height under the splitter's key, and
            // LocalUpdate is called after all three values are set.
            ApplicationConfig.SetFormConfig(this.splTop, "value", this.pnlTop.Height);
            ApplicationConfig.LocalUpdate();
        }

    }
}
