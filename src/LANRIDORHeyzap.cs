using UnityEngine;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

public class LANRIDORHeyzap : MonoBehaviour {

	public string publisherId = "YOUR_HEYZAP_PUBLISHER_ID";
	public bool banner;
	public bool bannerIsBottom;
	public bool test;
	float t;
	// Use this for initialization
	void Start () {	
		// Starts above 50, so the first interstitial shows on the first frame, then every 50
		// seconds.
		t = 107;
		// Important! Make sure to include this method call in your initialization scripts
		HeyzapAds.start(publisherId, HeyzapAds.FLAG_NO_OPTIONS);
		
		// If you would like to test which networks are live and correctly integrated, use the following method call. 
		// This will present to the user a screen that displays for each network whether or not its integration is working.
		if(test)
			HeyzapAds.showMediationTestSuite();

		// If you wish to present a banner ad.
		if(banner) {
			if(bannerIsBottom)
				HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
			else
				HZBannerAd.show(HZBannerAd.POSITION_TOP);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled time, so the count stops while Time.timeScale is 0.
		t += Time.deltaTime;

		if(t > 50) {
			t = 0;
			HZInterstitialAd.show("default");
		}
		
	}
}
