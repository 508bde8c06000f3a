/*
 * A separator that adds only designer attributes offering it on ToolStrip and MenuStrip.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

[DesignerCategory("code")]
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
public class RToolStripSeparator : ToolStripSeparator
{
    public RToolStripSeparator()
    {
    }
}
