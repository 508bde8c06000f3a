/*
 * Holds the data collected for a new publication: the publication given to the constructor, which
 * can't be replaced later, a picture-file list that starts empty, a cover type and an original
 * page count that stays null until set.
 */
using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;
using Zendavio.Controls;
using Zendavio.Common;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
    public class NewPublicationInfo
    {
        private Publication publication;
		public ArrayList PictureFiles;
		public enCoverType CoverType;
        public int? OrigPageCount = null;

        public Publication Publication
        {
            get { return publication; }
        }

        public NewPublicationInfo(Publication aPublication)
        {
            publication = aPublication;
            PictureFiles = new ArrayList();
        }

    }

}
