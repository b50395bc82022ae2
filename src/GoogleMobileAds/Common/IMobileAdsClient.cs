/*
 * One-call contract for starting the ads SDK with an application id.
 */
namespace GoogleMobileAds.Common {
    /// <summary> IMobileAdsClient client for initializing MobileAds. </summary>
    public interface IMobileAdsClient {
        #region Mobile Ads client methods

        void Initialize(string appId);
        #endregion
    }
}
