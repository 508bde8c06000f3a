/*
 * One wizard picture: its gallery medium plus thumbnail, temp file, selected and hover flags.
 */
using System.Drawing;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
    public class RajceThumb
    {
        public ApiMedium Medium;
        public Image Thumb;
        public string TempFilename;
        public bool Selected;
        public bool Hover;
    }
}
