using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    /// <summary>
    /// A slider that suits the toolbar better by not having a 'grab' on MouseDown action
    /// </summary>
    public class ToolbarSlider : Slider
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a Thumb named "Thumb", or the handler hookup below throws.
            Thumb thumb = GetTemplateChild("Thumb") as Thumb;
            thumb.MouseEnter += new MouseEventHandler(thumb_MouseEnter);
        }

        private void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            // This acts only when the button was pressed elsewhere, such as on the track, and then
            // slid onto the thumb. If something already holds mouse capture, a drag is in progress
            // and is not restarted.
            if (e.LeftButton == MouseButtonState.Pressed
                && (e.MouseDevice.Captured == null))
            {
                // This is a bit of an evil hack, but we create a new MouseButtonEventArgs that
                // simulates the Left button being pressed, and route it through the control.
                MouseButtonEventArgs eMouseDown = new MouseButtonEventArgs(
                   e.MouseDevice, e.Timestamp, MouseButton.Left);
                // The thumb treats the synthetic press like a real one and starts its own drag
                // from here.
                eMouseDown.RoutedEvent = MouseLeftButtonDownEvent;
                (sender as Thumb).RaiseEvent(eMouseDown);
            }
        }
    }
}
