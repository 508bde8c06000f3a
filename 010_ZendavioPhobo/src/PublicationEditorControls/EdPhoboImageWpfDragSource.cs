/*
 * Groups an element, an image and a multi-page container as plain public fields.
 */
using System.Windows;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;

namespace Zendavio.Phobo.PublicationEditorControls
{
    public class EdPhoboImageWpfDragSource
    {
        public FrameworkElement ImageParent;

        public EdPhoboImage Image;

        public EdContainerMultiPage MultiPage;
    }
}
