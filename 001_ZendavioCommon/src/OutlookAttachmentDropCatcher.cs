using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Zendavio.Common
{
    /// <summary>
    /// Reads the attachment names from a drop and writes each attachment to a file in the temp
    /// folder, one attachment per index.
    /// </summary>
    public class OutlookAttachmentDropCatcher
    {
        /// <summary>
        /// Clipboard format holding the FILEGROUPDESCRIPTOR block: a 32-bit item count followed by
        /// one fixed-size record per attachment.
        /// </summary>
        public const string GroupIdentifier = "FileGroupDescriptor";
        /// <summary>
        /// Data object containing the drop.
        /// </summary>
        public readonly DataObject DropData;
        /// <summary>
        /// Initializes and processes a new OutlookAttachmentDropCatcher instance with the provided DragDrop parameters.
        /// </summary>
        /// <param name="e">DragEventArgs to provide data for the set fields.</param>
        public OutlookAttachmentDropCatcher(DragEventArgs e)
            : this((DataObject)e.Data)
        {
        }
        public static string[] GetFiles(DragEventArgs e)
        {
            return new OutlookAttachmentDropCatcher(e).GetFiles();
        }
        public static string[] GetFiles(DataObject Data)
        {
            return new OutlookAttachmentDropCatcher(Data).GetFiles();
        }
        /// <summary>
        /// Clipboard format name used to get the actual data of the attachment selected.
        /// </summary>
        DataFormats.Format ContentsIdentifier = DataFormats.GetFormat("FileContents");
        string tempfolder = System.IO.Path.GetTempPath();
        bool alwaysoverwrite = true;
        /// <summary>
        /// Initializes and processes a new OutlookAttachmentDropCatcher instance with the provided DataObject parameter.
        /// </summary>
        /// <param name="Data">The drop data object to provide data for the set fields.</param>
        public OutlookAttachmentDropCatcher(DataObject Data)
        {
            DropData = Data;
            // Throws if the drop has no FileGroupDescriptor data, so only attachment drops should
            // reach this constructor.
            MemoryStream vData = (MemoryStream)Data.GetData(GroupIdentifier);
            ReadHeaders(vData);
            vData.Close();
        }
        private void ReadHeaders(MemoryStream s)
        {
            descriptor = new FILEGROUPDESCRIPTOR(s);
        }

        private FILEGROUPDESCRIPTOR descriptor;
        /// <summary>
        /// Gets the folder to attachments temporary file folder.
        /// </summary>
        string TempFolder
        {
            get { return tempfolder; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                tempfolder = value;
                if (!tempfolder.EndsWith("\\"))
                    tempfolder += "\\";
            }
        }
        public MemoryStream GetStream(string Name)
        {
            return GetStream(IndexOf(Name));
        }
        public int IndexOf(string AttachmentName)
        {
            return Array.IndexOf(descriptor.Names, AttachmentName);
        }
        public MemoryStream GetStream()
        {
            return GetStream(0);
        }
        public MemoryStream GetStream(int Index)
        {
            // Index 0 is read through the managed GetData, which hands back the first FileContents
            // item only; other indices need the COM call with lindex set.
            if (Index == 0)
            {
                MemoryStream vData = (MemoryStream)DropData.GetData(ContentsIdentifier.Name);
                return vData;
            }
            else
                return GetHigherAttachment(Index);
        }
        private MemoryStream GetHigherAttachment(int Index)
        {
            System.Runtime.InteropServices.ComTypes.IDataObject obj = DropData;
            STGMEDIUM vMedium;
            IEnumFORMATETC formats = obj.EnumFormatEtc(DATADIR.DATADIR_GET);
            // Assumes EnumFormatEtc lists formats in the same order and number as GetFormats,
            // because FormatIndex from one array is used to pick an entry from the other.
            int count = DropData.GetFormats().Length;
            FORMATETC[] format = new FORMATETC[count];
            int[] fetched = new int[count];
            formats.Next(count, format, fetched);
            int FormatIndex = Array.IndexOf(DropData.GetFormats(), ContentsIdentifier.Name);
            FORMATETC formatstruct = format[FormatIndex];
            // lindex selects which attachment the FileContents request returns, matching the
            // position in descriptor.Names.
            formatstruct.lindex = Index;
            obj.GetData(ref formatstruct, out vMedium);
            // The medium is taken to hold an IStream pointer, so a provider returning the contents
            // in another medium type would fail this cast.
            System.Runtime.InteropServices.ComTypes.IStream vStream = (System.Runtime.InteropServices.ComTypes.IStream)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(vMedium.unionmember);
            MemoryStream OutgoingStream = new MemoryStream();
            /// generic read buffer
            byte[] iBuffer = new byte[1024];
            /// handle to incomming bytes count
            UInt64 cBytes = 0;
            /// allocate some memory to feed IStream.Read method thus we're getting information on the real bytes transfered
            IntPtr vHandle = Marshal.AllocHGlobal(8);
            /// initialize allocated memory
            Marshal.StructureToPtr(cBytes, vHandle, true);
            /// feed the buffer until IStream.Read gives back zero bytes of data
            try
                {
                // Reads in 1024-byte chunks; a read reporting zero bytes ends the loop, so a
                // 2500-byte attachment takes 1024 + 1024 + 452 and then one empty read.
                while (true)
                {
                    /// copy incoming bytes to buffer
                    vStream.Read(iBuffer, 1024, vHandle);
                    // get count of incoming bytes
                    cBytes = (UInt32)Marshal.PtrToStructure(vHandle, typeof(UInt32));
                    /// boom out of the loop if there's no more incoming bytes
                    if (cBytes == 0) break;
                    /// write the buffer's contents to the memory stream
                    OutgoingStream.Write(iBuffer, 0, (int)cBytes);
                }
            }
            finally
            {
                // don't forget to release the handle, even in case of an error
                Marshal.FreeHGlobal(vHandle);
            }
            // The returned stream is positioned at its end; callers use ToArray, which ignores the
            // position.
            return OutgoingStream;
        }
        /// <summary>
        /// Gets the number of attachments dragged from Outlook.
        /// </summary>
        public int AttachmentCount { get { return descriptor.Names.Length; } }
        /// <summary>
        /// Gets the names of the attachments dragged from Outlook.
        /// </summary>
        public string[] GetNames()
        {
            return descriptor.Names;
        }
        /// <summary>
        /// Gets the temporary file attachment file name.
        /// </summary>
        public string GetFile(string Name)
        {
            return GetFile(IndexOf(Name));
        }
        /// <summary>
        /// Gets the first temporary file attachment file name.
        /// </summary>
        public string GetFile()
        {
            return GetFile(0);
        }
        /// <summary>
        /// Gets the temporary file attachment file name.
        /// </summary>
        public string GetFile(int Index)
        {
            // An unknown name gives IndexOf -1, and this indexer then throws.
            string Name = descriptor.Names[Index];
            // GetFileName drops any folder part of the name, so the file always lands directly in
            // the temp folder.
            string Path = tempfolder + System.IO.Path.GetFileName(Name);
            return SaveAttachment(Name, Path);
        }
        public bool AlwaysOverwrite
        {
            get
            {
                return alwaysoverwrite;
            }
            set
            {
                alwaysoverwrite = value;
            }
        }
        public string SaveAttachment(string AttachmentName, string Path)
        {
            return SaveAttachment(AttachmentName, Path, alwaysoverwrite);
        }
        public string SaveAttachment(int AttachmentIndex, string Path)
        {
            return SaveAttachment(AttachmentIndex, Path, alwaysoverwrite);
        }
        public string SaveAttachment(string AttachmentName, string Path, bool AlwaysOverwrite)
        {
            return SaveAttachment(IndexOf(AttachmentName), Path, AlwaysOverwrite);
        }

        public string SaveAttachment(int AttachmentIndex, string Path, bool AlwaysOverwrite)
        {
            // Asks only when overwriting is off and the file is already there: Cancel returns
            // null, No keeps the existing file and returns its path, Yes falls through and
            // rewrites it.
            if (!AlwaysOverwrite && File.Exists(Path))
            {
                DialogResult Over = MessageBox.Show("Temporary file for " + descriptor.Names[AttachmentIndex] + " allready exists. Overwrite?", "file exists",
                    MessageBoxButtons.YesNoCancel);
                if (Over == DialogResult.Cancel)
                    return null;
                else if (Over == DialogResult.No)
                    return Path;
            }
            // The whole attachment is held in memory before it is written.
            File.WriteAllBytes(Path, GetStream(AttachmentIndex).ToArray());
            return Path;
        }
        public string[] GetFiles()
        {
            string[] vFiles = new string[descriptor.Names.Length];
            int i = 0;
            // Each name is looked up again through IndexOf, so two attachments with the same name
            // both resolve to the first index and save the same contents.
            foreach (string vAttName in descriptor.Names)
                vFiles[i++] = GetFile(vAttName);
            return vFiles;
        }
        struct FILETIME
        {
            private Int32 dwLowDateTime;
            private Int32 dwHighDateTime;
            public FILETIME(BinaryReader br)
            {
                dwLowDateTime = br.ReadInt32();
                dwHighDateTime = br.ReadInt32();
            }
        }
        struct CLSID
        {
            byte[] ID;
            public CLSID(BinaryReader br)
            {
                ID = br.ReadBytes(16);
            }
        }
        struct SizeL
        {
            public Int32 X, Y;
            public SizeL(BinaryReader br)
            {
                X = br.ReadInt32();
                Y = br.ReadInt32();
            }
        }
        /// <summary>
        /// Field order follows the native FILEDESCRIPTORA layout; the reads must stay in this order
        /// to keep the stream aligned for the next record.
        /// </summary>
        struct FILEDESCRIPTOR
        {
            private Int32 dwFlags;
            private CLSID clsid;
            private SizeL sizel;
            private SizeL pointl;
            private Int32 dwFileAttributes;
            private FILETIME ftCreationTime;
            private FILETIME ftLastAccessTime;
            private FILETIME ftLastWriteTime;
            private Int32 nFileSizeHigh;
            private Int32 nFileSizeLow;
            public string FileName;
            public FILEDESCRIPTOR(BinaryReader br)
            {
                dwFlags = br.ReadInt32();
                clsid = new CLSID(br);
                sizel = new SizeL(br);
                pointl = new SizeL(br);
                dwFileAttributes = br.ReadInt32();
                ftCreationTime = new FILETIME(br);
                ftLastAccessTime = new FILETIME(br);
                ftLastWriteTime = new FILETIME(br);
                nFileSizeHigh = br.ReadInt32();
                nFileSizeLow = br.ReadInt32();
                // The name is a fixed 256-byte ANSI field ending at the first zero byte, decoded
                // as ASCII, so non-ASCII characters do not come through intact.
                byte[] vName = br.ReadBytes(256);
                int len = 0;
                while (len < 256 && vName[len] != 0) len++;
                FileName = Encoding.ASCII.GetString(vName, 0, len);
                // Skips four more bytes after the name so the following record is read from the
                // right offset.
                br.ReadInt32(); //padding
            }
        }
        struct FILEGROUPDESCRIPTOR
        {
            private UInt32 cItems;
            private FILEDESCRIPTOR[] fgd;
            public readonly string[] Names;
            public FILEGROUPDESCRIPTOR(MemoryStream s)
            {
                BinaryReader br = new BinaryReader(s);
                // cItems comes straight from the drop data; a count of zero gives empty name
                // arrays and GetFiles returns an empty array.
                cItems = br.ReadUInt32();
                fgd = new FILEDESCRIPTOR[cItems];
                Names = new string[cItems];
                for (int i = 0; i < cItems; i++)
                {
                    fgd[i] = new FILEDESCRIPTOR(br);
                    Names[i] = fgd[i].FileName;
                }
            }
        }
    }
}
