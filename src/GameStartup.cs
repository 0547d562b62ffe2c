/*
 * Shows a full-screen interstitial ad behind a loading canvas when the app first launches, unless
 * the no-ads preference is set or the device is offline. Awake makes this decision only on the
 * first call of the app run, and it keeps the first instance alive across scenes. RequestAdmob
 * starts the load together with a timeout. The ad callbacks, the timeout and app pauses then race
 * to end the wait, and whichever comes first hides the canvas and updates launchAdState and
 * LaunchAdsShownOnce.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class GameStartup : MonoBehaviour
{
	public enum State
	{
		Requesting,
		Interrupted,
		Completed,
		Failed
	}

	public int DefaultAdsTimeOut = 15;

	public string LaunchAdUnitId;
	public string NoAdsPlayerPreference;

	public State launchAdState;
	public static bool LaunchAdsShownOnce = false;
	public InterstitialAd interstitial;
	public GameObject LoadingCanvas;
	private IEnumerator coroutine;
	private Thread thread;

	public static GameStartup instance;

	/// <summary>
	/// Clears the shown flag before the first scene loads, so each app run starts with the launch
	/// ad still pending.
	/// </summary>
	[RuntimeInitializeOnLoadMethodAttribute (RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void OnBeforeSceneLoadRuntimeMethod ()
	{
		LaunchAdsShownOnce = false;
	}

	public static bool veryFirstCallInApp = true;

	void Awake ()
	{
		if (veryFirstCallInApp) {
			if (PlayerPrefs.GetInt (NoAdsPlayerPreference) == 1) {
				LaunchAdsShownOnce = true;
				if (LoadingCanvas.activeInHierarchy) {
					LoadingCanvas.SetActive (false);
				}
			} else if (InternetStatus () && PlayerPrefs.GetInt (NoAdsPlayerPreference) != 1) {
				RequestAdmob ();
			} else if (!(InternetStatus ()) && LoadingCanvas.activeInHierarchy) {
				LoadingCanvas.SetActive (false);
			}
		} else {
			LaunchAdsShownOnce = true;
			if (LoadingCanvas.activeInHierarchy) {
				LoadingCanvas.SetActive (false);
			}	
		}
		veryFirstCallInApp = false;
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		}
	}

	public void HandleOnAdLoaded (object sender, System.EventArgs args)
	{
		StopCoroutine (coroutine);
		if (thread.IsAlive) {
			thread.Abort ();
		}
		// An active canvas means the timeout has not already closed the wait; otherwise a
		// late-loaded ad is dropped instead of shown.
		if (interstitial.IsLoaded () && PlayerPrefs.GetInt (NoAdsPlayerPreference) != 1 && LoadingCanvas.activeInHierarchy) {
			interstitial.Show ();
		} else {
			LoadingCanvas.SetActive (false);
		}
	}

	public void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		StopCoroutine (coroutine);
		if (thread.IsAlive) {
			thread.Abort ();
		}
		launchAdState = State.Failed;
		LaunchAdsShownOnce = true;
		if (LoadingCanvas.activeInHierarchy) {
			LoadingCanvas.SetActive (false);
			interstitial.Destroy ();
		} 

	}


	public void HandleOnAdOpened (object sender, System.EventArgs args)
	{
		launchAdState = State.Completed;
		LaunchAdsShownOnce = true;
		if (LoadingCanvas.activeInHierarchy) {
			LoadingCanvas.SetActive (false);
		}
	}

	public void HandleOnAdClosed (object sender, System.EventArgs args)
	{
		interstitial.Destroy ();
	}

	void OnApplicationPause (bool pauseStatus)
	{
		// Acts only while the launch ad is pending in the first scene. Pausing mid-request
		// discards the ad and hides the canvas, marking the state Interrupted. Resuming while
		// online with ads allowed shows the canvas again and retries the request.
		if (SceneManager.GetActiveScene ().buildIndex == 0 && LaunchAdsShownOnce == false) {
			if (pauseStatus) {
				if (launchAdState == State.Requesting) {
					launchAdState = State.Interrupted;
					interstitial.Destroy ();
					StopCoroutine (coroutine);
					if (thread.IsAlive) {
						thread.Abort ();
					}
					if (LoadingCanvas.activeInHierarchy) {
						LoadingCanvas.SetActive (false);
					}
				}
			} else if (launchAdState == State.Interrupted && InternetStatus () && PlayerPrefs.GetInt (NoAdsPlayerPreference) != 1) {
				LoadingCanvas.SetActive (true);
				RequestAdmob ();
			} 
		}
	}

	/// <summary>
	/// Any reachability other than NotReachable counts as online; no real connection is tested.
	/// </summary>
	public static bool InternetStatus ()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		} else {
			return true;
		}
	}

	public void TimeOut ()
	{
		coroutine = CloseLoadingCanvasIfDelayExceed ();
		StartCoroutine (coroutine);
	}

	IEnumerator CloseLoadingCanvasIfDelayExceed ()
	{
		// If the ad load has not stopped this coroutine after DefaultAdsTimeOut seconds (15 by
		// default), the ad is discarded and the game is let through.
		yield return new WaitForSeconds (DefaultAdsTimeOut);
		launchAdState = State.Failed;
		LaunchAdsShownOnce = true;
		interstitial.Destroy ();
		LoadingCanvas.SetActive (false);	
		StopCoroutine (coroutine);
		if (thread.IsAlive) {
			thread.Abort ();
		}
	}

	public void RequestAdmob ()
	{
		// The request is marked pending first so that OnApplicationPause can interrupt it.
		launchAdState = State.Requesting;
			
		// The timeout's coroutine can start only on the main thread, so TimeOut runs here; the
		// thread is never started, and the IsAlive checks find it stopped.
		thread = new Thread(TimeOut);
		TimeOut ();

		interstitial = new InterstitialAd (LaunchAdUnitId);
		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.OnAdOpening += HandleOnAdOpened;
		interstitial.OnAdClosed += HandleOnAdClosed;            

		AdRequest request = new AdRequest.Builder ().Build ();

		interstitial.LoadAd (request);
	}
}
