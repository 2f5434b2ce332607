using System;

namespace IXRANEX.Diagnostics
{
    /// <summary>
    /// Thrown where facts about the machine can't be read.
    /// </summary>
    public class VMDiagnosticsException : Exception
    {
        public VMDiagnosticsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
