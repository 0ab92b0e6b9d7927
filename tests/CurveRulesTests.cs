/*
 * Checks the static curve helpers in Constants, and CubicInterpolation, with small inputs whose
 * results can be worked by hand. The helpers covered are the Bezier sampler, the binomial
 * coefficient, the polyline length, the contour splitter and the averaging midpoint. AssertPoint
 * is also imported by CurvePointsModifyFeatureTests through using static.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS_Create_Curve_Net_m119;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

public class CurveRulesTests
{
    /// <summary>
    /// Compares each coordinate to two decimal places, so differences below about 0.005 pass.
    /// </summary>
    internal static void AssertPoint(double x, double y, double z, Point point)
    {
        Assert.Equal(x, point.X, 2);
        Assert.Equal(y, point.Y, 2);
        Assert.Equal(z, point.Z, 2);
    }

    [Fact]
    public void BezierCurveRunsThroughItsEndsWhateverTheirWeightsInStepPlusOneSamples()
    {
        List<ControlPoint> points = new List<ControlPoint>
        {
            new ControlPoint(new Point(0, 0, 0), 5), new ControlPoint(new Point(1000, 1000, 0), 1), new ControlPoint(new Point(2000, 0, 0), 0.2)
        };
        // A step count of 4 returns 5 samples, the ends included.
        List<Point> curve = Constants.GetBezierCurve(4, points);
        Assert.Equal(5, curve.Count);
        AssertPoint(0, 0, 0, curve[0]);
        AssertPoint(2000, 0, 0, curve[4]);
        // The end weights count as 1, so the middle sample is the plain Bezier's.
        AssertPoint(1000, 500, 0, curve[2]);
    }

    [Fact]
    public void BezierWeightPullsTheCurveTowardsItsPoint()
    {
        List<ControlPoint> points = new List<ControlPoint>
        {
            new ControlPoint(new Point(0, 0, 0), 1), new ControlPoint(new Point(1000, 1000, 0), 3), new ControlPoint(new Point(2000, 0, 0), 1)
        };
        // At t = 0.5 the Bernstein factors 0.25, 0.5 and 0.25 weighted 1, 3, 1 give 0.25, 1.5,
        // 0.25, which sum to 2. Then y = 1.5·1000/2 = 750 and x = (1500 + 500)/2 = 1000, as the
        // rational Bezier gives.
        AssertPoint(1000, 750, 0, Constants.GetBezierCurve(2, points)[1]);
    }

    [Fact]
    public void CombIsTheBinomialCoefficient()
    {
        Assert.Equal(10, Constants.Comb(5, 2));
        Assert.Equal(10, Constants.Comb(5, 3));
        Assert.Equal(20, Constants.Comb(6, 3));
        Assert.Equal(1, Constants.Comb(4, 0));
        Assert.Equal(1, Constants.Comb(4, 4));
    }

    [Fact]
    public void CurveLengthAddsTheStepsOfAListOrAContour()
    {
        List<Point> points = new List<Point> { new Point(0, 0, 0), new Point(3, 4, 0), new Point(3, 4, 12) };
        // The steps are 5 (a 3-4-5 triangle) and 12 (straight up in Z), so the length is 17. The
        // second call checks that an ArrayList of ContourPoint gives the same sum.
        Assert.Equal(17, Constants.CurveLength(points), 9);
        Assert.Equal(17, Constants.CurveLength(new ArrayList(points.Select(p => new ContourPoint(p, null)).ToList())), 9);
    }

    /// <summary>
    /// Feeds each point index in order to DefineContour, sharing one contour list and one running
    /// length across the calls. It returns the X values of each contour.
    /// </summary>
    private static List<double[]> Contours(double maxLength, ref double length, params double[] xs)
    {
        List<Point> points = xs.Select(x => new Point(x, 0, 0)).ToList();
        List<ArrayList> contours = new List<ArrayList> { new ArrayList() };
        for (int i = 0; i < points.Count; i++)
            Constants.DefineContour(ref contours, i, maxLength, ref length, points);
        return contours.Select(c => c.Cast<Point>().Select(p => p.X).ToArray()).ToList();
    }

    [Fact]
    public void DefineContourCutsAtTheLimitAndStartsEachContourAtTheLastPointOfTheOneBefore()
    {
        double length = 0;
        // 0→7 adds 7. Reaching 12 would make 12, over the limit, so the contour is cut at 10. The
        // next contour starts there and runs to 14, leaving a running length of 4.
        List<double[]> contours = Contours(10, ref length, 0, 7, 12, 14);
        Assert.Equal(new[] { new double[] { 0, 7, 10 }, new double[] { 10, 12, 14 } }, contours);
        Assert.Equal(4, length, 9);

        // A point right on the limit stays, and the next contour gets no cut point on it.
        length = 0;
        // Here 10 lands exactly on the limit, so it ends the first contour and starts the second,
        // and no extra cut point is added.
        Assert.Equal(new[] { new double[] { 0, 5, 10 }, new double[] { 10, 17 } }, Contours(10, ref length, 0, 5, 10, 17));
    }

    [Fact]
    public void DefineContourSplitsARemainderLongerThanTheLimitAgain()
    {
        double length = 0;
        List<double[]> contours = Contours(10, ref length, 0, 25);
        // A single 25-long step is cut at 10 and 20. The last 5 is carried as the running length.
        Assert.Equal(new[] { new double[] { 0, 10 }, new double[] { 10, 20 }, new double[] { 20, 25 } }, contours);
        Assert.Equal(5, length, 9);
    }

    [Fact]
    public void DefineContourStartsANewContourAtMaxPoints()
    {
        double length = 0;
        // A 99-long run never reaches the 1000 limit, so only the point count can force the second
        // contour.
        List<double[]> contours = Contours(1000, ref length, Enumerable.Range(0, 100).Select(i => (double)i).ToArray());
        Assert.Equal(2, contours.Count);
        Assert.Equal(Constants.MaxPoints, contours[0].Length);
        Assert.Equal(new double[] { 98, 99 }, contours[1]);
    }

    [Fact]
    public void GetMiddleAveragesThePoints()
    {
        // Averaging each coordinate: (0+2+4)/3 = 2, (0+4+8)/3 = 4 and (0+6+0)/3 = 2.
        AssertPoint(2, 4, 2, Constants.GetMiddle(new List<Point> { new Point(0, 0, 0), new Point(2, 4, 6), new Point(4, 8, 0) }));
    }

    [Fact]
    public void CubicInterpolationIsTheNaturalSplineThroughTheKnotsAndZeroOutsideThem()
    {
        List<double> x = new List<double> { 0, 1, 2 };
        List<double> y = new List<double> { 2, 3, 2 };
        CubicInterpolation interpolation = new CubicInterpolation(null);
        double[] coefficients = interpolation.CalcCoefficients(x, y);
        // The spline passes through every knot exactly.
        Assert.Equal(new double[] { 2, 3, 2 }, x.Select(k => interpolation.Interpolate(k, coefficients, x, y)));
        // The natural spline through these knots has second derivative -6 at x = 1.
        Assert.Equal(2.6875, interpolation.Interpolate(0.5, coefficients, x, y), 9);
        Assert.Equal(2.6875, interpolation.Interpolate(1.5, coefficients, x, y), 9);
        // Outside the knot range, from 0 to 2, Interpolate returns 0 and does not extrapolate.
        Assert.Equal(0, interpolation.Interpolate(2.5, coefficients, x, y));
        Assert.Equal(0, interpolation.Interpolate(-0.5, coefficients, x, y));

        // Two knots give the straight line through them.
        x = new List<double> { 0, 2 };
        y = new List<double> { 1, 5 };
        coefficients = interpolation.CalcCoefficients(x, y);
        // For two knots both coefficients equal the slope (5 − 1)/2 = 2, so x = 1 gives 3.
        Assert.Equal(new double[] { 2, 2 }, coefficients);
        Assert.Equal(3, interpolation.Interpolate(1, coefficients, x, y), 9);
    }
}
