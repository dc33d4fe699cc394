// Stand-in for the ad plug-in: it serves no ad.
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdListener { }

    public interface IGoogleMobileAdsBannerClient
    {
        void LoadAd(AdRequest request);
        void Show();
        void Hide();
    }

    public interface IGoogleMobileAdsInterstitialClient { }
}
