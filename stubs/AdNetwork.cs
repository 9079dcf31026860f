// Plain stand-in for the ad network, not its SDK: showing an interstitial prints and counts it.
using System;

public static class AdNetwork
{
    public static int interstitialsShown;

    public static void ShowInterstitial()
    {
        interstitialsShown++;
        Console.WriteLine("interstitial shown");
    }
}
