/*
 * A pair of up and down repeat buttons that report clicks through SpinChanged, true for up and
 * false for down. While the pointer is over one button, the other button's normal background is
 * swapped to a highlighted image, and it is cleared again when the pointer leaves.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

namespace Zendavio.Phobo.DesignerWpf {
  /// <summary>
  /// Interaction logic for SpinButtons.xaml
  /// </summary>
  public partial class SpinButtons {

    public delegate void SpinEvent(Boolean aIncrement);
    [Category("Zendavio added")]
    public event SpinEvent SpinChanged;

    private bool fUpOver = false;
    private bool fDownOver = false;
    private BitmapSource fOverBackground2;
    private BitmapSource fOverBackgroundUp2;

    public SpinButtons() {
      InitializeComponent();
      DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(RepeatButton));
      // IsMouseOver changes are watched through a property descriptor, attached on Loaded and
      // removed on Unloaded because AddValueChanged keeps references to the handler and the
      // buttons.
      Loaded += (s, args) => { descriptor.AddValueChanged(btnUp, IsMouseOverChanged); descriptor.AddValueChanged(btnDown, IsMouseOverChanged); };
      Unloaded += (s, args) => { descriptor.RemoveValueChanged(btnUp, IsMouseOverChanged); descriptor.RemoveValueChanged(btnDown, IsMouseOverChanged); };
      fOverBackground2 = new BitmapImage(new Uri(@"/BrimeRelWpf;component/RTFEditor/Toolbar/spineditButton_focused.png", UriKind.Relative));
      fOverBackgroundUp2 = new BitmapImage(new Uri(@"/BrimeRelWpf;component/RTFEditor/Toolbar/spineditButtonUp_focused.png", UriKind.Relative));
    }

    /// <summary>
    /// The flags record the last hover state seen, so each background is set only when that state
    /// flips, not on every notification from either button.
    /// </summary>
    private void IsMouseOverChanged(Object sender, EventArgs e) {
      if (btnUp.IsMouseOver && !fUpOver) {
        fUpOver = true;
        btnDown.NormalBackground = fOverBackground2;
      } else if (!btnUp.IsMouseOver && fUpOver) {
        fUpOver = false;
        btnDown.NormalBackground = null;
      }
      if (btnDown.IsMouseOver && !fDownOver) {
        fDownOver = true;
        btnUp.NormalBackground = fOverBackgroundUp2;
      } else if (!btnDown.IsMouseOver && fDownOver) {
        fDownOver = false;
        btnUp.NormalBackground = null;
      }
    }

    private void btnUp_Click(object sender, RoutedEventArgs e) {
      if (SpinChanged != null) SpinChanged(true);
    }

    private void btnDown_Click(object sender, RoutedEventArgs e) {
      if (SpinChanged != null) SpinChanged(false);
    }

  }
}
