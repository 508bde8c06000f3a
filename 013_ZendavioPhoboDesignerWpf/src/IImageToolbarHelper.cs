/*
 * Lets an image toolbar query a component's picture and act on it: visibility, zoom, rotation,
 * unplacing, and access to the WPF image and its bounds.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zendavio.Phobo.DesignerWpf {
    public interface IImageToolbarHelper {
        bool ToolbarVisible(EditableComponent aComponent);
        /// <summary>
        /// Has the same signature as the CheckBounds delegate, so this method converts to it.
        /// </summary>
        Rect CheckBounds(Rect aRect, Vector aOffset);
        void ZoomImage(EditableComponent aComponent, ImageToolbarButton aButton);
        void RotateImage(EditableComponent aComponent, ImageToolbarButton aButton);
        void UnplaceImage(EditableComponent aComponent);
        void GetWPFImageInfo(EditableComponent aComponent, out Image aImage, out Rect aBounds);
    }
}
