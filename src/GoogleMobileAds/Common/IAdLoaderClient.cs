using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines all available mechanisms to load AdRequest's for NativeExpressAdViews.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results arrive only through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
