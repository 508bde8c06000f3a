/*
 * Exception the RFontFamily constructor catches to fall back to the source name.
 */
namespace Zendavio.BrimeRel
{
    using System;

    public class RFontFamilyException : Exception
    {
        public RFontFamilyException(String message)
            : base(message)
        { }
    }
}
