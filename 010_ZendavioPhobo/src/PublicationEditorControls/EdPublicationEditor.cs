namespace Zendavio.Phobo.PublicationEditorControls
{
    using Zendavio.BrimeRel;

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aRightPage">the Selected page on right.</param>
    public delegate void PageMouseClickEvent(bool aRightPage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPhoboImage">the EdPhoboImage to unplace.</param>
    public delegate void UnplaceImageEvent(EdPhoboImage aPhoboImage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPage">The page of the spread card.</param>
    public delegate void InvalidateSpreadCardEvent(DataPublicationPage aPage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPhoboImage">the EdPhoboImage whose changes are saved.</param>
    public delegate void SaveImageChangesEvent(EdPhoboImage aPhoboImage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPosX">the mouse posX position EdPublicationEditor.GetMousePositionPage().X</param>
    /// <returns>Return true to allow changing of page template.</returns>
    public delegate bool CanChangeTemplateEvent(int aPosX);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPosX">the mouse posX position EdPublicationEditor.GetMousePositionPage().X</param>
    public delegate void ChangeTemplateEvent(int aPosX);
}
