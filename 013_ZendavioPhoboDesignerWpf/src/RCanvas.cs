using System.Windows.Controls;
using System.Windows.Media;

namespace Zendavio.Phobo.DesignerWpf {
  /// <summary>
  /// A canvas whose hit test, once a callback is set, is decided by that callback (as RThumb does).
  /// </summary>
  public class RCanvas : Canvas {

    private IHitTestCallback fHitTestCallback;

    public void SetHitTestCallback(IHitTestCallback aHitTestCallback) {
      fHitTestCallback = aHitTestCallback;
    }

    protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters) {
      if (fHitTestCallback == null) {
        return base.HitTestCore(hitTestParameters);
      } else {
        return fHitTestCallback.HitTestCallback(this, hitTestParameters) == false ? null : new PointHitTestResult(this, hitTestParameters.HitPoint);
      }
    }

  }

}
