/*
 * Lets a user reshape a curve component in the model view by dragging handles and using on-screen
 * controls. The constructor reads the component's input polygon and stored attributes (step count,
 * curve type, create type, selected point). From these it builds a cubic-interpolated or a
 * weighted Bezier point list. UpdateView redraws the point handles and the contour length texts
 * from those lists. Handle drags and deletes, button clicks and changed list choices write new
 * points or attributes back to the component, call Modify, detach the control handlers and raise
 * Updated.
 */
using pelnovel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.BIM.DirectManipulation.Services.Graphics;
using Tekla.BIM.DirectManipulation.Services.Manipulators;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.Structures.Geometry3d;
using Tekla.BIM.DirectManipulation.Services.Interaction;
using Constants = CS_Create_Curve_Net_m119.Constants;
using Tekla.Common.Geometry;
using Tekla.BIM.DirectManipulation.Services.Toleration;

namespace CS_Create_Curve_Net_m119
{
    /// <summary>
    /// Holds the editable input points and two derived point lists, and routes every user edit back
    /// into the model component rather than redrawing itself.
    /// </summary>
    public class PointManipulator : Manipulator
    {
        /// <summary>
        /// Model component whose input polygon and attributes are read here and rewritten on each
        /// edit.
        /// </summary>
        private readonly Tekla.Structures.Model.Component component;
        private readonly Tekla.Structures.Model.Model model;
        /// <summary>
        /// Number of extra samples per segment; each segment between two input points gets
        /// stepCount + 1 sample steps, so GetCoordinateLists and OnMidPointDragEnded both divide by
        /// stepCount + 1.
        /// </summary>
        private int stepCount;
        private int selectedCreateType;
        /// <summary>
        /// Index of the selected input point for Bezier weights; -1 means none, and the weight
        /// buttons then change every point.
        /// </summary>
        private int selectedPointIndex;
        private Constants.CurveType selectedCurveType;
        /// <summary>
        /// Points read from the first component input; drags and deletes edit this list, and
        /// ModifyComponent writes it back as the new polygon.
        /// </summary>
        private List<Point> inputPoints;
        /// <summary>
        /// Sampled curve for the interpolated mode, built once in the constructor; its indices are
        /// used as mid-point handle tags.
        /// </summary>
        private List<Point> interpolatedPoints;
        /// <summary>
        /// Points measured for the length texts: the same list as interpolatedPoints unless the
        /// curve type is Bezier.
        /// </summary>
        private List<Point> curvePoints;
        private UpDownButtonControl stepControl;
        private UpDownButtonControl weightControl;
        private DropDownListControl createTypeControl;
        private DropDownListControl curveTypeControl;

        /// <summary>
        /// Does nothing when component is null, leaving every field unset. Otherwise it reads
        /// points first, because both curve builders below index inputPoints.
        /// </summary>
        public PointManipulator(Tekla.Structures.Model.Component component, UpDownButtonControl stepControl, UpDownButtonControl weightControl,
            DropDownListControl createTypeControl, DropDownListControl curveTypeControl) : base(null)
        {
            if (component != null)
            {
                this.component = component;
                this.model = new Tekla.Structures.Model.Model();
                this.ReadInputPoints();
                this.stepControl = stepControl;
                stepControl.UpButtonClicked += new ControlEventHandler(this.OnStepUp);
                stepControl.DownButtonClicked += new ControlEventHandler(this.OnStepDown);
                this.weightControl = weightControl;
                weightControl.UpButtonClicked += new ControlEventHandler(this.OnWeightUp);
                weightControl.DownButtonClicked += new ControlEventHandler(this.OnWeightDown);
                this.createTypeControl = createTypeControl;
                createTypeControl.StateChanged += new ControlEventHandler(this.OnCreateTypeChanged);
                this.curveTypeControl = curveTypeControl;
                curveTypeControl.StateChanged += new ControlEventHandler(this.OnCurveTypeChanged);

                int createType = 0;
                int step = 0;
                int curveType = 0;
                component.GetAttribute("CS_IntXXX", ref step);
                component.GetAttribute("CS_CurveTypeXXX", ref curveType);
                component.GetAttribute("CS_CreateTypeXXX", ref createType);

                stepCount = step;
                selectedCreateType = createType;
                selectedCurveType = (Constants.CurveType)curveType;

                // The stored attribute values are used directly as list positions, so they must
                // lie within each control's item range.
                createTypeControl.SelectedItem = createTypeControl.Items[selectedCreateType];
                curveTypeControl.SelectedItem = curveTypeControl.Items[curveType];

                // Only negative values are replaced; zero is kept and gives one step per segment,
                // so the interpolated samples fall only on the input point parameters 0, 1, 2 and
                // so on.
                if (stepCount < 0)
                {
                    stepCount = 1;
                }

                // Must run after stepCount is set, since GetCoordinateLists reads the field rather
                // than the argument to place the knots.
                interpolatedPoints = this.GetInterpolatedPoints(stepCount + 1);
                int selectedIndex = -1;
                // selectedIndex keeps its -1 start value unless GetAttribute writes to it.
                component.GetAttribute("CS_IntYYY", ref selectedIndex);
                selectedPointIndex = selectedIndex;

                if (selectedCurveType != Constants.CurveType.Bezier)
                {
                    curvePoints = interpolatedPoints;
                }
                else
                {
                    curvePoints = this.GetBezierPoints(stepCount + 1);
                }
            }
        }

