// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is recorded on standard output.
using System;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("analytics: " + customEventName);
        }

        public static void FlushEvents()
        {
            Console.WriteLine("analytics: flush");
        }
    }
}
