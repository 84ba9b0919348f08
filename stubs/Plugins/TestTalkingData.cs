// Stand-in for the TalkingData analytics wrapper TestTalkingData (not the service): each call is recorded in `calls` and logged.
using System.Collections.Generic;
using UnityEngine;

// Namespace com.mg: only `using com.mg;` (ShopEvents.cs) names it. An empty namespace
// is not kept in the assembly, so it holds one internal placeholder type.
namespace com.mg { static class NamespacePlaceholder { } }

public static class TestTalkingData
{
    public static List<string> calls = new List<string>();

    static TestTalkingData() { Host.onReset += () => calls.Clear(); }

    public static void MissionBegin(string missionId) { Record("MissionBegin(" + missionId + ")"); }
    public static void MissionCompleted(string missionId) { Record("MissionCompleted(" + missionId + ")"); }
    public static void MissionFailed(string missionId, string cause) { Record("MissionFailed(" + missionId + ", " + cause + ")"); }
    public static void OnPause() { Record("OnPause()"); }
    public static void OnResume() { Record("OnResume()"); }

    static void Record(string call)
    {
        calls.Add(call);
        Debug.Log("TalkingData: " + call);
    }
}
