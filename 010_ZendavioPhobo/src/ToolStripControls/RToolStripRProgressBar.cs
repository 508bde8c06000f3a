/*
 * Hosts an RProgressBar as a ToolStrip or MenuStrip item. The static factory builds the control
 * before the base constructor runs, the name overload chains through it first, and ProgressBar
 * gives typed access to the hosted control.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Zendavio.Controls;

namespace Zendavio.Phobo.ToolStripControls
{
    /// <summary>
    /// ToolStrip RProgressBar control
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
    [DesignerCategory("code")]
    public class RToolStripRProgressBar : ToolStripControlHost
    {
        /// <summary>
        ///  constructor
        /// </summary>
        public RToolStripRProgressBar()
            : base(CreateControlInstance())
        {
        }

        public RToolStripRProgressBar(string name)
            : this()
        {
            Name = name;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RProgressBar ProgressBar
        {
            // The as cast yields null, not an exception, if Control is not an RProgressBar.
            get { return Control as RProgressBar; }
        }

        private static Control CreateControlInstance()
        {
            RProgressBar t = new RProgressBar();
            // Every new host starts with a 92 by 13 pixel bar in continuous style.
            t.Size = new System.Drawing.Size(92, 13);
            t.Style = RProgressBar.enRProgressBarStyle.Continuous;
            return t;
        }
    }
}
