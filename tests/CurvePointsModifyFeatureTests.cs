/*
 * Drives CurvePointsModifyFeature through FeatureHost and checks what it builds and stores: the
 * toolbar controls, the input-point and midpoint handles, the length labels, and the attributes
 * and input polygon written back to the component. Each test sets attributes first, then calls
 * Start, then works a handle or control and reads the results back. The helpers read the live
 * state on every call. After an edit rebuilds the manipulator, the same helper returns the new
 * one. Input points are read back from the component's stored input, not from the handles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.BIM.DirectManipulation.Services.Interaction;
using Tekla.BIM.DirectManipulation.Services.Manipulators;
using Tekla.Common.Geometry;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;
using static CurveRulesTests;

/// <summary>
/// Each job through CurvePointsModifyFeature as the host joins it, with FeatureHost playing the
/// host as the example does.
/// </summary>
public class CurvePointsModifyFeatureTests
{
    /// <summary>
    /// Shared by the helpers and the tests. xUnit creates a new instance of the class for each
    /// test, so every test starts with a fresh component and host.
    /// </summary>
    private readonly Component component = new Component { Number = -100000 };
    private readonly FeatureHost host = new FeatureHost();

    /// <summary>
    /// Sets the defaults every test starts from: two points per segment, curve type 0 and contour
    /// type 3. Tests that need other values overwrite these before calling Start.
    /// </summary>
    public CurvePointsModifyFeatureTests()
    {
        component.SetAttribute("CS_IntXXX", 2);
        component.SetAttribute("CS_RadioButtonCurveType", 0);
        component.SetAttribute("CS_RadioButtonContourType", 3);
    }

    /// <summary>
    /// With no arguments, the input is a four-point zigzag along X from 0 to 3000. The polygon
    /// becomes the component's only input item, and the test fails at once if the host refuses to
    /// start the feature.
    /// </summary>
    private void Start(params Point[] points)
    {
        Polygon polygon = new Polygon();
        polygon.Points.AddRange(points.Length > 0 ? points : new[] { new Point(0, 0, 0), new Point(1000, 1000, 0), new Point(2000, 0, 0), new Point(3000, 1000, 0) });
        ComponentInput input = new ComponentInput();
        input.AddInputPolygon(polygon);
        component.SetComponentInput(input);
        Assert.True(host.StartModifyCommand(new CurvePointsModifyFeature(), component));
    }

    /// <summary>
    /// Assert.Single fails if the host holds more or fewer than one manipulator. Each read returns
    /// whichever manipulator is current.
    /// </summary>
    private Manipulator Manipulator => Assert.Single(host.Manipulators.Manipulators);

    private List<PointHandle> Handles(HandleLocationType locationType)
    {
        return Manipulator.HandleInteractor.Handles.Where(h => h.LocationType == locationType).ToList();
    }

    /// <summary>
    /// Single throws if no handle of that kind carries the tag, or if two do.
    /// </summary>
    private PointHandle Handle(HandleLocationType locationType, int tag)
    {
        return Handles(locationType).Single(h => (int)h.Tag == tag);
    }

    /// <summary>
    /// The label texts of the current manipulator, in the order the tests compare them.
    /// </summary>
    private List<string> Lengths => Manipulator.HandleInteractor.Texts.Select(t => t.Text).ToList();

    /// <summary>
    /// Picks a button by position among the up-down buttons. Index 0 changes CS_IntXXX and index 1
    /// changes the weights.
    /// </summary>
    private UpDownButtonControl Button(int index) => host.Controls.OfType<UpDownButtonControl>().ElementAt(index);

    /// <summary>
    /// Index 0 is the create-type list (CS_CreateTypeXXX) and index 1 is the curve-type list
    /// (CS_CurveTypeXXX).
    /// </summary>
    private DropDownListControl List(int index) => host.Controls.OfType<DropDownListControl>().ElementAt(index);

    private List<Point> InputPoints()
    {
        // Expects exactly one input item whose data is an ArrayList of points. It shows what the
        // feature stored, not what the handles show.
        InputItem item = component.GetComponentInput().Cast<InputItem>().Single();
        return ((ArrayList)item.GetData()).Cast<Point>().ToList();
    }

    /// <summary>
    /// Returns -1 both when the attribute is missing and when -1 is stored.
    /// </summary>
    private int Int(string name)
    {
        int value = -1;
        component.GetAttribute(name, ref value);
        return value;
    }

    /// <summary>
    /// Returns null when no weight attribute exists, so an unset weight can be told apart from a
    /// stored 0.
    /// </summary>
    private double? Weight(int index)
    {
        double value = 0;
        return component.GetAttribute("CS_DoubleControlPoint" + index, ref value) ? value : (double?)null;
    }

    private static List<int> Tags(IEnumerable<PointHandle> handles) => handles.Select(h => (int)h.Tag).ToList();

    /// <summary>
    /// With CS_IntXXX at 2, each of the three segments has three samples, numbered 0 to 9. Midpoint
    /// 1 is the first sample inside the 0→1000 segment, so its X is a third of that span.
    /// </summary>
    [Fact]
    public void ShowsTheToolbarAHandleOnEachInputPointMidpointsOnTheSamplesBetweenAndEqualLengthLabels()
    {
        component.SetAttribute("CS_CurveTypeXXX", 0);
        component.SetAttribute("CS_CreateTypeXXX", 1);
        Start();
        Assert.Equal(2, host.Controls.OfType<UpDownButtonControl>().Count());
        Assert.Equal(new object[] { Constants.DivisionType.ByNumberOfSegments, Constants.DivisionType.ByLengthOfSements }, List(0).Items);
        Assert.Equal(Constants.DivisionType.ByLengthOfSements, List(0).SelectedItem);
        Assert.Equal(new object[] { Constants.CurveType.CubicSpline, Constants.CurveType.Bezier }, List(1).Items);
        Assert.Equal(Constants.CurveType.CubicSpline, List(1).SelectedItem);

        List<PointHandle> inputHandles = Handles(HandleLocationType.InputPoint);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Tags(inputHandles));
        Assert.Equal(1000, inputHandles[1].Location.X);
        Assert.Equal(1000, inputHandles[1].Location.Y);
        // Three samples a segment; the samples 0, 3, 6 and 9 fall on input points and get none.
        Assert.Equal(new[] { 1, 2, 4, 5, 7, 8 }, Tags(Handles(HandleLocationType.MidPoint)));
        Assert.Equal(333.33, Handle(HandleLocationType.MidPoint, 1).Location.X, 2);

        Assert.Equal(3, Lengths.Count);
        Assert.Single(Lengths.Distinct());
        // The third label's segment ends on the last input point.
        Segment3 last = Manipulator.HandleInteractor.Texts[2].Segment;
        Assert.Equal(3000, last.EndPoint.X, 6);
        Assert.Equal(1000, last.EndPoint.Y, 6);
    }

    /// <summary>
    /// The points span 1000 and the contour distance is 400, so the labels read 400, 400 and the
    /// 200 left over.
    /// </summary>
    [Fact]
    public void CutsTheLengthLabelsEveryContourDistanceForAnyOtherContourRule()
    {
        component.SetAttribute("CS_RadioButtonCurveType", 1);
        component.SetAttribute("CS_DoubleContourDistance", 400.0);
        component.SetAttribute("CS_IntXXX", 0);
        Start(new Point(0, 0, 0), new Point(500, 0, 0), new Point(1000, 0, 0));
        Assert.Equal(new[] { "400", "400", "200" }, Lengths);
    }

    /// <summary>
    /// Total length 3000 with no distance set gives three 1000 labels.
    /// </summary>
    [Fact]
    public void WithoutAContourDistanceTheLengthLabelsAreCutEvery1000()
    {
        component.SetAttribute("CS_RadioButtonCurveType", 1);
        component.SetAttribute("CS_IntXXX", 0);
        Start(new Point(0, 0, 0), new Point(1500, 0, 0), new Point(3000, 0, 0));
        Assert.Equal(new[] { "1000", "1000", "1000" }, Lengths);
    }

    [Fact]
    public void DraggingAnInputPointMovesItByTheTranslationAndRebuildsTheHandles()
    {
        Start();
        // The false argument lets the drag finish. AnInterruptedDragChangesNothing passes true.
        Handle(HandleLocationType.InputPoint, 1).Drag(new Vector3(0, 500, 0), false);
        AssertPoint(1000, 1500, 0, InputPoints()[1]);
        Assert.Equal(1500, Handle(HandleLocationType.InputPoint, 1).Location.Y);
    }

    [Fact]
    public void DraggingAMidpointInsertsAPointAfterTheStartOfItsSegment()
    {
        Start();
        // With three samples a segment, samples 3 to 6 span the second segment. Tag 4 therefore
        // inserts at index 2, and the old point 2 moves to index 3.
        PointHandle midpoint = Handle(HandleLocationType.MidPoint, 4);
        midpoint.Drag(new Vector3(0, 100, 0), false);
        List<Point> points = InputPoints();
        Assert.Equal(5, points.Count);
        // Sample 4 lies in the second segment, between input points 1 and 2.
        AssertPoint(midpoint.Location.X, midpoint.Location.Y + 100, 0, points[2]);
        AssertPoint(2000, 0, 0, points[3]);
        Assert.Equal(5, Handles(HandleLocationType.InputPoint).Count);
    }

    [Fact]
    public void DeletingAnInputPointRemovesItFromTheComponent()
    {
        Start();
        // Delete returns true when the point was removed. The handles are then rebuilt with tags 0
        // to 2.
        Assert.True(Handle(HandleLocationType.InputPoint, 2).Delete());
        Assert.Equal(new double[] { 0, 1000, 3000 }, InputPoints().Select(p => p.X));
        Assert.Equal(3, Handles(HandleLocationType.InputPoint).Count);
        // The last two stay, as the curve needs them.
        Assert.True(Handle(HandleLocationType.InputPoint, 0).Delete());
        // Two points remain, so Delete returns false and the input is left as it was.
        Assert.False(Handle(HandleLocationType.InputPoint, 0).Delete());
        Assert.Equal(new double[] { 1000, 3000 }, InputPoints().Select(p => p.X));
        Assert.Equal(2, Handles(HandleLocationType.InputPoint).Count);
    }

    [Fact]
    public void StepUpAndDownChangePointsPerSegmentAndTheSamplesWithIt()
    {
        Start();
        // One step up gives four samples a segment, so 3 midpoints × 3 segments = 9. Two steps
        // down to 1 give one midpoint each, so 3.
        Button(0).ClickUp();
        Assert.Equal(3, Int("CS_IntXXX"));
        Assert.Equal(9, Handles(HandleLocationType.MidPoint).Count);
        Button(0).ClickDown();
        Button(0).ClickDown();
        Assert.Equal(1, Int("CS_IntXXX"));
        Assert.Equal(3, Handles(HandleLocationType.MidPoint).Count);
    }

    [Fact]
    public void ChoosingBezierDropsTheMidpointsAndFollowsTheWeightedControlPoints()
    {
        Start();
        List(1).Choose(1);
        Assert.Equal(1, Int("CS_CurveTypeXXX"));
        Assert.Empty(Handles(HandleLocationType.MidPoint));
        // On Bezier every input handle keeps its selection.
        Assert.All(Handles(HandleLocationType.InputPoint), h => Assert.True(h.KeepsSelection));
        // Without weights the inner points pull nothing: the curve is the line from first to last.
        Assert.Equal(new[] { "1054.09", "1054.09", "1054.09" }, Lengths);
    }

    [Fact]
    public void ChoosingACreateTypeStoresIt()
    {
        Start();
        List(0).Choose(1);
        Assert.Equal(1, Int("CS_CreateTypeXXX"));
        Assert.Equal(Constants.DivisionType.ByLengthOfSements, List(0).SelectedItem);
    }

    [Fact]
    public void WeightButtonsChangeTheSelectedPointsWeightOnBezier()
    {
        component.SetAttribute("CS_CurveTypeXXX", 1);
        Start();
        List<string> straight = Lengths;
        // On Bezier, selecting a point stores its tag in CS_IntYYY.
        Handle(HandleLocationType.InputPoint, 1).Select();
        Assert.Equal(1, Int("CS_IntYYY"));
        Button(1).ClickUp();
        // The selection is kept on the component, so the rebuilt manipulator goes on with it.
        Button(1).ClickUp();
        // Only point 1 gets a weight, 0 + 1 + 1 = 2. The other points still have no weight
        // attribute.
        Assert.Equal(new double?[] { null, 2.0, null, null }, Enumerable.Range(0, 4).Select(Weight));
        Assert.NotEqual(straight, Lengths);

        // Deselecting the point gives the buttons back to every point.
        Handle(HandleLocationType.InputPoint, 1).Deselect();
        Assert.Equal(-1, Int("CS_IntYYY"));
        Button(1).ClickUp();
        // One step up with nothing selected adds 1 to every point. Unset weights become 1, and
        // point 1 goes from 2 to 3.
        Assert.Equal(new double?[] { 1, 3, 1, 1 }, Enumerable.Range(0, 4).Select(Weight));
    }

    [Fact]
    public void WeightRules()
    {
        component.SetAttribute("CS_CurveTypeXXX", 1);
        component.SetAttribute("CS_DoubleControlPoint0", -2.0);
        Start();
        // With no point selected every point's weight changes; a negative one is reset to zero.
        Button(1).ClickUp();
        // Point 0 starts at -2 and is set to 0. The unset points go to 1.
        Assert.Equal(new double?[] { 0, 1, 1, 1 }, Enumerable.Range(0, 4).Select(Weight));
        Button(1).ClickDown();
        // The first step down takes 1 to 0. The second leaves every weight at 0, so no weight goes
        // below zero.
        Button(1).ClickDown();
        Assert.Equal(new double?[] { 0, 0, 0, 0 }, Enumerable.Range(0, 4).Select(Weight));

        Handle(HandleLocationType.InputPoint, 3).Select();
        // Set after Start, this -1 is reset to 0 by the next step up. The following step up gives
        // 1.
        component.SetAttribute("CS_DoubleControlPoint3", -1.0);
        Button(1).ClickUp();
        Assert.Equal(0, Weight(3));
        Button(1).ClickUp();
        Assert.Equal(1, Weight(3));
        // With point 3 selected, only its weight drops back to 0. The others stay at 0.
        Button(1).ClickDown();
        Assert.Equal(new double?[] { 0, 0, 0, 0 }, Enumerable.Range(0, 4).Select(Weight));
    }

    [Fact]
    public void SelectingAPointOffBezierStoresNothing()
    {
        Start();
        // Curve type stays 0 from the constructor, so the selection is not stored.
        Handle(HandleLocationType.InputPoint, 1).Select();
        Assert.Equal(-1, Int("CS_IntYYY"));
    }

    [Fact]
    public void AnInterruptedDragChangesNothing()
    {
        Start();
        Manipulator before = Manipulator;
        // The true argument interrupts the drag. Neither an input-point nor a midpoint drag then
        // writes input or rebuilds the manipulator.
        Handle(HandleLocationType.InputPoint, 1).Drag(new Vector3(0, 500, 0), true);
        Handle(HandleLocationType.MidPoint, 4).Drag(new Vector3(0, 500, 0), true);
        AssertPoint(1000, 1000, 0, InputPoints()[1]);
        Assert.Equal(4, InputPoints().Count);
        Assert.Same(before, Manipulator);
    }

    [Fact]
    public void AfterAnEditTheManipulatorIsRebuiltAndTheOldOneNoLongerAnswersTheToolbar()
    {
        Start();
        Manipulator before = Manipulator;
        Handle(HandleLocationType.InputPoint, 0).Drag(new Vector3(-100, 0, 0), false);
        Assert.NotSame(before, Manipulator);
        // The replaced manipulator is left without handles.
        Assert.Empty(before.HandleInteractor.Handles);
        Assert.Equal(-100, Handle(HandleLocationType.InputPoint, 0).Location.X);
        // The toolbar keeps working through the new manipulator. Point 0's unset weight becomes 1,
        // and CS_IntXXX goes from 2 to 3.
        Button(1).ClickUp();
        Assert.Equal(1.0, Weight(0));
        Button(0).ClickUp();
        Assert.Equal(3, Int("CS_IntXXX"));
    }

    [Fact]
    public void TwoInputPointsGetOneMidpointAndStayTwo()
    {
        // One segment with CS_IntXXX at 2 gives samples 0 to 2. The single midpoint, tag 1, sits
        // halfway at X 500.
        Start(new Point(0, 0, 0), new Point(1000, 0, 0));
        Assert.Equal(2, Handles(HandleLocationType.InputPoint).Count);
        Assert.Equal(500, Handle(HandleLocationType.MidPoint, 1).Location.X, 6);
        // Changing the samples per segment does not add input points.
        Button(0).ClickUp();
        Assert.Equal(2, InputPoints().Count);
    }
}
