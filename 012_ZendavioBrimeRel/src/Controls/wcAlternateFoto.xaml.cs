namespace Zendavio.BrimeRel.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for wcAlternateFoto.xaml
    /// </summary>
    public partial class wcAlternateFoto : UserControl
    {
        public wcAlternateFoto()
        {
            // Without this call the named paths stay null and nothing draws.
            this.InitializeComponent();
        }
    }
}
