/*
 * Runs the new-publication wizard as a modal dialog and returns what it collected. A fresh
 * Publication is wrapped in a NewPublicationInfo and handed to the base wizard's ShowDialog
 * together with five page types. Only an OK result gives the publication an ID and returns the
 * info; any other result returns null.
 */
using System;
using Zendavio.Phobo.BusLa;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Zendavio.Phobo.NewPublicationWizardControls;

namespace Zendavio.Phobo
{
    public class frmNewPublication : frmCommonWizard
    {
        private IContainer components;

        public frmNewPublication()
        {
            InitializeComponent();
        }

        public static NewPublicationInfo NewPublicationWizard()
        {
            Publication publication = new Publication();
            NewPublicationInfo npi = new NewPublicationInfo(publication);

            // Page types go to the base wizard in this order (name, cover type, product size,
            // design, pictures), together with npi.
            DialogResult dr = frmNewPublication.ShowDialog(typeof(frmNewPublication), new List<Type>
                                                               {
                                                                   typeof(ucPublicationNameEditor),
                                                                   typeof(ucSelectCoverType),
                                                                   typeof(ucSelectProductSize),
                                                                   typeof(ucSelectDesign),
                                                                   typeof(ucSelectPictures)
                                                               }, npi);
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // The ID is requested only after OK, so cancelled wizards never call GetNewID.
                npi.Publication.GetNewID(true);
                return npi;
            }

            // Callers must check for null, which covers Cancel and every other non-OK result.
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmNewPublication));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "frmNewPublication";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.ResumeLayout(false);
        }
    }
}
