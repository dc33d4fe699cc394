// Factory class to create Client objects.

using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds {
  internal class GoogleMobileAdsClientFactory {
    /// <summary>
    /// Always returns the Android banner client, passing the listener through for ad events.
    /// </summary>
    internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener) {
      return new GoogleMobileAds.Android.AndroidBannerClient(listener);
    }

	/// <summary>
	/// As with banners, the interstitial client is always the Android one.
	/// </summary>
	internal static IGoogleMobileAdsInterstitialClient
	        GetGoogleMobileAdsInterstitialClient(IAdListener listener) {
	  return new GoogleMobileAds.Android.AndroidInterstitialClient(listener);
	}
  }
}  
