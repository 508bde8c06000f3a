using Zendavio.Common.Data;

namespace Zendavio.Windows.Forms.Data
{
    /// <summary>
    /// Kinds of database error (DBConnection.CheckException numbers) a worker only records in its
    /// status instead of logging.
    /// </summary>
    public static class DBConnectionIgnoreExceptions
    {
        /// <summary>
        /// A lost connection while reading in background.
        /// </summary>
        public const int ReadingInBackground = (int)DBErrorType.Timeout;
    }
}
