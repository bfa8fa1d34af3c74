// Plain stand-in for the Chartboost ad service (not rebuilt, not its code): it prints what it is asked to do.
using UnityEngine;

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) => Debug.Log("[Chartboost] init");
    public static void showInterstitial(string location) => Debug.Log("[Chartboost] interstitial shows");
}
