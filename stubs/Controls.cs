// Stand-in for the CAD program's API: the toolbar controls that src/ calls, with the clicks and
// choices that the host passes on from the user.
using System.Collections.Generic;

namespace Tekla.BIM.DirectManipulation.Services.Controls
{
    public delegate void ControlEventHandler(ControlBase control);

    public abstract class ControlBase
    {
    }

    public class UpDownButtonControl : ControlBase
    {
        public event ControlEventHandler UpButtonClicked;

        public event ControlEventHandler DownButtonClicked;

        public void ClickUp()
        {
            UpButtonClicked?.Invoke(this);
        }

        public void ClickDown()
        {
            DownButtonClicked?.Invoke(this);
        }
    }

    public class DropDownListControl : ControlBase
    {
        public IList<object> Items { get; } = new List<object>();

        /// <summary>
        /// Set by the feature without an event; the user's choice goes through Choose.
        /// </summary>
        public object SelectedItem { get; set; }

        public event ControlEventHandler StateChanged;

        public void Choose(int index)
        {
            SelectedItem = Items[index];
            StateChanged?.Invoke(this);
        }
    }
}
