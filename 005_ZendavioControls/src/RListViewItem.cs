using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// List view item bound to one row of an RListView's data source; renderers draw it from Data.
    /// </summary>
    [DesignerCategory("code")]
    public class RListViewItem : ListViewItem
    {
        private object fData;

        public RListViewItem(object aData)
        {
            fData = aData;
        }

        public object Data
        {
            get { return fData; }
        }

        /// <summary>
        /// Text of one bound column after the first.
        /// </summary>
        public class RListViewSubItem : ListViewItem.ListViewSubItem
        {
            public RListViewSubItem(string aText)
            {
                Text = aText;
            }
        }
    }
}
