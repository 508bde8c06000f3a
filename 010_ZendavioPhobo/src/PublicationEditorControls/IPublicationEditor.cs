using Zendavio.BrimeRel;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo.PublicationEditorControls
{
    /// <summary>
    /// The book editor as UndoBuffer, the undo steps and PublicationOperation reach it through
    /// UndoBuffer.PublicationEditor: the WinForms shell's ucPublicationEditor or the WPF shell's
    /// wcPublicationEditor, whichever was made last.
    /// </summary>
    public interface IPublicationEditor
    {
        Publication Publication { get; }

        int MultipageIndex { get; }

        bool ShowPage(int aPageID);

        void SetPage(int aMultipageIndex);

        EdContainerMultiPage LoadSpreadEditor(int aMultipageIndex);

        void ucSpreadEditor_InvalidateSpreadCard(DataPublicationPage aPage);

        void ActualizeThumbSize();

        void GlobalReReadPublication();

        void InsertUnplacedToStack(AlbumPicture aPicture, int aIndex);

        void SetUnplacedPicturesSort();
    }
}
