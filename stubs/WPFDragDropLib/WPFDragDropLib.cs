// Stand-in for the WPF drag-and-drop helper library (WPFDragDropLib), outside code that is not
// in the repository; the WPF counterpart of stubs/SwfDragDropLib. Written for this project from
// the calls the program makes (wcSpreadEditor, wcAlbumPictureList): a drag carries its object in
// DragDropData.Data for the drop targets of the program, and in the drag's data object under the
// object's type; the drag image and the drop description that the library shows through the
// Windows shell are not drawn here, so the target calls only track the drag.
using System;
using System.Windows;

namespace Zendavio.Controls.WPFDragDropLib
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
        /// Drags aData from aSource; the call returns when the drag ends, with the effect of the
        /// drop. The drag image aDragImage (held at aCursorOffset) is not shown here.
        /// </summary>
        public static DragDropEffects DoDragDrop(DependencyObject aSource, System.Drawing.Bitmap aDragImage, Point aCursorOffset, DragDropEffects aAllowedEffects, object aData)
        {
            DragDropData.Data = aData;
            try
            {
                return DragDrop.DoDragDrop(aSource, new DataObject(aData), aAllowedEffects);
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
        /// The window (by its handle) the drag is over, IntPtr.Zero when it is over none of the
        /// program's targets.
        /// </summary>
        public static IntPtr Target { get; private set; }

        public static void DragEnter(IntPtr aTarget, IDataObject aData, Point aCursorPosition, DragDropEffects aEffect, string aDescription, string aInsert)
        {
            Target = aTarget;
        }

        public static void DragOver(Point aCursorPosition, DragDropEffects aEffect)
        {
        }

        public static void DragLeave(IDataObject aData)
        {
            Target = IntPtr.Zero;
        }

        public static void Drop(IDataObject aData, Point aCursorPosition, DragDropEffects aEffect)
        {
            Target = IntPtr.Zero;
        }
    }
}
