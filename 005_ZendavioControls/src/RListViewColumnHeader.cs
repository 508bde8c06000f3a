using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Column of an RListView that shows the property PropertyName of each row. With a Renderer,
    /// the first column draws the items itself (see RListView.OnDrawItem).
    /// </summary>
    [DesignerCategory("code")]
    public class RListViewColumnHeader : ColumnHeader
    {
        private string fPropertyName = "";
        private RListViewItemRenderer fRenderer;

        public RListViewColumnHeader()
        {
        }

        /// <summary>
        /// Column generated for a property of the data source.
        /// </summary>
        public RListViewColumnHeader(PropertyDescriptor aProperty)
        {
            fPropertyName = aProperty.Name;
            Text = aProperty.DisplayName;
        }

        [Category("ZendavioOptions")]
        [DefaultValue("")]
        public string PropertyName
        {
            get { return fPropertyName; }
            set { fPropertyName = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RListViewItemRenderer Renderer
        {
            get { return fRenderer; }
            set { fRenderer = value; }
        }

        /// <summary>
        /// The row's PropertyName value as text; empty when the row has no such property or it is
        /// null.
        /// </summary>
        public string GetPropertyText(object aRow)
        {
            PropertyDescriptor lProperty = TypeDescriptor.GetProperties(aRow)[fPropertyName];
            if (lProperty == null)
                return "";
            object lValue = lProperty.GetValue(aRow);
            return lValue == null ? "" : lProperty.Converter.ConvertToString(lValue);
        }
    }
}
