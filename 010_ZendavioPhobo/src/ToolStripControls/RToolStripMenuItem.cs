/*
 * A menu item whose drop-down opens displaced from its usual place: LocationOffset stores the
 * shift, and DropDownLocation adds it to the base position each time that position is read.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
[DesignerCategory("code")]
public class RToolStripMenuItem : ToolStripMenuItem {
    private Point fLocationOffset = Point.Empty;
    public Point LocationOffset {
        get {
            return this.fLocationOffset;
        }
        set {
            this.fLocationOffset = value;
        }
    }
    /// <summary>
    /// The drop-down opens at the base position shifted by LocationOffset; Point.Empty leaves it
    /// unchanged.
    /// </summary>
    protected override Point DropDownLocation {
        get {
            Point location = base.DropDownLocation;
            // Offset adds both coordinates, so a base of (100, 40) with an offset of (-5, 2) gives
            // (95, 42); location is a local copy of the struct.
            location.Offset(this.fLocationOffset);
            return location;
        }
    }
}
