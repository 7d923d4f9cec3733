// Stand-in for the analytics wrapper LANRIDORFlurry: events are only logged.
using UnityEngine;

public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

    public void pSetEventStr(string eventName) => Debug.Log("Analytics: " + eventName);

    public void pSetEventKeyVal(string key, string value) => Debug.Log("Analytics: " + key + " = " + value);
}
