/*
 * Context menu strip created inside a component container. Its protected command-key handling is
 * exposed through a public method that passes calls to the base.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Zendavio.Controls
{
    [DesignerCategory("code")]
    public class RContextMenuStrip : ContextMenuStrip
    {
        public RContextMenuStrip(System.ComponentModel.IContainer container) : base(container)
        {

        }

		new public bool ProcessCmdKey(ref Message aMsg, Keys aKeyData)
		{
			return base.ProcessCmdKey(ref aMsg, aKeyData);
		}
    }
}
