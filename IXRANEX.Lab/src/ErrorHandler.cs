/*
 * Sorts exceptions into critical and non-critical by their type.
 */
using System;
using IXRANEX.IPP;

namespace IXRANEX.Lab
{
    public static class ErrorHandler
    {
        public static bool IsCriticalException(Exception ex)
        {
            // The is tests also match subclasses, so ArgumentNullException and
            // ArgumentOutOfRangeException count as critical; a null exception returns false.
            if (ex is OutOfMemoryException || 
                ex is AppDomainUnloadedException || 
                ex is BadImageFormatException ||
                ex is CannotUnloadAppDomainException || 
                ex is InvalidProgramException ||
                ex is ArgumentException ||
                ex is IppException)
                return true;
            return false;
        }
    }
}
