using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface facilitates the creation of ad clients. This
    // level of abstraction is required for testing and to encapsulate
    // platform-specific details.
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The position is one of the six AdPosition anchors.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
