using System.Drawing;

namespace Zendavio.Phobo.Wizard
{
    /// <summary>
    /// Base of the wizard's data items: a database ID, a name and a picture, read by the grids
    /// and item lists through the field names "ID", "Name" and "Picture".
    /// </summary>
    public class WizDataCommonObject
    {
        private int id;
        private string name;
        private Image picture;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Image Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        /// <summary>
        /// True once a picture has been loaded.
        /// </summary>
        public bool IsValidPicture()
        {
            return picture != null;
        }
    }
}
