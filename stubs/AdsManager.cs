// A plain stand-in for the ad plug-in (admob banners and interstitials, Heyzap): it shows no ad,
// and each Show… prints which ad would show, where, with the ID that it was given.
using System;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager ();
	public bool showBannerAtTop;
	public string admobBannerID;
	public string admobIntertitialID;
	public string HeyzapPublisherID;

	// one shared instance
	public static AdsManager SharedObject ()
	{
		return shared;
	}

	public void SetTestAdDelay (float seconds)
	{
	}

	public void DisableTestMode ()
	{
	}

	public void DisableLogger ()
	{
	}

	public void Initialize ()
	{
	}

	public void ShowBanner ()
	{
		Console.WriteLine ("a banner ad would show at the " + (showBannerAtTop ? "top" : "bottom") + " (admob " + admobBannerID + ")");
	}

	public void ShowAdmobInterstitial ()
	{
		Console.WriteLine ("a full-screen ad would show (admob " + admobIntertitialID + ")");
	}

	public void ShowHeyzapInterstitial ()
	{
		Console.WriteLine ("a full-screen ad would show (Heyzap " + HeyzapPublisherID + ")");
	}
}
