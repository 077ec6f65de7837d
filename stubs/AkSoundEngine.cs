// Stand-in for the Wwise sound engine (AkSoundEngine): no sound device runs here, so each event posted
// is kept and written out, and the last value of each RTPC is kept.
using System;
using System.Collections.Generic;

public static class AkSoundEngine
{
    public static readonly List<string> events = new List<string>();
    public static readonly Dictionary<string, float> rtpcs = new Dictionary<string, float>();

    public static void PostEvent(string eventName, UnityEngine.GameObject gameObject)
    {
        events.Add(eventName);
        Console.WriteLine("Wwise: " + eventName + " (" + gameObject.name + ")");
    }

    public static void SetRTPCValue(string name, float value, UnityEngine.GameObject gameObject) => rtpcs[name] = value;
}
