using System;

namespace IXRANEX.RuntimeChecks
{
    public static class RuntimeDependencyCheckerOnIppAndMKL
    {
        /// <summary>
        /// Runs a check that makes a native library load; a failure to load it becomes an
        /// exception that names the check.
        /// </summary>
        public static void CheckIpp(Action check)
        {
            try
            {
                check();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is BadImageFormatException || ex is EntryPointNotFoundException || ex is TypeInitializationException)
            {
                throw new InvalidOperationException("Runtime dependency check " + check.Method.Name + " failed: a native library can't be loaded (" + ex.Message + ")", ex);
            }
        }
    }
}
