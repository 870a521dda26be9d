// Stand-in for the ad service: each request is recorded and logged; no ad is shown.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
    public readonly List<string> requests = new List<string>();

    public void ShowMopubAdOnLevelEnd() { Record("level-end ad"); }

    public void DisplayAd() { Record("ad"); }

    void Record(string request)
    {
        requests.Add(request);
        Debug.Log("AdsManager: " + request + " requested");
    }
}
