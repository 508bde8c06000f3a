/*
 * Drives a toolbar strip with a thumbnail-status message and a percentage bar. Each group's parts
 * are shown or collapsed together, and progress reports come in as ProgressChangedEventArgs whose
 * user state sets the text colour and tooltips.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Zendavio.Common.WPF;
using System.Windows.Media;


namespace Zendavio.Phobo.AlbumBrowserControls
{
	public partial class wcToolbarProgress : UserControl 
	{
		public wcToolbarProgress()
		{
			InitializeComponent();
		}

		/// <param name="aVisible"></param>
		public void SetThumbProgressVisible(bool aVisible)
		{
			// Collapsed rather than Hidden, so hidden parts give up their toolbar space.
			sepThumbProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
			imgThumbProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
			txtThumbProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <param name="aMessage"></param>
		public void ShowThumbProgress(string aMessage)
		{
			txtThumbProgress.Text = aMessage;
			SetThumbProgressVisible(true);
		}

		/// <param name="aVisible"></param>
		public void SetProgressVisible(bool aVisible)
		{
			sepProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
			btnProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
			brdProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
			txtProgress.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <param name="e"></param>
		public void SetProgress(ProgressChangedEventArgs e)
		{
			// Clamps to 0 to 100; for example 150 becomes 100 and fills the inner border, while -5
			// becomes 0 and empties it.
			int val = Math.Min(Math.Max(0, e.ProgressPercentage), 100);

			// ActualWidth is zero until layout has run, so a report made before then leaves the
			// bar empty.
			rctProgress.Width = (val * brdProgressInner.ActualWidth) / 100.0;

			if (e.UserState is Exception)
			{
				txtProgress.Foreground = System.Windows.Media.Brushes.Red;
				brdProgress.ToolTip = (e.UserState as Exception).Message;
				txtProgress.ToolTip = (e.UserState as Exception).Message;
			}
			else
			{
				// Other states take the thumbnail text's colour, undoing any earlier red.
				txtProgress.Foreground = txtThumbProgress.Foreground;
			}

			// Any non-null state, an exception included, ends with its ToString text as the
			// tooltip.
			if (e.UserState != null)
			{
				brdProgress.ToolTip = e.UserState.ToString();
				txtProgress.ToolTip = e.UserState.ToString();
			}
			else
			{
				brdProgress.ToolTip = null;
				txtProgress.ToolTip = null;
			}
		}

		private void btnProgress_Click(object sender, RoutedEventArgs e)
		{
			CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.Standalone, null);
		}

	}
}
