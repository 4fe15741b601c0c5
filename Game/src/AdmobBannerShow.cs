using UnityEngine;

public class AdmobBannerShow : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Shows the banner once, when this object starts. Nothing here hides it again.
		GoogleMobileAdsPlugin.ShowBannerView();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
