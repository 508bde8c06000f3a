/*
 * Turns each toolbar control event into one ImageToolbarButton value and passes it to the single
 * ButtonClick callback, so the host handles every button in one place. A press anywhere on the
 * border first reports ToolbarClick on the tunneling preview pass, before the specific button's
 * Click. SetHandModeOff unchecks the hand-mode box from code; if it was checked, this raises the
 * Unchecked handler and reports HandModeOff.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zendavio.Phobo.DesignerWpf
{
	public partial class ImageToolbar : UserControl
	{
		/// <summary>
		/// A plain public field rather than an event, so assigning it replaces any earlier
		/// callback.
		/// </summary>
		public ClickNotify ButtonClick;

		public ImageToolbar()
		{
			InitializeComponent();
		}

		private void OnButtonClick(ImageToolbarButton aButton)
		{
			// With no callback assigned, clicks are silently dropped.
			if (ButtonClick != null)
				ButtonClick(aButton);
		}

		private void brdBorder_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.ToolbarClick);
		}

		private void brdBorder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Marks the bubbling mouse-down handled so it goes no further than this border.
			e.Handled = true;
		}

		private void btnZoomIn_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.ZoomIn);
		}

		private void btnZoomOut_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.ZoomOut);
		}

		private void btnZoom2Fit_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.Zoom2Fit);
		}

		private void btnRotateCCW_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.RotateCCW);
		}

		private void btnRotateCW_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.RotateCW);
		}

		private void btnUnplace_Click(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.Unplace);
		}

		private void chkHandMode_Checked(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.HandModeOn);
		}

		private void chkHandMode_Unchecked(object sender, RoutedEventArgs e)
		{
			OnButtonClick(ImageToolbarButton.HandModeOff);
		}

		/// <summary>
		/// Hclick out of Hand mode
		/// </summary>
		public void SetHandModeOff()
		{
			chkHandMode.IsChecked = false;
		}
	}
}
