/*
 * A wizard card shows a product's name, description, price and a detail hyperlink on a light gray
 * background, and the text setters write straight into those child controls. Clicks and
 * double-clicks on any of the four child controls are passed on as CardClicked and
 * CardDoubleClicked. The card is marked as selected only by recoloring its text: SelectItem gives
 * all four controls one color, and UnselectItem sets them back to white.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Wizard;

namespace Zendavio.Phobo
{
	public class Page2Card : DevExpress.XtraEditors.XtraUserControl, IWizSelectionItem
	{
		private IContainer components;
		private Label labelName;
		private Label labelPrice;
		private DevExpress.XtraEditors.HyperLinkEdit hyperLinkProduct;
		private Label labelDescription;

		public string ProductLabelName { set { labelName.Text = value; } }
		public string ProductDescription { set { labelDescription.Text = value; } }
		public string ProductPrice { set { labelPrice.Text = value; } }
		public string ProductDetailCaption { set { hyperLinkProduct.Properties.Caption = value; } }
		public string ProductDetailLink { set { hyperLinkProduct.EditValue = value; } }

		public Page2Card()
		{
			InitializeComponent();

			BackColor = WizColor.LightGray;
			hyperLinkProduct.BackColor = WizColor.LightGray;

			labelName.Font = WizFont.Bold11;
			labelDescription.Font = WizFont.Regular11;
			labelPrice.Font = WizFont.Bold11;

			// InitializeComponent has to run first, because UnselectItem recolors the child
			// controls it creates, so every card starts out unselected.
			UnselectItem();
		}

		private event EventHandler cardClicked;

		public event EventHandler CardClicked
		{
			add { cardClicked += value; }
			remove { cardClicked -= value; }
		}

		/// <summary>
		/// Shared by all four child controls, so a parent gets the card itself as sender, whichever
		/// label or link was clicked.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			if (cardClicked != null)
				cardClicked(this, e);
		}

		private event EventHandler cardDoubleClicked;

		public event EventHandler CardDoubleClicked
		{
			add { cardDoubleClicked += value; }
			remove { cardDoubleClicked -= value; }
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (cardDoubleClicked != null)
				cardDoubleClicked(this, e);
		}

		#region IWizSelectionItem Members

		/// <summary>
		/// Converts the page color with GetColor and then uses the same recoloring as the Color
		/// overload.
		/// </summary>
		public void SelectItem(PageColor aPageColor)
		{
			SelectItem(aPageColor.GetColor());
		}
			
		public void SelectItem(Color aColor)
		{
			labelName.ForeColor = aColor;
			labelDescription.ForeColor = aColor;
			labelPrice.ForeColor = aColor;
			hyperLinkProduct.ForeColor = aColor;
		}

		public void UnselectItem()
		{
			labelName.ForeColor = WizColor.White;
			labelDescription.ForeColor = WizColor.White;
			labelPrice.ForeColor = WizColor.White;
			hyperLinkProduct.ForeColor = WizColor.White;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.labelPrice = new Label();
			this.hyperLinkProduct = new DevExpress.XtraEditors.HyperLinkEdit();
			this.labelDescription = new Label();
			((ISupportInitialize)(this.hyperLinkProduct.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new Point(5, 4);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(190, 13);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name";
			this.labelName.DoubleClick += new EventHandler(this.OnDoubleClick);
			this.labelName.Click += new EventHandler(this.OnClick);
			// 
			// labelPrice
			// 
			this.labelPrice.Location = new Point(5, 57);
			this.labelPrice.Name = "labelPrice";
			this.labelPrice.Size = new Size(190, 13);
			this.labelPrice.TabIndex = 2;
			this.labelPrice.Text = "Price";
			this.labelPrice.DoubleClick += new EventHandler(this.OnDoubleClick);
			this.labelPrice.Click += new EventHandler(this.OnClick);
			// 
			// hyperLinkProduct
			// 
			this.hyperLinkProduct.EditValue = "Detail.com";
			this.hyperLinkProduct.Location = new Point(6, 69);
			this.hyperLinkProduct.Name = "hyperLinkProduct";
			this.hyperLinkProduct.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.hyperLinkProduct.Properties.Caption = "Detail";
			this.hyperLinkProduct.Size = new Size(100, 18);
			this.hyperLinkProduct.TabIndex = 3;
			this.hyperLinkProduct.DoubleClick += new EventHandler(this.OnDoubleClick);
			this.hyperLinkProduct.Click += new EventHandler(this.OnClick);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new Point(5, 17);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(190, 39);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "1\r\n2\r\n3";
			this.labelDescription.DoubleClick += new EventHandler(this.OnDoubleClick);
			this.labelDescription.Click += new EventHandler(this.OnClick);
			// 
			// Page2Card
			// 
			this.CausesValidation = false;
			this.Controls.Add(this.labelPrice);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.hyperLinkProduct);
			this.Controls.Add(this.labelName);
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "Page2Card";
			this.Size = new Size(195, 100);
			((ISupportInitialize)(this.hyperLinkProduct.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
