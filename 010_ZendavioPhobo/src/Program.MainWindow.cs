using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo
{
    /// <summary>
    /// The later version's main window and the workers it starts; frmMain sets them when it loads.
    /// </summary>
    static partial class Program
    {
        public static frmMain MainForm;
        public static PublicationUploadWorker UploadWorker;
        public static BusLa.ThreadProcessingCopy CopyThread;
        public static BusLa.ThreadProcessingThumb ThumbThread;
        // The WPF shell's helper; whatever starts that shell makes it before MainUtils.Init(wcMain).
        public static MainUtils Utils;
    }
}
