/*
 * Combo box subclass whose static constructor makes WPF look up a default style keyed to
 * CustComboBox instead of ComboBox.
 */
using System.Windows.Controls;
using System.Windows;

namespace Zendavio.Phobo.DesignerWpf
{
   public class CustComboBox : ComboBox
    {
        static CustComboBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                  typeof(CustComboBox),
                  new FrameworkPropertyMetadata(typeof(CustComboBox)));
        }
    }
}
