using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines available methods that can be called into for an instance of a
    // CustomNativeTemplateClient.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        /// <summary>
        /// Image assets are returned as raw bytes.
        /// </summary>
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
