/*
 * Runs the wizard page where a product is chosen for the publication being made, with one card per
 * product in the list loaded from the database. UpdateData rebuilds the cards and marks the
 * product already stored in the shared DataPublication.GPublication. A click or double-click goes
 * through ChooseProduct, which writes the choice into that publication unless it is read-only.
 * OnWizardNext lets the user move on only when the stored product ID is in the loaded list.
 */
namespace Zendavio.Phobo
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Zendavio.Phobo.Properties;
  using Zendavio.Phobo.Wizard;
  using Zendavio.SQL.Calroren;

  /// <summary>
  /// Page 2: the product of a new publication. Every product is shown as a Page2Card; a click
  /// chooses it, a double-click chooses it and goes on. The design (theme) and with it the page
  /// count are chosen on Page3Design.
  /// </summary>
  [ToolboxItem( false )]
  public class Page2Products : WizPage
  {
    private FlowLayoutPanel pnlProducts;

    public Page2Products( WizSheet aSheet )
      : base( aSheet )
    {
      PageData = new WizPageData( PageColor.Green, "2" );
      PageData.Label = Resources.Page2Products_Label;
      PageData.ShortName = typeof( Page2Products ).Name;
      // The shared product list is replaced when the page is made; UpdateData fills it and
      // OnWizardNext searches it.
      DataCommon.ProductList = new DataProducts();

      InitializeComponent();

      pnlProducts.BackColor = WizColor.LightGray;
    }

    protected internal override void UpdateSheet()
    {
      base.UpdateSheet();

      Sheet.TopPanel.SetDescriptionText( DataPublication.GPublication.ProductName, null );
    }

    protected internal override void UpdateData()
    {
      DataCommon.ProductList.InitFromDB( (int)enPublicationType.PublicationDefault );

      // The cards are made anew each time, so prices that arrived meanwhile are shown.
      pnlProducts.SuspendLayout();
      try
      {
        // Disposing a card removes it from the panel, so index 0 always holds the next card and
        // the loop ends when the panel is empty.
        while ( pnlProducts.Controls.Count > 0 )
        {
          pnlProducts.Controls[0].Dispose();
        }

        foreach ( DataProduct lProduct in DataCommon.ProductList )
        {
          Page2Card lCard = new Page2Card();
          // The card carries its product; SelectCard and both click handlers cast Tag back to
          // DataProduct.
          lCard.Tag = lProduct;
          lCard.ProductLabelName = lProduct.Name;
          lCard.ProductDescription = lProduct.Description;
          lCard.ProductPrice = lProduct.Price;
          lCard.ProductDetailLink = String.Format( Config.Central_ProductDetailUrl, lProduct.ID );
          lCard.CardClicked += new EventHandler( Card_Clicked );
          lCard.CardDoubleClicked += new EventHandler( Card_DoubleClicked );
          pnlProducts.Controls.Add( lCard );
        }
      }
      finally
      {
        pnlProducts.ResumeLayout();
      }

      // When no card has the stored product ID, every card ends up unselected.
      SelectCard( DataPublication.GPublication.ProductID );
    }

    protected internal override bool OnWizardNext()
    {
      // A negative index means the stored product is not in the list, as when none has been chosen
      // yet, and the wizard stays here.
      if ( DataCommon.ProductList.FindID( DataPublication.GPublication.ProductID ) < 0 )
      {
        ShowMessageBoxStop( Resources.Page2Products_SelectProduct );
        return false;
      }

      return true;
    }

    /// <summary>
    /// A new product drops the theme and variant of the previous one, so that Page3Design
    /// offers the first theme of the new product.
    /// </summary>
    private void ChooseProduct( DataProduct aProduct )
    {
      // On a read-only publication the choice is not stored and the card marking stays on the
      // stored product.
      if ( DataPublication.GPublication.ReadOnly )
      {
        return;
      }

      // Clicking the product already chosen keeps its theme and variant and only refreshes the
      // card marking.
      if ( DataPublication.GPublication.ProductID != aProduct.ID )
      {
        DataPublication.GPublication.ProductID = aProduct.ID;
        DataPublication.GPublication.ProductName = aProduct.Name;
        DataPublication.GPublication.ThemeID = 0;
        DataPublication.GPublication.ProductVariantID = null;
        Sheet.TopPanel.SetDescriptionText( aProduct.Name, null );
      }

      SelectCard( aProduct.ID );
    }

    private void SelectCard( int aProductID )
    {
      foreach ( Page2Card lCard in pnlProducts.Controls )
      {
        if ( ( (DataProduct)lCard.Tag ).ID == aProductID )
        {
          lCard.SelectItem( PageData.Color );
          pnlProducts.ScrollControlIntoView( lCard );
        }
        else
        {
          lCard.UnselectItem();
        }
      }
    }

    private void Card_Clicked( object sender, EventArgs e )
    {
      ChooseProduct( (DataProduct)( (Page2Card)sender ).Tag );
    }

    private void Card_DoubleClicked( object sender, EventArgs e )
    {
      ChooseProduct( (DataProduct)( (Page2Card)sender ).Tag );
      // The product is stored before the wizard is asked to move on.
      Sheet.PressButton( WizButtonType.Next );
    }

    private void InitializeComponent()
    {
      this.pnlProducts = new FlowLayoutPanel();
      this.SuspendLayout();
      // 
      // pnlProducts
      // 
      this.pnlProducts.AutoScroll = true;
      this.pnlProducts.Dock = DockStyle.Fill;
      this.pnlProducts.Name = "pnlProducts";
      this.pnlProducts.Padding = new Padding( 10 );
      // 
      // Page2Products
      // 
      this.Controls.Add( this.pnlProducts );
      this.Name = "Page2Products";
      this.Size = new Size( 640, 480 );
      this.ResumeLayout( false );
    }
  }
}
