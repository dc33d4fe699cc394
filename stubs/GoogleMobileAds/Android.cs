// Stand-in for the ad plug-in: it serves no ad.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
    public class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        public AndroidBannerClient(IAdListener listener) { }

        /// <summary>
        /// Loads nothing; ignores the request and prints as Show does.
        /// </summary>
        public void LoadAd(AdRequest request) { Console.WriteLine("ad: shown"); }
        public void Show() { Console.WriteLine("ad: shown"); }
        public void Hide() { Console.WriteLine("ad: hidden"); }
    }

    public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        public AndroidInterstitialClient(IAdListener listener) { }
    }
}
