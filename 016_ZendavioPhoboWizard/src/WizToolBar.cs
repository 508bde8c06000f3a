/*
 * Builds a strip of image buttons from a set of ItemType flags and reports clicks on them through
 * WizItemBarClick. SetContent clears the old buttons, adds one button per set flag in fixed enum
 * order, places each with InsertButton in the next slot, then sizes the bar to fit. Style is read
 * during that build, so it must be set before SetContent. Each button keeps its ItemType in Tag,
 * and OnItemClick passes that type on as the event sender.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace Zendavio.Phobo.Wizard
{
	public class WizToolBar : XtraUserControl
	{
		#region enums
		/// <summary>
		/// ItemType
		/// </summary>
		[FlagsAttribute] 
		public enum ItemType
		{
			/// <summary>
			/// Each value is a distinct bit, so values combine with |; for example, ZoomIn | Flip
			/// is 9.
			/// </summary>
			ZoomIn        = 1,
			ZoomOut       = 2,
			Zoom100       = 4,
			Flip          = 8,
			FitToFrame    = 16,
			FitToPage     = 32,
			Move          = 64,
			Rotate        = 128
		}

		/// <summary>
		/// BarStyle - vertical/horizontal
		/// </summary>
		public enum BarStyle
		{
			Horizontal,
			Vertical
		}
		#endregion enums

		#region delegates and events
		public delegate void WizToolBarClickedEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Handlers receive the clicked ItemType as sender, not the button.
		/// </summary>
		public event WizToolBarClickedEventHandler WizItemBarClick;

		#endregion delegates and events

		private BarStyle style;
		private System.ComponentModel.IContainer components;
		
		#region properties

		/// <summary>
		/// orientation of toolbar
		/// </summary>
		public BarStyle Style
		{
			get { return style;}
			// The setter does not move existing buttons; a new style only takes effect at the next
			// SetContent.
			set { style = value;}
		}
		#endregion properties
	
		#region methods

		public WizToolBar()
		{
			InitializeComponent();
					
		}
		
		/// <summary>
		/// create buttons based on enum
		/// </summary>
		/// <param name="aTypes">enum ItemType</param>
		public void SetContent(ItemType aTypes)
		{
			SuspendLayout();
			
			try
			{
				// Removing the previous buttons lets repeated calls rebuild the bar instead of
				// adding to it.
				this.Controls.Clear();
				// Counts the buttons added so far, which is also the slot of the next button.
				int index = 0;

				if ((aTypes & ItemType.ZoomIn) != 0)
				{
					InsertButton(ItemType.ZoomIn, PhoboWizard.Properties.Resources.ZoomIn, PhoboWizard.Properties.Resources.ToolTipZoomIn, index);
					index++;
				}

				if ((aTypes & ItemType.ZoomOut) != 0)
				{
					InsertButton(ItemType.ZoomOut, PhoboWizard.Properties.Resources.ZoomOut, PhoboWizard.Properties.Resources.ToolTipZoomOut, index);
					index++;
				}

				if ((aTypes & ItemType.Zoom100) != 0)
				{
					InsertButton(ItemType.Zoom100, PhoboWizard.Properties.Resources.Zoom100, PhoboWizard.Properties.Resources.ToolTipZoom100, index);
					index++;
				}

				if ((aTypes & ItemType.Flip) != 0)
				{
					InsertButton(ItemType.Flip, PhoboWizard.Properties.Resources.Flip, PhoboWizard.Properties.Resources.ToolTipFlip, index);
					index++;
				}

				if ((aTypes & ItemType.FitToFrame) != 0)
				{
					InsertButton(ItemType.FitToFrame, PhoboWizard.Properties.Resources.FitToFrame, PhoboWizard.Properties.Resources.ToolTipFitToFrame, index);
					index++;
				}

				if ((aTypes & ItemType.FitToPage) != 0)
				{
					InsertButton(ItemType.FitToPage, PhoboWizard.Properties.Resources.FitToPage, PhoboWizard.Properties.Resources.ToolTipFitToPage, index);
					index++;
				}

				if ((aTypes & ItemType.Move) != 0)
				{
					InsertButton(ItemType.Move, PhoboWizard.Properties.Resources.Move, PhoboWizard.Properties.Resources.ToolTipMove, index);
					index++;
				}

				if ((aTypes & ItemType.Rotate) != 0)
				{
					InsertButton(ItemType.Rotate, PhoboWizard.Properties.Resources.Rotate, PhoboWizard.Properties.Resources.ToolTipRotate, index);
					index++;
				}
			
				// This turns the count into the last slot. Three horizontal buttons give slot 2,
				// so width = 30 + 2·28 = 86 and height = 32. With no flags the slot is -1, so the
				// width becomes 2 (horizontal) or the height 0 (vertical).
				index--;
				int width = 30;
				int height = 32;

				if (style != BarStyle.Vertical)
				{
					width += (index * 28);
				}	
				else
				{
					height += (index * 32);
				}
			
				this.Size = new Size(width, height);
			}
			finally
			{
				// Layout resumes even if building a button throws.
				this.ResumeLayout(false);
			}
		}
		
		/// <summary>
		/// insert one button
		/// </summary>
		/// <param name="aType">type of button</param>
		/// <param name="aImage">image</param>
		/// <param name="aToolTip">tootip</param>
		/// <param name="aIndex">number of button</param>
		private void InsertButton(ItemType aType, Image aImage, string aToolTip, int aIndex)
		{
			SimpleButton btn = new SimpleButton();
			btn.Image = aImage;
			// Slots are 28 px apart from x = 2, so each 26-wide button leaves a 2 px gap.
			// Vertically, 30-high buttons sit 32 px apart.
			int posX = 2;
			int posY = 0;

			if (style != BarStyle.Vertical)
			{
				posX += (aIndex * 28);
			}	
			else
			{
				posY += (aIndex * 32);
			}

			// Each button gets this named skin instead of the application's default look.
			btn.LookAndFeel.SkinName = "EmptyPhobo";
			btn.LookAndFeel.UseDefaultLookAndFeel = false;

			btn.Location = new Point(posX, posY);
			btn.Size = new Size(26, 30);
			btn.TabIndex = aIndex;
			// OnItemClick reads this Tag back to tell which action was clicked.
			btn.Tag = aType;
			btn.ToolTip = aToolTip;
			
			btn.Click += new System.EventHandler(this.OnItemClick);

			this.Controls.Add(btn);
		}

		/// <summary>
		/// selection button by type
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnItemClick(object sender, System.EventArgs e)
		{
			// The cast assumes sender is a button from InsertButton whose Tag holds an ItemType.
			ItemType tempType = (ItemType)((SimpleButton)sender).Tag;
			if (WizItemBarClick != null) WizItemBarClick.Invoke(tempType, e);
		}

		#endregion methods

		#region InitializeComponent, Dispose
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WizToolBar
			// 
			this.Appearance.BackColor = Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.DoubleBuffered = true;

			LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			LookAndFeel.UseDefaultLookAndFeel = false;

			this.Name = "WizToolBar";
			this.Size = new System.Drawing.Size(30, 30);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// nutno si posklidit
		/// </summary>
		/// <param name="disposing"></param>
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

		#endregion InitializeComponent, Dispose
	}
}
