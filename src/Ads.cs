using UnityEngine;
using UnityEngine.UI;

/**
 * This class shows how to use AdsManager class to show ads on Canvas
 * I used admob for interstitial and banner. Heyzap for admob mediation and rectangle.
 * 
 * Before running this class, update admobIntertitialID, admobBannerID and HeyzapPublisherID. 
 * 
* NOTE:  use SharedObject for singleton
 */
public class Ads : MonoBehaviour {
	/// <summary>
	/// Awake runs before any Start, so the ads are set up as the scene loads.
	/// </summary>
	private void Awake()
	{
		// init ads manager, for more info see AdsManager class
		AdsManager adsManager = AdsManager.SharedObject();
		// All manager settings are assigned before Initialize is called.
		adsManager.SetTestAdDelay(2f);
		adsManager.DisableTestMode();
		adsManager.DisableLogger();

		// change below adsmanager variables to custom/app variables for showing your own banner, intetrsitial, rectangle
		adsManager.showBannerAtTop = false;
		adsManager.admobBannerID = "YOUR_ADMOB_BANNER_ID"; // change banner id
		adsManager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID"; // change intertitial id
		adsManager.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID"; // change heyzaphub id

		//initialize
		adsManager.Initialize();
		 
		//show ads 
		adsManager.ShowBanner();
		// The interstitial is requested straight after the banner, on every load of this object.
		adsManager.ShowAdmobInterstitial();
	}
}
