/*
 * Fits a natural cubic spline through points given as parallel X and Y lists. CalcCoefficients
 * builds one equation per point for the spline's slope there and solves the tridiagonal system by
 * LU factorization without pivoting. Interpolate then evaluates between two neighbouring points
 * from their Y values and solved slopes. Both calls need the same lists, with distinct X values in
 * ascending order.
 */
using pelnovel;
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace CS_Create_Curve_Net_m119 {
    public class CubicInterpolation {
        private CSLocalization CSLocalization;

        public CubicInterpolation(CSLocalization CSLocalization) {
            this.CSLocalization = CSLocalization;
        }

        /// <summary>
        /// Example, points (0,0), (1,1), (2,0): the rows 2k0 + k1 = 3, k0 + 4k1 + k2 = 0 and k1 +
        /// 2k2 = -3 give slopes 1.5, 0 and -1.5. Equal neighbouring X values divide by zero.
        /// </summary>
        public double[] CalcCoefficients(List<double> inputX, List<double> inputY) {
            double[][] equationsCoefficients = new double[inputX.Count][];
            double[] rightHandSides = VectorInit(inputX.Count);

            // End rows give zero second derivative at the ends; with fewer than two points these
            // rows are never built and the solve cannot run.
            if (inputX.Count > 1) {
                equationsCoefficients[0] = VectorInit(inputX.Count);

                Point point1 = new Point(inputX[0], inputY[0]);
                Point point2 = new Point(inputX[1], inputY[1]);

                equationsCoefficients[0][0] = 2 / (point2.X - point1.X);
                equationsCoefficients[0][1] = 1 / (point2.X - point1.X);
                rightHandSides[0] = 3 * ((point2.Y - point1.Y) / Math.Pow(point2.X - point1.X, 2));
            }

            // Interior rows equate the second derivatives from both sides of point i, weighting
            // each side by its inverse spacing.
            for (int i = 1; i < inputX.Count - 1; i++) {
                equationsCoefficients[i] = VectorInit(inputX.Count);

                Point point1 = new Point(inputX[i - 1], inputY[i - 1]);
                Point point2 = new Point(inputX[i], inputY[i]);
                Point point3 = new Point(inputX[i + 1], inputY[i + 1]);

                equationsCoefficients[i][i - 1] = 1 / (point2.X - point1.X);
                equationsCoefficients[i][i] = 2 * (1 / (point2.X - point1.X) + 1 / (point3.X - point2.X));
                equationsCoefficients[i][i + 1] = 1 / (point3.X - point2.X);
                rightHandSides[i] = 3 * ((point2.Y - point1.Y) / Math.Pow(point2.X - point1.X, 2) + (point3.Y - point2.Y) / Math.Pow(point3.X - point2.X, 2));
            }

            if (inputX.Count > 1) {
                equationsCoefficients[inputX.Count - 1] = VectorInit(inputX.Count);

                Point point1 = new Point(inputX[inputX.Count - 2], inputY[inputX.Count - 2]);
                Point point2 = new Point(inputX[inputX.Count - 1], inputY[inputX.Count - 1]);
                equationsCoefficients[inputX.Count - 1][inputX.Count - 2] = 1 / (point2.X - point1.X);
                equationsCoefficients[inputX.Count - 1][inputX.Count - 1] = 2 / (point2.X - point1.X);
                rightHandSides[inputX.Count - 1] = 3 * ((point2.Y - point1.Y) / Math.Pow(point2.X - point1.X, 2));
            }
            return SolveByLUDecomposition(equationsCoefficients, rightHandSides);
        }

        /// <summary>
        /// An exact X match returns the stored Y. Otherwise it finds the interval that strictly
        /// contains newX and adds a cubic correction, built from the slopes, to linear
        /// interpolation. A newX outside the data returns 0. With the example slopes, newX 0.5
        /// gives t 0.5, a 0.5, b 1 and Y 0.5 + 0.25 * 0.75 = 0.6875.
        /// </summary>
        public double Interpolate(double newX, double[] coefficients, List<double> inputX, List<double> inputY) {
            double newY = 0;

            for (int i = 0; i < inputX.Count; i++)
                if (Compare.EQ(newX, inputX[i]))
                    return inputY[i];

            for (int i = 0; i < inputX.Count - 1; i++) {
                if (Compare.LT(newX, inputX[i + 1]) && Compare.GT(newX, inputX[i])) {
                    double x1 = inputX[i];
                    double x2 = inputX[i + 1];
                    double y1 = inputY[i];
                    double y2 = inputY[i + 1];
                    double t = (newX - x1) / (x2 - x1);

                    double a = coefficients[i] * (x2 - x1) - (y2 - y1);
                    double b = -coefficients[i + 1] * (x2 - x1) + (y2 - y1);

                    newY = (1 - t) * y1 + t * y2 + t * (1 - t) * ((1 - t) * a + t * b);
                    break;
                }
            }

            return newY;
        }

        /// <summary>
        /// Doolittle factorization with unit-diagonal L stored below the diagonal and U on and
        /// above it in one array, followed by forward and back substitution. Without pivoting, a
        /// zero U diagonal divides by zero. The spline matrix is strictly diagonally dominant for
        /// distinct X values, so its pivots stay nonzero.
        /// </summary>
        private double[] SolveByLUDecomposition(double[][] A, double[] b) {
            double[,] sLU = new double[A.Length, A.Length];   // matrix for the LU
            double sum = 0.0;

            #region LU factorization
            for (int j = 0; j < A.Length; j++) {
                for (int i = j; i < A.Length; i++) {
                    sum = 0.0;
                    for (int k = 0; k < j; k++)
                        sum += sLU[j, k] * sLU[k, i];
                    sLU[j, i] = A[j][i] - sum;
                }
                for (int i = j + 1; i < A.Length; i++) {
                    sum = 0.0;
                    for (int k = 0; k < j; k++)
                        sum += sLU[i, k] * sLU[k, j];
                    sLU[i, j] = (1 / sLU[j, j]) * (A[i][j] - sum);
                }
            }
            #endregion  LU factorization ends
            #region lower triangular matrix
            // lower triangular matrix
            // find solution of L*y = b
            double[] y = new double[b.Length];
            for (int k = 0; k < b.Length; k++) {
                sum = 0.0;
                for (int i = 0; i < k; i++)
                    sum += sLU[k, i] * y[i];
                // L's diagonal is implicitly 1, so no division is needed.
                y[k] = b[k] - sum;
            }
            #endregion  lower triangular matrix ends
            #region upper triangular matrix
            // upper triangular matrix
            // find solution of U*x = y
            double[] x = new double[y.Length];
            for (int k = y.Length - 1; k >= 0; k--) {
                sum = 0.0;
                for (int i = k + 1; i < y.Length; i++)
                    sum += sLU[k, i] * x[i];
                x[k] = (1 / sLU[k, k]) * (y[k] - sum);
            }
            #endregion  upper triangular matrix end
            return x;
        }

        /// <summary>
        /// Zero-filled array; callers set only the entries they need.
        /// </summary>
        private double[] VectorInit(int dim) {
            double[] vector = new double[dim];

            for (int i = 0; i < dim; i++)
                vector[i] = 0;

            return vector;
        }
    }
}
