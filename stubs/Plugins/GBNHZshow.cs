// Stand-in for the ad wrapper GBNHZshow: ShowNow shows nothing and only logs.
using UnityEngine;

public class GBNHZshow
{
    public static GBNHZshow Instance { get; } = new GBNHZshow();

    public void ShowNow() => Debug.Log("Ad: ShowNow (stand-in, nothing shown)");
}
