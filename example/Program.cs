// The start: a console host that plays the CAD program. It builds a plug-in component from the
// arguments, starts the modify command on it so that CurvePointsModifyFeature activates, prints
// what the user would see, and passes each command read from standard input on as the user's
// click or drag.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CS_Create_Curve_Net_m119;
using Tekla.BIM.DirectManipulation.Features;
using Tekla.BIM.DirectManipulation.Services.Controls;
using Tekla.BIM.DirectManipulation.Services.Interaction;
using Tekla.Common.Geometry;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

internal static class Program
{
    /// <summary>
    /// These names are printed after every command, besides those given as arguments; Attribute
    /// leaves out any that the component does not hold.
    /// </summary>
    private static readonly string[] FeatureAttributes = { "CS_IntXXX", "CS_CreateTypeXXX", "CS_CurveTypeXXX", "CS_IntYYY" };

    private static int Main(string[] args)
    {
        // With the invariant culture, Format's unformatted string.Format writes '.' as the decimal
        // point, so its comma-separated coordinates stay readable.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // The host activates the feature only when a selected component's Number equals the number
        // in one of the feature's activation definitions, so this value has to match it.
        Component component = new Component { Number = -100000 };
        Polygon polygon = new Polygon();
        List<string> attributeNames = new List<string>(FeatureAttributes);
        foreach (string arg in args)
        {
            string[] attribute = arg.Split('=');
            double value = attribute.Length == 2 ? Number(attribute[1]) : double.NaN;
            // Each argument is tried both ways: "0,0,5" has no '=', so value is NaN and xyz is
            // 0,0,5, while "CS_IntYYY=3" gives 3 and a one-element xyz.
            double[] xyz = arg.Split(',').Select(Number).ToArray();
            if (!double.IsNaN(value))
            {
                // The type is chosen from the text: "W=2.0" is stored as a double and "W=2" as an
                // int, and Component reads an attribute back only under the type it was set with.
                if (attribute[1].Contains("."))
                    component.SetAttribute(attribute[0], value);
                else
                    component.SetAttribute(attribute[0], (int)value);
                // A name that repeats a default is listed twice here; Print removes the repeat
                // with Distinct.
                attributeNames.Add(attribute[0]);
            }
            else if (xyz.Length == 3 && !xyz.Any(double.IsNaN))
                polygon.Points.Add(new Point(xyz[0], xyz[1], xyz[2]));
            else
                return Usage("cannot read " + arg);
        }
        // The check comes after the whole loop, so points and attributes may be given in any
        // order.
        if (polygon.Points.Count < 2)
            return Usage("two or more points are needed");
        ComponentInput input = new ComponentInput();
        input.AddInputPolygon(polygon);
        component.SetComponentInput(input);

        FeatureHost host = new FeatureHost();
        // StartModifyCommand also calls OnRefreshSuggested, so the handles exist before the first
        // Print.
        if (!host.StartModifyCommand(new CurvePointsModifyFeature(), component))
            return Usage("the feature did not activate");
        Print(host, component, attributeNames);
        string line;
        // A blank line splits into no words, and Run rejects it.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Run(host, line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                Print(host, component, attributeNames);
            else
                Console.WriteLine("cannot do: " + line);
        }
        return 0;
    }

    private static int Usage(string message)
    {
        Console.Error.WriteLine(message);
        Console.Error.WriteLine("usage: Example.exe X,Y,Z X,Y,Z [...] [NAME=VALUE ...]");
        return 1;
    }

    /// <summary>
    /// An invariant number, an int when it has no '.', or NaN when it is none.
    /// </summary>
    private static double Number(string text)
    {
        int integer;
        double value;
        // Text with no '.' that int.TryParse rejects, such as "1e3", still goes on to
        // double.TryParse and gives 1000.
        if (!text.Contains(".") && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            return integer;
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
    }

    /// <summary>
    /// Does what the command's click or drag would; false when the command cannot be read or names
    /// no handle or item.
    /// </summary>
    private static bool Run(FeatureHost host, string[] words)
    {
        // Controls are told apart only by type and by the order the feature added them; index 0 is
        // step or create, and index 1 is weight or curve.
        List<UpDownButtonControl> buttons = host.Controls.OfType<UpDownButtonControl>().ToList();
        List<DropDownListControl> lists = host.Controls.OfType<DropDownListControl>().ToList();
        int tag;
        if (words.Length == 0)
            return false;
        // "step up" leaves tag at -1, which the button commands ignore and the list commands
        // reject.
        if (words.Length < 2 || !int.TryParse(words[1], out tag))
            tag = -1;
        double[] translation = words.Skip(2).Select(Number).ToArray();
        // "insert 0 10 0 0" drags the midpoint handle tagged 0, while "drag 0 10 0 0" drags the
        // input point tagged 0.
        HandleLocationType locationType = words[0] == "insert" ? HandleLocationType.MidPoint : HandleLocationType.InputPoint;
        PointHandle handle = Handles(host).FirstOrDefault(h => h.LocationType == locationType && (int)h.Tag == tag);
        // The command word and how many words the line has.
        switch (words[0] + " " + words.Length)
        {
            // "drag TAG DX DY DZ", five words; a missing or unreadable tag leaves handle null.
            case "drag 5":
            case "insert 5":
                if (handle == null || translation.Any(double.IsNaN))
                    return false;
                // Passing false reports a finished drag rather than one that was broken off.
                handle.Drag(new Vector3(translation[0], translation[1], translation[2]), false);
                return true;
            case "delete 2":
                return handle != null && handle.Delete();
            case "select 2":
                handle?.Select();
                return handle != null;
            case "deselect 2":
                handle?.Deselect();
                return handle != null;
            case "step 2":
            case "weight 2":
                UpDownButtonControl button = buttons[words[0] == "step" ? 0 : 1];
                if (words[1] == "up")
                    button.ClickUp();
                else if (words[1] == "down")
                    button.ClickDown();
                // Any word other than up or down clicks nothing and returns false.
                return words[1] == "up" || words[1] == "down";
            case "create 2":
            case "curve 2":
                DropDownListControl list = lists[words[0] == "create" ? 0 : 1];
                // Choose indexes Items directly, so the tag is checked against the list's bounds
                // first.
                if (tag < 0 || tag >= list.Items.Count)
                    return false;
                list.Choose(tag);
                return true;
        }
        return false;
    }

    private static IEnumerable<PointHandle> Handles(FeatureHost host)
    {
        // The handles are read afresh on every call, because the manager's manipulators can be
        // cleared and built again after each edit.
        return host.Manipulators.Manipulators.SelectMany(m => m.HandleInteractor.Handles);
    }

    private static void Print(FeatureHost host, Component component, List<string> attributeNames)
    {
        string[] buttonNames = { "step", "weight" };
        string[] listNames = { "create", "curve" };
        List<DropDownListControl> lists = host.Controls.OfType<DropDownListControl>().ToList();
        // Only as many names are taken as there are up/down buttons.
        Console.WriteLine("toolbar: " + string.Join(", ", buttonNames.Take(host.Controls.OfType<UpDownButtonControl>().Count()).Select(n => n + " up/down")));
        for (int i = 0; i < lists.Count; i++)
            Console.WriteLine("  " + listNames[i] + ": " + string.Join(" ", lists[i].Items.Select((item, n) => n + (item.Equals(lists[i].SelectedItem) ? "*" : "") + "=" + item)));
        foreach (PointHandle handle in Handles(host))
            Console.WriteLine((handle.LocationType == HandleLocationType.InputPoint ? "input point " : "midpoint ") + handle.Tag + " at " + Format(handle.Location));
        foreach (InteractiveText text in host.Manipulators.Manipulators.SelectMany(m => m.HandleInteractor.Texts))
            Console.WriteLine("length " + text.Text + " from " + Format(text.Segment.StartPoint) + " to " + Format(text.Segment.EndPoint));
        List<Point> points = new List<Point>();
        foreach (InputItem item in component.GetComponentInput())
            points.AddRange(((System.Collections.ArrayList)item.GetData()).Cast<Point>());
        Console.WriteLine("component input: " + string.Join(" ", points.Select(p => Format(new Vector3(p.X, p.Y, p.Z)))));
        // One control-point name is added for each input point, so three points add
        // CS_DoubleControlPoint0 to CS_DoubleControlPoint2.
        IEnumerable<string> names = attributeNames.Concat(points.Select((p, i) => "CS_DoubleControlPoint" + i)).Distinct();
        Console.WriteLine("component attributes: " + string.Join(" ", names.Select(n => Attribute(component, n)).Where(a => a != null)));
    }

    private static string Attribute(Component component, string name)
    {
        int integer = 0;
        double value = 0.0;
        // The int type is tried first, and a name stored under neither type gives null, which
        // Print filters out.
        if (component.GetAttribute(name, ref integer))
            return name + "=" + integer;
        // "0.0##" keeps at least one decimal: 2 gives "2.0", and 1.23456 gives "1.235".
        return component.GetAttribute(name, ref value) ? name + "=" + value.ToString("0.0##") : null;
    }

    private static string Format(Vector3 v)
    {
        // "0.##" drops trailing zeros: 2 gives "2", and 1.006 gives "1.01".
        return string.Format("{0:0.##},{1:0.##},{2:0.##}", v.X, v.Y, v.Z);
    }
}
