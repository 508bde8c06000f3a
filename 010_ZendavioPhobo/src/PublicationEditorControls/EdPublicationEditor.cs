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

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aAlbumPicture">the album picture dropped on the spread.</param>
    /// <param name="aPhoboImage">the EdPhoboImage the picture is placed into.</param>
    public delegate void PlaceImageEvent(Zendavio.Phobo.BusLa.AlbumPicture aAlbumPicture, EdPhoboImage aPhoboImage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPhoboImageSource">the dragged image and the multipage it comes from.</param>
    /// <param name="aPhoboImage">the EdPhoboImage the picture is moved into.</param>
    public delegate void ChangeImagePlacementEvent(EdPhoboImageDragSource aPhoboImageSource, EdPhoboImage aPhoboImage);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aComponent">the component under the mouse, or null.</param>
    /// <param name="aPoint">the mouse position in the editor's client coordinates.</param>
    public delegate void TipSupport_MouseMoveEvent(EdComponent aComponent, System.Drawing.Point aPoint);

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    public delegate void TipSupport_MouseLeaveEvent();

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    public delegate void TipSupport_MouseEnterEvent();

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    public delegate void TipSupport_MouseDownEvent();

    /// <summary>
    /// EdPublicationEditor delegate.
    /// </summary>
    /// <param name="aPoint">the mouse position in screen coordinates.</param>
    /// <param name="aPage">the page under the mouse, or null.</param>
    public delegate void ShowPopupEvent(System.Drawing.Point aPoint, EdContainerPageItem aPage);
}
