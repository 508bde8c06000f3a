using System;

namespace Zendavio.Common
{
    /// <summary>
    /// Exception that only wraps another one with a message of its own; GetWrappedException gives
    /// the wrapped cause back.
    /// </summary>
    public class WrapperException : Exception
    {
        public WrapperException(string aMessage, Exception aInnerException)
            : base(aMessage, aInnerException)
        {
        }

        /// <summary>
        /// The innermost exception of a chain of wrappers, or aException itself when it is no
        /// wrapper (or wraps nothing).
        /// </summary>
        public static Exception GetWrappedException(Exception aException)
        {
            while (aException is WrapperException && aException.InnerException != null)
                aException = aException.InnerException;
            return aException;
        }
    }
}
