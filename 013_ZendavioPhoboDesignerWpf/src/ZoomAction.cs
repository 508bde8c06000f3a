/*
 * Declares a namespace-level zoom action enum, distinct from EditableComponent.ZoomAction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zendavio.Phobo.DesignerWpf {
    #region Zoom
    public enum ZoomAction { ZoomIn, ZoomOut, Zoom2Fit }
    #endregion
}
