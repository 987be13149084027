// Stands in for Google Mobile Ads (GoogleMobileAds.Api), an ad service that is not rebuilt: an interstitial loads at
// once, and showing it logs it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("AdMob interstitial shown: " + adUnitId);
        }
    }
}
