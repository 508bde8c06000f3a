/*
 * A ContextMenu that switches off its popup's animation while it is open and puts it back on
 * close. fOrigAnimation carries the popup's setting from OnOpened to OnClosed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Zendavio.Common.WPF
{
    public class RContextMenu : ContextMenu
    {
        protected override void OnOpened(RoutedEventArgs e)
        {
            Popup popup = WPFUtils.GetPopupFromVisualChild(this);

            if (popup != null)
            {
                // The setting is saved before it is overwritten; when no popup is found, neither
                // the save nor the override happens.
                fOrigAnimation = popup.PopupAnimation;
                popup.PopupAnimation = PopupAnimation.None;
            }

            base.OnOpened(e);
        }


        protected override void OnClosed(RoutedEventArgs e)
        {
            Popup popup = WPFUtils.GetPopupFromVisualChild(this);

            if (popup != null)
            {
                // If no popup is found here, the animation stays at None.
                popup.PopupAnimation = fOrigAnimation;
            }

            base.OnClosed(e);
        }

        private PopupAnimation fOrigAnimation;
    }
}
