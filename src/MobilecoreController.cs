/*
 * Creates the Android ad plugin for interstitials on start, waits one frame and shows one. Other
 * code can show more through ShowIntertittiesAd.
 */
using UnityEngine;
using System.Collections;

public class MobilecoreController : SingletonBehaviour<MobilecoreController> {

	public UnityAndroid.MobilecoreAndroid mobileCore;
	private string _bannerAdUnitId = "YOUR_AD_UNIT_ID";
	private string _interstitialAdUnitId = "YOUR_AD_UNIT_ID";

	 void Awake ()
	{
		// Setting the instance in Awake lets callers find it before any Start runs.
		instance = this;
	}

	IEnumerator Start () {
		mobileCore = new UnityAndroid.MobilecoreAndroid(
			"YOUR_MOBILECORE_DEV_HASH",
			0,
			gameObject,
			new string[]{
				"INTERSTITIAL"
			}
			);

		yield return null;

		ShowIntertittiesAd ();
	}

	public void ShowIntertittiesAd () {
		mobileCore.ShowInterstitial();
	}
}
