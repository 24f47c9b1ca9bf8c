/*
 * Analytics events. No analytics SDK is part of the project, so each event is written to the log.
 */
using UnityEngine;

public static class AnalyticsCtrl
{
    public static void PostEvent(string category, string action, string label)
    {
        Debug.Log("Event " + category + "/" + action + "/" + label);
    }
}
