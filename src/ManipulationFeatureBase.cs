using System.Collections.Generic;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Manipulators;
using Tekla.Structures.Model;

/// <summary>
/// Builds a manipulator for each component it is started on, and builds them all again on request.
/// </summary>
internal abstract class ManipulationFeatureBase
{
    /// <summary>
    /// Where the manipulators are attached.
    /// </summary>
    internal readonly ManipulatorManager axd;

    /// <summary>
    /// The component being manipulated.
    /// </summary>
    internal Component awx;

    /// <summary>
    /// The model and the component being manipulated.
    /// </summary>
    internal ComponentContext awy;

    private List<Component> components = new List<Component>();

    protected ManipulationFeatureBase(IFeatureConnection connection)
    {
        this.axd = connection.Manipulators;
    }

    /// <summary>
    /// Builds the manipulator for awx and awy and attaches it to axd.
    /// </summary>
    internal abstract void __n5af0acca57065538ce20fc86();

    internal void Start(List<Component> components)
    {
        this.components = components;
        this.asa();
    }

    /// <summary>
    /// Detaches every manipulator attached to axd and builds one for each component again, so an
    /// edited component gets fresh handles.
    /// </summary>
    internal void asa()
    {
        this.axd.Clear();
        foreach (Component component in this.components)
        {
            this.awx = component;
            this.awy = new ComponentContext(new Model(), component);
            this.__n5af0acca57065538ce20fc86();
        }
    }
}
