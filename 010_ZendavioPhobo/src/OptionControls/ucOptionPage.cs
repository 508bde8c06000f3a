using System.Windows.Forms;

namespace Zendavio.Phobo
{
  /// <summary>
  /// A page of the options dialog (frmOptions): SetPageData shows the shared OptionContext,
  /// GetPageData takes the edits back into it, ValidatePage keeps the dialog on a page with wrong
  /// values.
  /// </summary>
  public class ucOptionPage : UserControl
  {
    protected ToolTip tipToolTip;

    public ucOptionPage()
    {
      tipToolTip = new ToolTip();
    }

    public virtual void SetPageData()
    {
    }

    public virtual void GetPageData()
    {
    }

    public virtual bool ValidatePage()
    {
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        tipToolTip.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
