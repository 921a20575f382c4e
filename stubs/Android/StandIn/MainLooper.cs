// Stand-in for Android's main (UI) thread loop: work posted here runs on the device's one UI thread.
using System;

namespace StandIn
{
    public static class MainLooper
    {
        /// <summary>Queues work for the UI thread. (Contract only: stubs/Android/Forms owns the loop.)</summary>
        public static void Post(Action action)
        {
            throw new NotImplementedException();
        }
    }
}
