/*
 * Turns sampled curve points into beam contour lists and produces those samples as a rational
 * Bezier curve. A caller feeds points in order, starting at index 0, to DefineContour. Index 0
 * opens the first contour, and each later point goes to CurveSegmentation. The contour list and
 * the running length of the current contour pass through ref arguments and are shared across
 * calls. Comb supplies the Bezier coefficients.
 */
using pelnovel;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace CS_Create_Curve_Net_m119 {
    public static class Constants {
        /// <summary>
        /// Point cap per contour list: CurveSegmentation adds to the current list only while its
        /// Count is below this.
        /// </summary>
        public const int MaxPoints = 99;

        public enum CurveType {
            CubicSpline,
            Bezier
        }

        public enum DivisionType {
            ByNumberOfSegments,
            ByLengthOfSements,
        }

        /// <summary>
        /// Needs at least one list in beamContour, because both branches write to its last list.
        /// Index 0 must come first, since segmentation measures from the last stored point.
        /// </summary>
        public static void DefineContour(ref List<System.Collections.ArrayList> beamContour, int index, double segmentsMaxLength, ref double segmentsLength, List<Point> curvePoints) {
            if (index == 0) {
                beamContour[beamContour.Count - 1].Add(new ContourPoint(curvePoints[index], null));
            } else
                CurveSegmentation(ref beamContour, segmentsMaxLength, ref segmentsLength, curvePoints[index]);
        }

        /// <summary>
        /// Samples (int)step + 1 evenly spaced parameters; step 4 gives tau 0, 0.25, 0.5, 0.75 and
        /// 1, which is five points. Each point is the weighted Bernstein sum of the control points
        /// divided by the sum of the weighted Bernstein factors.
        /// </summary>
        public static List<Point> GetBezierCurve(double step, List<ControlPoint> pointsToInterpolate) {
            List<Point> Curve = new List<Point>();

            int n = pointsToInterpolate.Count - 1;
            for (int t = 0; t <= (int)step; t++) {
                double tau = t / step;

                Point point = new Point();
                double weight = 0.0;

                for (int i = 0; i < pointsToInterpolate.Count; i++) {
                    Point TP = pointsToInterpolate[i].Point;
                    double C = System.Math.Pow(1 - tau, n - i) * System.Math.Pow(tau, i);
                    double B = Comb(n, i);
                    double W = pointsToInterpolate[i].Weight;
                    // With the end weights at 1, only the first term (at tau 0) or the last term
                    // (at tau 1) is nonzero and the weight sum is 1, so the division below can be
                    // skipped there.
                    if (i == 0 || i == pointsToInterpolate.Count - 1)
                        W = 1;

                    point.X += B * C * TP.X * W;
                    point.Y += B * C * TP.Y * W;
                    point.Z += B * C * TP.Z * W;

                    weight += B * C * W;
                }
                if (t != 0 && t != (int)step) {
                    point.X /= weight;
                    point.Y /= weight;
                    point.Z /= weight;
                }

                Curve.Add(point);
            }
            return Curve;
        }

        /// <summary>
        /// Sums the distances between consecutive points; fewer than two points give 0.
        /// </summary>
        public static double CurveLength(List<Point> curvePoints) {
            double curveLength = 0;
            for (int i = 0; i < curvePoints.Count - 1; i++)
                curveLength += Distance.PointToPoint(curvePoints[i], curvePoints[i + 1]);
            return curveLength;
        }

        public static double CurveLength(System.Collections.ArrayList curvePoints) {
            double curveLength = 0;
            for (int i = 0; i < curvePoints.Count - 1; i++)
                curveLength += Distance.PointToPoint(curvePoints[i] as Point, curvePoints[i + 1] as Point);
            return curveLength;
        }

        /// <summary>
        /// Appends the point while the running length stays within the limit and the list is not
        /// full. Otherwise the step is cut at the limit and a new contour starts at the cut. An
        /// overshoot longer than the limit is cut again by recursion, restarting from zero length.
        /// Example, limit 10, running length 7, step 5: delta2 = 2 and delta = 3. A cut 3 along the
        /// step closes this contour, and the new contour holds the cut and the point, with running
        /// length 2.
        /// </summary>
        static void CurveSegmentation(ref List<System.Collections.ArrayList> beamContour, double segmentsMaxLength, ref double segmentsLength, Point point) {
            int lastContourIndex = beamContour.Count - 1;
            int lastContourPointIndex = beamContour[beamContour.Count - 1].Count - 1;
            double distanceToTheLast = Distance.PointToPoint(beamContour[lastContourIndex][lastContourPointIndex] as Point, point);

            if (Compare.LE(segmentsLength + distanceToTheLast, segmentsMaxLength) && beamContour[beamContour.Count - 1].Count < MaxPoints) {
                beamContour[beamContour.Count - 1].Add(new ContourPoint(point, null));
                segmentsLength = segmentsLength + distanceToTheLast;

            } else {
                double delta2 = segmentsLength + distanceToTheLast - segmentsMaxLength;
                double delta = distanceToTheLast - delta2;

                Vector vector = new Vector(point - (beamContour[lastContourIndex][lastContourPointIndex] as Point));
                vector.Normalize(delta);

                // If delta2 equals the step, the running length already sat at the limit, so the
                // cut would repeat the last point and is not added.
                if (Compare.NE(delta2, distanceToTheLast) && beamContour[beamContour.Count - 1].Count < MaxPoints)
                    beamContour[beamContour.Count - 1].Add(new ContourPoint((beamContour[lastContourIndex][lastContourPointIndex] as Point) + vector, null));

                // Re-read after the possible add, so the new contour starts at the cut, or at the
                // old last point. A full list therefore simply continues in a new list from its
                // last point.
                lastContourPointIndex = beamContour[beamContour.Count - 1].Count - 1;
                beamContour.Add(new System.Collections.ArrayList());
                beamContour[beamContour.Count - 1].Add(new ContourPoint(beamContour[beamContour.Count - 2][lastContourPointIndex] as Point, null));

                if (Compare.LE(delta2, segmentsMaxLength)) {
                    beamContour[beamContour.Count - 1].Add(new ContourPoint(point, null));
                    segmentsLength = Distance.PointToPoint(beamContour[beamContour.Count - 2][lastContourPointIndex] as Point, point);
                } else {
                    segmentsLength = 0;
                    CurveSegmentation(ref beamContour, segmentsMaxLength, ref segmentsLength, point);
                }
            }
        }

        public static Point GetMiddle(List<Point> points) {
            Point midPoint = new Point();
            foreach (Point point in points)
                midPoint += point;
            midPoint.X /= points.Count;
            midPoint.Y /= points.Count;
            midPoint.Z /= points.Count;
            return midPoint;
        }

        /// <summary>
        /// Product of the integers from a down to b + 1: Factorial(5, 3) = 5 * 4 = 20. If a &lt;=
        /// b, the result is 1.
        /// </summary>
        private static double Factorial(int a, int b) {
            double fac = 1;

            for (int i = a; i > b; i--)
                fac *= i;

            return fac;
        }

        /// <summary>
        /// Binomial coefficient computed with the shorter product. The loop returns on its first
        /// pass, and k = 0 or n = k gives 1. Comb(5, 2) = 5 * 4 / 2 = 10, and Comb(5, 3) reaches
        /// the same 20 / 2 by the other branch.
        /// </summary>
        public static double Comb(int n, int k) {
            for (int i = k; i > 0; i--) {
                if (n == k)
                    break;

                if (n - k > k) {
                    double falling = Factorial(n, (n - k));
                    double rising = Factorial(k, 1);
                    return falling / rising;
                }
                double falling1 = Factorial(n, k);
                double rising1 = Factorial(n - k, 1);
                return falling1 / rising1;
            }
            return 1.0;
        }
    }

    public class ControlPoint {
        public ControlPoint(Point point, double weight) {
            Point = new Point(point);
            Weight = weight;
        }

        public Point Point { get; private set; }
        public double Weight { get; private set; }
    }
}
