// Stand-in for the CAD program's API: manipulators, where they are attached, and the graphics
// context, which draws nothing here.
using System.Collections.Generic;
using Tekla.BIM.DirectManipulation.Services.Graphics;
using Tekla.BIM.DirectManipulation.Services.Interaction;

namespace Tekla.BIM.DirectManipulation.Services.Manipulators
{
    public abstract class Manipulator
    {
        /// <summary>
        /// The parent is the manipulator this one belongs to, or null for one of a feature's own.
        /// </summary>
        protected Manipulator(Manipulator parent)
        {
        }

        public HandleInteractor HandleInteractor { get; } = new HandleInteractor();

        public GraphicsContext GraphicsContext { get; } = new GraphicsContext();

        public ManipulatorManager ManipulatorManager { get; } = new ManipulatorManager();

        protected internal abstract void OnInitialize();

        protected internal abstract void UpdateView();

        protected internal virtual void DoDispose()
        {
            HandleInteractor.Clear();
            GraphicsContext.Clear();
            ManipulatorManager.Clear();
        }
    }

    public class ManipulatorManager
    {
        private readonly List<Manipulator> manipulators = new List<Manipulator>();

        public IList<Manipulator> Manipulators => manipulators.AsReadOnly();

        public void Attach(Manipulator manipulator)
        {
            manipulators.Add(manipulator);
            manipulator.OnInitialize();
            manipulator.UpdateView();
        }

        /// <summary>
        /// Detaches every manipulator and disposes it.
        /// </summary>
        public void Clear()
        {
            Manipulator[] detached = manipulators.ToArray();
            manipulators.Clear();
            foreach (Manipulator manipulator in detached)
                manipulator.DoDispose();
        }
    }
}

namespace Tekla.BIM.DirectManipulation.Services.Graphics
{
    public class GraphicsContext
    {
        /// <summary>
        /// The host would remove what was drawn; nothing is drawn here.
        /// </summary>
        public void Clear()
        {
        }
    }
}
