namespace Zendavio.Phobo.PublicationEditorControls
{
    using Zendavio.BrimeRel;

    /// <summary>
    /// The alignment of a component, kept by its ID while a selection drag has removed it.
    /// </summary>
    public class ComponentEdAlign
    {
        public string ComponentID;
        public EdComponent.EdAlign Align;

        public ComponentEdAlign(string aComponentID, EdComponent.EdAlign aAlign)
        {
            ComponentID = aComponentID;
            Align = aAlign;
        }
    }
}
