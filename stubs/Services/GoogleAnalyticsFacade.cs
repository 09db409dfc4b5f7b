// Plain stand-in for the Google Analytics service: records the session and every event as a string.
using System.Collections.Generic;

public static class GoogleAnalyticsFacade {
    public static readonly List<string> Events = new List<string>();
    public static string TrackingId { get; private set; }
    public static bool SessionOpen { get; private set; }

    public static void startSession(string trackingId, int dispatchSeconds) {
        TrackingId = trackingId;
        SessionOpen = true;
    }
    public static void endSession() { SessionOpen = false; }

    // Recorded as "category/action/label/value".
    public static void trackEvent(string category, string action, string label, int value) {
        Events.Add(category + "/" + action + "/" + label + "/" + value);
    }
}
