using System.Windows.Forms;

/// <summary>
/// The system look for a tool strip that a drop-down hosts (ucSpreadEditor's picture tools): the
/// drop-down draws the frame, so the tool strip draws no border of its own.
/// </summary>
public class RToolStripSystemRenderer : ToolStripSystemRenderer
{
    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }
}
