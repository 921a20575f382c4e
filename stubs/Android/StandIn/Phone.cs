// Stand-in for the phone itself: what the user put on it and what it shows besides the app's screens.
using System.Collections.Generic;

namespace StandIn
{
    public static class Phone
    {
        /// <summary>The file the user put on the phone (device command `photo PATH`); null when none.</summary>
        public static string PhotoPath { get; set; }

        /// <summary>Device events (dialled number, shared text, activity started or finished), in order.</summary>
        public static List<string> Events { get; } = new List<string>();

        public static void AddEvent(string text)
        {
            lock (Events)
            {
                Events.Add(text);
            }
        }
    }
}
