using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

/// <summary>
/// Tool strip button with state images for RToolStripLiveRenderer, which draws ImageHot,
/// ImagePressed and ImageDisabled and leaves a borderless button without background.
/// </summary>
[DesignerCategory("code")]
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.MenuStrip)]
public class RToolStripButton : ToolStripButton
{
    private bool fShowBorder;
    private int fPreferredWidth;

    public RToolStripButton()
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
            // Setting Width to zero drops the stored width so the layout asks GetPreferredSize
            // again and the new border setting takes effect.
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

    /// <summary>
    /// A fixed width for the layout; 0 leaves the width to the content.
    /// </summary>
    [DefaultValue(0)]
    [Category("ZendavioOptions")]
    public int PreferredWidth
    {
        get { return fPreferredWidth; }
        set
        {
            fPreferredWidth = value;
            Width = 0;
        }
    }

    public override Size GetPreferredSize(Size constrainingSize)
    {
        Size result = base.GetPreferredSize(constrainingSize);
        if (fPreferredWidth > 0)
            return new Size(fPreferredWidth, result.Height);
        // With the border shown, or with no image, the base size stands.
        if (ShowBorder || (Image == null))
            return result;
        // Without a border the width shrinks to the image width.
        return new Size(Image.Width, result.Height);
    }
}
