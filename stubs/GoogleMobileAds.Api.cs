// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), not the SDK: the three types that
// src/GoogleMobileAds/Common/IAdLoaderClient.cs names. Nothing in the game loads these ads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
