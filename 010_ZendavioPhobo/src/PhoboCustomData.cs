using System.Drawing;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.Customization
{
    /// <summary>
    /// The pictures that mark this build of the program: the first page's welcome picture and the
    /// logo beside it.
    /// </summary>
    internal static class PhoboCustomData
    {
        public static Image WelcomePicture
        {
            get { return Resources.introScreen_new; }
        }

        public static Image TopLogo
        {
            get { return Resources.HeySmileTransparent; }
        }
    }
}
