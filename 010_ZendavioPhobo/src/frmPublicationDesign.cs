using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.NewPublicationWizardControls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Wizard that changes the design of a publication: one page, ucSelectDesign, which sets the
    /// publication's theme and downloads its designs when needed.
    /// </summary>
    public partial class frmPublicationDesign : frmCommonWizard
    {
        public frmPublicationDesign()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when the dialog ends with OK; the publication then holds the new theme,
        /// which the caller applies to the book's pages. Any other result or an exception rolls
        /// the edit back, and the exception is rethrown.
        /// </summary>
        public static bool ChangeDesignWizard(Publication aPublication)
        {
            bool Result = false;
            aPublication.BeginEdit();
            try
            {
                if (ShowDialog(typeof(frmPublicationDesign), new List<Type> { typeof(ucSelectDesign) }, aPublication) == DialogResult.OK)
                {
                    aPublication.EndEdit();
                    Result = true;
                }
                else
                    aPublication.CancelEdit();
            }
            catch
            {
                aPublication.CancelEdit();
                throw;
            }
            return Result;
        }
    }
}
