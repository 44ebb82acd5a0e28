// Stand-in for the ad network plug-in: no ads are shown, each call prints one line.
using System;

public class AdMob_Manager
{
    public static AdMob_Manager Instance { get; } = new AdMob_Manager();

    /// <summary>No ad network here: nothing loads unless a test's own call sets this.</summary>
    public bool IntIsLoading;

    public void ShowBanner() { Console.WriteLine("AdMob: show banner"); }
    public void HideBanner(bool hide) { Console.WriteLine("AdMob: hide banner " + hide); }
    public void ShowInterstitial() { Console.WriteLine("AdMob: show interstitial"); }
    public void CancelInterstitial() { Console.WriteLine("AdMob: cancel interstitial"); }
}
