/*
 * Draws one list-view row as a product tile. It fills the item bounds with the highlight or window
 * brush depending on selection. Inside a 4-pixel inset it draws the product picture, if there is
 * one, as a square at the left and the product name to its right. It adds the focus rectangle when
 * the item is focused.
 */
using System;
using Zendavio.Phobo.BusLa;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Controls;

namespace Zendavio.Phobo
{
    public class RendererProductTile : RListViewItemRenderer
    {
        public RendererProductTile() : base()
        {
        }

        public override bool Render(EventArgs e, object aRowData)
        {
            DrawListViewItemEventArgs dlvie = (DrawListViewItemEventArgs)e;
            Graphics g = dlvie.Graphics;
            Rectangle R = dlvie.Bounds;
            Rectangle r = R;
            r.Inflate(-4, -4);
            RListView lw = (RListView)dlvie.Item.ListView;
            RListViewItem i = (RListViewItem)dlvie.Item;
            bool selected = i.Selected;
            bool focused = i.Focused;
            Product p = (Product)aRowData;
            // draw item rectangle area
            if (selected)
            {
                // highlight item
                g.FillRectangle(SystemBrushes.Highlight, R);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, R);
            }
            // draw icon
            Rectangle rectIcon = r;
            // Zero width means the name starts right at the inset edge (plus 4) when the product
            // has no picture.
            rectIcon.Width = 0;
            if (p.Picture != null)
            {
                // The icon is a square as tall as the inset area: with bounds 40 pixels high, the
                // inset is 32, so the icon is 32x32 and the text starts at r.X + 36.
                rectIcon.Width = rectIcon.Height;
                g.DrawImage(p.Picture, rectIcon);
            }
            // draw text
            Rectangle rectText = new Rectangle(r.X + rectIcon.Width + 4, r.Y,
                r.Width - rectIcon.Width, r.Height);
            g.DrawString(p.Name, i.Font, new SolidBrush(i.ForeColor),
                rectText);
            // draw focus rectangle
            if (focused)
            {
                dlvie.DrawFocusRectangle();
            }
            return true;
        }
    }
}
