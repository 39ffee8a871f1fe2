// Stand-in for the ad service's plug-in (not the service): it shows no ad and opens no link, it logs what
// it would have shown or opened.
using UnityEngine;

public class Adunion4Unity
{
    public enum Banner { top, bottom }

    static Adunion4Unity instance;
    public static Adunion4Unity Instance { get { return instance ?? (instance = new Adunion4Unity()); } }

    public void showBannerAd(Banner place) { Debug.Log("[ad] banner at " + place); }
    public void showInterstitialAd(string place) { Debug.Log("[ad] interstitial: " + place); }
    public void destroy() { Debug.Log("[ad] closed"); }
    public void linkTo(string place) { Debug.Log("[ad] link: " + place); }
}
