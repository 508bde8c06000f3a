/*
 * A self-painted tile for one WizDataCommonObject. OnPaint derives a square picture area from the
 * tile size, font and selection width. When selected, it fills under the picture or frames over
 * it, then writes the name below. SelectItem and UnselectItem store the selection state and colour
 * and repaint. Clicks are passed on as ItemClicked and ItemDoubleClicked, with the tile as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Zendavio.Phobo.Wizard
{
    /// <summary>
    /// One entry of a WizItemList: the picture of its Data placed by DockStyle, with the name
    /// under it. Selection paints the whole item or only the picture, as a background or as a
    /// frame of the selection width, per SelectionStyle.
    /// </summary>
    public class WizItem : XtraUserControl, IWizSelectionItem
    {
        private WizDataCommonObject data;
        private WizItemPicHorizAlign dockStyle;
        private WizItemSelectionStyle selectionStyle;
        /// <summary>
        /// Also the gap between the tile edge and the picture. SetSelectionWidth does not repaint,
        /// so a new width shows on the next paint.
        /// </summary>
        private int selectionWidth = 2;
        private bool selected;
        private Color selectionColor;

        public WizItem(WizDataCommonObject aData)
        {
            data = aData;
            // Double buffering keeps the full repaint on each selection change from flickering.
            DoubleBuffered = true;
            BackColor = WizColor.LightGray;
            ForeColor = WizColor.White;
            Font = WizFont.Regular11;
            Size = new Size(120, 140);
        }

        public event EventHandler ItemClicked;
        public event EventHandler ItemDoubleClicked;

        public WizDataCommonObject Data
        {
            get { return data; }
        }

        public WizItemPicHorizAlign DockStyle
        {
            get { return dockStyle; }
            set { dockStyle = value; Invalidate(); }
        }

        public WizItemSelectionStyle SelectionStyle
        {
            get { return selectionStyle; }
            set { selectionStyle = value; Invalidate(); }
        }

        public void SetSelectionWidth(int aWidth)
        {
            selectionWidth = aWidth;
        }

        public void SelectItem(PageColor aPageColor)
        {
            SelectItem(aPageColor.GetColor());
        }

        public void SelectItem(Color aColor)
        {
            // The selection state and colour take effect only through the repaint that Invalidate
            // queues.
            selected = true;
            selectionColor = aColor;
            Invalidate();
        }

        public void UnselectItem()
        {
            selected = false;
            Invalidate();
        }

        /// <summary>
        /// The picture's place: as wide as the item less the name line, square, set left, right
        /// or centred by DockStyle.
        /// </summary>
        private Rectangle PictureBounds()
        {
            // Example with the 120x140 default, a font height of 17 and width 2: Math.Min(120, 140
            // - 17 - 4 = 119) is 119, minus 4 gives a 115-pixel square.
            int lSize = Math.Min(Width, Height - Font.Height - 4) - 2 * selectionWidth;
            // With the numbers above, Left gives x = 2, Right gives 120 - 115 - 2 = 3, and the
            // centred case gives (120 - 115) / 2 = 2.
            int lX = dockStyle == WizItemPicHorizAlign.Left ? selectionWidth
                : dockStyle == WizItemPicHorizAlign.Right ? Width - lSize - selectionWidth
                : (Width - lSize) / 2;
            return new Rectangle(lX, selectionWidth, lSize, lSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle lPicture = PictureBounds();
            bool lWhole = selectionStyle == WizItemSelectionStyle.AllBackground || selectionStyle == WizItemSelectionStyle.AllThinFrame;
            // The All* styles cover the whole tile. The Picture* styles grow the picture rectangle
            // by the selection width, so the 115 square at (2,2) becomes 119 at (0,0).
            Rectangle lSelection = lWhole ? ClientRectangle : Rectangle.Inflate(lPicture, selectionWidth, selectionWidth);
            // The background is filled before the picture is drawn, so the picture sits on top of
            // the fill.
            if (selected && (selectionStyle == WizItemSelectionStyle.AllBackground || selectionStyle == WizItemSelectionStyle.PictureBackground))
            {
                using (SolidBrush lBrush = new SolidBrush(selectionColor))
                    e.Graphics.FillRectangle(lBrush, lSelection);
            }
            if (data != null && data.Picture != null)
                e.Graphics.DrawImage(data.Picture, lPicture);
            // The frame is drawn after the picture so it stays visible over the picture's edges.
            if (selected && (selectionStyle == WizItemSelectionStyle.AllThinFrame || selectionStyle == WizItemSelectionStyle.PictureThinFrame))
            {
                using (Pen lPen = new Pen(selectionColor, selectionWidth))
                {
                    // Inset keeps the pen inside the rectangle, so a 2-pixel frame covers the
                    // margin around the picture rather than running past the tile's edge.
                    lPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                    e.Graphics.DrawRectangle(lPen, lSelection);
                }
            }
            if (data != null)
            {
                // The name band starts 2 pixels under the picture and runs to the bottom.
                // EndEllipsis cuts long names with an ellipsis, and the text is drawn even when
                // there is no picture.
                Rectangle lText = new Rectangle(0, lPicture.Bottom + 2, Width, Height - lPicture.Bottom - 2);
                TextRenderer.DrawText(e.Graphics, data.Name, Font, lText, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Raised after base.OnClick, so ordinary Click handlers run before ItemClicked.
            if (ItemClicked != null)
                ItemClicked(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (ItemDoubleClicked != null)
                ItemDoubleClicked(this, e);
        }
    }
}
