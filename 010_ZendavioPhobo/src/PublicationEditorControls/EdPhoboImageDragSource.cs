namespace Zendavio.Phobo.PublicationEditorControls
{
    /// <summary>
    /// represents a object that is dragged from a publication editor control to the publication 
    /// placing control inside another publication editor control.
    /// </summary>
    public class EdPhoboImageDragSource
    {
        /// <summary>
        /// the Image being dragged.
        /// </summary>
        public Designer.EdPhoboImage Image;

        /// <summary>
        /// the Multipage control that the image was dragged from.
        /// </summary>
        public Designer.EdContainerMultiPage MultiPage;
    }
}
