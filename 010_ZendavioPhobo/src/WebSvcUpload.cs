/*
 * Uploads a file to the web service in pieces of at most 32768 bytes. Each piece is sent with its
 * offset and the MD5 hex of that piece, and the upload is closed with the MD5 hex of the whole
 * file. MissingImagesException carries a publication ID and a list of image paths.
 */
using System;
using Zendavio.Common.NetTransfer;
using Zendavio.Common;
using System.IO;
using Zendavio.Phobo.PhoboWebService;

namespace Zendavio.Phobo
{
	public class MissingImagesException : ApplicationException {
		private int pubID;
		private string[] missingImages;
		public int PubID { get { return pubID; } }
		public string[] MissingImages { get { return missingImages; } }
		public MissingImagesException(int aPubID, string[] aMissingImages) {
			pubID = aPubID;
			missingImages = aMissingImages;
		}
	}

	#region WebSvcUpload
	public class WebSvcUpload {
		const int cUploadChunkSize = 32768;

		/// <summary>
		/// A 70000-byte file goes out as 32768 bytes at offset 0, 32768 at 32768 and 4464 at 65536,
		/// then FinishFileUpload is called. An empty file sends no piece and finishes at once,
		/// because offset and length are both 0.
		/// </summary>
		public static void UploadFile(string aFileName) {
			PhoboWebServiceWse webService = new PhoboWebServiceWse();
			webService.Url = Config.Central.WebService.Url;
			webService.RequireMtom = true;

			String checksum = CalculateFileHash(aFileName);

			FileInfo fi = new FileInfo(aFileName);
			long length = fi.Length;
			string fileName = Path.GetFileName(aFileName);

			int offset = 0;
			bool uploadFinished = false;

			using (FileStream fs = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				while (!uploadFinished) {
					byte[] chunk = new byte[length - offset > cUploadChunkSize ? cUploadChunkSize : length - offset];
					if (chunk.Length > 0) {
						fs.Read(chunk, 0, chunk.Length);
						webService.StoreFileChunk(fileName, chunk, offset, CalculateChunkHash(chunk));
						offset += chunk.Length;
					}
					if (offset == length) {
						webService.FinishFileUpload(fileName, checksum);
						uploadFinished = true;
					}
				}
			}
		}

		/// <summary>
		/// Seeks to aOffset and returns how many bytes were read into aChunkData, which can be
		/// fewer than its length.
		/// </summary>
		private static int GetNextChunk(FileStream aFileStream, int aOffset, Byte[] aChunkData) {
			aFileStream.Seek(aOffset, SeekOrigin.Begin);
			return aFileStream.Read(aChunkData, 0, aChunkData.Length);
		}

		private static string ConvertToHexString(Byte[] aBytes) {
			if (aBytes == null) {
				return null;
			}
			// BitConverter writes uppercase hex pairs joined by dashes, such as "0A-FF", which
			// becomes "0AFF".
			return BitConverter.ToString(aBytes).Replace("-", string.Empty);
		}
		
		/// <summary>
		/// Hashes the whole file in a separate read before the chunk loop starts.
		/// </summary>
		private static string CalculateFileHash(string aFileName) {
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
				using (FileStream fs = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					return ConvertToHexString(md5.ComputeHash(fs));
				}
			}
		}
		
		private static string CalculateChunkHash(byte[] aChunkData) {
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
				return ConvertToHexString(md5.ComputeHash(aChunkData));
			}
		}
	}
	#endregion



}
