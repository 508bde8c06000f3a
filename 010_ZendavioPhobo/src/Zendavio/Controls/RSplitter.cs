using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    /// <summary>
    /// Splitter of the program's forms.
    /// </summary>
    [DesignerCategory("code")]
    public class RSplitter : Splitter
    {
    }
}
