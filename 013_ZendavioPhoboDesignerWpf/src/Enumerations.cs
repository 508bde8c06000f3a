using System.Windows;
using System.Windows.Shapes;

using Zendavio.WPFFonts;

namespace Zendavio.Phobo.DesignerWpf
{
    /// <summary>
    /// LineNWSE and LineNESW name the two diagonal directions a line component can run.
    /// </summary>
    public enum enComponentType { Box, LineNWSE, LineNESW,
        // The later version's names: a regular (box-shaped) component and the two line directions.
        eTypeRegular = Box, eTypeLineNWSE = LineNWSE, eTypeLineNESW = LineNESW }
    public enum enHitTestType { Rect, Line }
    /// <summary>
    /// ToolbarClick marks a click on the toolbar that hit none of its buttons.
    /// </summary>
    public enum ImageToolbarButton { ZoomIn, ZoomOut, Zoom2Fit, RotateCW, RotateCCW, Unplace, HandModeOn, HandModeOff, ToolbarClick }
    public enum SelectionOperationType { 
		Started, 
		Finished, 
		FinishedUnchanged, 
		Canceled, 
		Deselect, 
		Deleted, 
		DragPicture, 
		EditText,
		KeyboardStep
	}
}
