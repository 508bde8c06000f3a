/*
 * Declares callback signatures for selection-operation notifications and image-toolbar button
 * clicks.
 */
using System.Windows;

namespace Zendavio.Phobo.DesignerWpf {
    public delegate void SelectionNotify(SelectionOperationType aOperation);
    public delegate void ClickNotify(ImageToolbarButton aButton);
}