        private void OnCurveTypeChanged(ControlBase control)
        {
            // The position of the chosen item is the curve type value, matching the cast used in
            // the constructor.
            int selectedIndex = this.curveTypeControl.Items.IndexOf(this.curveTypeControl.SelectedItem);

            // Compares against the type read at construction. The field is not changed here, so
            // the new type only reaches this class through the attribute.
            if (selectedIndex != (int)this.selectedCurveType)
            {
                this.component.SetAttribute("CS_CurveTypeXXX", selectedIndex);
                this.ModifyComponent();
            }
        }

        private void OnWeightDown(ControlBase control)
        {
            if (this.selectedPointIndex >= 0)
            {
                double weight = 0.0;
                // The weight of point i lives in an attribute named by appending the index, so
                // point 2 uses "CS_DoubleControlPoint2".
                this.component.GetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), ref weight);
                // Positive weights drop by one, for example 3 becomes 2. Zero or negative weights
                // are set to 0.
                if (Compare.GT(weight, 0.0))
                {
                    this.component.SetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), weight - 1.0);
                }
                else
                {
                    this.component.SetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), 0.0);
                }
            }
            else
            {
                // With no point selected, every input point's weight is lowered in the same way.
                for (int i = 0; i < this.inputPoints.Count; i++)
                {
                    double weight = 0.0;
                    this.component.GetAttribute("CS_DoubleControlPoint" + i.ToString(), ref weight);
                    if (Compare.GT(weight, 0.0))
                    {
                        this.component.SetAttribute("CS_DoubleControlPoint" + i.ToString(), weight - 1.0);
                    }
                    else
                    {
                        this.component.SetAttribute("CS_DoubleControlPoint" + i.ToString(), 0.0);
                    }
                }
            }
            this.ModifyComponent();
        }
        private void OnWeightUp(ControlBase control)
        {
            if (this.selectedPointIndex >= 0)
            {
                double weight = 0.0;
                this.component.GetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), ref weight);
                // Zero or positive weights rise by one, so 0 becomes 1. Negative weights are reset
                // to 0 instead of being raised.
                if (Compare.GE(weight, 0.0))
                {
                    this.component.SetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), weight + 1.0);
                }
                else
                {
                    this.component.SetAttribute("CS_DoubleControlPoint" + this.selectedPointIndex.ToString(), 0.0);
                }
            }
            else
            {
                // With no point selected, every input point's weight is raised in the same way.
                for (int i = 0; i < this.inputPoints.Count; i++)
                {
                    double weight = 0.0;
                    this.component.GetAttribute("CS_DoubleControlPoint" + i.ToString(), ref weight);
                    if (Compare.GE(weight, 0.0))
                    {
                        this.component.SetAttribute("CS_DoubleControlPoint" + i.ToString(), weight + 1.0);
                    }
                    else
                    {
                        this.component.SetAttribute("CS_DoubleControlPoint" + i.ToString(), 0.0);
                    }
                }
            }
            this.ModifyComponent();
        }

        private void OnCreateTypeChanged(ControlBase control)
        {
            // Writes the attribute only when the chosen item differs from the value read at
            // construction, so picking the same item does not modify the component.
            int selectedIndex = this.createTypeControl.Items.IndexOf(this.createTypeControl.SelectedItem);

            if (selectedIndex != this.selectedCreateType)
            {
                this.component.SetAttribute("CS_CreateTypeXXX", selectedIndex);
                this.ModifyComponent();
            }
        }

        private void OnStepDown(ControlBase control)
        {
            // No lower bound is applied here. A negative count written to the attribute is turned
            // into 1 by the constructor when it reads it back.
            this.stepCount--;
            this.component.SetAttribute("CS_IntXXX", this.stepCount);
            this.ModifyComponent();
        }

        private void OnStepUp(ControlBase control)
        {
            this.stepCount++;
            this.component.SetAttribute("CS_IntXXX", this.stepCount);
            this.ModifyComponent();
        }

        public event UpdatedEvent Updated;

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Clearing first means each call redraws from scratch rather than adding to handles and
        /// texts from an earlier call.
        /// </summary>
        protected override void UpdateView()
        {
            this.HandleInteractor.Clear();
            this.GraphicsContext.Clear();
            this.ManipulatorManager.Clear();

            this.CreateHandles();
            this.CreateLengthTexts();
        }

        /// <summary>
        /// Detaches the same six handlers the constructor attached before the base class disposes.
        /// </summary>
        protected override void DoDispose()
        {
            this.stepControl.UpButtonClicked -= new ControlEventHandler(this.OnStepUp);
            this.stepControl.DownButtonClicked -= new ControlEventHandler(this.OnStepDown);
            this.createTypeControl.StateChanged -= new ControlEventHandler(this.OnCreateTypeChanged);
            this.curveTypeControl.StateChanged -= new ControlEventHandler(this.OnCurveTypeChanged);
            this.weightControl.UpButtonClicked -= new ControlEventHandler(this.OnWeightUp);
            this.weightControl.DownButtonClicked -= new ControlEventHandler(this.OnWeightDown);

            base.DoDispose();

        }

        /// <summary>
        /// Linear scan over the input points; whether two points match is decided by
        /// Geo.CompareTwoPoints3D.
        /// </summary>
        private bool ContainsInputPoint(Point point)
        {
            bool found = false;
            foreach (Point current in this.inputPoints)
            {
                if (!Geo.CompareTwoPoints3D(point, current))
                {
                    continue;
                }
                found = true;
                break;
            }
            return found;
        }



        /// <summary>
        /// Pairs each input point with its stored weight and asks for pointsPerSegment samples per
        /// input point. For example, 4 points with stepCount 2 request 3 * 4 = 12 samples.
        /// </summary>
        private List<Point> GetBezierPoints(int pointsPerSegment)
        {
            List<ControlPoint> list = new List<ControlPoint>();
            for (int i = 0; i < this.inputPoints.Count; i++)
            {
                double weight = 0.0;
                this.component.GetAttribute("CS_DoubleControlPoint" + i.ToString(), ref weight);
                list.Add(new ControlPoint(this.inputPoints[i], weight));
            }
            return Constants.GetBezierCurve(pointsPerSegment * list.Count, list);
        }

        /// <summary>
        /// Needs pointsPerSegment to equal stepCount + 1, because the knot parameters come from the
        /// field while the sample count comes from the argument.
        /// </summary>
        private List<Point> GetInterpolatedPoints(int pointsPerSegment)
        {
            List<Point> list = new List<Point>();
            if (this.inputPoints.Count > 2)
            {
                int count = this.inputPoints.Count;
                // p * n - (p - 1) equals p * (n - 1) + 1: p steps per segment plus the final
                // point. For 4 points and p = 3 that is 10 samples.
                double[] xSamples = new double[pointsPerSegment * count - (pointsPerSegment - 1)];
                double[] ySamples = new double[pointsPerSegment * count - (pointsPerSegment - 1)];
                double[] zSamples = new double[pointsPerSegment * count - (pointsPerSegment - 1)];
                List<double> xValues;
                List<double> yValues;
                List<double> zValues;
                List<double> parameters;
                this.GetCoordinateLists(out xValues, out yValues, out zValues, out parameters);
                CubicInterpolation cubicInterpolation = new CubicInterpolation(null);
                double[] xCoefficients = cubicInterpolation.CalcCoefficients(parameters, xValues);
                double[] yCoefficients = cubicInterpolation.CalcCoefficients(parameters, yValues);
                double[] zCoefficients = cubicInterpolation.CalcCoefficients(parameters, zValues);
                // Samples at whole-number parameters 0 to length - 1, so sample i lines up with
                // parameter i. With p = 3, samples 0, 3, 6 and 9 sit at the input point knots.
                for (int i = 0; i < xSamples.Length; i++)
                {
                    xSamples[i] = cubicInterpolation.Interpolate(i, xCoefficients, parameters, xValues);
                    ySamples[i] = cubicInterpolation.Interpolate(i, yCoefficients, parameters, yValues);
                    zSamples[i] = cubicInterpolation.Interpolate(i, zCoefficients, parameters, zValues);
                    list.Add(new Point(xSamples[i], ySamples[i], zSamples[i]));
                }
            }
            else
            {
                // With exactly two points the result is start, midpoint, end. For example (0,0,0)
                // and (10,20,0) give (5,10,0) in the middle.
                list = new List<Point>(this.inputPoints);
                Point p = this.inputPoints[0] + this.inputPoints[1]; p.X /= 2.0; p.Y /= 2.0; p.Z /= 2.0;
                list.Insert(1, p);
            }
            return list;
        }

        private void GetCoordinateLists(out List<double> xValues, out List<double> yValues, out List<double> zValues, out List<double> parameters)
        {
            xValues = new List<double>();
            yValues = new List<double>();
            zValues = new List<double>();
            parameters = new List<double>();
            int index = 0;
            foreach (Point current in this.inputPoints)
            {
                xValues.Add(current.X);
                yValues.Add(current.Y);
                zValues.Add(current.Z);
                // Input point k gets parameter k * (stepCount + 1); with stepCount 2 the knots are
                // 0, 3, 6, 9, which is why the sample index maps back to a segment by dividing.
                parameters.Add(index * (this.stepCount + 1));
                index++;
            }
        }

        /// <summary>
        /// Every edit ends here: the edited point list becomes the component's only input polygon
        /// before Modify.
        /// </summary>
        private void ModifyComponent()
        {
            Tekla.Structures.Model.ComponentInput componentInput = new Tekla.Structures.Model.ComponentInput();
            componentInput.AddInputPolygon(Geo.ConvertPolygon(this.inputPoints));
            this.component.SetComponentInput(componentInput);
            this.component.Modify();
            // After one change this instance no longer reacts to the controls; further control
            // events reach only handlers attached by a later constructor.
            this.stepControl.UpButtonClicked -= new ControlEventHandler(this.OnStepUp);
            this.stepControl.DownButtonClicked -= new ControlEventHandler(this.OnStepDown);
            this.createTypeControl.StateChanged -= new ControlEventHandler(this.OnCreateTypeChanged);
            this.curveTypeControl.StateChanged -= new ControlEventHandler(this.OnCurveTypeChanged);
            this.weightControl.UpButtonClicked -= new ControlEventHandler(this.OnWeightUp);
            this.weightControl.DownButtonClicked -= new ControlEventHandler(this.OnWeightDown);
            this.OnUpdated();
        }

        private void OnUpdated()
        {
            // Skipped when nothing has subscribed to Updated.
            if (this.Updated != null)
            {
                this.Updated(this);
            }
        }

        private void ReadInputPoints()
        {
            int index = 0;
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            // Only the first input item is read, and its data is cast to ArrayList as a polygon
            // input holds. Any later items are counted and ignored.
            foreach (Tekla.Structures.Model.InputItem current in component.GetComponentInput())
            {
                if (index == 0)
                {
                    arrayList = (System.Collections.ArrayList)current.GetData();
                }
                index++;
            }
            Tekla.Structures.Model.Polygon polygon = new Tekla.Structures.Model.Polygon();
            polygon.Points = arrayList;
            this.inputPoints = Geo.ConvertPolygon(polygon);
        }

        private void CreateHandles()
        {
            Tekla.Common.Geometry.Vector3 location;
            // One handle per input point; the tag is the point's position in inputPoints, which
            // the drag and delete handlers use as a list index.
            for (int i = 0; i < this.inputPoints.Count; i++)
            {
                Point point = this.inputPoints[i];
                location = new Tekla.Common.Geometry.Vector3(point.X, point.Y, point.Z);
                IPointHandle pointHandle = this.HandleInteractor.CreatePointHandle(location,
                    HandleLocationType.InputPoint,
                    default(HandleTargetType),
                    default(HandleCursorType));
                pointHandle.DragConfiguration.DrawDragDistance = true;
                pointHandle.DragConfiguration.DrawTolerationBehavior = false;
                pointHandle.DragConfiguration.Snapping.SnapStep = SnapStepType.HALF;
                pointHandle.Events.DragEnded += new HandleTranslationEventHandler<HandleDragEndedEventArgs>(this.OnInputPointDragEnded);
                pointHandle.Events.DeleteRequested += new HandleEventHandler<HandleEventArgs, bool>(this.OnHandleDeleteRequested);
                pointHandle.Events.SelectedChanged += new HandleEventHandler<HandleSelectionEventArgs>(this.OnHandleSelectedChanged);
                pointHandle.Tag = i;
                // Only Bezier input handles keep selection, matching OnHandleSelectedChanged,
                // which records a selected point only for Bezier curves.
                pointHandle.KeepsSelection = (this.selectedCurveType == Constants.CurveType.Bezier);
            }
            int j = 0;
            // Mid-point handles exist only for the interpolated mode. Drag one to insert a new
            // input point.
            if (this.selectedCurveType != Constants.CurveType.Bezier)
            {
                foreach (Point current in this.interpolatedPoints)
                {
                    // Samples that coincide with an input point already have an input handle, so
                    // they get no second handle.
                    if (!this.ContainsInputPoint(current))
                    {
                        location = new Tekla.Common.Geometry.Vector3(current.X, current.Y, current.Z);
                        IPointHandle midPointHandle = this.HandleInteractor.CreatePointHandle(location, HandleLocationType.MidPoint, default(HandleTargetType), default(HandleCursorType));
                        midPointHandle.DragConfiguration.DrawDragDistance = true;
                        midPointHandle.DragConfiguration.DrawTolerationBehavior = false;
                        midPointHandle.DragConfiguration.Snapping.SnapStep = SnapStepType.HALF;
                        midPointHandle.Events.DragEnded += new HandleTranslationEventHandler<HandleDragEndedEventArgs>(this.OnMidPointDragEnded);
                        // j counts every sample, including the skipped ones, so the tag stays the
                        // sample's index in interpolatedPoints.
                        midPointHandle.Tag = j;
                        midPointHandle.KeepsSelection = false;
                    }
                    j++;
                }
            }
        }

        private void OnHandleSelectedChanged(IHandle handle, HandleStateEventArgs<bool> args)
        {
            if (this.selectedCurveType == Constants.CurveType.Bezier)
            {
                // The tag is only recorded for Bezier curves. The index is stored on the component
                // so it survives a rebuild of the manipulator. Deselecting the point clears it, so
                // the weight buttons go back to every point.
                if (args.NewState)
                {
                    this.selectedPointIndex = (int)handle.Tag;
                }
                else if (this.selectedPointIndex == (int)handle.Tag)
                {
                    this.selectedPointIndex = -1;
                }
                this.component.SetAttribute("CS_IntYYY", this.selectedPointIndex);
            }
        }

        private bool OnHandleDeleteRequested(IHandle handle, HandleEventArgs args)
        {
            // The tag is the point's position when the handles were created.
            int index = (int)handle.Tag;
            // The curve needs two input points, so the last two are kept and the delete is refused.
            if (this.inputPoints.Count <= 2)
            {
                return false;
            }
            // The reduced list is written back by ModifyComponent. The true return lets the delete
            // go ahead, and the false above refuses it.
            this.inputPoints.RemoveAt(index);
            this.ModifyComponent();
            return true;
        }

        private void OnMidPointDragEnded(ITranslationHandle handle, HandleDragEndedEventArgs args)
        {
            if (!args.Interrupted)
            {
                Tekla.Common.Geometry.Vector3 translation = args.Translation;
                Point startLocation = new Point(args.StartLocation.X, args.StartLocation.Y, args.StartLocation.Z);
                Vector vector = new Tekla.Structures.Geometry3d.Vector(translation.X, translation.Y, translation.Z);
                // Dividing the sample index by the steps per segment gives the segment. For
                // example, with stepCount 2, tag 4 gives 4 / 3 = 1, so the new point is inserted
                // at index 2, between input points 1 and 2.
                this.inputPoints.Insert((int)handle.Tag / (this.stepCount + 1) + 1, startLocation + vector);
                this.ModifyComponent();
            }
        }

        private void OnInputPointDragEnded(ITranslationHandle handle, HandleDragEndedEventArgs args)
        {
            if (!args.Interrupted)
            {
                Tekla.Common.Geometry.Vector3 translation = args.Translation;
                Vector vector = new Tekla.Structures.Geometry3d.Vector(translation.X, translation.Y, translation.Z);
                // An interrupted drag changes nothing; otherwise the translation is added to the
                // point at the tag position.
                this.inputPoints[(int)handle.Tag] += vector;
                this.ModifyComponent();
            }
        }

        /// <summary>
        /// Splits points into consecutive contours. The first contour starts empty, and
        /// DefineContour adds points to it, carrying the running length in segmentsLength across
        /// calls.
        /// </summary>
        private List<ArrayList> GetContours(List<Point> points)
        {
            double segmentsLength = 0.0;
            double curveLength = Constants.CurveLength(points);
            double contourDistance = 0.0;
            int divisionType = -1;
            int contourCount = -1;
            component.GetAttribute("CS_DoubleContourDistance", ref contourDistance);
            this.component.GetAttribute("CS_RadioButtonCurveType", ref divisionType);
            this.component.GetAttribute("CS_RadioButtonContourType", ref contourCount);
            // A non-positive distance falls back to 1000, and a non-positive count to 1, so the
            // division below never uses zero. For example, a 9000-long curve with count 3 gives
            // parts of 3000.
            if (Compare.LE(contourDistance, 0.0))
            {
                contourDistance = 1000.0;
            }
            if (contourCount <= 0)
            {
                contourCount = 1;
            }
            List<ArrayList> list = new List<ArrayList>();
            list.Add(new ArrayList());
            for (int j = 0; j < points.Count; j++)
            {
                // Type 0 splits the curve into contourCount parts of equal length. Other types cut
                // it at the fixed contour distance.
                if (divisionType == 0)
                {
                    Constants.DefineContour(ref list, j, curveLength / contourCount, ref segmentsLength, points);
                }
                else
                {
                    Constants.DefineContour(ref list, j, contourDistance, ref segmentsLength, points);
                }
            }
            return list;
        }

        private void CreateLengthTexts()
        {
            // Relies on each contour holding at least one point, since the first and last entries
            // are read.
            foreach (ArrayList current in this.GetContours(this.curvePoints))
            {
                double length = Constants.CurveLength(current);
                Point startPoint = current[0] as Point;
                Point endPoint = current[current.Count - 1] as Point;
                // The text is the contour length rounded to two decimals, so 1234.5678 shows as
                // 1234.57 in the current culture's number format.
                this.CreateLengthText(Math.Round(length, 2).ToString(), startPoint, endPoint);
            }
        }

        private void CreateLengthText(string text, Point startPoint, Point endPoint)
        {
            Segment3 segment = new Segment3(new Vector3(startPoint.X, startPoint.Y, startPoint.Z), new Vector3(endPoint.X, endPoint.Y, endPoint.Z));
            // The text is placed as a centered balloon on the straight segment between the
            // contour's end points.
            IInteractiveText interactiveText = this.HandleInteractor.CreateInteractiveText(text, segment, TextType.BALLOON_CENTER, null);
            interactiveText.DragConfiguration.DrawDragDistance = false;
            interactiveText.DragConfiguration.DrawTolerationBehavior = false;
        }

        /// <summary>
        /// Signature of the Updated event, raised by OnUpdated with this manipulator after each
        /// component modification.
        /// </summary>
        public delegate void UpdatedEvent(PointManipulator manipulator);
    }
}
