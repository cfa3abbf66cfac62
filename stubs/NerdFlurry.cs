// Stand-in for the Flurry analytics plugin: each call logs what it would send; nothing leaves the
// machine.
using System.Collections.Generic;
using UnityEngine;

public class NerdFlurry {
    public void StartSession(string apiKey, bool debug) {
        Debug.Log("Flurry StartSession " + apiKey);
    }

    public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
        List<string> pairs = new List<string>();
        foreach(KeyValuePair<string, string> p in parameters) {
            pairs.Add(p.Key + "=" + p.Value);
        }
        Debug.Log("Flurry LogEvent " + eventName + " [" + string.Join(", ", pairs) + "] timed: " + timed);
    }

    public void EndTimedEvent(string eventName) {
        Debug.Log("Flurry EndTimedEvent " + eventName);
    }

    public void EndSession() {
        Debug.Log("Flurry EndSession");
    }
}
