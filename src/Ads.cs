/*
 * Loads the interstitial shown between levels. It requests one when it starts, unless the NoAds
 * preference is set; displayAds shows it through admobInterstitial and then requests the next.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {

	public static Ads Instance;
	public string adUnitId;
	InterstitialAd interstitial;

	void Start () {
		Instance = this;
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			RequestInterstitial ();
		}
	}

	public void RequestInterstitial () {
		interstitial = new InterstitialAd (adUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void admobInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
