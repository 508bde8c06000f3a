using System.Windows.Forms;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;

using Zendavio.Phobo.BusLa.Properties;
using Zendavio.LorsaVan;


namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Informace pro vytvoření tasků pro upload, který je inicializován v DB.
    /// </summary>
    internal struct UploadTaskInfo
    {
        /// <summary>
        /// Carried in the upload task's Tag and read back when the task finishes.
        /// </summary>
        public int PubID;       // Číslo publikace
        public int OimID;       // Číslo obrázku
        /// <summary>
        /// Name on the server (picture ID plus extension), not the local path.
        /// </summary>
        public string ImageFileName; // Název odeslaného souboru
    
        public UploadTaskInfo(int aPubID, int aOimID, string aImageFileName)
        {
            this.PubID = aPubID;
            this.OimID = aOimID;
            this.ImageFileName = aImageFileName;
        }
    }
}
