/*
 * A static bridge that platform code calls with a string argument. Each method raises a matching
 * static event when it has subscribers, and some then act directly. The rate call opens a store
 * page. The ad calls create, show or hide a single shared bottom banner from the Google Mobile Ads
 * plugin. Purchase asks the Soomla store to buy the item whose ID is passed in.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using Soomla.Store;
public class WP8CallBack : MonoBehaviour
{
	public delegate void EventHandler(String url);

	/// <summary>
	/// The events are static, so subscribers stay attached until they unsubscribe.
	/// </summary>
	public static event EventHandler OpenUrlHandleRate;
	public static event EventHandler OpenUrlHandleShare;
	public static event EventHandler OpenUrlHandleGetData;
	public static event EventHandler OpenUrlHandleContact;
	public static event EventHandler CreateAdHandle;
	public static event EventHandler HideAdHandle;
	public static event EventHandler PinHandle;
	public static event EventHandler PurchaseHandle;
	
	public static BannerView bannerView;
	
	public static InterstitialAd interstitial;

	public static void FireOpenUrlShare(String url)
	{
		// The null check skips raising an event that has no subscribers, which would otherwise
		// throw.
		if (OpenUrlHandleShare != null)
		{
			OpenUrlHandleShare(url);
		}
	}
	
	public static void FireOpenUrlGetData(String url)
	{
		if (OpenUrlHandleGetData != null)
		{
			OpenUrlHandleGetData(url);
		}
	}
	
	public static void FireOpenUrlRate(String url)
	{
		if (OpenUrlHandleRate != null)
		{
			OpenUrlHandleRate(url);
		}
	
		// The store page opens whatever the url argument is.
		Application.OpenURL("market://details?id=com.Ralbenix.ZombieMadness2");
	}
	
	public static void FireOpenUrlContact(String url)
	{
		if (OpenUrlHandleContact != null)
		{
			OpenUrlHandleContact(url);
		}
	}
	
	public static void CreateAd(String url)
	{
		if (CreateAdHandle != null)
		{
			CreateAdHandle(url);
		}
		// The first call creates and loads the banner. Later calls only show the existing one.
		if (bannerView == null)
		{
			bannerView = new BannerView(
				"YOUR_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			
			AdRequest request = new AdRequest.Builder().Build();

			bannerView.LoadAd(request);
		}
		else
		{
			bannerView.Show();
		}
	}
	
	public static void HideAd(String url)
	{
		if (HideAdHandle != null)
		{
			HideAdHandle(url);
		}
		// Before any CreateAd call there is no banner, so this does nothing beyond raising the
		// event.
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}
	
	public static void Purchase(String url)
	{
		if (PurchaseHandle != null)
		{
			PurchaseHandle(url);
		}
	
		// The string argument is used as the store item ID.
		StoreInventory.BuyItem(url);
	}
	
	public static void Pin(String url)
	{
		if (PinHandle != null)
		{
			PinHandle(url);
		}
	}
}
