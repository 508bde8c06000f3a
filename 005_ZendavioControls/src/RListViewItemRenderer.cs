using System;

namespace Zendavio.Controls
{
    /// <summary>
    /// Draws the items of an RListView in place of the native drawing.
    /// </summary>
    public abstract class RListViewItemRenderer
    {
        /// <summary>
        /// e is the DrawListViewItemEventArgs of the item and aRowData its RListViewItem.Data.
        /// Returns true when the item has been drawn, false to leave it to the native drawing.
        /// </summary>
        public abstract bool Render(EventArgs e, object aRowData);
    }
}
