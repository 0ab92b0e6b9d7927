// Stand-in for the CAD program's API: the direct manipulation feature members that src/ calls,
// and FeatureHost, which does the host's part: it activates a feature under the modify command
// and keeps the controls and manipulators that the feature puts up.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.BIM.DirectManipulation.Services.Manipulators;
using Tekla.Structures.Model;

namespace Tekla.BIM.DirectManipulation.Features
{
    public abstract class DirectManipulationFeature
    {
        protected internal abstract ActivationDefinitionCollection<FeatureActivationDefinition> GetActivationDefinitions();

        protected internal abstract void OnActivated(FeatureActivationEventArgs eventArgs);

        protected internal abstract void OnRefreshSuggested(FeatureActivationEventArgs eventArgs);

        protected virtual void OnDeactivated()
        {
        }
    }

    public class ActivationDefinitionCollection<T> : ReadOnlyCollection<T>
    {
        public ActivationDefinitionCollection(IList<T> definitions) : base(definitions)
        {
        }
    }

    /// <summary>
    /// Activates a feature under the modify command when the selection holds an object of the
    /// described type.
    /// </summary>
    public class FeatureActivationDefinition
    {
        private FeatureActivationDefinition(ObjectTypeDescription objectType)
        {
            ObjectType = objectType;
        }

        internal ObjectTypeDescription ObjectType { get; }

        public static FeatureActivationDefinition RequireModifyCommand(ObjectTypeDescription objectType)
        {
            return new FeatureActivationDefinition(objectType);
        }
    }

    /// <summary>
    /// A type of model object by its number; the name is the text the host shows for it.
    /// </summary>
    public class ObjectTypeDescription
    {
        public ObjectTypeDescription(int number, string name)
        {
            Number = number;
        }

        internal int Number { get; }
    }

    public class FeatureActivationEventArgs : EventArgs
    {
        private readonly IEnumerable<ModelObject> selection;

        internal FeatureActivationEventArgs(IFeatureConnection connection, IEnumerable<ModelObject> selection)
        {
            Connection = connection;
            this.selection = selection;
        }

        public IFeatureConnection Connection { get; }

        /// <summary>
        /// The selected objects of type T whose number is the description's.
        /// </summary>
        public IEnumerable<T> GetSelectedObjects<T>(ObjectTypeDescription description) where T : Component
        {
            return selection.OfType<T>().Where(o => o.Number == description.Number);
        }
    }

    public interface IFeatureConnection
    {
        /// <summary>
        /// The controls that the feature puts up, in order.
        /// </summary>
        IList<ControlBase> Controls { get; }

        /// <summary>
        /// Where the feature attaches its manipulators.
        /// </summary>
        ManipulatorManager Manipulators { get; }
    }

    /// <summary>
    /// The host's side of one feature's connection.
    /// </summary>
    public class FeatureHost : IFeatureConnection
    {
        public IList<ControlBase> Controls { get; } = new List<ControlBase>();

        public ManipulatorManager Manipulators { get; } = new ManipulatorManager();

        /// <summary>
        /// Starts the modify command on the selection: the feature is activated, and asked to
        /// refresh, when one of its activation definitions matches a selected object.
        /// </summary>
        public bool StartModifyCommand(DirectManipulationFeature feature, params ModelObject[] selection)
        {
            FeatureActivationEventArgs eventArgs = new FeatureActivationEventArgs(this, selection);
            if (!feature.GetActivationDefinitions().Any(d => eventArgs.GetSelectedObjects<Component>(d.ObjectType).Any()))
                return false;
            feature.OnActivated(eventArgs);
            feature.OnRefreshSuggested(eventArgs);
            return true;
        }
    }
}

namespace Tekla.BIM.DirectManipulation.Services.State
{
    public static class StringResources
    {
        /// <summary>
        /// The host looks its texts up in a table by key; this stand-in holds no table and gives
        /// the key itself as the text.
        /// </summary>
        public static string GetString(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
