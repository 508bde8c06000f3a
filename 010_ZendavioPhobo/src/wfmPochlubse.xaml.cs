/*
 * WPF dialog whose Publish button starts publishing through the main form and then closes with a
 * true result.
 */
namespace Zendavio.Phobo
{
	/// <summary>
	/// Interaction logic for wfmPochlubse.xaml
	/// </summary>
	public partial class wfmPochlubse
	{
		public wfmPochlubse()
		{
			InitializeComponent();
		}

		private void btnPublish_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Program.MainForm.DoPublishBook();
			// Set only when no result exists yet.
			if (!this.DialogResult.HasValue)
				this.DialogResult = true;
		}

		private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
