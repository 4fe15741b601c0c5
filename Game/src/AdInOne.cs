/*
 * Wraps a Google Mobile Ads plugin. At start it initialises the plugin, creates a top-centre
 * banner and requests an ad. Static helpers show an interstitial and toggle the banner.
 */
using UnityEngine;

public class AdInOne : MonoBehaviour {
	public	static	AdInOne instance;
	
	[SerializeField]
	public UIButton UIButton_RemoveAD;  

	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		GoogleMobileAdsPlugin.InitActivity();
		print("Started");
		GoogleMobileAdsPlugin.CreateBannerView("YOUR_ADMOB_AD_UNIT_ID",GoogleMobileAdsPlugin.AdSize.Banner,GoogleMobileAdsPlugin.AdPosition.VTop,GoogleMobileAdsPlugin.AdPosition.HCenter);
		print("Created Banner View");
		GoogleMobileAdsPlugin.RequestBannerAd(true);
		print("Requested Banner Ad");
	}
	
	/// <summary>
	/// Shows the current interstitial, then requests the next one so a later call has one loaded.
	/// </summary>
	public static void DisplayInterstitial() {
		GoogleMobileAdsPlugin.DisplayInterstitial();
		GoogleMobileAdsPlugin.RequestInterstitial();
	}
	
	public static void SetBannerVisible(bool theB) {
		if (theB)
			GoogleMobileAdsPlugin.ShowBannerView();
		else 
			GoogleMobileAdsPlugin.HideBannerView();
	}
	
}
