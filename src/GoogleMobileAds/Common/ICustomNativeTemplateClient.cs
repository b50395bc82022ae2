/*
 * Read access to a custom template native ad, whose assets are addressed by string key.
 */
namespace GoogleMobileAds.Common {
    using System.Collections.Generic;

    /// <summary>
    /// GetAvailableAssetNames supplies the keys for GetText, GetImageByteArray and PerformClick;
    /// images come back as raw bytes, which the caller must decode.
    /// </summary>
    public interface ICustomNativeTemplateClient {
        #region CustomNativeTemplateAd client methods

        // Returns the template ID for the custom native template ad.
        string GetTemplateId();

        // Gets the set of available image assets as a byte array.
        byte[] GetImageByteArray(string key);

        // Gets the set of available asset names.
        List<string> GetAvailableAssetNames();

        // Gets a string value for the specified key.
        string GetText(string key);

        // Performs the click action for the provided asset key.
        void PerformClick(string assetName);

        // Records an impression with the SDK.
        void RecordImpression();
        #endregion
    }
}
