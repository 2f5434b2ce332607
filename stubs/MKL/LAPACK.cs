// Stand-in for the native maths library (MKL's LAPACK): dgetrf in managed code.
using System;

namespace IXRANEX.MKL
{
    public static class LAPACK
    {
        /// <summary>
        /// LU factorisation with partial pivoting of the m x n matrix <paramref name="a"/>, stored
        /// column by column, as A = P L U: a is overwritten by L (unit diagonal, not stored) and U,
        /// and ipiv[i] gives the 1-based row that row i was swapped with. Returns 0, or i + 1 when
        /// U[i, i] is exactly zero (the factorisation is complete, U is singular).
        /// </summary>
        public static int dgetrf(int m, int n, double[] a, int[] ipiv)
        {
            if (m < 0 || n < 0 || a.Length < m * n || ipiv.Length < Math.Min(m, n))
                throw new ArgumentException("Matrix and pivot sizes don't fit m and n");
            int info = 0;
            for (int j = 0; j < Math.Min(m, n); j++)
            {
                // The pivot is the largest value in column j at or below the diagonal.
                int p = j;
                for (int i = j + 1; i < m; i++)
                {
                    if (Math.Abs(a[i + j * m]) > Math.Abs(a[p + j * m]))
                        p = i;
                }
                ipiv[j] = p + 1;
                if (a[p + j * m] == 0)
                {
                    if (info == 0)
                        info = j + 1;
                    continue;
                }
                if (p != j)
                {
                    for (int k = 0; k < n; k++)
                    {
                        double t = a[j + k * m];
                        a[j + k * m] = a[p + k * m];
                        a[p + k * m] = t;
                    }
                }
                double pivot = a[j + j * m];
                for (int i = j + 1; i < m; i++)
                    a[i + j * m] /= pivot;
                for (int k = j + 1; k < n; k++)
                {
                    double factor = a[j + k * m];
                    if (factor == 0)
                        continue;
                    for (int i = j + 1; i < m; i++)
                        a[i + k * m] -= a[i + j * m] * factor;
                }
            }
            return info;
        }
    }
}
