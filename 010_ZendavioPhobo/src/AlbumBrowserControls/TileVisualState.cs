namespace Zendavio.Phobo.AlbumBrowserControls
{
    /// <summary>
    /// How a tile is drawn for its mouse-over, selected and focused state (see
    /// TileVisualStateMultiValueConverter and AlbumPictureContentPresenter).
    /// </summary>
    public enum TileVisualState
    {
        Normal,
        Hover,
        Selected,
        SelectedHover,
        SelectedFocused,
        SelectedFocused2,
        Focused,
        FocusedHover
    }
}
