using System.Windows;
using System.Windows.Controls;

namespace Zendavio.Phobo.DesignerWpf
{
    /// <summary>
    /// A context menu with its own default style that
    /// removes the sharp edges (white rectangle outside) and
    /// instead has a rounded rectangle for the container (window).
    /// </summary>
    public class RoundedContextMenu : ContextMenu
    {
        /// <summary>
        /// Gives this class its own default style key, so a theme style keyed on RoundedContextMenu
        /// is used in place of the plain ContextMenu style.
        /// </summary>
        static RoundedContextMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RoundedContextMenu), new FrameworkPropertyMetadata(typeof(RoundedContextMenu)));
        }

        public RoundedContextMenu()
            : base()
        {
        }
    }
}
