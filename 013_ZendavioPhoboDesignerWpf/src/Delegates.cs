/*
 * Declares a callback that maps a rectangle and an offset to a rectangle.
 */
using System.Windows;

namespace Zendavio.Phobo.DesignerWpf {
    public delegate Rect CheckBounds(Rect aRect, Vector aOffset);
}
