/*
 * Extends ScrollViewer so that a left mouse button press also raises an added event, handing
 * subscribers the same event args once the base handling has run.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;

namespace Zendavio.Common.WPF
{
  // Provides additional event, and mouse button handling
  public class RScrollViewer : ScrollViewer 
  {
    #region event declarations
    public delegate void ClassMouseLeftButtonDown(object sender, RoutedEventArgs e);
    #endregion

    #region addtional events
    // Events
    [Category("Zendavio added")]
    public event ClassMouseLeftButtonDown ClassMouseLeftButtonDownClick;
    #endregion

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonDown(e);

      // Raise event for parent
      if (ClassMouseLeftButtonDownClick != null) {
        // The MouseButtonEventArgs is passed typed as RoutedEventArgs, so handlers must cast it to
        // read button or position data.
        ClassMouseLeftButtonDownClick(this, e);
      }
    }
  }
}
