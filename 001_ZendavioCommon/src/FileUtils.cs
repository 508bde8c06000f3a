using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace Zendavio.Common
{
    /// <summary>
    /// File helpers: hashes, copies and deletes that report instead of throwing, and the checks
    /// that tell where a picture comes from and whether it is still the same file.
    /// </summary>
    public sealed class FileUtils
    {
        /// <summary>
        /// MD5 of the file's content as a hex string.
        /// </summary>
        public static string CalculateFileHash(string aFileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                return ConvertUtils.BytesToHexString(md5.ComputeHash(stream));
        }

        public static string ForceCreateDirectory(string aDirectoryName)
        {
            if (!Directory.Exists(aDirectoryName))
                Directory.CreateDirectory(aDirectoryName);
            return aDirectoryName;
        }

        public static bool SafeCopyFile(string aSourceFileName, string aDestFileName)
        {
            try
            {
                File.Copy(aSourceFileName, aDestFileName, true);
                return true;
            }
            catch (Exception e)
            {
                ApplicationLog.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Opens the folder that holds the file.
        /// </summary>
        public static void ShowFileInfo(string aFileName)
        {
            System.Diagnostics.Process.Start(Path.GetDirectoryName(Path.GetFullPath(aFileName)));
        }

        public static bool SafeDeleteFile(string aFileName)
        {
            try
            {
                File.Delete(aFileName);
                return true;
            }
            catch (Exception e)
            {
                ApplicationLog.LogException(e);
                return false;
            }
        }

        public static bool SafeQueryFileInformation(string aFileName, out DateTime aFileDate, out long aFileSize)
        {
            try
            {
                FileInfo info = new FileInfo(aFileName);
                aFileDate = info.LastWriteTime;
                aFileSize = info.Length;
                return true;
            }
            catch (Exception)
            {
                aFileDate = DateTime.MinValue;
                aFileSize = 0;
                return false;
            }
        }

        /// <summary>
        /// True while the file still has the date (to the second) and size recorded for it.
        /// </summary>
        public static bool VerifyFile(string aFileName, DateTime aFileDate, long aFileSize)
        {
            DateTime fileDate;
            long fileSize;
            return SafeQueryFileInformation(aFileName, out fileDate, out fileSize) && fileSize == aFileSize
                && Math.Abs((fileDate - aFileDate).TotalSeconds) < 1;
        }

        /// <summary>
        /// A picture kept where the user has it is stored with its full path; one copied into the
        /// cache only by its name.
        /// </summary>
        public static bool IsLinkedFile(string aFileName)
        {
            return Path.IsPathRooted(aFileName);
        }

        public static FileSourceType QueryFileSourceType(string aFileName)
        {
            if (!File.Exists(aFileName))
                return FileSourceType.Unknown;
            string fullName = Path.GetFullPath(aFileName);
            if (fullName.StartsWith(Path.GetFullPath(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase))
                return FileSourceType.TemporaryFolder;
            try
            {
                DriveType type = new DriveInfo(Path.GetPathRoot(fullName)).DriveType;
                if (type == DriveType.Removable || type == DriveType.CDRom)
                    return FileSourceType.RemovableMedia;
                if (type == DriveType.Network)
                    return FileSourceType.Network;
            }
            catch (ArgumentException)
            {
            }
            return FileSourceType.Link;
        }

        public static ulong GetDirectoryFreeSpace(string aDirectoryName)
        {
            return (ulong)new DriveInfo(Path.GetPathRoot(Path.GetFullPath(aDirectoryName))).AvailableFreeSpace;
        }

        /// <summary>
        /// The files of the directory that match any of the '|'-separated patterns (as
        /// "*.jpg|*.png"), in the order of the patterns.
        /// </summary>
        public static string[] GetMultipleFiles(string aDirectoryName, string aSearchPatterns, SearchOption aSearchOption)
        {
            System.Collections.Generic.List<string> lFiles = new System.Collections.Generic.List<string>();
            foreach (string lPattern in aSearchPatterns.Split('|'))
            {
                lFiles.AddRange(Directory.GetFiles(aDirectoryName, lPattern, aSearchOption));
            }
            return lFiles.ToArray();
        }
    }
}
