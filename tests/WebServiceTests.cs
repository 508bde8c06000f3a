/*
 * Tests the web-service upload path and the background web access thread against a separate
 * service process. StandInServer starts that process on a loopback port with its own data folder,
 * seeded with a version, accounts and prices file that the assertions read back. Each test creates
 * the server in a using block, so the process is killed and its folder deleted even when an assert
 * fails. Upload tasks go through RunJob, which wraps them in a transfer job and blocks until the
 * job reports Finished or Error, turning the asynchronous transfer into a plain return value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Xunit;
using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.Phobo;
using Zendavio.Phobo.NetTransfer;
using Zendavio.Phobo.PhoboWebService;
using Zendavio.Phobo.Serialization;

namespace CallaVia.Tests
{
    /// <summary>
    /// Tests in the Database collection share one DatabaseFixture, and xUnit does not run them in
    /// parallel with each other; this matters because the price test changes static configuration
    /// and static thread state.
    /// </summary>
    [Collection("Database")]
    public class WebServiceTests
    {
        /// <summary>
        /// Asking for the fixture makes xUnit set up DatabaseFixture before these tests run.
        /// </summary>
        public WebServiceTests(DatabaseFixture aFixture)
        {
        }

        [Fact]
        public void UploadTaskSendsFileInChunksByteForByte()
        {
            using (StandInServer server = new StandInServer())
            {
                byte[] data = server.RandomBytes(200000);
                WebSvcUploadTask task = new WebSvcUploadTask(server.Url, server.TempFile(data), "pub7img42");
                int chunks = 0;
                // The count is compared with the number of chunks below, so the test expects one
                // ProgressChanged per chunk sent.
                task.ProgressChanged += (s, e) => chunks++;

                JobErrorArgs error = RunJob(task);

                Assert.Null(error);
                Assert.Equal(TransferTaskState.Finished, task.State);
                int size = WebSvcFileUploadThread.UploadChunkSize; // Local.cfg's block size
                // Ceiling division: with a chunk size of 65536, for example, (200000 + 65535) /
                // 65536 gives 4 chunks, the last one holding 3392 bytes.
                Assert.Equal((data.Length + size - 1) / size, chunks);
                // The server stores the upload under uploads with the remote name, and every byte
                // must match the local data.
                Assert.Equal(data, File.ReadAllBytes(server.DataFile("uploads", "pub7img42")));
            }
        }

        [Fact]
        public void WrongHashIsRefusedAndTaskReportsError()
        {
            using (StandInServer server = new StandInServer())
            {
                PhoboWebServiceWse service = new PhoboWebServiceWse { Url = server.Url };
                byte[] stale = server.RandomBytes(1000);
                // A chunk sent with a hash not computed from its bytes must be refused with a
                // fault, and the next assert checks that no partial file was kept.
                FaultException fault = Assert.Throws<FaultException>(() => service.StoreFileChunk("pub7data.zip", stale, 0, new string('0', 32)));
                Assert.Contains("hash mismatch", fault.Message);
                Assert.False(File.Exists(server.DataFile("uploads", "pub7data.zip.part")));

                // The server holds other bytes than the local file's first 1000: the task resumes
                // after them, and the whole file's hash is refused.
                service.StoreFileChunk("pub7data.zip", stale, 0, ByteUtils.CalculateHash(stale));
                // The last argument, 1000, matches the number of bytes the server already holds
                // for this name.
                WebSvcUploadTask task = new WebSvcUploadTask(server.Url, server.TempFile(server.RandomBytes(3000)), "pub7data.zip", 1000);
                // With no retries, the first refusal puts the task in the Error state at once,
                // well within the wait in RunJob.
                task.RetryCount = 0;

                JobErrorArgs error = RunJob(task);

                Assert.Equal(TransferTaskState.Error, task.State);
                Assert.IsAssignableFrom<FaultException>(error.Error);
                Assert.Contains("hash mismatch", error.Error.Message);
                // No final file may appear when the hash of the assembled data is refused.
                Assert.False(File.Exists(server.DataFile("uploads", "pub7data.zip")));
            }
        }

        [Fact]
        public void WebAccessThreadGoesOnlineAndReadsPrices()
        {
            using (StandInServer server = new StandInServer())
            {
                // What Program sets up before it starts the thread (DatabaseFixture), with Central.cfg
                // pointing at the stand-in.
                Zendavio.Phobo.Config.Central.WebService.Url = server.Url;
                ManualResetEvent prices = new ManualResetEvent(false);
                // The handler sets a wait handle so the test thread can block until the thread has
                // downloaded prices.
                WebAccessThreadEventHandler handler = () => prices.Set();
                WebAccessThread.ProductPricesDownloadFinished += handler;
                try
                {
                    WebAccessThread.StartInstance();
                    Assert.True(prices.WaitOne(60000), "no prices");
                    Assert.NotEqual(WebAccessThread.ThreadState.Offline, WebAccessThread.State);
                    // 5 is the value StandInServer writes to version.txt.
                    Assert.Equal(5, WebAccessThread.RemoteDatabaseVersion);
                    // prices.xml holds three ProductPrice entries, two of them for proID 2, and
                    // the table is expected to keep all three rows.
                    Assert.Equal(3, WebAccessThread.ProductPrices.Rows.Count);
                    Assert.Equal(12.50m, WebAccessThread.ProductPrices.Select("proID=1")[0]["pswPrice"]);
                }
                finally
                {
                    // WebAccessThread is static, so the handler is removed and the thread stopped
                    // even when an assert fails, keeping them from reaching later tests.
                    WebAccessThread.ProductPricesDownloadFinished -= handler;
                    WebAccessThread.Stop();
                }
            }
        }

        // Runs the task the way the program does: in a job of the transfer manager.
        private static JobErrorArgs RunJob(NetTransferTask aTask)
        {
            NetTransferJob job = new NetTransferJob();
            job.Tasks.Add(aTask);
            JobErrorArgs error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            job.Finished += (s, e) => done.Set();
            // Error stores its arguments before signalling, so a null result means the job ended
            // through Finished.
            job.Error += (s, e) => { error = e; done.Set(); };
            // The wait below relies on the job being run once it is added to a manager's Jobs.
            new NetTransferManager().Jobs.Add(job);
            // A job that never ends fails the test after 60 seconds instead of hanging it.
            Assert.True(done.WaitOne(60000), "the job did not end");
            return error;
        }

        /// <summary>
        /// The stand-in web service (stubs/PhoboWebService), started on a free port of 127.0.0.1
        /// with a data folder of its own.
        /// </summary>
        internal sealed class StandInServer : IDisposable
        {
            private readonly Process fProcess;
            /// <summary>
            /// A fixed seed gives the same random bytes on every run.
            /// </summary>
            private readonly Random fRandom = new Random(7);
            /// <summary>
            /// A GUID in the name gives each instance its own folder, so runs do not see each
            /// other's files.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "phobows-" + Guid.NewGuid().ToString("N"));
            public readonly int Port;

            public StandInServer()
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(DataFile("version.txt"), "5");
                File.WriteAllText(DataFile("accounts.xml"), "<Accounts><Account Email=\"jan@example.org\" Password=\"secret\" Domain=\"shop.example\" SubID=\"1\" /></Accounts>");
                File.WriteAllText(DataFile("prices.xml"), "<ProductPrices><ProductPrice proID=\"1\" pswPrice=\"12.50\" crcShortName=\"EUR\" />"
                    + "<ProductPrice proID=\"2\" pswPrice=\"20\" crcShortName=\"EUR\" /><ProductPrice proID=\"2\" pswPrice=\"18\" crcShortName=\"EUR\" /></ProductPrices>");
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                // Port 0 lets the system pick a free port; the listener is then stopped so the
                // service process can bind that port.
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PhoboWebService.exe");
                // Mono.Runtime is found only under Mono, where the executable is started through
                // the mono command with its path as the first argument.
                bool mono = Type.GetType("Mono.Runtime") != null;
                fProcess = Process.Start(new ProcessStartInfo(mono ? "mono" : exe,
                    (mono ? "\"" + exe + "\" " : "") + Port + " \"" + Folder + "\"") { UseShellExecute = false });
                // Polls until the service accepts a TCP connection; a successful connect leaves
                // the loop.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        using (new TcpClient("127.0.0.1", Port)) break;
                    }
                    catch (SocketException)
                    {
                        // Rethrows once i passes 200, about 20 seconds at 100 ms per try, or at
                        // once if the process has already exited.
                        if (i > 200 || fProcess.HasExited) throw;
                        Thread.Sleep(100);
                    }
                }
            }

            public string Url { get { return "http://127.0.0.1:" + Port + "/PhoboWebService.asmx"; } }

            public string DataFile(params string[] aPath)
            {
                // For example, DataFile("uploads", "pub7img42") gives Folder/uploads/pub7img42.
                return Path.Combine(Folder, Path.Combine(aPath));
            }

            public byte[] RandomBytes(int aLength)
            {
                byte[] data = new byte[aLength];
                fRandom.NextBytes(data);
                return data;
            }

            public string TempFile(byte[] aData)
            {
                // Temporary files go in Folder, so Dispose deletes them along with it.
                string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".bin");
                File.WriteAllBytes(file, aData);
                return file;
            }

            public void Dispose()
            {
                if (!fProcess.HasExited) fProcess.Kill();
                // Waiting for the exit before deleting keeps the process from holding files in the
                // folder.
                fProcess.WaitForExit();
                Directory.Delete(Folder, true);
            }
        }
    }
}
