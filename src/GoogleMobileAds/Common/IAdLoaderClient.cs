using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Defines a set of events that will be invoked during the ad loading process.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a requested ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad has loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;


        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
