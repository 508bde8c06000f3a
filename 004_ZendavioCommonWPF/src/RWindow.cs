using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;

namespace Zendavio.Common.WPF
{
  public class RWindow : Window
  {
    #region private data
    /// <summary>
    /// Either a WPF Window or another window known only by its handle.
    /// </summary>
    private IWindowOwner fWindowOwner;
    private WindowInteropHelper fHelper;
    #endregion

    #region object Loading
    public IWindowOwner WindowOwner
    {
      get {
        return (fWindowOwner);
      }

      set {
        // Assign
        fWindowOwner = value;

        // Determine if this is a WPF window as the owner.
        if (fWindowOwner is Window) {
          Owner = (Window)fWindowOwner;
        } else {
          // For a non-WPF owner the native owner handle is set instead of Owner; fHelper is only
          // created in this case, which is what enables manual centring later.
          fHelper = new WindowInteropHelper(this);
          fHelper.Owner = fWindowOwner.Handle;
        }
      }
    }

    #endregion

    #region initialize/source initialize Override
    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      // default icon
      if (Icon == null) {
        // A default icon is set only when the window markup did not supply one.
        Icon = new BitmapImage(new Uri("pack://application:,,,/Zendavio.Common.WPF;component/Themes/FormIconRGBA.ico"));
      }
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);

      // WPF's own CenterOwner handles a WPF Owner; only a handle-based owner needs centring by
      // hand.
      if ((WindowStartupLocation == WindowStartupLocation.CenterOwner) &&
          (fHelper != null) && (fWindowOwner != null)) {
        HwndSource source = HwndSource.FromHwnd(fHelper.Handle);
        // External check, just to be safe.
        if (source == null) {
          return;
        }

        // Gather the physical frame of the owner window, using the public properties.
        Rect overlayRect = fWindowOwner.Bounds;

        // Factor in the DPI to get coordinates that the framework would use (like 100% or 125%).
        // Without this the position could be incorrect if the user has non-standard DPI setting.
        Matrix dpiCoeff = source.CompositionTarget.TransformFromDevice;
        // The owner bounds are in device pixels; at 125% DPI a 1000 by 800 owner becomes 800 by
        // 640 units.
        Point dpiCoords = dpiCoeff.Transform(new Point(overlayRect.Width, overlayRect.Height));
        Point dpiLocation = dpiCoeff.Transform(overlayRect.Location);

        // Switch to manual positioning.
        this.WindowStartupLocation = WindowStartupLocation.Manual;

        // Now use the modified coordinates to center the dialog in the overlay window.
        Left = dpiLocation.X + (dpiCoords.X - this.Width) / 2.0;
        // Centring uses Width and Height, so the dialog needs an explicit size; with automatic
        // sizing these are NaN.
        Top = dpiLocation.Y + (dpiCoords.Y - this.Height) / 2.0;
      }
    }
    #endregion
  }
}
