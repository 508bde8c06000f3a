using System.Windows;
using System.Windows.Input;

namespace Zendavio.Common.WPF
{
  /// <summary>
  /// Keyboard focus within the focus scopes of a window.
  /// </summary>
  public static class RFocusScope
  {
    /// <summary>
    /// Gives the keyboard focus to the element last focused in aElement's focus scope when that
    /// element lies within aElement, otherwise to aElement itself.
    /// </summary>
    public static void SetFocusOnActiveElementInScope(UIElement aElement)
    {
      DependencyObject lScope = FocusManager.GetFocusScope(aElement);
      DependencyObject lFocused = (lScope == null) ? null : FocusManager.GetFocusedElement(lScope) as DependencyObject;
      if (lFocused != null && aElement.IsAncestorOf(lFocused))
        Keyboard.Focus((IInputElement)lFocused);
      else
        aElement.Focus();
    }
  }
}
