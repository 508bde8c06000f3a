/*
 * A wizard-based form for renaming a publication whose overrides return false for previous and
 * next visibility.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Zendavio.Phobo
{
    public class frmPublicationRename : frmCommonWizard
    {
        private IContainer components;

        public frmPublicationRename()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both overrides return false whatever aCurrType is, so no page type gets a true answer
        /// for previous or next.
        /// </summary>
        protected override bool OnVisiblePrev(Type aCurrType) { return false; }
        protected override bool OnVisibleNext(Type aCurrType) { return false; }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPublicationRename));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "frmPublicationRename";
            this.ResumeLayout(false);
        }
    }
}
