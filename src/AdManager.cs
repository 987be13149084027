using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps an AdMob interstitial loaded and shows it when asked.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public string interstitialAdUnitId;
    InterstitialAd interstitial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the interstitial if it has loaded, then loads the next one.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        RequestInterstitial();
    }
}
