// Stand-in for the WinForms drag-and-drop helper library (SwfDragDropLib), outside code that is not
// in the repository. Written for this project from the calls the program makes (ucAlbumPictureList,
// ucSpreadEditor): a drag carries its object in DragDropData.Data for the drop targets of the
// program; the drag image and the drop description that the library shows through the Windows
// shell are not drawn here (Mono has no shell drag images), so the target calls only track the drag.
using System.Drawing;
using System.Windows.Forms;

namespace Zendavio.Controls.SwfDragDropLib
{
    /// <summary>
    /// The object of the drag in progress, null between drags.
    /// </summary>
    public static class DragDropData
    {
        public static object Data;
    }

    public static class DragSourceHelper
    {
        /// <summary>
        /// Drags aData from aControl; the call returns when the drag ends, with the effect of the
        /// drop. The drag image aDragImage (held at aCursorOffset) is not shown here.
        /// </summary>
        public static DragDropEffects DoDragDrop(Control aControl, Bitmap aDragImage, Point aCursorOffset, DragDropEffects aAllowedEffects, object aData)
        {
            DragDropData.Data = aData;
            try
            {
                return aControl.DoDragDrop(new DataObject(aData), aAllowedEffects);
            }
            finally
            {
                DragDropData.Data = null;
            }
        }
    }

    public static class DropTargetHelper
    {
        /// <summary>
        /// The control the drag is over, null when it is over none of the program's targets.
        /// </summary>
        public static Control Target { get; private set; }

        public static void DragEnter(Control aTarget, IDataObject aData, Point aCursorPosition, DragDropEffects aEffect, string aDescription, string aInsert)
        {
            Target = aTarget;
        }

        public static void DragOver(Point aCursorPosition, DragDropEffects aEffect)
        {
        }

        public static void DragLeave(Control aTarget)
        {
            if (Target == aTarget)
                Target = null;
        }

        public static void Drop(IDataObject aData, Point aCursorPosition, DragDropEffects aEffect)
        {
            Target = null;
        }
    }
}
