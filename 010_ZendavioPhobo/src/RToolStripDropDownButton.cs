/*
 * A drop-down button offered on ToolStrip and MenuStrip whose preferred width narrows to its
 * image's width when ShowBorder is false and an image is set. Changing ShowBorder resets Width, so
 * the item is sized again through GetPreferredSize. It also exposes three extra images as designer
 * properties, and shows DropDownDirection in the property grid.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

[DesignerCategory("code")]
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
public class RToolStripDropDownButton : ToolStripDropDownButton
{
    private bool fShowBorder;

    public RToolStripDropDownButton()
    {
        ShowBorder = true;
    }

    [DefaultValue(true)]
    [Category("ZendavioOptions")]
    public bool ShowBorder
    {
        get { return fShowBorder; }
        set
        {
            fShowBorder = value;
            // Clearing Width drops the old size; the constructor's assignment takes this path too.
            Width = 0;
        }
    }

    [Category("ZendavioOptions")]
    [DefaultValue(null)]
    public Image ImageHot { get; set; }

    [Category("ZendavioOptions")]
    [DefaultValue(null)]
    public Image ImagePressed { get; set; }

    [DefaultValue(null)]
    [Category("ZendavioOptions")]
    public Image ImageDisabled { get; set; }

    [Browsable(true)]
    public new ToolStripDropDownDirection DropDownDirection
    {
        get { return base.DropDownDirection; }
        set { base.DropDownDirection = value; }
    }

    public override Size GetPreferredSize(Size constrainingSize)
    {
        Size result = base.GetPreferredSize(constrainingSize);
        // With the border shown or no image, the base size stands; otherwise a 16 pixel wide image
        // gives width 16 with the base height.
        if (ShowBorder || (Image == null))
            return result;
        return new Size(Image.Width, result.Height);
    }
    
}
