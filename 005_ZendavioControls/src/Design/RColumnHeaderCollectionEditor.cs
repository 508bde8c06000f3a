using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Zendavio.Controls.Design
{
    // RColumnHeaderCollectionEditor
    // -------------------
    // This is the dialog for adding columns to a RListView
    // object.
    public class RColumnHeaderCollectionEditor : CollectionEditor
    {
        // This is the class constructor, it calls the base
        // class constructor.
        public RColumnHeaderCollectionEditor() : base(typeof(IList))
        {
        }


        // When overriden in a derived class, creates a new instance
        // of the data type of this editor.
        protected override object CreateInstance(System.Type ItemType)
        {
            // Each column added in the designer is created as an RListViewColumnHeader, because
            // RListView casts every column to that type.
            return new RListViewColumnHeader();
        }
    }
}
