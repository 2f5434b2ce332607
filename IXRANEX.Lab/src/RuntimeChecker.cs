/*
 * Checks at run time that dependencies load, handing two tasks to Job.Run: one verifies and loads
 * every reference of the given assembly, the other exercises the imaging library and LAPACK, each
 * through CheckIpp.
 */
using System;
using System.Reflection;
using IXRANEX.Image;
using IXRANEX.Jobs;
using IXRANEX.MKL;
using IXRANEX.RuntimeChecks;

namespace IXRANEX.Lab
{
    public class RuntimeChecker
    {
        readonly Assembly _executingAssembly;

        public RuntimeChecker(Assembly executingAssembly)
        {
            _executingAssembly = executingAssembly;
        }

        public void PerformChecks()
        {
            Job.Run(() => ReferenceChecker.VerifyAllReferencesExistsAndLoadThem(_executingAssembly));
            Job.Run(
                () =>
                {
                    // Declared outside the lambda so the 1x1 image can be freed after the check;
                    // it stays null if construction failed.
                    VMImage img = null;
                    Action loadImagingLibrary = () => { img = new VMImage(1, 1, ImageDataFormat.Float1x32f); };
                    RuntimeDependencyCheckerOnIppAndMKL.CheckIpp(loadImagingLibrary);
                    img?.Free();
                    Action loadLapack = () =>
                    {
                        // The result of factorizing this 3x3 identity matrix is discarded; the
                        // call only has to run.
                        double[] a = new[] { 1.0, 0.0, 0.0,
                        0.0, 1.0, 0.0,
                        0.0, 0.0, 1.0};
                        int[] ipiv = new int[3];
                        LAPACK.dgetrf(3, 3, a, ipiv);
                    };
                    RuntimeDependencyCheckerOnIppAndMKL.CheckIpp(loadLapack);
                });
        }
    }
}
