/*
 * Shows one picture at a time from an assigned list, with previous and next buttons that step
 * through it. Assigning Data only stores the list, so RefreshList must be called afterwards to
 * jump to the first item, show or hide the control and update the picture and buttons. Both button
 * handlers move the shared index within bounds, then redraw the picture and re-enable the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Zendavio.Controls;

namespace Zendavio.Phobo.Wizard
{
	/// <summary>
	/// buttony prev a next jsou plovoucí
	/// </summary>
	public class WizPictureList : UserControl
	{
		#region attributes

		/// <summary>
		/// Position of the shown item; -1 means nothing is shown because the list is null or empty.
		/// </summary>
		private int fListIndex;
		private WizDataCommonList<WizDataCommonObject> fDataList;
		private System.ComponentModel.IContainer components;
		private PictureBox pictBox;
		private RDXButton btnPrev;
		private RDXButton btnNext;
		private DevExpress.XtraEditors.LabelControl labelName;
		private Panel panel;

		#endregion attributes
		
		#region properties

		public WizDataCommonList<WizDataCommonObject> Data
		{
			set 
			{
				// Nothing is redrawn here, so the old picture stays until RefreshList runs.
				fDataList = value;	
			}
		}
		#endregion properties

		#region WizPictureList, Dispose, InitializeComponent

		public WizPictureList()
		{
			fListIndex = -1;
			InitializeComponent();
			labelName.Font = WizFont.Bold16;
			labelName.ForeColor = WizColor.TextGreen;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );			
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizPictureList));
			this.pictBox = new System.Windows.Forms.PictureBox();
			this.labelName = new DevExpress.XtraEditors.LabelControl();
			this.panel = new System.Windows.Forms.Panel();
			this.btnNext = new Zendavio.Controls.RDXButton();
			this.btnPrev = new Zendavio.Controls.RDXButton();
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictBox
			// 
			resources.ApplyResources(this.pictBox, "pictBox");
			this.pictBox.MaximumSize = new System.Drawing.Size(850, 400);
			this.pictBox.Name = "pictBox";
			this.pictBox.TabStop = false;
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// panel
			// 
			resources.ApplyResources(this.panel, "panel");
			this.panel.Controls.Add(this.btnNext);
			this.panel.Controls.Add(this.btnPrev);
			this.panel.Controls.Add(this.labelName);
			this.panel.Controls.Add(this.pictBox);
			this.panel.Name = "panel";
			// 
			// btnNext
			// 
			this.btnNext.Image = PhoboWizard.Properties.Resources.arrowNextNormal;
			this.btnNext.ImageDefaulted = PhoboWizard.Properties.Resources.arrowNextNormal;
			this.btnNext.ImageDisabled = PhoboWizard.Properties.Resources.arrowNextDisabled;
			this.btnNext.ImageHot = PhoboWizard.Properties.Resources.arrowNextHover;
			this.btnNext.ImageNormal = PhoboWizard.Properties.Resources.arrowNextNormal;
			this.btnNext.ImagePressed = PhoboWizard.Properties.Resources.arrowNextPressed;
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.Name = "btnNext";
			this.btnNext.UseStateImages = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.Image = PhoboWizard.Properties.Resources.arrowBackNormal;
			this.btnPrev.ImageDefaulted = PhoboWizard.Properties.Resources.arrowBackNormal;
			this.btnPrev.ImageDisabled = PhoboWizard.Properties.Resources.arrowBackDisabled;
			this.btnPrev.ImageHot = PhoboWizard.Properties.Resources.arrowBackHover;
			this.btnPrev.ImageNormal = PhoboWizard.Properties.Resources.arrowBackNormal;
			this.btnPrev.ImagePressed = PhoboWizard.Properties.Resources.arrowBackPressed;
			resources.ApplyResources(this.btnPrev, "btnPrev");
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.UseStateImages = true;
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// WizPictureList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel);
			this.Name = "WizPictureList";
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion WizPictureList, Dispose, InitializeComponent

		#region XtraButton events
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			// Steps back only from index 1 or higher, so index 0 and the -1 empty state stay
			// unchanged.
			if (fDataList != null && fListIndex > 0 && fListIndex < fDataList.Count)
			{
				fListIndex--;
				this.SetActualItem();
			}
			this.SetButtonsVisibility();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// With three items, the index goes from 0 to 1 and then to 2, and stops at 2.
			if (fDataList != null && fListIndex >= 0 && fListIndex < fDataList.Count - 1)
			{
				fListIndex++;					
				this.SetActualItem();
			}
			this.SetButtonsVisibility();
		}
		#endregion XtraButton events

		#region public methods
		public void RefreshList()
		{
			if (fDataList != null && fDataList.Count > 0)
			{
				// A non-empty list always restarts at its first item, whatever index was shown
				// before.
				fListIndex = 0;
				this.Show();
			}
			else
			{
				fListIndex = -1;
				this.Hide();
			}
			// At index -1 this clears the picture, so no stale image is left when the control is
			// shown again.
			this.SetActualItem();
			this.SetButtonsVisibility();
		}

		public void SetLabel(string aLabel)
		{
			labelName.Text = aLabel;
			// Centres the label in the panel: a 400-wide panel and a 100-wide label give x = 150.
			int xPosition = (panel.Width - labelName.Width) / 2;
			labelName.Location = new Point(xPosition, labelName.Location.Y);	
		}

		#endregion public methods

		#region private methods
		private void SetActualItem()
		{
			if (fDataList != null && fDataList.IsValidIndex(fListIndex))
			{
				pictBox.Image = fDataList[fListIndex].Picture;
			}
			else
			{
				pictBox.Image = null;
			}
		}

		private void SetButtonsVisibility()
		{
			// On an empty list both buttons are disabled, and on a single item both are disabled
			// too.
			btnPrev.Enabled = ((fDataList != null && fDataList.IsValidIndex(fListIndex) && !fDataList.IsFirstIndex(fListIndex)));
			btnNext.Enabled = ((fDataList != null && fDataList.IsValidIndex(fListIndex) && !fDataList.IsLastIndex(fListIndex)));
		}
		#endregion private methods
	}
}
