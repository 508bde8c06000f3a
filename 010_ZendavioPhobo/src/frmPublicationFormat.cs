/*
 * Lets the user change a publication's format through a one-page wizard that shows the product
 * size page and passes the publication to it as context. The publication is put into edit mode
 * first, so its changes are committed only when the wizard ends with OK and are rolled back
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo
{
	public class frmPublicationFormat : frmCommonWizard
	{
		public frmPublicationFormat()
		{
			InitializeComponent();
		}

		static public bool ChangeFormatWizard(Publication aPublication)
		{
			bool Result = false;
			aPublication.BeginEdit();
			try
			{
				if (frmCommonWizard.ShowDialog(typeof(frmPublicationFormat), new List<Type> { 
							typeof(NewPublicationWizardControls.ucSelectProductSize), 
						}, aPublication) == DialogResult.OK)
				{
					aPublication.EndEdit();
					Result = true;
				}
				else
					aPublication.CancelEdit();
			}
			catch
			{
				// An exception from the dialog also rolls the edits back before it is rethrown.
				aPublication.CancelEdit();
			throw;
		}
			return Result;
		}

		#region EVENTY FORMA

		private void frmPublicationFormat_Load(object sender, EventArgs e)
		{
			// Restores the position saved under "window_location" when the form last closed, with
			// the current location as the default.
			this.Location = ApplicationConfig.GetFormConfig(this, "window_location", this.Location);
		}

		private void frmPublicationFormat_FormClosed(object sender, FormClosedEventArgs e)
		{
			ApplicationConfig.SetFormConfig(this, "window_location", this.Location);
			ApplicationConfig.LocalUpdate();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPublicationFormat));
			this.SuspendLayout();
			// 
			// frmPublicationFormat
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmPublicationFormat";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPublicationFormat_FormClosed);
			this.Load += new System.EventHandler(this.frmPublicationFormat_Load);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		#endregion
	}
}
