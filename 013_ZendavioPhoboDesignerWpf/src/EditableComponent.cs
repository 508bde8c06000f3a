/*
 * Defines the abstract contract that a designer component implements for selection editing. It
 * reports its identity, type, bounds, rotation, stroke and selection kind. It is told of bound
 * changes while editing and told again, with a finalize flag, when the change is done.
 */
using System.Windows;
using System.Windows.Input;

namespace Zendavio.Phobo.DesignerWpf {
    public abstract class EditableComponent {
        /// <summary>
        /// This nested enum is a separate type from the namespace-level ZoomAction with the same
        /// members, so neither converts to the other implicitly.
        /// </summary>
        public enum ZoomAction { ZoomIn, ZoomOut, Zoom2Fit }
        public abstract string GetID();
        public abstract enComponentType GetEditType();
        public abstract Rect GetBounds();
        public abstract double GetRotation();
        public abstract Rect GetMoverBounds();
        public abstract double GetStrokeWidth();
        public abstract bool GetOverflow();
        public abstract wcSelection.enSelectionType GetSelectionType();
        public abstract void BoundsChanging(Rect aNewBounds, double aNewAngle, enComponentType aComponentType);
        public abstract void InnerBoundsChanging(Rect aNewBounds);
        public abstract void BoundsChanged(bool aFinalize);
        public abstract ModifierKeys Modifiers();
    }
}
