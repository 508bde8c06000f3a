/*
 * Declares an editor that shows the current selection, optionally giving it focus.
 */
using System.Windows.Controls;
using Zendavio.WPFFonts;

namespace Zendavio.Phobo.DesignerWpf.PropertyEditors {
    public interface ISpreadEditor {
        void ShowSelection(bool aFocus, bool aSafeToolbarPosition);
    }
}
