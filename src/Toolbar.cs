using System;
using System.Collections.Generic;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.Structures.Model;

/// <summary>
/// Puts up the feature's controls (points per segment, weight, create type, curve type) and
/// starts the point manipulators on the selected components.
/// </summary>
internal class Toolbar
{
    private readonly PointManipulatorActivator activator;

    private List<Component> components = new List<Component>();

    internal Toolbar(IFeatureConnection connection)
    {
        UpDownButtonControl stepControl = new UpDownButtonControl();
        UpDownButtonControl weightControl = new UpDownButtonControl();
        // PointManipulator takes a list's selected index as the value of the enum it lists.
        DropDownListControl createTypeControl = CreateDropDownList(typeof(Constants.DivisionType));
        DropDownListControl curveTypeControl = CreateDropDownList(typeof(Constants.CurveType));
        connection.Controls.Add(stepControl);
        connection.Controls.Add(weightControl);
        connection.Controls.Add(createTypeControl);
        connection.Controls.Add(curveTypeControl);
        this.activator = new PointManipulatorActivator(connection, stepControl, weightControl, createTypeControl, curveTypeControl);
    }

    internal void Show(List<Component> components)
    {
        this.components = components;
    }

    internal void RestartCurrentTool()
    {
        this.activator.Start(this.components);
    }

    private static DropDownListControl CreateDropDownList(Type enumType)
    {
        DropDownListControl dropDownList = new DropDownListControl();
        foreach (object value in Enum.GetValues(enumType))
            dropDownList.Items.Add(value);
        return dropDownList;
    }
}
