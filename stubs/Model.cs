// Stand-in for the CAD program's API: the model members that src/ calls. Objects are kept in
// memory; nothing is written to a model database.
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Model
    {
    }

    public abstract class ModelObject
    {
        /// <summary>
        /// Reads the object from the model; an object kept in memory is always there.
        /// </summary>
        public bool Select()
        {
            return true;
        }
    }

    public class Component : ModelObject
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();
        private ComponentInput input = new ComponentInput();

        public int Number { get; set; }

        /// <summary>
        /// An attribute is read back only under the type it was set with; a missing one leaves the
        /// value as it was and gives false.
        /// </summary>
        public bool GetAttribute(string name, ref int value)
        {
            return GetAttribute<int>(name, ref value);
        }

        public bool GetAttribute(string name, ref double value)
        {
            return GetAttribute<double>(name, ref value);
        }

        public bool SetAttribute(string name, int value)
        {
            attributes[name] = value;
            return true;
        }

        public bool SetAttribute(string name, double value)
        {
            attributes[name] = value;
            return true;
        }

        public ComponentInput GetComponentInput()
        {
            return input;
        }

        public bool SetComponentInput(ComponentInput input)
        {
            this.input = input;
            return true;
        }

        /// <summary>
        /// The input and attributes that were set already stand in memory, so there is nothing
        /// more to write.
        /// </summary>
        public bool Modify()
        {
            return true;
        }

        private bool GetAttribute<T>(string name, ref T value)
        {
            object stored;
            if (!attributes.TryGetValue(name, out stored) || !(stored is T))
                return false;
            value = (T)stored;
            return true;
        }
    }

    /// <summary>
    /// A component's input items, in the order they were added.
    /// </summary>
    public class ComponentInput : IEnumerable
    {
        private readonly List<InputItem> inputItems = new List<InputItem>();

        public bool AddInputPolygon(Polygon polygon)
        {
            inputItems.Add(new InputItem(new ArrayList(polygon.Points)));
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return inputItems.GetEnumerator();
        }
    }

    public class InputItem
    {
        private readonly object data;

        internal InputItem(object data)
        {
            this.data = data;
        }

        /// <summary>
        /// A polygon's points as an ArrayList.
        /// </summary>
        public object GetData()
        {
            return data;
        }
    }

    public class Polygon
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }

    /// <summary>
    /// A point of a contour; its chamfer shapes the corner when the host draws the part, which
    /// this stand-in does not.
    /// </summary>
    public class ContourPoint : Point
    {
        public ContourPoint(Point point, Chamfer chamfer) : base(point)
        {
        }
    }

    public class Chamfer
    {
    }
}
