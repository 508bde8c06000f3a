using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.NewPublicationWizardControls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Wizard that changes the product of a publication: its cover type, then its size. The book
    /// keeps its page count and design, so the size page accepts only a product with a variant of
    /// that page count and the design, and sets the publication's product and variant.
    /// </summary>
    public partial class frmPublicationProduct : frmCommonWizard
    {
        public frmPublicationProduct()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when the dialog ends with OK; the publication then holds the new product
        /// and variant, which the caller applies to the book's pages. Any other result or an
        /// exception rolls the edit back, and the exception is rethrown.
        /// </summary>
        public static bool ChangeProductWizard(Publication aPublication)
        {
            bool Result = false;
            NewPublicationInfo lInfo = new NewPublicationInfo(aPublication);
            lInfo.CoverType = aPublication.Product.CoverType;
            lInfo.OrigPageCount = ucSelectProductSize.GetPageCount(aPublication);
            aPublication.BeginEdit();
            try
            {
                if (ShowDialog(typeof(frmPublicationProduct), new List<Type> { typeof(ucSelectCoverType), typeof(ucSelectProductSize) }, lInfo) == DialogResult.OK)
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
