/*
 * A wizard page that edits the name of one Publication. SetPageData copies the publication's Name
 * into the text box, GetPageData writes the text back into it, and ValidatePage refuses an empty
 * name by showing a message and putting the cursor back in the box.
 */
using System;
using System.Windows.Forms;

using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
    public partial class ucPublicationNameEditor : ucWizardPage
    {

        private Publication publication;

        #region Constructors

        public ucPublicationNameEditor()
        {
            InitializeComponent();
        }

        public ucPublicationNameEditor(Publication aPublication, frmCommonWizard aWizardForm)
            : this()
        {
            publication = aPublication;
            this.WizardForm = aWizardForm;
        }

        /// <summary>
        /// Only the Publication is taken from aNewPublicationInfo; nothing else in it is used by
        /// this page.
        /// </summary>
        public ucPublicationNameEditor(NewPublicationInfo aNewPublicationInfo, frmCommonWizard aWizardForm)
            : this()
        {
            publication = aNewPublicationInfo.Publication;
            this.WizardForm = aWizardForm;
        }

        #endregion // Constructors

        #region Methods

        public override void SetPageData()
        {
            base.SetPageData();
            edtPublicationName.Text = publication.Name;
        }

        public override void GetPageData()
        {
            base.GetPageData();
            publication.Name = edtPublicationName.Text;
        }


        public override Boolean ValidatePage()
        {
            // A name made only of spaces passes this check. For null or empty text the method
            // returns false after showing the message and refocusing the box.
            if (string.IsNullOrEmpty(edtPublicationName.Text))
            {
                MessageBox.Show(Zendavio.Controls.WinFormsUtils.MainForm, Resources.msgMustNamePublication, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                edtPublicationName.Focus();
                return false;
            }

            return true;
        }

        #endregion // Methods

    }
}
