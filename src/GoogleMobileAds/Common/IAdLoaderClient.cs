/*
 * Ad loader contract: LoadAd takes a request, and results arrive through the failure event or the
 * custom-template loaded event.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    ///<summary>
    /// IAdLoaderClient
    ///</summary>
    public interface IAdLoaderClient {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        ///<summary>
        /// Loads the ad.
        ///</summary>
        void LoadAd(AdRequest request);
    }
}
