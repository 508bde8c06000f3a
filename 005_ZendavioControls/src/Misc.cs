using System.Windows.Forms;

namespace Zendavio.Controls
{
    public enum BevelStyle { Lowered, Raised, Flat }
    /// <summary>
    /// Left, Rectangle, Line and Framed are the names newer forms use for LeftLine, Box, TopLine
    /// and Frame.
    /// </summary>
    public enum BevelType { Box, Frame, TopLine, BottomLine, LeftLine, RightLine, Spacer,
        Left = LeftLine, Rectangle = Box, Line = TopLine, Framed = Frame }

    public enum DragHotZoneHit { None, Up, Down, Top = Up, Bottom = Down }

    /// <summary>
    /// FadeBoth and LeftToRightTop are the names newer forms use for Both and Start.
    /// </summary>
    public enum FadeType { None, Start, End, Both, FadeBoth = Both, LeftToRightTop = Start }

    /// <summary>
    /// Handler signature for a list view's focused-item change.
    /// </summary>
    public delegate void ListViewFocusedChangedEventHandler(object aSender, ListViewFocusedChangedEventArgs e);
}
