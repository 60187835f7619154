using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines the methods for initializing a particular instance of a MobileAds client.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        /// <summary>
        /// Muting is a separate call from setting the volume.
        /// </summary>
        void SetApplicationMuted(bool muted);
    }
}
