/*
 * Turns an exception into text and appends the loader messages of a ReflectionTypeLoadException
 * found anywhere below it in the inner-exception chain.
 */
using System;
using System.Linq;
using System.Reflection;

namespace IXRANEX.Lab
{
    public static class ExceptionHelper
    {
        public static string ToString(Exception exception)
        {
            var exceptionString = exception?.ToString();
            Exception innerException = exception?.InnerException;
            Exception[] loaderExceptions = null;
            // The search starts at the first inner exception, so a ReflectionTypeLoadException
            // passed in directly adds nothing; the loop stops at the first match.
            while (innerException != null)
                if (innerException is ReflectionTypeLoadException rte)
                {
                    loaderExceptions = rte.LoaderExceptions;
                    innerException = null;
                }
                else
                    innerException = innerException.InnerException;

            // Adds a blank line, a heading and one loader message per line; a null exception
            // yields null.
            if (loaderExceptions != null)
                exceptionString +=
                    Environment.NewLine + Environment.NewLine +
                    "LoaderExceptions:" + Environment.NewLine +
                    string.Join(Environment.NewLine, loaderExceptions.Select(x => x.Message).ToArray());
            return exceptionString;
        }
    }
}
