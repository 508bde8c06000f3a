using System.Windows.Forms;

namespace Zendavio.Controls
{
    public enum BevelStyle { Lowered, Raised }
    public enum BevelType { Box, Frame, TopLine, BottomLine, LeftLine, RightLine, Spacer }

    public enum DragHotZoneHit { None, Up, Down }

    public enum FadeType { None, Start, End, Both }

    /// <summary>
    /// Handler signature for a list view's focused-item change.
    /// </summary>
    public delegate void ListViewFocusedChangedEventHandler(object aSender, ListViewFocusedChangedEventArgs e);
}
