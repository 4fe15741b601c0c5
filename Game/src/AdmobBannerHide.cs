using UnityEngine;

public class AdmobBannerHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides the banner once, when this object starts. Nothing here shows it again.
		GoogleMobileAdsPlugin.HideBannerView();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
