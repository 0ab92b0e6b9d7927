/*
 * Creates a point manipulator for a component from four toolbar controls, attaches it, and
 * forwards its updates. The constructor only stores the controls. The entry method calls
 * awx.Select, builds the manipulator for awy's component, subscribes to its Updated event and
 * attaches it through axd. Each update then calls asa.
 */
using System;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.Structures.Model;



internal class PointManipulatorActivator : ManipulationFeatureBase
{
    private readonly UpDownButtonControl stepControl;

    private readonly UpDownButtonControl weightControl;

    private readonly DropDownListControl createTypeControl;

    private readonly DropDownListControl curveTypeControl;

    /// <summary>
    /// Every manipulator this activator creates receives these same control instances, so all of
    /// them read the controls' current values.
    /// </summary>
    internal PointManipulatorActivator(IFeatureConnection connection, UpDownButtonControl stepControl, UpDownButtonControl weightControl, DropDownListControl createTypeControl,
        DropDownListControl curveTypeControl)
        : base(connection)
    {
        this.stepControl = stepControl;
        this.weightControl = weightControl;
        this.createTypeControl = createTypeControl;
        this.curveTypeControl = curveTypeControl;
    }

    internal override void __n5af0acca57065538ce20fc86()
    {
        try
        {
            this.awx.Select();
            PointManipulator pointManipulator = new PointManipulator(this.awy.Component, this.stepControl, this.weightControl, this.createTypeControl,
                this.curveTypeControl);
            // The handler is subscribed before attaching, so updates raised once the manipulator
            // is attached reach asa.
            pointManipulator.Updated += new PointManipulator.UpdatedEvent(this.OnPointManipulatorUpdated);
            this.axd.Attach(pointManipulator);
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }

    private void OnPointManipulatorUpdated(PointManipulator manipulator)
    {
        this.asa();
    }
}
