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
    public enum ImageToolbarButton { ZoomIn, ZoomOut, Zoom2Fit, RotateCW, RotateCCW, Unplace, HandModeOn, HandModeOff, ToolbarClick,
        // The later version's name: the picture fitted into its frame again.
        BestFit = Zoom2Fit }
    public enum SelectionOperationType { 
		Started, 
		Finished, 
		FinishedUnchanged, 
		Canceled, 
		Deselect, 
		Deleted, 
		DragPicture, 
		EditText,
		KeyboardStep,
		// The later version's name: a picture of the selection was deleted; the selection does
		// not raise it.
		ImageDelete,
		// The later version's names: a drag of the selection started, was cancelled, finished
		// with a change, or finished unchanged (the drag is over, nothing to save); the selected
		// components are to be deleted.
		DragStart = Started,
		DragCancel = Canceled,
		DragComplete = Finished,
		SelectionChange = FinishedUnchanged,
		DeleteComponent = Deleted
	}
}
