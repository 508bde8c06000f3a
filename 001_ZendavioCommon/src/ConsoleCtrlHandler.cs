using System;
using System.Runtime.InteropServices;

namespace Zendavio.Common
{
    /// <summary>
    /// Registers a console control handler with Windows on construction and forwards each control
    /// signal to CtrlEvent until disposed.
    /// </summary>
    public class ConsoleCtrlHandler : IDisposable
    {
        public event CtrlEventHandler CtrlEvent;

        // Declare the SetConsoleCtrlHandler function
        // as external and receiving a delegate.

        [DllImport("kernel32.dll")]
        private static extern bool SetConsoleCtrlHandler(CtrlEventHandler handlerRoutine, bool add);

        // A delegate type to be used as the handler routine
        // for SetConsoleCtrlHandler.
        public delegate void CtrlEventHandler(ConsoleCtrlTypeEvent consoleEvent);

        // An enumerated type for the control messages
        // sent to the handler routine.
        public enum ConsoleCtrlTypeEvent
        {
            /// <summary>
            /// No values 3 and 4 are listed, so logoff and shutdown are 5 and 6.
            /// </summary>
            CTRL_C = 0,
            CTRL_BREAK,
            CTRL_CLOSE,
            CTRL_LOGOFF = 5,
            CTRL_SHUTDOWN
        }

        private static ConsoleCtrlHandler handler = null;
        public static ConsoleCtrlHandler Handler
        {
            get
            {
                if (handler == null) handler = new ConsoleCtrlHandler();
                return handler;
            }
        }

        public ConsoleCtrlHandler()
        {
            handlerRoutine = new CtrlEventHandler(DoEvent);
            SetConsoleCtrlHandler(handlerRoutine, true);
        }

        /// <summary>
        /// Unregister the handler
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing; only the first call unregisters.
            if (handlerRoutine != null)
            {
                SetConsoleCtrlHandler(handlerRoutine, false);
                handlerRoutine = null;
            }
        }

        /// <summary>
        /// Windows calls this on a thread of its own, so subscribers run there. With no subscribers
        /// the signal is ignored here.
        /// </summary>
        private void DoEvent(ConsoleCtrlTypeEvent consoleEvent)
        {
            // Invoke the event handler
            if (CtrlEvent != null) CtrlEvent(consoleEvent);
        }

        // Keep this around to avoid garbage collection
        // while the handler routine is required.
        private CtrlEventHandler handlerRoutine = null;
    }
}
