/*
 * Declares a hit-test callback that receives the element and the WPF point parameters.
 */
using System.Windows;
using System.Windows.Media;

namespace Zendavio.Phobo.DesignerWpf {
    public interface IHitTestCallback {
        bool HitTestCallback(FrameworkElement sender, PointHitTestParameters hitTestParameters);
    }
}
