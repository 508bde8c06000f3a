/*
 * Reads the file names and contents that a drag-and-drop of mail attachments carries as
 * FileGroupDescriptor and FileContents data, and saves them as files. The constructor parses the
 * descriptor stream into a list of names. Names are looked up to get indexes, and indexes are used
 * to fetch each attachment's bytes. Attachment 0 comes through the managed DataObject, later ones
 * through the COM IDataObject with lindex set. GetFiles chains these steps for every name and
 * returns the written paths.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Net.Mail;


namespace Zendavio.Controls
{
    public class OutlookAttachmentDropCatcher
    {
        #region Setup data
        public const string GroupIdentifier = "FileGroupDescriptor";
        private DataFormats.Format ContentsIdentifier = DataFormats.GetFormat("FileContents");

        /*======================================================
            Structures
        =======================================================*/
        [StructLayout(LayoutKind.Sequential)]private struct FILETIME 
        {
          private Int32 dwLowDateTime; 
          private Int32 dwHighDateTime;

          public FILETIME(System.IO.BinaryReader br)
          {
            dwLowDateTime=br.ReadInt32();
            dwHighDateTime=br.ReadInt32();
          }

        }


        [StructLayout(LayoutKind.Sequential)]private struct CLSID
        {private byte [] ID;
          public CLSID(System.IO.BinaryReader br)
          {ID=br.ReadBytes(16);
          }
        }

        [StructLayout(LayoutKind.Sequential)]private struct SizeL{
          public Int32 X;
          public Int32 Y;
    
          public SizeL(System.IO.BinaryReader br)
          {X=br.ReadInt32();
            Y=br.ReadInt32();
          }
        }


        [StructLayout(LayoutKind.Sequential)]private struct FILEDESCRIPTOR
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
    
          [MarshalAs (UnmanagedType.ByValTStr, SizeConst=256)] public string FileName;

          /// <summary>
          /// Consumes fields in their binary order: 4+16+8+8+4+24+4+4 bytes, then a 260-byte name
          /// slot, so each descriptor takes 332 bytes and the reader ends at the start of the next
          /// one.
          /// </summary>
          public FILEDESCRIPTOR(System.IO.BinaryReader br)
          {dwFlags=br.ReadInt32();
            clsid=new CLSID(br);
            sizel=new SizeL(br);
            pointl=new SizeL(br);
            dwFileAttributes=br.ReadInt32();
            ftCreationTime=new FILETIME(br);
            ftLastAccessTime=new FILETIME(br);
            ftLastWriteTime=new FILETIME(br);
            nFileSizeHigh=br.ReadInt32();
            nFileSizeLow=br.ReadInt32();
      
            byte[] tmp=br.ReadBytes(256);
            int i=0;
            // Stops at the first zero byte, or at 256 if there is none; the bytes "a.txt" followed
            // by zero give i=5 and the name "a.txt".
            for(;i<256 && tmp[i]!=0; i++);
            FileName = System.Text.Encoding.ASCII.GetString(tmp,0,i);
      
            // Skips the last four bytes of the name slot, which the 256-byte read above leaves
            // unread.
            br.ReadInt32();
          }
     
        }


        private struct FILEGROUPDESCRIPTOR
        {
          private UInt32 cItems;
          private FILEDESCRIPTOR[] fgd;
          public readonly string[] Names;

          /// <summary>
          /// The stream starts with a 32-bit item count followed by that many descriptors; a count
          /// of zero yields empty Names.
          /// </summary>
          public FILEGROUPDESCRIPTOR(System.IO.MemoryStream s)
          {
            System.IO.BinaryReader br=new BinaryReader(s);
            cItems=br.ReadUInt32();
            fgd=new FILEDESCRIPTOR[cItems];
            Names=new string[cItems];
            for(int i=0;i<cItems;i++)
            {fgd[i]=new FILEDESCRIPTOR(br);
              Names[i]=fgd[i].FileName;
            }
          }
        }


        #endregion //Setup data


        #region Public members

        public readonly DataObject DropData;

        public static string[] GetFiles(DragEventArgs e)
        {return new OutlookAttachmentDropCatcher(e).GetFiles();}

        public static string[] GetFiles(DataObject Data)
        {return new OutlookAttachmentDropCatcher(Data).GetFiles();}

        #endregion //Public members


        #region Constructor

        public OutlookAttachmentDropCatcher(DragEventArgs e):this((DataObject)e.Data)
        {
        }

        private FILEGROUPDESCRIPTOR descriptor;

        public OutlookAttachmentDropCatcher(DataObject Data)
        {
            DropData=Data;
            // The descriptor stream is parsed completely and then closed; contents are fetched
            // later from DropData, so the DataObject must stay usable.
            MemoryStream s=(MemoryStream)Data.GetData(GroupIdentifier);
            ReadHeaders(s);
            s.Close();
        }

        private void ReadHeaders(MemoryStream s){
          descriptor=new FILEGROUPDESCRIPTOR(s);
        }

        #endregion //Constructor

        #region Temporary files

        private string tempfolder=Path.GetTempPath();

        /// <summary>
        /// The setter appends a backslash so names can be joined to the folder by plain
        /// concatenation, as GetFile does.
        /// </summary>
        private string TempFolder{get{return tempfolder;}set{
            if(value==null)
              throw new ArgumentNullException();
            tempfolder=value;
            if(!tempfolder.EndsWith(@"\"))
              tempfolder+=@"\";
          }}

      #endregion //Temporary files

      #region Saving attachments
      public MemoryStream GetStream(string Name)
      {return GetStream(IndexOf(Name));}

      /// <summary>
      /// Returns -1 when no attachment has that name; with repeated names the first match wins.
      /// </summary>
      public int IndexOf(string AttachmentName)
      {return Array.IndexOf(descriptor.Names,AttachmentName);}

      public MemoryStream GetStream()
      {return GetStream(0);}

      /// <summary>
      /// Index 0 is fetched through the managed GetData call; any other index goes through the COM
      /// path, which can pass lindex.
      /// </summary>
      public MemoryStream GetStream(int Index)
      {
        if(Index==0)
        {MemoryStream fs=(MemoryStream)DropData.GetData(ContentsIdentifier.Name);
          return fs;
        }
        return GetHigherAttachment(Index);
      }

      private MemoryStream GetHigherAttachment(int Index){
      
        System.Runtime.InteropServices.ComTypes.IDataObject idataobject=DropData;
        STGMEDIUM medium;
        // Fetches as many FORMATETC entries as GetFormats reports, then takes the one at the
        // position where FileContents appears in that list and sets its lindex to the wanted
        // attachment.
        IEnumFORMATETC fenum=idataobject.EnumFormatEtc(DATADIR.DATADIR_GET); 
        int count=DropData.GetFormats().Length;
        FORMATETC[] arr=new FORMATETC[count];
        int[] fetched=new int[count];
        fenum.Next(count,arr,fetched);
        int findex=Array.IndexOf(DropData.GetFormats(),ContentsIdentifier.Name);
        FORMATETC format=arr[findex];
        format.lindex=Index;
        idataobject.GetData(ref format, out medium);
        // Treats the medium's unionmember as an IStream and copies it into a new MemoryStream in
        // 1024-byte chunks.
        IStream istr=(IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
        MemoryStream s=new MemoryStream();
        byte[] buffer=new byte[1024];
        ulong read=0;
        IntPtr uread=Marshal.AllocHGlobal(8);
        Marshal.StructureToPtr(read,uread,true);
        try
        {
        do{
          // Each Read writes its byte count into the unmanaged buffer, which is then read back; a
          // count of zero ends the copy, and the buffer is freed in finally even if Read throws.
          istr.Read(buffer,1024,uread);
          read=(uint)Marshal.PtrToStructure(uread,typeof(uint));
          if(read==0)
            break;
          s.Write(buffer,0,(int)read);
          }while(true);
        }finally{Marshal.FreeHGlobal(uread);}
      
        return s;
      
      }

      public int AttachmentCount{get{return descriptor.Names.Length;}}
      public string[] GetNames(){return descriptor.Names;}

      public string GetFile(string Name)
      {return GetFile(IndexOf(Name));}

      public string GetFile()
      {return GetFile(0);}

      /// <summary>
      /// Resolves the temp folder and the joined path, and throws unless the result lies inside the
      /// folder and is not the folder itself; "..\x.txt" resolves to the parent folder and an empty
      /// name to the folder, so both are rejected.
      /// </summary>
      public string GetFile(int Index)
      {string aname=descriptor.Names[Index];
        string path=tempfolder+aname;
        string folder=System.IO.Path.GetFullPath(tempfolder);
        string fullpath=System.IO.Path.GetFullPath(path);
        if(!fullpath.StartsWith(folder,StringComparison.OrdinalIgnoreCase) || fullpath.Length==folder.Length)
          throw new ArgumentException("Attachment name does not denote a file in the temporary folder: "+aname);
        return SaveAttachment(aname,path);
      }

      /// <summary>
      /// Defaults to true, so GetFile and the SaveAttachment overloads without a flag replace
      /// existing files without asking.
      /// </summary>
      private bool alwaysoverwrite=true;
      public bool AlwaysOverwrite{get{return alwaysoverwrite;}set{alwaysoverwrite=value;}}

      public string SaveAttachment(string AttachmentName, string Path)
      {
        return SaveAttachment(AttachmentName,Path,alwaysoverwrite);
      }

      public string SaveAttachment(int AttachmentIndex, string Path)
      {
        return SaveAttachment(AttachmentIndex, Path, alwaysoverwrite);
      }

      public string SaveAttachment(string AttachmentName, string Path, bool AlwaysOverwrite)
      {
        return SaveAttachment(IndexOf(AttachmentName),Path, AlwaysOverwrite);
      }

      public string SaveAttachment(int AttachmentIndex, string Path, bool AlwaysOverwrite)
      {
          // When overwriting is off and the file exists, the user chooses: Cancel returns null and
          // writes nothing, No returns the path and keeps the existing file, Yes falls through and
          // overwrites.
          if (!AlwaysOverwrite)
              if (System.IO.File.Exists(Path))
              {
                  DialogResult r = System.Windows.Forms.MessageBox.Show(
                      WinFormsUtils.MainForm,
                      "Temporary file for " + descriptor.Names[AttachmentIndex] + " allready exists. Overwrite?", "file exists",
                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                  if (r == DialogResult.Cancel)
                      return null;
                  if (r == DialogResult.No)
                      return Path;
              }
          MemoryStream f = GetStream(AttachmentIndex);
          System.IO.File.WriteAllBytes(Path, f.ToArray());
          
          return Path;
      }

      /// <summary>
      /// Saves each attachment by name, in descriptor order, and returns the paths in that order;
      /// because names are looked up again, a repeated name saves the first such attachment each
      /// time.
      /// </summary>
      public string[] GetFiles()
      {
        string[] tmp=new string[descriptor.Names.Length];

        int i=0;

        foreach(string s in descriptor.Names)
          tmp[i++]=GetFile(s);

        return tmp;
      }

      #endregion //Saving attachemnts
        
    }
}
