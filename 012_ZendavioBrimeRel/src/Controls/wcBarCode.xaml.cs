namespace Zendavio.BrimeRel.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for wcBarCode.xaml
    /// </summary>
    public partial class wcBarCode : UserControl
    {
        public wcBarCode()
        {
            // Without this call the grid and its path never load.
            this.InitializeComponent();
        }
    }
}
