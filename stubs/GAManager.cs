// Stand-in for the analytics service: each design event is recorded and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
    public readonly List<string> events = new List<string>();

    public void LogDesignEvent(string eventName)
    {
        events.Add(eventName);
        Debug.Log("GAManager: " + eventName);
    }
}
