// Stand-in for the CAD program's API: its help viewer, which writes the topic to the console
// instead of opening the help.
using System;

namespace Tekla.Structures.Dialog
{
    public static class HelpViewer
    {
        public static void DisplayHelpTopic(string topic)
        {
            Console.WriteLine("help: " + topic);
        }
    }
}
