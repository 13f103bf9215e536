/*
 * Sends custom events to Unity Analytics, named from an enum value or a raw string, and flushes
 * queued events on destroy.
 */
using UnityEngine.Analytics;
using UnityEngine;

public class AnalyticsManager : SingletonBehaviour<AnalyticsManager>
{
    public void SendEvent(AnalyticsEvent e)
    {
        Analytics.CustomEvent(e.ToString());
    }
    public void SendEvent(AnalyticsEvent e, int number)
    {
        // The number becomes part of the event name, so e with 3 sends e's name followed by "3".
        Analytics.CustomEvent(e.ToString() + number);
    }
    public void OnClick_SendEvent(string eventName)
    {
        Analytics.CustomEvent(eventName);
    }
    private void OnDestroy()
    {
        Analytics.FlushEvents();
    }
}
