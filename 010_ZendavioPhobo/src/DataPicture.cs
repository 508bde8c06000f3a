using System;
using System.Drawing;
using Zendavio.Phobo.Wizard;
using Zendavio.Phobo.Properties;
using Zendavio.SQL.Module;
using System.Windows.Forms;
using Zendavio.Common;
using System.IO;
using Zendavio.BrimeRel;
using Zendavio.Common.ZLib;
using Zendavio.Common.Data;

namespace Zendavio.Phobo
{
    public partial class DataPicture : WizDataCommonObject
    {
        public static Image WarningImage;

        private int? fppgID;
        private int foimOrder;


        public bool SaveToDB;
        /// <summary>
        /// PicID, size, date, cache flag and file name are only read from the database and never
        /// changed.
        /// </summary>
        public int PicID;                               // hodnota se pouze z DB nacita, nemeni se
        public int? PicWidth;                           // hodnota se pouze z DB nacita, nemeni se
        public int? PicHeight;                          // hodnota se pouze z DB nacita, nemeni se
        public DateTime PicDateTime;                    // hodnota se pouze z DB nacita, nemeni se
        public enEdRotation OimRotation;
        public bool OimCached;                          // hodnota se pouze z DB nacita, nemeni se
        public string OimFileName;                      // hodnota se pouze z DB nacita, nemeni se


        /// <summary>
        /// Setting OimOrder or PpgID also resets the matching _NewValue field, so a pending value
        /// only lives until the next direct assignment or CommitNewValues.
        /// </summary>
        public int OimOrder
        {
            get { return foimOrder; }
            set 
            { 
                foimOrder = value;
                OimOrder_NewValue = foimOrder;
            }
        }

        public int? PpgID
        {
            get { return fppgID; }
            set    
            { 
                fppgID = value;
                PpgID_NewValue = fppgID;
            }

        }
        
        public int OimOrder_NewValue;
        public int? PpgID_NewValue;

        private bool fSelected4;

        /// <summary>
        /// A placed picture (one with a page) can never be selected; assigning true to it stores
        /// false.
        /// </summary>
        public bool Selected4
        {
            get
            { return fSelected4; }

            set
            { fSelected4 = value && !IsPlaced(); }
        }

        public Boolean IsPlaced()
        { return PpgID != null; }

        public Boolean IsUnplacedAndValid()
        { return !IsPlaced() && IsValidPicture(); }

        public void OpenInDefBrowser()
        { 
            if (File.Exists(OimFileName))
                System.Diagnostics.Process.Start(OimFileName);
            else
                MessageBox.Show(String.Format(Resources.Page4Pictures_FileNotFound, OimFileName));
        }

        /// <summary>
        /// The warning image is decoded once for the whole type and shared by every instance.
        /// </summary>
        static DataPicture()
        {
            using (System.IO.MemoryStream lMemoryStream = new System.IO.MemoryStream(Resources.Warning))
            using (Image lSourceImage = Image.FromStream(lMemoryStream))
            {
                WarningImage = new Bitmap(lSourceImage);
            }
        }

        
    }
}
