/*
 * Hosts an RTrackBar as a ToolStrip or MenuStrip item and passes its ValueChanged event and its
 * Minimum and Maximum bounds straight through to the hosted control. The control comes from a
 * static factory called before the base constructor, and each forwarding member reaches it through
 * the TrackBar property, so these values live only on the RTrackBar itself.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Zendavio.Controls;
using System.Drawing;

namespace Zendavio.Phobo.ToolStripControls
{
    [DesignerCategory("code")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
    public class RToolStripRTrackBar : ToolStripControlHost
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public RTrackBar TrackBar
        {
            get
            {
                // The as cast returns null rather than throwing if the hosted control is not an
                // RTrackBar.
                return Control as RTrackBar;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public RToolStripRTrackBar()
            : base(CreateControlInstance())
        {
        }

        public RToolStripRTrackBar(string name)
            : this()
        {
            this.Name = name;
        }

        private static Control CreateControlInstance()
        {
            RTrackBar t = new RTrackBar();
            // Each host starts at 100 by 19 pixels; a name passed to the second constructor is
            // applied only after this control exists.
            t.Size = new Size(100, 19);
            return t;
        }

        [Description("Event fires when the Value property changes")]
        [Category("Action")]
        public event EventHandler ValueChanged
        {
            // Subscribing here adds the handler to the RTrackBar's own event, so removal must pass
            // the same delegate to take effect.
            add
            {
                TrackBar.ValueChanged += value;
            }
            remove
            {
                TrackBar.ValueChanged -= value;
            }
        }

        [DefaultValue(0)]
        [Category("RTrackBar")]
        [Description("Set RTrackBar minimum value")]
        public int Minimum
        {
            // The DefaultValue attributes of 0 and 100 only guide designer serialization; the
            // starting bounds are whatever RTrackBar itself holds.
            get { return TrackBar.Minimum; }
            set { TrackBar.Minimum = value; }
        }

        [DefaultValue(100)]
        [Category("RTrackBar")]
        [Description("Set RTrackBar maximum value")]
        public int Maximum
        {
            get { return TrackBar.Maximum; }
            set { TrackBar.Maximum = value; }
        }
    }
}
