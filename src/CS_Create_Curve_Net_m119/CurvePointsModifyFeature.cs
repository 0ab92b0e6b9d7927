/*
 * Activates a direct-manipulation feature on the modify command for one object type and passes the
 * selected components to a toolbar. OnActivated builds the toolbar from the activation connection.
 * Each refresh then collects the selected components of that type, shows them in the toolbar and
 * restarts its current tool, so a refresh depends on activation having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.State;
using Tekla.Structures.Model;



namespace CS_Create_Curve_Net_m119
{
    public class CurvePointsModifyFeature : DirectManipulationFeature
    {
        /// <summary>
        /// The same type description drives both the activation requirement and the selection
        /// query, so the feature only reads objects of the type that activated it.
        /// </summary>
        private readonly ObjectTypeDescription objectTypeDescription = new ObjectTypeDescription(-100000, StringResources.GetString(96033));

        private Toolbar toolbar;

        protected override ActivationDefinitionCollection<FeatureActivationDefinition> GetActivationDefinitions()
        {
            return new ActivationDefinitionCollection<FeatureActivationDefinition>(new FeatureActivationDefinition[1]
            {
                FeatureActivationDefinition.RequireModifyCommand(this.objectTypeDescription)
            });
        }

        protected override void OnActivated(FeatureActivationEventArgs eventArgs)
        {
            if (eventArgs == null)
                throw new ArgumentNullException();
            this.toolbar = new Toolbar(eventArgs.Connection);
        }

        protected override void OnRefreshSuggested(FeatureActivationEventArgs eventArgs)
        {
            this.ShowSelectedComponents(eventArgs);
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
        }

        private void ShowSelectedComponents(FeatureActivationEventArgs eventArgs)
        {
            if (eventArgs == null)
                throw new ArgumentNullException();
            List<Component> components = eventArgs.GetSelectedObjects<Component>(this.objectTypeDescription).ToList<Component>();
            // The toolbar is only assigned in OnActivated, so this assumes activation has already
            // happened.
            this.toolbar.Show(components);
            this.toolbar.RestartCurrentTool();
        }
    }
}
