using System.Windows;

using Zendavio.WPFFonts;

namespace Zendavio.Phobo.DesignerWpf
{
}
