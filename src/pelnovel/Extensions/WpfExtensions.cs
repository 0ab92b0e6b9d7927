/*
 * WPF helpers that bind the Help command to the Tekla help viewer and start a one-off
 * double-property animation. They also find elements in the visual tree by type, by name or by
 * slash path, and convert colours between System.Drawing and WPF. The tree helpers see only
 * elements already in the visual tree when they run.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Drawing;
using Tekla.Structures.Dialog;

namespace pelnovel.Extensions {
    public static class WpfExtensions {
        /// <summary>
        /// A null element gets no binding and null back. CanExecute is always true, so Help is
        /// never disabled, and the returned binding lets callers remove it.
        /// </summary>
        public static CommandBinding AddTeklaHelp(this UIElement window, string helpPath) {
            if (window == null)
                return null;

            var binding = new CommandBinding(ApplicationCommands.Help);
            binding.CanExecute += (sender, e) => e.CanExecute = true;
            binding.Executed += (sender, e) => HelpViewer.DisplayHelpTopic(helpPath);

            window.CommandBindings.Add(binding);

            return binding;

        }

        /// <summary>
        /// Targets the element by Name and begins on its parent, so the Name must resolve in the
        /// parent's name scope and the parent must be a FrameworkElement.
        /// </summary>
        public static void AnimateDoubleProperty(this FrameworkElement element, double from, double to, System.TimeSpan duration, object property) {

            Storyboard storyboard = new Storyboard();
            DoubleAnimation animation = new DoubleAnimation {
                BeginTime = new System.TimeSpan(0)
            };
            animation.SetValue(Storyboard.TargetNameProperty, element.Name);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            animation.From = from;
            animation.To = to;
            animation.Duration = new Duration(duration);
            storyboard.Children.Add(animation);
            storyboard.Begin((FrameworkElement)VisualTreeHelper.GetParent(element));
        }

        /// <summary>
        /// Depth-first and lazy: each match comes before its descendants, the root is excluded, and
        /// the tree is read during enumeration.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject root) where T : DependencyObject {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); ++i) {
                var child = VisualTreeHelper.GetChild(root, i);
                var match = child as T;

                if (match != null) {
                    yield return match;
                }

                foreach (var childOfChild in child.FindVisualChildren<T>())
                    yield return childOfChild;
            }
        }

        /// <summary>
        /// Checks only direct children and returns the first with a matching Name, or null.
        /// </summary>
        public static DependencyObject GetControlByName(this DependencyObject root, string name) {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++) {
                var child = VisualTreeHelper.GetChild(root, i);

                if ((string)child.GetValue(FrameworkElement.NameProperty) == name) {
                    return (UIElement)child;
                }
            }
            return null;
        }

        public static ICollection<UIElement> GetControlsFromPath(this DependencyObject root, string path) {
            List<UIElement> retList = new List<UIElement>();

            while (path != null) {
                if (path == string.Empty)
                    break;

                string[] parts = path.Split(new char[] { '/', '\\' }, System.StringSplitOptions.RemoveEmptyEntries);

                DependencyObject current = root;

                foreach (string part in parts) {
                    if (part == @"\") {
                        current = VisualTreeHelper.GetChild(current, 0);
                        continue;
                    }

                    if (part == @"\\") {
                        current = VisualTreeHelper.GetChild(current, VisualTreeHelper.GetChildrenCount(current) - 1);
                        continue;
                    }

                    if (part[0] == ':') {
                        current = GetChild(part, current);
                        continue;
                    }

                    if (part == "*") {
                        ListControls(current, retList);
                        return retList;
                    }

                    // With no parent, ".." falls through to a name lookup for "..".
                    if (part == "..") {
                        if (VisualTreeHelper.GetParent(current) != null) {
                            current = VisualTreeHelper.GetParent(current);
                            continue;
                        }
                    }

                    DependencyObject control = GetControlByName(current, part);
                    if (control == null) {
                        return retList;
                    }

                    current = control;
                }

                retList.Add((UIElement)current);
                break;
            }

            return retList;
        }

        /// <summary>
        /// Parses the text after the colon as an index. Non-numeric or out-of-range text leaves the
        /// walk on root.
        /// </summary>
        static DependencyObject GetChild(string value, DependencyObject root) {
            if (int.TryParse(value.Remove(0, 1), out int index)) {
                if (index > -1 && index < VisualTreeHelper.GetChildrenCount(root)) {
                    return VisualTreeHelper.GetChild(root, index);
                }
            }

            return root;
        }

        public static void ListControls(this DependencyObject root, ICollection<UIElement> controlList) {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++) {
                controlList.Add((UIElement)(VisualTreeHelper.GetChild(root, i)));
            }
        }

        /// <summary>
        /// Copies the alpha, red, green and blue bytes channel for channel.
        /// </summary>
        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.Color color) {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
        public static System.Windows.Media.Color ToWpfColor(this System.Drawing.Color color) {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
