using System;

namespace IXRANEX.IPP
{
    /// <summary>
    /// Thrown by the image operations when their images don't fit them (size, format or band).
    /// </summary>
    public class IppException : Exception
    {
        public IppException(string message)
            : base(message)
        {
        }
    }
}
