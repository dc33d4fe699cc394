// Stand-in for the ad plug-in: it serves no ad.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    /// <summary>Forwards to the banner client the project's factory gives; it is its own listener.</summary>
    public class BannerView : IAdListener
    {
        private readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public void Show() { client.Show(); }
        public void Hide() { client.Hide(); }
    }

    public class InterstitialAd { }
}
