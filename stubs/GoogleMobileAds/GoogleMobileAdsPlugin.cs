// Stand-in for the Google Mobile Ads plugin (an ad service): no network; it keeps and prints the
// banner's and the interstitials' state.
using UnityEngine;

public static class GoogleMobileAdsPlugin
{
	public enum AdSize { Banner }
	public enum AdPosition { VTop, HCenter }

	public static bool Initialized, BannerCreated, BannerRequested, BannerVisible, InterstitialRequested;
	public static string BannerPlace;
	public static int InterstitialsShown;

	public static void InitActivity() { Initialized = true; Debug.Log("Ads: initialized"); }

	public static void CreateBannerView(string adUnitId, AdSize size, AdPosition vertical, AdPosition horizontal)
	{
		BannerCreated = Initialized;
		BannerPlace = size + " " + vertical + " " + horizontal;
		Debug.Log(BannerCreated ? "Ads: banner " + BannerPlace + " for " + adUnitId : "Ads: not initialized");
	}

	public static void RequestBannerAd(bool isTesting)
	{
		BannerRequested = BannerCreated;
		Debug.Log(BannerCreated ? "Ads: banner requested" + (isTesting ? " (test ad)" : "") : "Ads: no banner view");
	}

	public static void ShowBannerView() { SetVisible(true); }
	public static void HideBannerView() { SetVisible(false); }
	static void SetVisible(bool visible)
	{
		BannerVisible = visible && BannerCreated;
		Debug.Log("Ads: banner " + (BannerVisible ? "shown" : "hidden"));
	}

	// Shows one only when one was requested.
	public static void DisplayInterstitial()
	{
		if (InterstitialRequested) InterstitialsShown++;
		Debug.Log(InterstitialRequested ? "Ads: interstitial shown" : "Ads: no interstitial loaded");
		InterstitialRequested = false;
	}

	public static void RequestInterstitial() { InterstitialRequested = Initialized; Debug.Log("Ads: interstitial requested"); }

	// A new program run: no banner, no interstitial.
	public static void Reset()
	{
		Initialized = BannerCreated = BannerRequested = BannerVisible = InterstitialRequested = false;
		BannerPlace = null;
		InterstitialsShown = 0;
	}
}
