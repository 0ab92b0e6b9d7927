// Stand-in for the CAD program's API: the handles and texts that src/ creates, which the host
// shows and passes the user's drags, deletes and selections on to.
using System;
using System.Collections.Generic;
using Tekla.BIM.DirectManipulation.Services.Toleration;
using Tekla.Common.Geometry;

namespace Tekla.BIM.DirectManipulation.Services.Interaction
{
    public enum HandleLocationType
    {
        InputPoint,
        MidPoint
    }

    public enum HandleTargetType
    {
    }

    public enum HandleCursorType
    {
    }

    public enum TextType
    {
        BALLOON_CENTER
    }

    public delegate void HandleEventHandler<TArgs>(IHandle handle, TArgs args);

    public delegate TResult HandleEventHandler<TArgs, TResult>(IHandle handle, TArgs args);

    public delegate void HandleTranslationEventHandler<TArgs>(ITranslationHandle handle, TArgs args);

    public class HandleEventArgs : EventArgs
    {
    }

    public class HandleStateEventArgs<T> : HandleEventArgs
    {
        public T NewState { get; internal set; }
    }

    public class HandleSelectionEventArgs : HandleStateEventArgs<bool>
    {
    }

    public class HandleDragEndedEventArgs : HandleEventArgs
    {
        internal HandleDragEndedEventArgs(Vector3 startLocation, Vector3 translation, bool interrupted)
        {
            StartLocation = startLocation;
            Translation = translation;
            Interrupted = interrupted;
        }

        public Vector3 StartLocation { get; }

        public Vector3 Translation { get; }

        public bool Interrupted { get; }
    }

    public interface IHandle
    {
        object Tag { get; set; }

        bool KeepsSelection { get; set; }
    }

    public interface ITranslationHandle : IHandle
    {
        DragConfiguration DragConfiguration { get; }
    }

    public interface IPointHandle : ITranslationHandle
    {
        PointHandleEvents Events { get; }
    }

    public interface IInteractiveText
    {
        DragConfiguration DragConfiguration { get; }
    }

    /// <summary>
    /// How the host draws a drag; kept, not drawn.
    /// </summary>
    public class DragConfiguration
    {
        public bool DrawDragDistance { get; set; }

        public bool DrawTolerationBehavior { get; set; }

        public Snapping Snapping { get; } = new Snapping();
    }

    public class PointHandleEvents
    {
        public event HandleTranslationEventHandler<HandleDragEndedEventArgs> DragEnded;

        public event HandleEventHandler<HandleEventArgs, bool> DeleteRequested;

        public event HandleEventHandler<HandleSelectionEventArgs> SelectedChanged;

        internal void OnDragEnded(ITranslationHandle handle, HandleDragEndedEventArgs args)
        {
            DragEnded?.Invoke(handle, args);
        }

        internal bool OnDeleteRequested(IHandle handle)
        {
            return DeleteRequested != null && DeleteRequested(handle, new HandleEventArgs());
        }

        internal void OnSelectedChanged(IHandle handle, bool selected)
        {
            SelectedChanged?.Invoke(handle, new HandleSelectionEventArgs { NewState = selected });
        }
    }

    /// <summary>
    /// A point handle as the host shows it, with the user's actions on it.
    /// </summary>
    public class PointHandle : IPointHandle
    {
        internal PointHandle(Vector3 location, HandleLocationType locationType)
        {
            Location = location;
            LocationType = locationType;
        }

        public Vector3 Location { get; }

        public HandleLocationType LocationType { get; }

        public object Tag { get; set; }

        public bool KeepsSelection { get; set; }

        public DragConfiguration DragConfiguration { get; } = new DragConfiguration();

        public PointHandleEvents Events { get; } = new PointHandleEvents();

        /// <summary>
        /// The user drags the handle by the translation and lets go, or breaks the drag off.
        /// </summary>
        public void Drag(Vector3 translation, bool interrupted)
        {
            Events.OnDragEnded(this, new HandleDragEndedEventArgs(Location, translation, interrupted));
        }

        /// <summary>
        /// The user deletes the handle; true when the feature took the delete.
        /// </summary>
        public bool Delete()
        {
            return Events.OnDeleteRequested(this);
        }

        public void Select()
        {
            Events.OnSelectedChanged(this, true);
        }

        public void Deselect()
        {
            Events.OnSelectedChanged(this, false);
        }
    }

    public class InteractiveText : IInteractiveText
    {
        internal InteractiveText(string text, Segment3 segment)
        {
            Text = text;
            Segment = segment;
        }

        public string Text { get; }

        public Segment3 Segment { get; }

        public DragConfiguration DragConfiguration { get; } = new DragConfiguration();
    }

    /// <summary>
    /// The handles and texts that a manipulator has created and the host shows.
    /// </summary>
    public class HandleInteractor
    {
        private readonly List<PointHandle> handles = new List<PointHandle>();
        private readonly List<InteractiveText> texts = new List<InteractiveText>();

        public IList<PointHandle> Handles => handles.AsReadOnly();

        public IList<InteractiveText> Texts => texts.AsReadOnly();

        /// <summary>
        /// The target and cursor types only change how the host draws the handle.
        /// </summary>
        public IPointHandle CreatePointHandle(Vector3 location, HandleLocationType locationType, HandleTargetType targetType, HandleCursorType cursorType)
        {
            PointHandle handle = new PointHandle(location, locationType);
            handles.Add(handle);
            return handle;
        }

        /// <summary>
        /// The text type and the owner only change how the host draws the text.
        /// </summary>
        public IInteractiveText CreateInteractiveText(string text, Segment3 segment, TextType textType, IHandle owner)
        {
            InteractiveText interactiveText = new InteractiveText(text, segment);
            texts.Add(interactiveText);
            return interactiveText;
        }

        public void Clear()
        {
            handles.Clear();
            texts.Clear();
        }
    }
}

namespace Tekla.BIM.DirectManipulation.Services.Toleration
{
    public enum SnapStepType
    {
        HALF
    }

    public class Snapping
    {
        public SnapStepType SnapStep { get; set; }
    }
}
