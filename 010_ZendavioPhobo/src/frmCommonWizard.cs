/*
 * Runs a modal wizard that shows one page control at a time in pnlContent and steps through the
 * page types in Pages. Each page is built by reflection from its type and receives Context (when
 * not null) and the wizard itself. On every switch the outgoing page writes its data back with
 * GetPageData and is then disposed. Subclasses steer the flow through the virtual On* hooks, which
 * pick the next or previous page and set which buttons are visible, enabled or labelled. Moving
 * forward and finishing need the current page to pass ValidatePage, but moving back does not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.Properties;
using Zendavio.Common.BusLa;

namespace Zendavio.Phobo
{
	public class frmCommonWizard : frmCommon
	{
		private ucWizardPage fContentPage;
		public System.Collections.Generic.List<Type> Pages;
		public object Context;

		/// <summary>
		/// Creates the wizard subclass through its parameterless constructor, gives it the page
		/// list and context, and shows it modally over the main form; the using block disposes the
		/// form once the dialog returns.
		/// </summary>
		static internal DialogResult ShowDialog(Type aWizardType, List<Type> aPages, object aContext)
		{
			using (frmCommonWizard dlg = (frmCommonWizard)Activator.CreateInstance(aWizardType))
			{
				dlg.Pages = aPages;
				dlg.Context = aContext;
				return dlg.ShowDialog(Zendavio.Controls.WinFormsUtils.MainForm);
		}
		}

		public frmCommonWizard()
		{
			InitializeComponent();
			this.BackColor = ApplicationConfig.cWizardBackgroundColor;
			this.pnlBottomRight.BackColor = this.BackColor;
			this.pnlButtons.BackColor = this.BackColor;
		}

		/// <summary>
		/// Pages must be set before the form loads; with a null or empty list no page is created,
		/// and the members that read the current page's type need one to exist.
		/// </summary>
		private void frmCommonWizard_Load(object sender, EventArgs e)
		{
			if ((this.Pages != null) && (this.Pages.Count > 0))
				ShowPage(this.Pages[0]);
		}

		protected virtual bool OnVisiblePrev(Type aCurrType)
		{
			return true;
		}

		protected virtual bool OnCanPrev(Type aCurrType)
		{
			return this.Pages.IndexOf(aCurrType) != 0;
		}

		protected virtual bool OnVisibleNext(Type aCurrType)
		{
			return true;
		}

		protected virtual bool OnCanNext(Type aCurrType)
		{
			// With three pages the last one has index 2: 2 < 2 is false, so Next is disabled,
			// while 2 == 2 in OnCanFinished enables Finish.
			return this.Pages.IndexOf(aCurrType) < (this.Pages.Count - 1);
		}

		protected virtual bool OnCanFinished(Type aCurrType)
		{
			return (this.Pages.IndexOf(aCurrType) == (this.Pages.Count - 1));
		}

		protected virtual bool OnCanCancel(Type aCurrType)
		{
			return true;
		}

		protected virtual string OnFinishedText(Type aCurrType)
		{
			return Resources.frmCommonWizard_Finish;
		}

		protected virtual string OnCancelText(Type aCurrType)
		{
			return Resources.frmCommonWizard_Cancel;
		}

		/// <summary>
		/// Recomputes every button from the hooks for the current page type; Enter triggers Finish
		/// when it is enabled and Next otherwise.
		/// </summary>
		protected virtual void UpdateButtons()
		{
			this.btnBack.Visible = this.OnVisiblePrev(this.fContentPage.GetType());
				this.btnBack.Enabled = this.btnBack.Visible && this.OnCanPrev(this.fContentPage.GetType());
			this.btnNext.Visible = this.OnVisibleNext(this.fContentPage.GetType());
				this.btnNext.Enabled = this.btnNext.Visible && this.OnCanNext(this.fContentPage.GetType());
			this.btnOK.Enabled = this.OnCanFinished(this.fContentPage.GetType());
				this.btnOK.Text = this.OnFinishedText(this.fContentPage.GetType());
				if (this.btnOK.Enabled)
					this.AcceptButton = this.btnOK;
				else
					this.AcceptButton = this.btnNext;
			this.btnCancel.Enabled = this.OnCanCancel(this.fContentPage.GetType());
				this.btnCancel.Text = this.OnCancelText(this.fContentPage.GetType());
		}

		/// <summary>
		/// The old page saves its data and is disposed; the new one is created, filled with
		/// SetPageData and focused; then the wizard refreshes the buttons, followed by the page.
		/// </summary>
		protected void ShowPage(Type aControlType)
		{
			Curtain.Show(pnlContent);
			try
			{
				if (this.fContentPage != null)
				{
					this.fContentPage.GetPageData();
					this.pnlContent.Controls.Remove(this.fContentPage);
					this.fContentPage.Dispose();
				}
				// The page type needs a constructor that takes (wizard) when there is no context
				// and (context, wizard) when there is one.
				if (this.Context == null)
					this.fContentPage = (ucWizardPage)Activator.CreateInstance(aControlType, new object[] { this });
				else
					this.fContentPage = (ucWizardPage)Activator.CreateInstance(aControlType, new object[] { this.Context, this });
				this.fContentPage.Dock = DockStyle.Fill;
				this.pnlContent.Controls.Add(this.fContentPage);
				this.fContentPage.SetPageData();
				this.fContentPage.Focus();
				this.UpdateButtons();
					this.fContentPage.UpdateButtons();
			}
			finally
			{
				// Runs in finally so the curtain is removed even if creating or filling the page
				// throws.
				Curtain.Hide(100);
			}
		}

		protected virtual Type OnGetNextType(Type aType)
		{
			return null;
		}

		protected virtual Type OnGetPrevType(Type aType)
		{
			return null;
		}

		private Type DoGetNextType()
		{
			Type Result = this.OnGetNextType(this.fContentPage.GetType());
			// When the hook returns null, the entry after the current one in Pages is used; for
			// example, from index 1 it shows Pages[2].
			if (Result == null)
				return this.Pages[this.Pages.IndexOf(this.fContentPage.GetType()) + 1];
			else
				return Result;
		}

		private Type DoGetPrevType()
		{
			Type Result = this.OnGetPrevType(this.fContentPage.GetType());
			if (Result == null)
				return this.Pages[this.Pages.IndexOf(this.fContentPage.GetType()) - 1];
			else
				return Result;
		}

		protected virtual void OnShowNextPage(Type aCurrType)
		{
			// A page that fails ValidatePage keeps the wizard where it is.
			if ((this.fContentPage != null) && (!this.fContentPage.ValidatePage()))
				return;
			ShowPage(DoGetNextType());
		}

		protected virtual void OnShowPrevPage(Type aCurrType)
		{
			ShowPage(DoGetPrevType());
		}

		protected virtual void OnFinishWizard(Type aCurrType)
		{
			// If validation fails, DialogResult is not set and the modal form stays open; setting
			// OK closes it.
			if ((this.fContentPage != null) && (this.fContentPage.ValidatePage()))
			{
				this.fContentPage.GetPageData();
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// btnCancel also has DialogResult.Cancel set in the designer, so clicking it closes the
		/// dialog even if an override sets nothing here.
		/// </summary>
		protected virtual void OnCancelWizard(Type aCurrType)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			NextPage();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			PrevPage();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.OnFinishWizard(this.fContentPage.GetType());
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.OnCancelWizard(this.fContentPage.GetType());
		}

		/// <summary>
		/// Navigation entry points callable from outside the form; they go through the same virtual
		/// hooks as the buttons.
		/// </summary>
		public void PrevPage()
		{
			this.OnShowPrevPage(this.fContentPage.GetType());
		}

		public void NextPage()
		{
			this.OnShowNextPage(this.fContentPage.GetType());
		}

		public void Finish()
		{
			this.OnFinishWizard(this.fContentPage.GetType());
		}

		public Type ContentType
		{
			get
			{
				return this.fContentPage.GetType();
			}
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCommonWizard));
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.pnlBottomRight = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.pnlButtons.SuspendLayout();
			this.pnlBottomRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.pnlBottomRight);
			resources.ApplyResources(this.pnlButtons, "pnlButtons");
			this.pnlButtons.Name = "pnlButtons";
			// 
			// pnlBottomRight
			// 
			this.pnlBottomRight.Controls.Add(this.btnOK);
			this.pnlBottomRight.Controls.Add(this.btnCancel);
			this.pnlBottomRight.Controls.Add(this.btnBack);
			this.pnlBottomRight.Controls.Add(this.btnNext);
			resources.ApplyResources(this.pnlBottomRight, "pnlBottomRight");
			this.pnlBottomRight.Name = "pnlBottomRight";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnBack
			// 
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.Name = "btnBack";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.Name = "btnNext";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// pnlContent
			// 
			resources.ApplyResources(this.pnlContent, "pnlContent");
			this.pnlContent.Name = "pnlContent";
			// 
			// frmCommonWizard
			// 
			this.AcceptButton = this.btnNext;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCommonWizard";
			this.Load += new System.EventHandler(this.frmCommonWizard_Load);
			this.pnlButtons.ResumeLayout(false);
			this.pnlBottomRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlBottomRight;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnNext;
		#endregion
	}
}
