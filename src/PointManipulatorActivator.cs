using System;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.Structures.Model;



internal class PointManipulatorActivator : ManipulationFeatureBase
{
    private readonly UpDownButtonControl firstUpDownButton;

    private readonly UpDownButtonControl secondUpDownButton;

    private readonly DropDownListControl firstDropDownList;

    private readonly DropDownListControl secondDropDownList;

    internal PointManipulatorActivator(IFeatureConnection connection, UpDownButtonControl firstUpDownButton, UpDownButtonControl secondUpDownButton, DropDownListControl firstDropDownList,
        DropDownListControl secondDropDownList)
        : base(connection)
    {
        this.firstUpDownButton = firstUpDownButton;
        this.secondUpDownButton = secondUpDownButton;
        this.firstDropDownList = firstDropDownList;
        this.secondDropDownList = secondDropDownList;
    }

    internal override void __n5af0acca57065538ce20fc86()
    {
        try
        {
            // The component is selected before the manipulator is created, and the result of
            // Select is not checked.
            bool flag = ((ModelObject)this.awx).Select();
            PointManipulator pointManipulator = new PointManipulator(this.awy.Component, this.firstUpDownButton, this.secondUpDownButton, this.firstDropDownList,
                this.secondDropDownList);
            // Each point change triggers the base refresh, so the component updates after every
            // edit.
            pointManipulator.Updated += new PointManipulator.UpdatedEvent(this.OnPointManipulatorUpdated);
            this.axd.Attach(pointManipulator);
        }
        catch (Exception ex)
        {
            // Any failure while building or attaching the manipulator is swallowed, so the toolbar
            // stays up without point handles.
            ex.ToString();
        }
    }

    private void OnPointManipulatorUpdated(PointManipulator manipulator)
    {
        this.asa();
    }
}
